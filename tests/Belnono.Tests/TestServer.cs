/*
 * Runs the server in this test process on a loopback port picked at start, with a new temporary
 * files folder, and exposes its app, address and shared state; Dispose stops it and deletes the
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using BelnonoServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Belnono.Tests
{
    /// <summary>
    /// The server stand-in in this process on a free loopback port, with a temporary files folder.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        public WebApplication App { get; }
        public string Url { get; }
        public string Files { get; } = Path.Combine(Path.GetTempPath(), "belnono-files-" + Guid.NewGuid().ToString("N"));
        public ServerState State => App.Services.GetRequiredService<ServerState>();

        public TestServer(params string[] args)
        {
            Directory.CreateDirectory(Files);
            // "--https" only picks the scheme here and is filtered out before the remaining args
            // reach the server.
            string urls = args.Contains("--https") ? "https://127.0.0.1:0" : "http://127.0.0.1:0";
            App = Server.StartAsync(args.Where(a => a != "--https").Concat(new[] { "--urls", urls, "--files", Files }).ToArray()).GetAwaiter().GetResult();
            // Read after start because port 0 becomes the actual bound port.
            Url = App.Urls.First();
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
            Directory.Delete(Files, true);
        }
    }
}
