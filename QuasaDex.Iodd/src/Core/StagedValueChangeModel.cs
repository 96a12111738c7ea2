/*
 * Holds one pending value change keyed by a value reference's UniqueId string. The three
 * constructors take a reference, a raw id, or another model to copy.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class StagedValueChangeModel
    {
        public StagedValueChangeModel(IValueReference valueReference, object value)
        {
            ValueReferenceUniqueId = valueReference.UniqueId;
            Value = value;
        }

        public StagedValueChangeModel(string valueReferenceUniqueId, object value)
        {
            ValueReferenceUniqueId = valueReferenceUniqueId;
            Value = value;
        }

        /// <summary>
        /// Copies only the id and the Value reference, so a mutable Value object is shared with the
        /// source.
        /// </summary>
        public StagedValueChangeModel(StagedValueChangeModel value)
        {
            ValueReferenceUniqueId = value.ValueReferenceUniqueId;
            Value = value.Value;
        }

        public string ValueReferenceUniqueId { get; set; }

        public object Value { get; set; }
    }
}
