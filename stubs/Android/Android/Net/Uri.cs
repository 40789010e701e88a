// Stand-in for Android.Net.Uri (Mono.Android), parsed with System.Uri where it is absolute.
using System;
using System.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string _text;
        readonly System.Uri _uri;

        Uri(string text)
        {
            _text = text ?? string.Empty;
            System.Uri.TryCreate(_text, UriKind.Absolute, out _uri);
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Scheme => _uri?.Scheme ?? (_text.Contains(':') ? _text.Substring(0, _text.IndexOf(':')) : null);
        public string Authority => _uri != null && !string.IsNullOrEmpty(_uri.Authority) ? _uri.Authority : null;
        public string Path => _uri != null ? System.Uri.UnescapeDataString(_uri.AbsolutePath) : null;
        /// <summary>
        /// The path is decoded before it is split, so an encoded slash (%2F) splits segments here,
        /// where Android splits first.
        /// </summary>
        public string LastPathSegment => Path?.Split('/').LastOrDefault(s => s.Length > 0);

        public string GetQueryParameter(string key)
        {
            var query = _uri?.Query;
            if (string.IsNullOrEmpty(query)) return null;
            foreach (var part in query.TrimStart('?').Split('&'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (System.Uri.UnescapeDataString(pair[0]) == key)
                    return pair.Length > 1 ? System.Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty;
            }
            return null;
        }

        public override string ToString() => _text;
    }
}
