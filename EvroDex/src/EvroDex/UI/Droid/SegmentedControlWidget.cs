/*
 * Two-segment switch painted by FennobexSegmentedControl.DrawControl, which draws both titles and
 * the highlighted segment across the whole view from ViewModelViewState and the two title
 * properties. Two equal-weight buttons fill the layout only to catch taps; each tap runs its
 * command and asks for a redraw. Setting any of the three properties also invalidates the view, so
 * the drawing follows the bound values. Both commands must be assigned before the user taps.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvroDex.Core;
using Bindings.WelteNex.Fennobex;
using MvvmCross.Core.ViewModels;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// Register gives the class this Java name, which layout files use to inflate it.
    /// </summary>
    [Register("evrodex.ui.droid.SegmentedControlWidget")]
    public class SegmentedControlWidget : LinearLayout
    {
        public IMvxCommand SelectAllProductsCommand { get; set; }
        public IMvxCommand SelectMyConfiguredProductsCommand { get; set; }

        #region Constructors

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object; Init is not run here,
        /// so no buttons are added.
        /// </summary>
        public SegmentedControlWidget(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public SegmentedControlWidget(Context context) : base(context)
        {
            Init(context);
        }

        public SegmentedControlWidget(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public SegmentedControlWidget(Context context, IAttributeSet attrs, int defStyleAttrib) : base(context, attrs, defStyleAttrib)
        {
            Init(context);
        }

        public SegmentedControlWidget(Context context, IAttributeSet attrs, int defStyleAttrib, int defStyleRes) : base(context, attrs, defStyleAttrib, defStyleRes)
        {
            Init(context);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The segment drawn as active comes from this value; the widget itself never changes it.
        /// </summary>
        private ProductsViewModelViewState _viewModelViewState;
        public ProductsViewModelViewState ViewModelViewState
        {
            get => _viewModelViewState;

            set
            {
                _viewModelViewState = value;
                Invalidate();
            }
        }


        private string _firstButtonTitle;
        public string FirstButtonTitle
        {
            get => _firstButtonTitle;

            set
            {
                _firstButtonTitle = value;
                Invalidate();
            }
        }

        private string _secondButtonTitle;
        public string SecondButtonTitle
        {
            get => _secondButtonTitle;

            set
            {
                _secondButtonTitle = value;
                Invalidate();
            }
        }

        #endregion

        private Context _ctx;

        /// <summary>
        /// Every constructor except the handle one calls Init; it keeps the context for later use
        /// in OnDraw.
        /// </summary>
        private void Init(Context ctx)
        {
            _ctx = ctx;
            // A LinearLayout, as a ViewGroup, skips OnDraw by default; this call turns drawing on
            // so that DrawControl runs.
            SetWillNotDraw(false);


            // Button 1

            var button1 = new Button(ctx);
            button1.SetBackgroundResource(Resource.Drawable.FennobexSegmentedControlButtonBackground);
            button1.Click += (object sender, System.EventArgs e) =>
            {
                SelectAllProductsCommand.Execute();
                // This redraws with the current ViewModelViewState; the highlight moves only once
                // that property has been changed, for example through binding.
                Invalidate();
            };

            // MatchParent with weight 1 on both buttons splits the width evenly, so each button
            // covers one segment.
            var button1LayoutParams = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            button1LayoutParams.Weight = 1;
            button1.LayoutParameters = button1LayoutParams;
            AddView(button1);


            // Button 2

            var button2 = new Button(ctx);
            button2.SetBackgroundResource(Resource.Drawable.FennobexSegmentedControlButtonBackground);
            button2.Click += (object sender, System.EventArgs e) =>
            {
                SelectMyConfiguredProductsCommand.Execute();
                Invalidate();
            };

            var button2LayoutParams = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            button2LayoutParams.Weight = 1;
            button2.LayoutParameters = button2LayoutParams;
            AddView(button2);
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Child views are drawn after OnDraw, so the button backgrounds are layered over what
            // DrawControl paints.
            base.OnDraw(canvas);

            if (canvas != null)
            {
                var width = MeasuredWidth;
                var height = MeasuredHeight;

                // The frame covers the measured size, and Stretch fits the drawing to it.
                var frame = new RectF(0, 0, width, height);

                FennobexSegmentedControl.DrawControl(
                    canvas,
                    _ctx,
                    frame,
                    FennobexSegmentedControl.ResizingBehavior.Stretch,
                    FirstButtonTitle,
                    SecondButtonTitle,
                    IsAllProductsActivatedForViewState(ViewModelViewState));
            }
        }

        /// <summary>
        /// The left segment is active only in AllProducts; every other state highlights the right
        /// segment.
        /// </summary>
        private bool IsAllProductsActivatedForViewState(ProductsViewModelViewState viewState)
        {
            return viewState == ProductsViewModelViewState.AllProducts;
        }
    }
}
