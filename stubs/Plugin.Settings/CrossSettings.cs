// Stand-in for Plugin.Settings (Xam.Plugins.Settings, not served by any package registry): string
// settings kept in a JSON file, so that saved values survive a restart. The phone (stubs/Host)
// chooses the file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        void Remove(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; set; } = new FileSettings("settings.json");
    }

    public class FileSettings : ISettings
    {
        readonly string _path;

        public FileSettings(string path)
        {
            _path = path;
        }

        Dictionary<string, string> Load()
        {
            return File.Exists(_path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path)) : new Dictionary<string, string>();
        }

        /// <summary>
        /// The fileName argument is ignored in this stub, while Plugin.Settings uses it to choose
        /// the preferences file, so here every value shares one JSON file.
        /// </summary>
        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            var values = Load();
            values[key] = value;
            File.WriteAllText(_path, JsonConvert.SerializeObject(values));
            return true;
        }

        public void Remove(string key, string fileName = null)
        {
            var values = Load();
            if (values.Remove(key))
                File.WriteAllText(_path, JsonConvert.SerializeObject(values));
        }
    }
}
