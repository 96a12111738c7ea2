/*
 * Gives each grid item margins so that all columns come out the same width and every gap between
 * neighbours equals the spacing. The column is the adapter position modulo the span count. The
 * left and right shares are split so that one item's right plus the next item's left always adds
 * up to the spacing.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace EvroDex.UI.Droid
{
    /// <summary>
    /// Spaces the items of a grid evenly: every column gets the same share of the gaps between
    /// columns and, with includeEdge, of the outer edges too.
    /// </summary>
    public class GridSpacingItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _spanCount;
        private readonly int _spacing;
        private readonly bool _includeEdge;

        public GridSpacingItemDecoration(int spanCount, int spacing, bool includeEdge)
        {
            _spanCount = spanCount;
            _spacing = spacing;
            _includeEdge = includeEdge;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildAdapterPosition(view);
            // Multiplying before dividing keeps the integer rounding small. Example with
            // includeEdge, spacing 30 and 3 columns: the lefts are 30, 20, 10 and the rights are
            // 10, 20, 30, so each inner gap is 10 + 20 = 30.
            int column = position % _spanCount;

            if (_includeEdge)
            {
                outRect.Left = _spacing - column * _spacing / _spanCount;
                outRect.Right = (column + 1) * _spacing / _spanCount;
                if (position < _spanCount)
                {
                    outRect.Top = _spacing;
                }
                outRect.Bottom = _spacing;
            }
            else
            {
                outRect.Left = column * _spacing / _spanCount;
                outRect.Right = _spacing - (column + 1) * _spacing / _spanCount;
                // Without edges only items below the first row get a top gap, so the top row sits
                // flush.
                if (position >= _spanCount)
                {
                    outRect.Top = _spacing;
                }
            }
        }
    }
}
