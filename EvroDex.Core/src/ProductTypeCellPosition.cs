/*
 * Names where a product type cell sits: top, middle, bottom, or both top and bottom.
 */
namespace EvroDex.Core
{
    public enum ProductTypeCellPosition
    {
        Top,
        Middle,
        Bottom,
        TopAndBottom
    }
}
