/*
 * Chooses the layout from device info: split views for the products and more tabs, and a popover
 * for filters, are used only on an iOS tablet. Each property reads the device info on every call,
 * so nothing is cached.
 */
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace EvroDex.Core
{
    public class ViewStructureService : IViewStructureService
    {
        private readonly INMDeviceInfoService _deviceInfoService;

        public ViewStructureService(INMDeviceInfoService deviceInfoService)
        { 
            _deviceInfoService = deviceInfoService;
        }

        public bool UseSplitViewForProductsTab 
        {
            get 
            { 
                return ((_deviceInfoService.FormFactor == NMFormFactor.Tablet) && 
                            (_deviceInfoService.Platform == NMPlatform.Ios)); 
            }
        }
            
        public bool UseSplitViewForMoreTab 
        {
            get 
            { 
                return ((_deviceInfoService.FormFactor == NMFormFactor.Tablet) && 
                            (_deviceInfoService.Platform == NMPlatform.Ios)); 
            }
        }

        /// <summary>
        /// Uses the same test as the two split-view properties, so all three are true or false
        /// together.
        /// </summary>
        public bool UsePopoverForFilters
        {
            get 
            { 
                return ((_deviceInfoService.FormFactor == NMFormFactor.Tablet) &&
                         (_deviceInfoService.Platform == NMPlatform.Ios)); 
            }
        }
    }
}
