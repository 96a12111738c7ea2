/*
 * Accepts unsigned digits, or with a display format binary, hex or unit-suffixed text; the pattern
 * is matched against each inserted fragment.
 */
using QuasaDex.Iodd.Core;
using System.Text.RegularExpressions;

namespace EvroDex.Core
{
	public class PositiveIntegerNumbersTextInputFilter : RegexTextInputFilter
	{
		const string DefaultRegexPattern = "^(|[0-9]+)$";

		public PositiveIntegerNumbersTextInputFilter() : base(DefaultRegexPattern)
		{
		}

		/// <summary>
		/// Binary is checked before hex and hex before unit. IgnoreCase also lets "a-f" and "H"
		/// pass, and a unit of "mm" gives "^(|[ mm0-9]+)$".
		/// </summary>
		public PositiveIntegerNumbersTextInputFilter(DisplayFormatDefinition displayFormat)
		{
			var pattern = DefaultRegexPattern;
			if (displayFormat.IsBinDisplayFormat)
			{
				pattern = "^(|[ 0-1b]+)$";
			}
			else if (displayFormat.IsHexDisplayFormat)
			{
				pattern = "^(|[0-9A-Fh]+)$";
			}
			else if (!string.IsNullOrEmpty(displayFormat.GetUnitAbbreviation()))
			{
				var escapedUnitSign = displayFormat.GetUnitAbbreviation().Replace("\\", "\\\\");
				pattern = "^(|[ " + escapedUnitSign + "0-9]+)$";
			}
			Regex = new Regex(pattern, RegexOptions.IgnoreCase);
		}
	}
}
