// Stand-in for Mono.Android and the support libraries: namespaces the app imports without using anything in them.
// Each holds one of its Android types, empty, so the imports resolve.
namespace Android.Hardware { public interface ISensorEventListener { } }
namespace Android.Icu.Util { public sealed class ULocale { ULocale() { } } }
namespace Android.Text.Method { public interface ITransformationMethod { } }
namespace Android.Text.Style { public interface IUpdateAppearance { } }
namespace Android.Support.V4.Graphics.Drawable { public static class DrawableCompat { } }
namespace Android.Support.V4.Widget { public static class TextViewCompat { } }
namespace Android.Support.V7.Widget.Helper { public sealed class ItemTouchHelper { ItemTouchHelper() { } } }
namespace Java.Util { public interface IEventListener { } }
