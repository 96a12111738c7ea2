/*
 * true shows the view; false hides it as Gone, or as Invisible when the parameter is "invisible".
 */
using MvvmCross.Platform.Converters;
using Android.Views;
using System.Globalization;
using System;

namespace EvroDex.UI.Droid
{
    public class TrueToVisibleConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                // Invisible keeps the view's space in the layout; Gone removes it.
                if (parameter != null && parameter.Equals("invisible"))
                {
                    return ViewStates.Invisible;
                }
                else
                {
                    return ViewStates.Gone;
                }
            }

            return ViewStates.Visible;
        }
    }
}
