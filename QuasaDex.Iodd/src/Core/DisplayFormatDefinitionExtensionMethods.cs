/*
 * Maps a display format's unit code to its abbreviation through the CSDD unit query service. The
 * service is only resolved and called when a unit code is set; otherwise the result is an empty
 * string.
 */
using MvvmCross.Platform;

namespace QuasaDex.Iodd.Core
{
    public static class DisplayFormatDefinitionExtensionMethods
    {
        public static string GetUnitAbbreviation(this DisplayFormatDefinition displayFormat)
        {
            var unitAbbreviation = string.Empty;
            if (!string.IsNullOrEmpty(displayFormat.UnitCode))
            {
                unitAbbreviation = Mvx.Resolve<INMCsddUnitQueryService>().GetUnitAbbreviationForUnitCode(displayFormat.UnitCode);
            }

            return unitAbbreviation;
        }
    }
}
