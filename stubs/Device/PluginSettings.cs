// Stand-in for Plugin.Settings (not served): the app's settings as one JSON file in the device's
// app data, read on each access and written on each update, so they last across starts like the
// phone's shared preferences.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);

        void AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new JsonFileSettings();

        private class JsonFileSettings : ISettings
        {
            private readonly object fileLock = new object();

            // The device directory can change between starts in one process, so it is looked up each time.
            private static string FileName => Path.Combine(Stubs.Phone.DataDirectory, "settings.json");

            public T GetValueOrDefault<T>(string key, T defaultValue)
            {
                lock (fileLock)
                {
                    var token = Read()[key];
                    return token == null ? defaultValue : token.ToObject<T>();
                }
            }

            public void AddOrUpdateValue<T>(string key, T value)
            {
                lock (fileLock)
                {
                    var settings = Read();
                    // As on the phone, storing null removes the key, so the default is read again.
                    if (value == null)
                        settings.Remove(key);
                    else
                        settings[key] = JToken.FromObject(value);
                    Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                    File.WriteAllText(FileName, settings.ToString(Formatting.Indented));
                }
            }

            private static JObject Read()
            {
                return File.Exists(FileName) ? JObject.Parse(File.ReadAllText(FileName)) : new JObject();
            }
        }
    }
}
