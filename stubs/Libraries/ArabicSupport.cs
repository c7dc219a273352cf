// Plain stand-in for ArabicSupport: ArabicFixer.Fix only reverses the characters into the visual order a
// left-to-right renderer needs; it has no glyph shaping tables (letters keep their isolated forms).
using System;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str)
        {
            if (str == null) return null;
            var a = str.ToCharArray();
            Array.Reverse(a);
            return new string(a);
        }
    }
}
