/*
 * Turns a value into the text shown for it, choosing between the datatype's textual representation
 * and the display format. A null value yields the default value string. The display format wins
 * when the value has no textual representation, or when the format sets a format string, a
 * gradient or an offset.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMValueDisplayStringService : INMValueDisplayStringService
    {
        private readonly INMValueRepresentationService _valueRepresentationService;
        private readonly INMCsddDisplayFormatService _displayFormatService;

        public NMValueDisplayStringService(INMValueRepresentationService valueRepresentationService, INMCsddDisplayFormatService displayFormatService)
        {
            _valueRepresentationService = valueRepresentationService;
            _displayFormatService = displayFormatService;
        }

        public string GetDisplayString(ICtxDevice ctxDevice, object value, DatatypeDefinition datatypeDefinition, DisplayFormatDefinition displayFormat, string defaultValueString)
        {
            if (value != null)
            {
                // The display format is inspected only when a textual representation exists, so in
                // that case it must not be null.
                if (!_valueRepresentationService.HasTextualRepresentation(ctxDevice, datatypeDefinition, value) ||
                    ShouldUseDisplayFormat(displayFormat))
                {
                    // The bit length goes with the value so the format service knows the
                    // datatype's size.
                    return _displayFormatService.CreateStringForValue(value, displayFormat, datatypeDefinition.BitLength);
                }
                else
                {
                    return _valueRepresentationService.GetTextualRepresentation(ctxDevice, datatypeDefinition, value);
                }
            }

            return defaultValueString;
        }

        private bool ShouldUseDisplayFormat(DisplayFormatDefinition displayFormat)
        {
            return !string.IsNullOrEmpty(displayFormat.DisplayFormat) ||
                   displayFormat.Gradient.HasValue ||
                   displayFormat.Offset.HasValue;
        }
    }
}
