/*
 * Maps a bool to a color resource id: true gives textColorPrimary and false gives
 * textColorPrimaryDark. It returns the id, not a resolved color, so whoever consumes it must
 * resolve it with a Context.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace EvroDex.UI.Droid
{
    public class BoolToTextColorConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            { return Resource.Color.textColorPrimary; }
            return Resource.Color.textColorPrimaryDark;
        }
    }
}
