/*
 * Dialog activity for editing a date and a time of day on EditDateTimeViewModel. The date and time
 * buttons open picker fragments seeded from the view model. OnAttachFragment subscribes to each
 * picker as it attaches, and the picker callbacks write the chosen values back into the view
 * model. Bindings also recolor the seconds and milliseconds fields according to whether the view
 * model accepts the text entered there.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using QuasaDex.Misc.Core.TimeOfDay;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// ConfigurationChanges keeps the activity alive through rotation, keyboard and screen-size
    /// changes instead of recreating it.
    /// </summary>
    [Activity(Theme = "@style/Theme.EvroDex.Dialog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class EditDateTimeView : AbstractDeviceEditByView<EditDateTimeViewModel>
    {
        protected override View OnCreateAlertDialogContentView()
        {
            View view = this.BindingInflate(Resource.Layout.view_edit_datetime, null);
            TextView dateButton = view.FindViewById<TextView>(Resource.Id.DateButton);
            // Each click builds a new picker seeded with the view model's current Date.
            dateButton.Click += (sender, e) =>
            {
                DatePickerDialogFragment dialog = DatePickerDialogFragment.NewInstance(ViewModel.Date);
                dialog.Show(this.FragmentManager, "datePickerFragment");
            };
            TextView timeButton = view.FindViewById<TextView>(Resource.Id.TimeButton);
            timeButton.Click += (sender, e) =>
            {
                TimePickerDialogFragment dialog = TimePickerDialogFragment.NewInstance(ViewModel.Time);
                dialog.Show(this.FragmentManager, "timePickerFragment");
            };
            return view;
        }

        protected override void OnCreateBindings(AlertDialog alertDialog, View contentView)
        {
            base.OnCreateBindings(alertDialog, contentView);
            var set = this.CreateBindingSet<EditDateTimeView, EditDateTimeViewModel>();
            // The view model's AreEnteredSecondsCorrectInput flag is bound to this lambda, which
            // hands each value to SetEditTextTextColor for the seconds field. The lambda captures
            // contentView so it can find the field by id.
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextSeconds, obj))).For("Object")
                 .To((vm) => vm.AreEnteredSecondsCorrectInput);
            set.Bind(new Action<object>((obj) => SetEditTextTextColor(contentView, Resource.Id.EditTextMilliseconds, obj))).For("Object")
                 .To((vm) => vm.AreEnteredMillisecondsCorrectInput);
            set.Apply();
        }

        public override void OnAttachFragment(Fragment fragment)
        {
            base.OnAttachFragment(fragment);

            // Subscribing here instead of right after Show also covers pickers that the fragment
            // manager recreates, whose events no longer have handlers.
            var datePickerFragment = fragment as DatePickerDialogFragment;

            if (datePickerFragment != null)
            {
                datePickerFragment.DateSelected += OnDateSelected;
            }
            else
            {
                var timePickerFragment = fragment as TimePickerDialogFragment;

                if (timePickerFragment != null)
                {
                    timePickerFragment.TimeSelected += OnTimeSelected;
                }
            }
        }

        private void OnDateSelected(object sender, DatePickerDialogFragment.DatePickerEventArgs e)
        {
            // The time part is zeroed and the kind set to Local, because the time of day is edited
            // separately through ViewModel.Time.
            DateTime date = new DateTime(e.Year, e.Month, e.Day, 0, 0, 0, DateTimeKind.Local);
            ViewModel.Date = date;
        }

        private void OnTimeSelected(object sender, TimePickerDialogFragment.TimePickerEventArgs e)
        {
            // The third argument is 0 because the picker supplies only hour and minute.
            TimeOfDay time = new TimeOfDay(e.Hour, e.Minute, 0);
            ViewModel.Time = time;
        }
    }
}
