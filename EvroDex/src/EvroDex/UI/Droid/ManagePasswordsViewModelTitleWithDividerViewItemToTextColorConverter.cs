/*
 * Picks the text colour resource id for a password row from its action type and from whether the
 * row can be edited.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
    public class ManagePasswordsViewModelTitleWithDividerViewItemToTextColorConverter : MvxValueConverter<ManagePasswordsViewModelTitleWithDividerViewItem, int>
    {
        protected override int Convert(ManagePasswordsViewModelTitleWithDividerViewItem value, Type targetType, object parameter, CultureInfo culture)
        {
            // Editable Regular rows are blue, editable rows of any other type are green, and any
            // row that cannot be edited is light grey. value must be non-null, since its members
            // are read directly.
            if (value.ActionType == ActionType.Regular)
            {
                if (value.CanBeEdited)
                {
                    return Resource.Color.fennobex_blue;                   
                }
                else
                {
                    return Resource.Color.fennobex_light_gray;
                }
            }
            else
            {
                if (value.CanBeEdited)
                {
                    return Resource.Color.fennobex_green;
                }
                else
                {
                    return Resource.Color.fennobex_light_gray;
                }             
            }
        }
    }
}
