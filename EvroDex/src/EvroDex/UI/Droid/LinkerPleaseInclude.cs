/*
 * Each method only touches members of Android widgets, INotifyCollectionChanged and ICommand,
 * through event subscriptions or property reads and writes. This makes those members referenced in
 * code, so a linker that strips unreferenced members keeps them for MvvmCross bindings that reach
 * them by name at run time. The handlers' effects are not used.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Widget;
using Android.Views;
using Android.Text;

namespace EvroDex.UI.Droid
{
	public class LinkerPleaseInclude
	{
		public void Include(Button button)
		{
			button.Click += (s, e) => { button.Text = button.Text ?? ""; };
		}

		public void Include(ImageButton button)
		{
			button.Click += (s, e) => { button.ContentDescription = button.ContentDescription ?? ""; };
		}

		public void IncludeVisibility(View widget)
		{
			widget.Visibility = widget.Visibility + 1;
		}

		public void Include(CheckBox checkBox)
		{
			//needed to clobber clear method
			checkBox.CheckedChange += (sender, args) => { checkBox.Checked = !checkBox.Checked;};
		}

		public void Include(View view)
		{
			view.Click += (s, e) => { view.ContentDescription = view.ContentDescription ?? ""; };
		}

		public void Include(TextView text)
		{
			text.AfterTextChanged += (sender, args) => { text.Text = text.Text ?? ""; };
			text.Hint = text.Hint ?? "";
		}

		public void Include(CompoundButton cb)
		{
			//needed to clobber clear method
			cb.CheckedChange += (sender, args) => { cb.Checked = !cb.Checked; };
		}
		public void Include(SeekBar sb)
		{
			//needed to clobber Increment / Decrement ProgressBar methods
			sb.ProgressChanged += (sender, args) => { sb.Progress = sb.Progress + 1; };
		}

		public void Include(INotifyCollectionChanged changed)
		{
			//needed for a whole scad of aspects of collection handling
			changed.CollectionChanged += (s, e) => { var f = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex); };
		}

		public void Include(ImageView iv)
		{
			iv.Selected = !iv.Selected;
		}

		public void Include(ICommand command)
		{
			// References CanExecuteChanged, CanExecute and Execute, the members a command binding
			// calls.
			command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
		}
	}
}
