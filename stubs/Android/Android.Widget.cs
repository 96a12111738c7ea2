// Stand-in for Mono.Android (Android.Widget, Android.Webkit): only the members EvroDex calls. Widgets keep their
// state and read their layout attributes; a TextView runs its input filters on the text it is given and on what the
// keyboard types, as Android's setText and Editable do.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface ICheckable
    {
        bool Checked { get; set; }
    }

    public class TextView : View
    {
        static readonly ISpanned NoText = new SpannableString("");
        string text = "";
        IInputFilter[] filters = new IInputFilter[0];

        // Reads android:text and android:hint (a @string or the text as written) and android:inputType.
        public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            Text = context.Resources.ResolveText(attrs.Android("text"));
            Hint = context.Resources.ResolveText(attrs.Android("hint"));
            InputType = attrs.Android("inputType") is string inputType
                ? (InputTypes)inputType.Split('|').Aggregate(0, (flags, flag) => flags | InputTypeFlags[flag.Trim()]) : this is EditText ? InputTypes.ClassText : 0;
        }

        static readonly Dictionary<string, int> InputTypeFlags = new Dictionary<string, int>
        {
            ["none"] = 0, ["text"] = 1, ["textCapCharacters"] = 0x1001, ["textCapWords"] = 0x2001, ["textCapSentences"] = 0x4001,
            ["textUri"] = 0x11, ["textEmailAddress"] = 0x21, ["textPersonName"] = 0x61,
            ["textPassword"] = 0x81, ["textVisiblePassword"] = 0x91, ["textNoSuggestions"] = 0x80001, ["textMultiLine"] = 0x20001,
            ["number"] = 2, ["numberSigned"] = 0x1002, ["numberDecimal"] = 0x2002, ["numberPassword"] = 0x12, ["phone"] = 3
        };

        public event EventHandler AfterTextChanged;

        public string Hint { get; set; }
        public InputTypes InputType { get; set; }

        // Set text goes through the input filters as new text (Android's setText), then to the text watchers.
        public string Text
        {
            get => text;
            set
            {
                text = Filter(value ?? "", NoText, 0, 0);
                AfterTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetFilters(IInputFilter[] filters) => this.filters = filters;
        public void SetTextColor(Color color) { }

        // The keyboard's edit: text[start, end) replaced by the input, which the input filters see against the
        // text it goes into (Android's Editable.replace); then the text watchers.
        internal void Replace(int start, int end, string input)
        {
            text = text.Substring(0, start) + Filter(input, new SpannableString(text), start, end) + text.Substring(end);
            AfterTextChanged?.Invoke(this, EventArgs.Empty);
        }

        string Filter(string input, ISpanned dest, int dstart, int dend)
        {
            Java.Lang.ICharSequence result = new Java.Lang.String(input);
            foreach (var filter in filters) result = filter.FilterFormatted(result, 0, result.Length(), dest, dstart, dend) ?? result;
            return result.ToString();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs = null) : base(context, attrs) { Focusable = true; }
    }

    // A list row that shows a check (a dialog's single-choice items); a click does not toggle it.
    public class CheckedTextView : TextView, ICheckable
    {
        public CheckedTextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
        public bool Checked { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null) : base(context, attrs) { Clickable = Focusable = true; }
    }

    public class CompoundButton : Button, ICheckable
    {
        bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            if (attrs.Android("checked") is string isChecked) Checked = context.Resources.ResolveBool(isChecked);
        }

        public event EventHandler CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, EventArgs.Empty);
            }
        }

        // A click toggles the check, then calls the click listener.
        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        internal int resource;
        public ImageView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
        public void SetImageResource(int resId) => resource = resId;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { Clickable = Focusable = true; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public Drawable IndeterminateDrawable { get; set; } = new Drawable();
        public virtual int Progress { get; set; }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler ProgressChanged;

        public override int Progress
        {
            get => base.Progress;
            set
            {
                if (base.Progress == value) return;
                base.Progress = value;
                ProgressChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes = 0) : base(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public float Weight { get; set; }
        }
    }

    // month is 0-based, as in Android.
    public class DatePicker : View
    {
        internal int year, month, dayOfMonth;
        public DatePicker(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class TimePicker : View
    {
        internal int hour, minute;
        public TimePicker(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings() { }
        public bool BuiltInZoomControls { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public void SetSupportZoom(bool support) { }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
    }

    class WebResourceRequest : IWebResourceRequest
    {
        public Android.Net.Uri Url { get; set; }
    }

    // No page is fetched or shown here: the view keeps the URL it was asked to load.
    public class WebView : ViewGroup
    {
        internal WebViewClient client;
        internal string url;

        public WebView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();

        public void LoadUrl(string url) => this.url = url;
        public void SetWebViewClient(WebViewClient client) => this.client = client;

        // A tap on a link of the page: the client may take it over, else the view loads it.
        internal void FollowLink(string url)
        {
            if (client?.ShouldOverrideUrlLoading(this, new WebResourceRequest { Url = Android.Net.Uri.Parse(url) }) != true) this.url = url;
        }
    }
}
