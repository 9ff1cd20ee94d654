// Stand-in for Android.Net.Uri (Mono.Android): an address handed in an Intent (web page, store entry, app settings).
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public string Scheme
        {
            get
            {
                var colon = _text.IndexOf(':');
                return colon > 0 ? _text.Substring(0, colon) : null;
            }
        }

        public string Host => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? uri.Host : null;

        /// <summary>
        /// The path is System.Uri's AbsolutePath, which stays percent-escaped, whereas Android's
        /// getPath gives it decoded.
        /// </summary>
        public string Path => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? uri.AbsolutePath : null;

        public override string ToString() => _text;

        public override bool Equals(object obj) => obj is Uri other && other._text == _text;

        public override int GetHashCode() => _text.GetHashCode();
    }
}
