/*
 * Describes how one value is shown and parsed: its datatype, a display format string, and an
 * optional gradient, offset and unit code. Every constructor chains to the one taking the datatype
 * and format. The constructors that read variable, record item and process data elements copy
 * gradient and offset only when the matching Specified flag is set, and leave them null otherwise.
 * Properties are set only in constructors. The format predicates compare DisplayFormat exactly and
 * case-sensitively, so "Dec.2" does not count as Dec. The Dec.x variants are recognised by a
 * regular expression whose captured digit gives the number of decimal places.
 */
namespace QuasaDex.Iodd.Core
{
    public class DisplayFormatDefinition
    {
        public const string DisplayFormatBin = "Bin";
        public const string DisplayFormatHex = "Hex";
        public const string DisplayFormatDec = "Dec";

        // In IO-Link Specifictation 1.1.0 being Appendix A.13.4, Table A.13 the definition of DisplayFormat Dec.x looks like this
        // UIntegerT | name="DisplayFormat" type="xsd:string" fixed="Dec" | | Preferred interpretation: Dec with one decimal place  
        private const string DisplayFormatDecXRegexPattern = @"Dec\.(\d)"; // Escape sequence @ is used for pattern-String since within this expression needs "\"

        public DisplayFormatDefinition(Datatype type)
        {
            Type = type;
        }

        /// <summary>
        /// A null displayFormat is allowed. It makes every format predicate false, which the
        /// formatting service treats as plain decimal output.
        /// </summary>
        public DisplayFormatDefinition(Datatype type, string displayFormat):
            this(type)
        {
            DisplayFormat = displayFormat;
        }

        public DisplayFormatDefinition(Datatype type, string displayFormat, decimal? gradient, decimal? offset, string unitCode):
            this(type, displayFormat)
        {
            Gradient = gradient;
            Offset = offset;
            UnitCode = unitCode;
        }

        public DisplayFormatDefinition(Datatype type, IUIVariableRefT variableRef):
            this(type, variableRef.displayFormat)
        {
            // The Specified flag separates an absent attribute from one present with value zero.
            // Without it, a missing gradient would read as 0 and scale every value to 0.
            Gradient = variableRef.gradientSpecified ? (decimal?)variableRef.gradient : null;
            Offset = variableRef.offsetSpecified ? (decimal?)variableRef.offset : null;
            UnitCode = variableRef.unitCode;
        }
        
        public DisplayFormatDefinition(Datatype type, IUIRecordItemRefT recordItemRef) :
            this(type, recordItemRef.displayFormat)
        {
            // Same copying rule as for variable references: gradient and offset stay null unless
            // their Specified flag is set.
            Gradient = recordItemRef.gradientSpecified ? (decimal?)recordItemRef.gradient : null;
            Offset = recordItemRef.offsetSpecified ? (decimal?)recordItemRef.offset : null;
            UnitCode = recordItemRef.unitCode;
        }
        
        public DisplayFormatDefinition(Datatype type, IProcessDataInfoT processDataInfo) :
            this(type, processDataInfo.displayFormat)
        {
            // Process data and its record items follow the same rule, so absent scaling attributes
            // never reach the formatter as zero.
            Gradient = processDataInfo.gradientSpecified ? (decimal?)processDataInfo.gradient : null;
            Offset = processDataInfo.offsetSpecified ? (decimal?)processDataInfo.offset : null;
            UnitCode = processDataInfo.unitCode;
        }
        
        public DisplayFormatDefinition(Datatype type, IProcessDataRecordItemInfoT processDataInfo) :
            this(type, processDataInfo.displayFormat)
        {
            Gradient = processDataInfo.gradientSpecified ? (decimal?)processDataInfo.gradient : null;
            Offset = processDataInfo.offsetSpecified ? (decimal?)processDataInfo.offset : null;
            UnitCode = processDataInfo.unitCode;
        }

        public Datatype Type { get; private set; }

        public string DisplayFormat { get; private set; }

        public bool IsBinDisplayFormat
        {
            get { return string.Equals(DisplayFormat, DisplayFormatBin); }
        }

        public bool IsHexDisplayFormat
        {
            get { return string.Equals(DisplayFormat, DisplayFormatHex); }
        }

        public bool IsDecDisplayFormat
        {
            get { return string.Equals(DisplayFormat, DisplayFormatDec); }
        }

        public bool IsAnyDecXDisplayFormat
        {
            // The pattern is not anchored, so it matches wherever "Dec." followed by a digit
            // appears. The null check returns false instead of letting Regex.Match throw on a null
            // input.
            get { return DisplayFormat != null && System.Text.RegularExpressions.Regex.Match(DisplayFormat, DisplayFormatDecXRegexPattern).Success; }
        }

        public decimal? Gradient { get; private set; }

        public decimal? Offset { get; private set; }

        public string UnitCode { get; private set; }

        public bool IsDecXDisplayFormat(out int numberOfDecimalPlaces)
        {
            // The out value is 0 whenever false is returned, including for a null or empty format.
            numberOfDecimalPlaces = 0;

            if (string.IsNullOrEmpty(DisplayFormat))
            {
                return false;
            }

            var match = System.Text.RegularExpressions.Regex.Match(DisplayFormat, DisplayFormatDecXRegexPattern);
            if (match.Success)
            {
                string decimalNumberValue = match.Groups[1].Value;
                // The group captures exactly one digit, so this parse cannot fail and the result
                // lies between 0 and 9. For example, "Dec.3" gives 3.
                numberOfDecimalPlaces = int.Parse(decimalNumberValue);

                return true;
            }

            return false;
        }
    }
}
