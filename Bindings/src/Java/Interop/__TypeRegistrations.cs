using System;
using Android.Runtime;

namespace Java.Interop
{
	// This class is a replacement for Java.Interop.TypeManager
	// The JIT cannot optimize the original TypeManager class, as it has a static constructor.
	// The static constructor is needed to register all Java types in the assembly,
	// but we do not need this, as we preregister the types at build/bind time.
	// So we can replace the class completely.
	// See also https://bugzilla.xamarin.com/show_bug.cgi?id=38587
	internal class __TypeRegistrations
	{

		/// <summary>
		/// Empty arrays register no package-to-type mappings, so lookups in this assembly rely on
		/// the preregistered types alone.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[] {  }, new Converter<string, Type> [] {  });
		}

		static Type Lookup (string [] mappings, string javaType)
		{
			string type = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no mapping yields null here rather than an exception.
			if (type == null) {
				return null;
			}
			return Type.GetType (type);
		}
	}
}
