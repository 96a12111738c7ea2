/*
 * Maps an editable flag to a background color resource id: true gives color_background_view and
 * false gives window_background. The caller must resolve the id itself.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace EvroDex.UI.Droid
{
    public class IsEditableToBackgroundColorConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            { return Resource.Color.color_background_view; }
            return Resource.Color.window_background;
        }
    }
}
