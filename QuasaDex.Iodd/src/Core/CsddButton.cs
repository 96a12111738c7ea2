/*
 * Builds a button model from a button element. It resolves the description and action-started
 * texts, then parses the button's raw value string according to the target variable's datatype,
 * filling Value and a display Label. Only Integer, UInteger and Boolean values are parsed; for any
 * other datatype, or when parsing fails, Value stays null. When no label text comes back, the
 * label is built from the variable's index, optional subindex and value. Both services are taken
 * from the MvvmCross container inside the constructor, so they must be registered before any
 * button is built.
 */
using System;
using System.Linq;
using QuasaDex.Iodd.Csdd;
using MvvmCross.Platform;

namespace QuasaDex.Iodd.Core
{
    public class CsddButton
    {
        private CsddButton(
            ICtxDevice ctxDevice,
            IButtonT button,
            VariableValueReference variableValueReference,
            DatatypeDefinition datatypeDefinition
        )
        {
            var textResolvingService = Mvx.Resolve<INMTextResolvingService>();
            Description = textResolvingService.GetTextForId(ctxDevice, button.Description.textId);
            ActionStartedMessage = textResolvingService.GetTextForId(ctxDevice, button.ActionStartedMessage.textId);
            VariableValueReference = variableValueReference;
            Type = datatypeDefinition.Datatype;
            BitLength = datatypeDefinition.BitLength;

            var valueRepresentationService = Mvx.Resolve<INMValueRepresentationService>();
            if (Type == Datatype.Integer)
            {
                long signed;
                // Unparsable text leaves both Value and Label unset, which sends the button to the
                // index-based label below.
                if (long.TryParse(button.buttonValue, out signed))
                {
                    Value = signed;
                    Label = valueRepresentationService.GetTextualRepresentation(ctxDevice, datatypeDefinition, signed);
                }
            }
            else if (Type == Datatype.UInteger)
            {
                ulong unsigned;
                if (ulong.TryParse(button.buttonValue, out unsigned))
                {
                    Value = unsigned;
                    Label = valueRepresentationService.GetTextualRepresentation(ctxDevice, datatypeDefinition,
                        unsigned);
                }
            }
            else if (Type == Datatype.Boolean)
            {
                // ToBool is case-sensitive. "true" or "1" give true, "false" or "0" give false,
                // and anything else, such as "True", gives null and leaves Value unset.
                var boolValue = button.buttonValue.ToBool();
                if (boolValue.HasValue)
                {
                    // A nullable bool that has a value is boxed as a plain bool, so consumers of
                    // Value see a bool, not a Nullable.
                    Value = boolValue;
                    Label = valueRepresentationService.GetTextualRepresentation(ctxDevice, datatypeDefinition,
                        boolValue.Value);
                }
            }
            // fallback for Key components not being implemented or no proper label found for text Id
            if (string.IsNullOrEmpty(Label))
            {
                // Index 40, subindex 2 and value 1 give "Index 40/2: 1". Without a subindex the
                // result is "Index 40: 1". A null Value leaves the part after the colon empty.
                Label = string.Format("Index {0}{1}: {2}", VariableValueReference.Index,
                    VariableValueReference.SubIndex.HasValue
                        ? string.Format("/{0}", VariableValueReference.SubIndex.Value)
                        : string.Empty,
                    Value);
            }
        }

        /// <summary>
        /// Public entry point. Only the datatype definition of the value definition is used; it
        /// supplies both the datatype and the bit length.
        /// </summary>
        public CsddButton(
            ICtxDevice ctxDevice,
            IButtonT button,
            VariableValueReference variableValueReference,
            IValueDefinition valueDefinition
        ) : this(ctxDevice, button, variableValueReference, valueDefinition.DatatypeDefinition)
        {
        }

        public string Label { get; private set; }
        public string Description { get; private set; }
        public string ActionStartedMessage { get; private set; }
        public object Value { get; private set; }
        public VariableValueReference VariableValueReference { get; private set; }
        public Datatype Type { get; private set; }
        public int BitLength { get; private set; }
    }

    public static class StringExtensionMethods
    {
        /// <summary>
        /// Returns null rather than false for unrecognised text, so a value that cannot be read
        /// stays distinguishable from a false one.
        /// </summary>
        public static bool? ToBool(this string aString)
        {
            if ("true".Equals(aString) || "1".Equals(aString))
            {
                return true;
            }
            if ("false".Equals(aString) || "0".Equals(aString))
            {
                return false;
            }
            return null;
        }
    }
}
