using MvvmCross.Droid.Support.V7.RecyclerView;

namespace QuasaDex.Core.Droid
{
    /// <summary>
    /// Base of the recycler adapters whose view types are the layout ids of their rows.
    /// </summary>
    public abstract class NMBaseRecyclerViewAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// The view type of an element that is not shown: it takes no position in the list.
        /// </summary>
        public const int ItemViewTypeSectionIsHidden = -1;
    }
}
