/*
 * Holds read-write preferences: filtered category names and a Bluetooth permission request flag.
 */
using System.Collections.Generic;

namespace EvroDex.Core
{
    public interface IUserPreferencesService
    {
        IList<string> FilteredCategories { get; set; }

        bool HasInitiallyRequestedBluetoothPermission { get; set; }
    }
}
