/*
 * Dialog activity for editing a time span on EditTimeSpanViewModel. It inflates the span layout
 * and, after the base bindings, binds six validity flags (years, days, hours, minutes, seconds and
 * milliseconds) to SetEditTextTextColor for the matching EditText. Each field's text color
 * therefore follows whether its entered text is correct input.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Support.V7.App;
using Android.Views;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
    [Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class EditTimeSpanView : AbstractDeviceEditByView<EditTimeSpanViewModel>
    {
        protected override View OnCreateAlertDialogContentView()
        {
            return this.BindingInflate(Resource.Layout.view_edit_span, null);
        }

        protected override void OnCreateBindings(AlertDialog alertDialog, View contentView)
        {
            // The base class sets up its own bindings first; this method only adds the per-field
            // color bindings on top of them.
            base.OnCreateBindings(alertDialog, contentView);
            var set = this.CreateBindingSet<EditTimeSpanView, EditTimeSpanViewModel>();
            // Each flag is bound to an Action target through the name Object, so a change in the
            // flag calls the lambda with the new value.
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextYears, obj))).For("Object")
                .To((vm) => vm.AreEnteredYearsCorrectInput);
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextDays, obj))).For("Object")
                 .To((vm) => vm.AreEnteredDaysCorrectInput);
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextHours, obj))).For("Object")
                 .To((vm) => vm.AreEnteredHoursCorrectInput);
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextMinutes, obj))).For("Object")
                 .To((vm) => vm.AreEnteredMinutesCorrectInput);
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextSeconds, obj))).For("Object")
                 .To((vm) => vm.AreEnteredSecondsCorrectInput);
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextMilliseconds, obj))).For("Object")
                 .To((vm) => vm.AreEnteredMillisecondsCorrectInput);
            // None of the bindings in the set take effect until Apply runs.
            set.Apply();
        }
    }
}
