/*
 * Maps a unit code string to its abbreviation, using the unit collection of the standard
 * definitions.
 */
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMCsddUnitQueryService : INMCsddUnitQueryService
    {
        private readonly INMCsddStandardService _standardService;

        public NMCsddUnitQueryService(INMCsddStandardService standardService)
        {
            _standardService = standardService;
        }

        public string GetUnitAbbreviationForUnitCode(string unitCodeString)
        {
            ushort unitCode;
            // Only text that parses as a 16-bit unsigned number is looked up. Non-numeric text,
            // out-of-range text and unknown codes all throw IdNotFoundException.
            if (ushort.TryParse(unitCodeString, out unitCode))
			{
                var unit = _standardService
                    .CtxStandard
                    .ProfileBody
                    .DeviceFunction
                    .UnitCollection
                    .Unit
                    .FirstOrDefault(u => u.code == unitCode);
                if (unit != null)
                {
                    return unit.abbr;
                }
            }
            throw new IdNotFoundException("Unit with code " + unitCodeString + " not found");
        }
    }
}
