// Stand-in for Android.OS.Bundle and IParcelable (Mono.Android): a key-value map that keeps what is put in it.
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(int capacity) { }

        T Get<T>(string key, T defaultValue) => key != null && _values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        /// <summary>
        /// Putting a null key throws here, where Android's Bundle stores it like any other key.
        /// </summary>
        public void PutString(string key, string value) => _values[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public void PutInt(string key, int value) => _values[key] = value;
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public void PutParcelable(string key, IParcelable value) => _values[key] = value;
        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
    }
}
