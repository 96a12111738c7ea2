/*
 * Adapts a core ITextInputFilter to Android's IInputFilter, so edits in a TextView are checked by
 * core code. Each edit is split into four parts: the text before, the inserted text, the replaced
 * text and the text after. These go to the core filter, and its answer is turned back into a
 * CharSequence that keeps spans from the source where the source has them.
 */
using Android.Text;
using EvroDex.Core;
using Java.Lang;
using IList = System.Collections.IList;
using String = Java.Lang.String;

namespace EvroDex.UI.Droid
{
    public class CoreBasedInputFilter : Java.Lang.Object, IInputFilter
    {
        private readonly ITextInputFilter _coreInputFilter;

        public CoreBasedInputFilter(ITextInputFilter coreInputFilter)
        {
            _coreInputFilter = coreInputFilter;
        }

        /// <summary>
        /// Android calls this for each edit, with source[start,end) about to replace
        /// dest[dstart,dend). Returning null keeps the edit as typed, and any other value replaces
        /// the inserted text. Example: typing 'x' at the caret in 'ab|c' gives dstart = dend = 2,
        /// so prefix is 'ab', input is 'x', replacedText is '' and postfix is 'c'.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            string result = null;

            string inputSource = source.SubSequenceFormatted(start, end).ToString();
            string inputBefore = dest.SubSequenceFormatted(0, dstart).ToString();
            string inputAfter = dest.SubSequenceFormatted(dend, dest.Length()).ToString();
            string inputReplaced = dest.SubSequenceFormatted(dstart, dend).ToString();

            result = _coreInputFilter.FilterInput(
                prefix: inputBefore,
                input: inputSource,
                postfix: inputAfter,
                replacedText: inputReplaced);

            // A null from the core filter is passed straight through, which tells Android to
            // accept the edit unchanged.
            if (result == null)
            {
                return null;
            }
            else
            {
                ISpanned spanned = source as ISpanned;
                ISpannable spannable = source as ISpannable;

                // Spans are copied from the source range between start and result.Length onto the
                // new string at offset 0, so styling on typed text carries over to the filtered
                // text.
                if (spanned != null)
                {
                    var s = new SpannableString(result);
                    TextUtils.CopySpansFrom(spanned, start, result.Length, null, s, 0);
                    return s;
                }
                else if (spannable != null)
                {
                    var s = new SpannableString(result);
                    TextUtils.CopySpansFrom((ISpanned)spannable, start, result.Length, null, s, 0);
                    return s;
                }
                else
                {
                    // A source without spans gets a plain Java string.
                    return new String(result);
                }
            }
        }
    }
}
