// Stand-in for Mono.Android (Android.Graphics, Android.Graphics.Drawables): only the members EvroDex calls. Nothing
// is drawn here.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object { }

    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public int ToArgb() => argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha << 24 | red << 16 | green << 8 | blue);
        public static int GetAlphaComponent(int color) => (color >> 24) & 0xff;
        public static int GetRedComponent(int color) => (color >> 16) & 0xff;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;
        public static int GetBlueComponent(int color) => color & 0xff;
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { SrcIn = 5 }
    }

    public sealed class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left, Top, Right, Bottom;
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        // This stand-in's drawables share no state, so this one is already its own.
        public Drawable Mutate() => this;
        /// <summary>
        /// Empty in this stub: the color filter is dropped. Android's Drawable.setColorFilter sets
        /// a filter that tints everything the drawable draws afterwards.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
    }
}
