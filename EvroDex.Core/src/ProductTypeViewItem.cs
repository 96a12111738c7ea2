using System;
using System.Windows.Input;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    /// <summary>
    /// Describes the position of a cell inside a section.
    /// </summary>
    public enum ProductTypeCellPosition
    {
        /// <summary>
        /// Top through Bottom set which borders of a cell are rounded inside its section.
        /// </summary>
        Top,
        Middle,
        Bottom,
        /// <summary>
        /// Used when a section has exactly one cell, so both ends are rounded.
        /// </summary>
        TopAndBottom
    }

    /// <summary>
    /// A view-item describing a product type.
    /// </summary>
    public class ProductTypeViewItem : ViewItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProductTypeViewItem()
        {
        }

        /// <summary>
        /// The unique identifier for the youder cell.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The title to be shown in the cell.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The position of the cell inside a section, used to round the borders respectively.
        /// </summary>
        public ProductTypeCellPosition Position { get; set; }

        /// <summary>
        /// Passing a command to be executed when the add-button for the cell is pressed.
        /// </summary>
        public ICommand AddCommand { get; set; }

        /// <summary>
        /// Passing a command to be executed when the buy-button for the cell is pressed. 
        /// </summary>
        public ICommand BuyCommand { get; set; }

        /// <summary>
        /// The title for the add-button.
        /// </summary>
        public String AddButtonTitle
        {
            get { return NMResources.GetString("ProductTypesViewModelAddButtonTitle"); }
        }

        /// <summary>
        /// The title for the buy-button.
        /// </summary>
        public String BuyButtonTitle
        {
            get { return NMResources.GetString("ProductTypesViewModelBuyButtonTitle"); }
        }

        /// <summary>
        /// The title for the add-description-label.
        /// </summary>
        public String AddDescriptionLabelTitle
        {
            get { return NMResources.GetString("ProductTypesViewModelAddDescriptionTitle"); }
        }
    }
}
