// Stand-in for Android.Content.ISharedPreferences and Android.Preferences.PreferenceManager (Mono.Android): each
// preferences file is a JSON file under ActivityThread.DataDirectory/shared_prefs/.
using System.Collections.Generic;
using System.IO;
using Android.App;
using Newtonsoft.Json;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly object Lock = new object();
        readonly string _name;

        SharedPreferences(string name) { _name = name; }

        /// <summary>
        /// A new object on every call, and each read loads the file again, where Android keeps one
        /// cached instance per name with its values in memory.
        /// </summary>
        internal static ISharedPreferences Get(string name) => new SharedPreferences(name);

        string FilePath => Path.Combine(ActivityThread.DataPath("shared_prefs"), _name + ".json");

        Dictionary<string, string> Load()
        {
            lock (Lock)
                return File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue) => Load().TryGetValue(key, out var value) ? value : defValue;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences _owner;
            readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

            public Editor(SharedPreferences owner) { _owner = owner; }

            public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { _changes[key] = null; return this; }

            public bool Commit()
            {
                lock (Lock)
                {
                    var values = _owner.Load();
                    foreach (var change in _changes)
                        if (change.Value == null) values.Remove(change.Key);
                        else values[change.Key] = change.Value;
                    File.WriteAllText(_owner.FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
                }
                return true;
            }

            /// <summary>
            /// Writes to disk before returning, where Android's Apply updates memory at once and
            /// writes in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}

namespace Android.Preferences
{
    // Stand-in for android.preference.PreferenceManager.
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context)
            => context.GetSharedPreferences(context.PackageName + "_preferences", Android.Content.FileCreationMode.Private);
    }
}
