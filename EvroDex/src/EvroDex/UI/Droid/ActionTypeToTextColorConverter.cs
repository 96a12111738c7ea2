/*
 * Maps an ActionType to a colour resource id rather than to a packed colour: Regular is blue,
 * Normal is green, and any other type is yellow.
 */
using System;
using System.Globalization;
using Android.Graphics;
using MvvmCross.Platform.Converters;
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
    public class ActionTypeToTextColorConverter : MvxValueConverter<ActionType, int>
    {
        protected override int Convert(ActionType value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == ActionType.Regular)
            {
                // The result is a resource id, so a consumer such as TextColorBinding has to
                // resolve it through ColorUtils.GetColor.
                return Resource.Color.fennobex_blue;
            }
            else if (value == ActionType.Normal)
            {
                return Resource.Color.fennobex_green;
            }
            else
            {
                // Any action type other than Regular or Normal is shown in yellow.
                return Resource.Color.fennobex_yellow;
            }           
        }
    }
}
