// Stand-in for Xamarin.Essentials.Preferences: string preferences persisted as JSON in a file.
// The file is preferences.json in the folder named by the CUSTOMERMOBILE_DATA environment variable,
// else in ~/.customermobile (on a phone it is the app's own shared preferences).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object Lock = new object();

        static string FilePath
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("CUSTOMERMOBILE_DATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".customermobile");
                return Path.Combine(folder, "preferences.json");
            }
        }

        static Dictionary<string, string> Load()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        public static string Get(string key, string defaultValue)
        {
            lock (Lock)
                return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (Lock)
            {
                var values = Load();
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }
    }
}
