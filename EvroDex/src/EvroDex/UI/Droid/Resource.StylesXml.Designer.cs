#pragma warning disable 1591

namespace EvroDex.UI.Droid
{
	// Aapt, The Android Asset Packaging Tool, generated this file.

	public partial class Resource
	{
		public partial class Style
		{
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}

		public partial class Xml
		{
			// aapt resource value: 0x7f080000
			public const int FilePaths = 2131230720;

			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
