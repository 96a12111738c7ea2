namespace EvroDex.Core
{
    /// <summary>
    /// Available View States for the products overview. A view state defines which subset of the overall products list
    ///     is shown in the overview.
    /// </summary>
    public enum ProductsViewModelViewState
    {
        /// <summary>
        /// Each value names a subset of the overall products list shown in the overview; the first
        /// is the full list.
        /// </summary>
        AllProducts,
        MyConfiguredProducts,
    }
}
