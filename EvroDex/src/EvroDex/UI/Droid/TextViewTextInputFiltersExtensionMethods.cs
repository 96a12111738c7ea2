/*
 * Extension methods that turn core ITextInputFilter instances into the Android filter array of a
 * TextView.
 */
using System.Collections.Generic;
using EvroDex.Core;
using Android.Widget;

namespace EvroDex.UI.Droid
{
    public static class TextViewTextInputFiltersExtensionMethods
    {
        public static void SetTextInputFilter(this TextView editText, ITextInputFilter textInputFilter)
        {
            // SetFilters replaces every filter already on the view, such as a length limit, with
            // this single adapter.
            editText.SetFilters(new[] { new CoreBasedInputFilter(textInputFilter) });
        }

        public static void SetTextInputFilters(this TextView editText, IList<ITextInputFilter> textInputFilters)
        {
            // Several filters are first combined into one MultiTextInputFilter, so they can use
            // the same single-adapter path.
            var filter = new MultiTextInputFilter(textInputFilters);
            editText.SetTextInputFilter(filter);
        }
    }
}
