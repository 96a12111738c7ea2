/*
 * Grid layout manager that makes up and down focus moves step through items one at a time in focus
 * order, instead of moving to the item above or below in the grid. It keeps the RecyclerView while
 * attached to a window and uses it as the search root in OnInterceptFocusSearch. While detached,
 * that method returns null and the default focus search runs.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace EvroDex.UI.Droid
{
    public class LtrFocusSearchingGridLayoutManager : GridLayoutManager
    {
        private RecyclerView _recyclerView;
        private readonly FocusFinder _focusFinder = FocusFinder.Instance;   

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java object.
        /// </summary>
        protected LtrFocusSearchingGridLayoutManager(System.IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
        }

        public LtrFocusSearchingGridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public LtrFocusSearchingGridLayoutManager(Context context, int spanCount) 
            : base(context, spanCount)
        {
        }

        public LtrFocusSearchingGridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) 
            : base(context, spanCount, orientation, reverseLayout)
        {
        }

        public override void OnAttachedToWindow(RecyclerView view)
        {
            base.OnAttachedToWindow(view);

            _recyclerView = view;
        }

        public override void OnDetachedFromWindow(RecyclerView view, RecyclerView.Recycler recycler)
        {
            base.OnDetachedFromWindow(view, recycler);

            _recyclerView = null;
        }

        /// <summary>
        /// Returning null leaves the move to the normal focus search, while a non-null view is
        /// focused instead. Left and right moves are always left to the default.
        /// </summary>
        public override View OnInterceptFocusSearch(View focused, int direction)
        {
            View result = null;

            if (_recyclerView != null)
            {
                int focusedIndex = this.GetPosition(this.FindContainingItemView(focused));

                if (direction == View.FocusDown)
                {
                    // Forward search follows the children's focus order, so from the second cell
                    // of a row, down usually goes to the third cell rather than the one below.
                    result = _focusFinder.FindNextFocus(_recyclerView, focused, FocusSearchDirection.Forward);
                    int targetIndex = this.GetPosition(this.FindContainingItemView(result));
                    // A forward search that lands on an earlier position has wrapped around, so
                    // its result is dropped and the default search decides.
                    if (targetIndex < focusedIndex && focusedIndex < ItemCount)
                    { result = null; }
                }
                else if (direction == View.FocusUp)
                {
                    result = _focusFinder.FindNextFocus(_recyclerView, focused, FocusSearchDirection.Backward);
                    int targetIndex = this.GetPosition(this.FindContainingItemView(result));
                    // Mirror case for up: a backward search that lands on a later position is
                    // dropped.
                    if (targetIndex > focusedIndex && focusedIndex >= 0)
                    { result = null; }
                }
            }

            return result;
        }
    }
}
