/*
 * Compares user levels by their enum order and converts a level to its CSDD byte value.
 */
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
    public static class UserLevelExtensionMethods
    {
        public static bool IsAtLeastObserver(this UserLevel userLevel)
        {
            // These checks rely on the enum's numeric order, so reordering the UserLevel members
            // changes every result.
            return userLevel >= UserLevel.Observer;
        }

        public static bool IsAtLeastMaintenance(this UserLevel userLevel)
        {
            return userLevel >= UserLevel.Maintenance;
        }

        public static bool IsAtLeastSpecialist(this UserLevel userLevel)
        {
            return userLevel >= UserLevel.Specialist;
        }

        public static bool IsAtLeastManufacturer(this UserLevel userLevel)
        {
            return userLevel >= UserLevel.Manufacturer;
        }

        // The csdd user level values start at 1
        public static byte ToCsddUserLevelValue(this UserLevel userLevel)
        {
            // An enum member with underlying value 2 becomes byte 3.
            return (byte)((int)userLevel + 1);
        }
    }
}
