/*
 * Hides a view when its bound string is null or empty and shows it otherwise.
 */
using MvvmCross.Platform.Converters;
using Android.Views;
using System.Globalization;
using System;

namespace EvroDex.UI.Droid
{
    public class EmptyStringToGoneConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                // The parameter "invisible" keeps the view's layout space instead of collapsing
                // it.
                if (parameter != null && parameter.Equals("invisible"))
                {
                    return ViewStates.Invisible;
                }
                else
                {
                    return ViewStates.Gone;
                }
            }

            // A string made only of spaces is not empty, so it yields Visible.
            return ViewStates.Visible;
        }
    }
}
