namespace EvroDex.Core
{
    /// <summary>
    /// Service interface to decouple usage of <see cref="DeviceInfo" /> and make it mockable in tests.
    /// </summary>
    public interface IViewStructureService
    {
        /// <summary>
        /// Determines whether the split view should be used for the products tab.
        /// </summary>
        /// <value><c>true</c> if the split view should be used for the products tab; otherwise, <c>false</c>.</value>
        bool UseSplitViewForProductsTab { get; }

        /// <summary>
        /// Determines whether the split view should be used for the more tab.
        /// </summary>
        /// <value><c>true</c> if the split view should be used for the more tab; otherwise, <c>false</c>.</value>
        bool UseSplitViewForMoreTab { get; }

        /// <summary>
        /// Determines whether a popover should be used for the filters.
        /// </summary>
        /// <value><c>true</c> if using popover for filters; otherwise, <c>false</c>.</value>
        bool UsePopoverForFilters { get; }
    }
}
