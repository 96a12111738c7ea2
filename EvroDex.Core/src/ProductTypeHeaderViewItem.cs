namespace EvroDex.Core
{
    /// <summary>
    /// Defines a model that represents a header for a product type in a list of products.
    /// </summary>
    public class ProductTypeHeaderViewItem : ViewItem
    {
        //
        // PUBLIC
        //

        /// <summary>
        /// Creates a new instance of this class with the specified title.
        /// </summary>
        /// <param name="title">The title to display for the product type.</param>
        public ProductTypeHeaderViewItem(string title)
        {
            // The title is set once here. The private setter keeps it fixed after construction.
            this.Title = title;
        }

        /// <summary>
        /// Gets the title of a product type.
        /// </summary>
        public string Title
        {
            get;
            private set;
        }
    }
}
