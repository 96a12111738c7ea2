/*
 * Binding converter that returns the logical negation of a bool; only the forward direction is
 * defined here.
 */
using System;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace EvroDex.Core
{
    public class BoolInverterConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
