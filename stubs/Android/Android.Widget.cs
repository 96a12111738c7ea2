// Stand-in for Mono.Android (Android.Widget, Android.Webkit): only the members EvroDex calls. Widgets keep their
// state; a TextView runs its input filters on the text it is given, as Android's setText does.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        static readonly ISpanned NoText = new SpannableString("");
        string text = "";
        IInputFilter[] filters = new IInputFilter[0];
        internal Color? textColor;

        public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler AfterTextChanged;

        public string Hint { get; set; }
        public InputTypes InputType { get; set; }

        public string Text
        {
            get => text;
            set
            {
                Java.Lang.ICharSequence result = new Java.Lang.String(value ?? "");
                foreach (var filter in filters) result = filter.FilterFormatted(result, 0, result.Length(), NoText, 0, 0) ?? result;
                text = result.ToString();
                AfterTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetFilters(IInputFilter[] filters) => this.filters = filters;
        public void SetTextColor(Color color) => textColor = color;
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            Focusable = true;
            InputType = InputTypes.ClassText;
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null) : base(context, attrs) { Clickable = Focusable = true; }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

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

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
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
        internal bool supportZoom = true;
        internal WebSettings() { }
        public bool BuiltInZoomControls { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public void SetSupportZoom(bool support) => supportZoom = support;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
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
    }
}
