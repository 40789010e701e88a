// Stand-in for Android.Graphics.Color (Mono.Android): an ARGB value.
using System;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int _argb;

        public Color(int argb) { _argb = argb; }
        public Color(byte r, byte g, byte b, byte a) { _argb = (a << 24) | (r << 16) | (g << 8) | b; }

        public byte A => (byte)((_argb >> 24) & 0xFF);
        public byte R => (byte)((_argb >> 16) & 0xFF);
        public byte G => (byte)((_argb >> 8) & 0xFF);
        public byte B => (byte)(_argb & 0xFF);

        public int ToArgb() => _argb;

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static implicit operator int(Color color) => color._argb;

        public bool Equals(Color other) => _argb == other._argb;
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => _argb;
        public static bool operator ==(Color left, Color right) => left._argb == right._argb;
        public static bool operator !=(Color left, Color right) => left._argb != right._argb;
        public override string ToString() => $"#{_argb:X8}";
    }
}
