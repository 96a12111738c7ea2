/*
 * Resolves colour resources into Android.Graphics.Color values.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V4.Content;

namespace EvroDex.UI.Droid
{
    public static class ColorUtils
    {
        public static Color GetColor(Context context, int resourceId)
        {
            
            var colorFromResource = ContextCompat.GetColor(context, resourceId);
            // FromArgb splits the packed int into channels; for example, 0xFF336699 gives alpha
            // 255, red 51, green 102 and blue 153.
            return FromArgb( colorFromResource);
        }

        public static Color FromArgb(int argbColor)
        {
            return Color.Argb(Color.GetAlphaComponent(argbColor), Color.GetRedComponent(argbColor), Color.GetGreenComponent(argbColor), Color.GetBlueComponent(argbColor));
        }
    }
}
