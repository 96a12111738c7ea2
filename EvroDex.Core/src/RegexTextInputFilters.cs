/*
 * Regex filters that limit typed numeric text to a set of allowed characters. The set depends on
 * the display format: binary, hex, unit-suffixed, or plain. Each pattern also accepts the empty
 * string, and it checks which characters appear, not their order. IgnoreCase lets hex letters and
 * the 'b' and 'h' markers be typed in either case.
 */
using System.Text.RegularExpressions;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
    public class SignedIntegerNumbersTextInputFilter : RegexTextInputFilter
    {
        const string DefaultRegexPattern = "^(|[-0-9]+)$";

        public SignedIntegerNumbersTextInputFilter() 
            : base(DefaultRegexPattern)
        {
        }

        /// <summary>
        /// This constructor sets Regex itself instead of passing a pattern to the base constructor.
        /// The checks run in order, so a binary format wins over hex, and both ignore any unit.
        /// </summary>
        public SignedIntegerNumbersTextInputFilter(DisplayFormatDefinition displayFormat)                    
        {
            var pattern = DefaultRegexPattern;
            if (displayFormat.IsBinDisplayFormat)
            {
                pattern = "^(|[ 0-1b]+)$";
            }
            else if (displayFormat.IsHexDisplayFormat)
            {
                // The hex set has no minus sign, so negative values can only be typed in the
                // decimal forms.
                pattern = "^(|[0-9A-Fh]+)$";
            }
            else if (!string.IsNullOrEmpty(displayFormat.GetUnitAbbreviation()))
            {
                // Some device use the same representation of "µ" and "\m"
                // Thus the Backslash has to be escaped
                string unit = displayFormat.GetUnitAbbreviation().Replace("\\","\\\\");
                // Each character of the unit joins the character class on its own. For example, a
                // unit of "mA" allows the letters 'm' and 'a' anywhere among the digits, the space
                // and the minus sign.
                pattern = "^(|[- " + unit + "0-9]+)$";
            }
            Regex = new Regex(pattern, RegexOptions.IgnoreCase);
        }
    }

    public class FloatNumbersTextInputFilter : RegexTextInputFilter
    {
        public FloatNumbersTextInputFilter(DisplayFormatDefinition displayFormat)                    
        {
            // Both comma and dot are accepted as the decimal separator.
            var pattern = "^(|[-,.0-9]+)$";
            if (!string.IsNullOrEmpty(displayFormat.GetUnitAbbreviation()))
            {
                // Some device use the same representation of "µ" and "\m"
                // Thus the Backslash has to be escaped
                string unit = displayFormat.GetUnitAbbreviation().Replace("\\","\\\\");
                pattern = "^(|[- ,."+ unit +"0-9]+)$";
            }
            Regex = new Regex(pattern, RegexOptions.IgnoreCase);
        }
    }
}
