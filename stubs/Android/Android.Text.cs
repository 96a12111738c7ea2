// Stand-in for Mono.Android (Android.Text, Android.Text.Format): only the members EvroDex calls. Text here carries
// no spans (styling), so copying spans copies nothing.
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Java.Lang;

namespace Android.Text
{
    [System.Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        TextVariationPassword = 0x80,
        TextVariationVisiblePassword = 0x90,
        NumberFlagSigned = 0x1000,
        NumberFlagDecimal = 0x2000,
        TextFlagNoSuggestions = 0x80000
    }

    public enum FromHtmlOptions { ModeLegacy = 0 }

    public interface ISpanned : ICharSequence { }

    public interface ISpannable : ISpanned { }

    public interface IInputFilter
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class SpannableString : Object, ISpannable
    {
        readonly string text;
        public SpannableString(string source) { text = source; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(text.Substring(start, end - start));
        public override string ToString() => text;
    }

    public static class TextUtils
    {
        public static void CopySpansFrom(ISpanned source, int start, int end, Class kind, ISpannable dest, int destoff) { }
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        // The text of the HTML: white space collapsed, line breaks for <br>, a blank line after each paragraph or
        // block, tags dropped and entities decoded.
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</(p|div|h[1-6]|li)\s*>", "\n\n", RegexOptions.IgnoreCase);
            return new SpannableString(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")));
        }
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        // The user has set no preference here, so the locale's time format decides.
        public static bool Is24HourFormat(Context context) => !CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t");
    }
}
