// Stand-in for Xamarin.Essentials' device side (the served package's net build throws on a
// desktop): device info from this machine, the phone's main-thread queue, network state from the
// network interfaces, and Launcher/Map starting VIEW intents, reported to the host. Platform is in
// the Android stand-ins.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DeviceIdiom
    {
        Phone,
        Tablet
    }

    public enum DevicePlatform
    {
        Android,
        iOS
    }

    public enum NetworkAccess
    {
        None,
        Local,
        Internet
    }

    public static class DeviceInfo
    {
        private const string ProductNameFile = "/sys/devices/virtual/dmi/id/product_name";

        public static string Name => Environment.MachineName;

        public static string Model => File.Exists(ProductNameFile) ? File.ReadAllText(ProductNameFile).Trim() : RuntimeInformation.OSDescription;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public static class MainThread
    {
        public static bool IsMainThread => Stubs.Phone.IsMainThread;

        public static void BeginInvokeOnMainThread(Action action)
        {
            Stubs.Phone.RunOnMainThread(action);
        }
    }

    public static class Connectivity
    {
        /// <summary>Internet when an interface that is up has a gateway, Local when one is up without.</summary>
        public static NetworkAccess NetworkAccess
        {
            get
            {
                var up = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .ToList();
                if (up.Any(n => n.GetIPProperties().GatewayAddresses.Count > 0))
                    return NetworkAccess.Internet;
                return up.Count > 0 ? NetworkAccess.Local : NetworkAccess.None;
            }
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            Stubs.Phone.Report("intent", "android.intent.action.VIEW " + uri);
            return Task.CompletedTask;
        }

        /// <summary>The browser opens http and https; another scheme opens when an installed app handles it.</summary>
        public static Task<bool> CanOpenAsync(string uri)
        {
            var scheme = Uri.TryCreate(uri, UriKind.Absolute, out var parsed) ? parsed.Scheme : "";
            return Task.FromResult(scheme == "http" || scheme == "https" || Stubs.Phone.Apps.Any(app => app.Handles == scheme));
        }
    }

    public static class Map
    {
        /// <summary>Opens geo:LAT,LON?q=LAT,LON(NAME) for a location, else geo:0,0?q=ADDRESS(NAME).</summary>
        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options)
        {
            string uri;
            if (placemark.Location != null)
            {
                var point = string.Format(CultureInfo.InvariantCulture, "{0},{1}", placemark.Location.Latitude, placemark.Location.Longitude);
                uri = "geo:" + point + "?q=" + point;
            }
            else
            {
                var address = string.Join(" ", new[] { placemark.Thoroughfare, placemark.Locality, placemark.CountryCode }.Where(part => !string.IsNullOrWhiteSpace(part)));
                uri = "geo:0,0?q=" + Uri.EscapeDataString(address);
            }

            if (!string.IsNullOrWhiteSpace(options?.Name))
                uri += "(" + Uri.EscapeDataString(options.Name) + ")";

            return Launcher.OpenAsync(uri);
        }
    }

    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class Placemark
    {
        public string CountryCode { get; set; }

        public string Locality { get; set; }

        public string Thoroughfare { get; set; }

        public Location Location { get; set; }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }
}
