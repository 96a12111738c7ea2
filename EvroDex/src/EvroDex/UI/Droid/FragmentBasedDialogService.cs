/*
 * Shows the choices of a DialogService request as a SingleChoiceListDialogFragment on the current
 * top activity. The picked index goes to onConfirm and a cancellation goes to onCancel.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Android.Support.V7.App;
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
	public class FragmentBasedDialogService : DialogService
	{
		private AppCompatActivity CurrentActivity
		{
			get
			{
				// This is null when there is no top activity or it is not an AppCompatActivity.
				// ShowDialog then logs an error and shows nothing.
				return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity as AppCompatActivity;
			}
		}

		protected override void ShowDialog (int selectedIndex, string message, string cancelButtonTitle, string destructiveButtonTitle, string[] otherButtonTitles, Action<int> onConfirm, Action onCancel)
		{
			var currentActivity = this.CurrentActivity;
			if (currentActivity != null)
			{
				string[] choices;

				// A destructive title is appended as the last choice. For example, others
				// {"A","B"} with destructive "D" gives {"A","B","D"}, so picking D reports index
				// 2.
				if (String.IsNullOrEmpty(destructiveButtonTitle))
				{
					choices = otherButtonTitles;
				}
				else
				{
					choices = new string[otherButtonTitles.Length + 1];
					Array.Copy(otherButtonTitles, choices, otherButtonTitles.Length);
					choices[choices.Length - 1] = destructiveButtonTitle;
				}

				var actionSheetFragment = SingleChoiceListDialogFragment.CreateFragment(selectedIndex, message, choices, cancelButtonTitle);
				actionSheetFragment.ItemSelected += (sender, e) => onConfirm(e.SelectedItemPosition);
				actionSheetFragment.Canceled += (sender, e) => 
				{ 
					if (onCancel != null)
					{
						onCancel();
					}
				};

				actionSheetFragment.Show(this.CurrentActivity.FragmentManager, CreateRandomTag());
			}
			else
			{
				Mvx.Error("Cannot show dialog without current ActionBarActivity instance");
			}
		}

		/// <summary>
		/// The random suffix gives each shown fragment its own tag.
		/// </summary>
		private static string CreateRandomTag()
		{
			return "ActionSheetDialog-" + new System.Random().Next();
		}
	}
}
