using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Core
{
    /// <summary>
    /// Converts between values and their text form by a display format, in both directions.
    /// </summary>
    public interface INMCsddDisplayFormatService
    {
        /// <summary>
        /// Value may be null; bitLength, when given, tells the formatter the width of the value.
        /// </summary>
        string CreateStringForValue([AllowNull] object value, DisplayFormatDefinition displayFormat,
                                    int? bitLength = null);

        /// <summary>
        /// Returns false instead of throwing when the text cannot be parsed; bitLength, when given,
        /// tells the parser the width of the value.
        /// </summary>
        bool TryCreateValueForString(string valueString, DisplayFormatDefinition displayFormat, out object value,
                                     int? bitLength = null);
    }
}
