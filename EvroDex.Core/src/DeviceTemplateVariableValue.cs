/*
 * Pairs a value reference's UniqueId with a value for storing in device templates, converting to
 * and from StagedValueChangeModel.
 */
using Newtonsoft.Json;

using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
    public class DeviceTemplateVariableValue
    {
        private DeviceTemplateVariableValue()
        {
        }

        public DeviceTemplateVariableValue(IValueReference valueReference, object value)
        {
            ValueReferenceUniqueId = valueReference.UniqueId;
            Value = value;
        }

        public DeviceTemplateVariableValue(StagedValueChangeModel value)
        {
            ValueReferenceUniqueId = value.ValueReferenceUniqueId;
            Value = value.Value;
        }

        [JsonProperty(PropertyName = "ValueReferenceUniqueId")]
        public string ValueReferenceUniqueId { get; set; }

        /// <summary>
        /// Type names are written for Value and its items, so an object-typed value is read back as
        /// its original concrete type.
        /// </summary>
        [JsonProperty(PropertyName = "Value", TypeNameHandling = TypeNameHandling.All, ItemTypeNameHandling = TypeNameHandling.All)]
        public object Value { get; set; }

        public StagedValueChangeModel GetStagedValueChangeModel()
        {
            return new StagedValueChangeModel(ValueReferenceUniqueId, Value);
        }

        public DeviceTemplateVariableValue DeepCopy()
        {
            // MemberwiseClone copies the two properties only; a reference-type Value is shared
            // between the copy and the original.
            return MemberwiseClone() as DeviceTemplateVariableValue;
        }
    }
}
