/*
 * Opens files from the app's assets through the application context resolved from MvvmCross, and
 * builds android.resource URIs from the package name.
 */
using System.IO;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
	public class AssetFileStreamService : IAssetFileStreamService
	{
		public Stream Open(string assetPath)
		{
			var androidGlobals = Mvx.Resolve<IMvxAndroidGlobals>();
			Context context = androidGlobals.ApplicationContext;
			
			// Any failure, such as a missing asset, returns null instead of throwing, so callers
			// must check for null.
			try
			{
				return context.Assets.Open(assetPath);
			}
			catch
			{
				return null;
			}
		}
			
		public string PathForAssetWithName(string assetName)
		{
			return "android.resource://" + Android.App.Application.Context.PackageName + "/" + assetName;
		}
	}
}
