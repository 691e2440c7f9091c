// Stands in for Android.Graphics' Color and Typeface, the framework's Android.Resource ids, and the
// namespaces that TorvaDor.Droid's files import without naming anything in them (Android.Graphics.Drawables,
// Android.Runtime): a namespace that holds no type does not reach another assembly.
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(byte r, byte g, byte b, byte a)
        {
            this._argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public static Color White => new Color(255, 255, 255, 255);
    }

    public class Typeface
    {
        private Typeface()
        {
        }

        /// <summary>
        /// Fonts are missing art: a placeholder, and no font file is read.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            return new Typeface();
        }
    }
}

namespace Android.Graphics.Drawables
{
    internal static class NamespaceMarker
    {
    }
}

namespace Android.Runtime
{
    internal static class NamespaceMarker
    {
    }
}

namespace Android
{
    public sealed class Resource
    {
        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}
