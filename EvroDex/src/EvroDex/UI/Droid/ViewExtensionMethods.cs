/*
 * Extension methods that show or hide the soft keyboard for a view, using the InputMethodManager
 * from the MvvmCross application context. A null view does nothing.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace EvroDex.UI.Droid
{
	public static class ViewExtensionMethods
	{
		public static void OpenSoftKeyboard(this View view)
		{
			if(view != null)
			{
				InputMethodManager imm = GetInputMethodManager();
				imm.ShowSoftInput(view, 0);
			}
		}

		public static void CloseSoftKeyboard(this View view)
		{
			if(view != null)
			{
				InputMethodManager imm = GetInputMethodManager();
				// Hiding uses the view's window token, so the keyboard is hidden for the window
				// that holds the view.
				imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
			}
		}

		private static InputMethodManager GetInputMethodManager()
		{
			var androidGlobals = Mvx.Resolve<IMvxAndroidGlobals>();
			Context context = androidGlobals.ApplicationContext;
			return (InputMethodManager)(context.GetSystemService(Android.Content.Context.InputMethodService));
		}
	}
}
