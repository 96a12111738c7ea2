/*
 * Turns an image name into a drawable resource id by looking the name up in the app's own package.
 */
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid;
using System;
using System.Globalization;

namespace EvroDex.UI.Droid
{
    public class ImageNameToDrawableIdConverter : MvxValueConverter<string, int>
    {
        private Context Context
        {
            get => Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
        }

        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Resource names are lowercase, so "Ic_Close" is looked up as "ic_close".
                // GetIdentifier returns 0 when no drawable has that name, the same result as a
                // null input.
                string transformedValue = value.ToLowerInvariant();
                var drawableId = Context.Resources.GetIdentifier(transformedValue, "drawable", Context.PackageName);
                return drawableId;
            }

            return 0;
        }
    }
}
