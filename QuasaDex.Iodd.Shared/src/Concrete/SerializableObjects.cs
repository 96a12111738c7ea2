using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace QuasaDex.Iodd.Shared.Concrete
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class MenuT
    {

        private TextRefT nameField;

        private object[] itemsField;

        private string idField;

        /// <remarks/>
        public TextRefT Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlElement("MenuRef", typeof(UIMenuRefT))]
        [XmlElement("RecordItemRef", typeof(UIRecordItemRefT))]
        [XmlElement("VariableRef", typeof(UIVariableRefT))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(MenuCollectionT))]
    [XmlIncludeAttribute(typeof(ErrorTypeCollectionT))]
    [XmlIncludeAttribute(typeof(ProcessDataCollectionT))]
    [XmlIncludeAttribute(typeof(EventCollectionT))]
    [XmlIncludeAttribute(typeof(VariableCollectionT))]
    [XmlIncludeAttribute(typeof(DeviceVariantCollectionT))]
    [XmlIncludeAttribute(typeof(DatatypeCollectionT))]
    [XmlIncludeAttribute(typeof(ExternalTextCollectionT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class CollectionT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class ProcessDataCollectionT : CollectionT
    {

        private ProcessDataT[] processDataField;

        /// <remarks/>
        [XmlElement("ProcessData")]
        public ProcessDataT[] ProcessData
        {
            get
            {
                return this.processDataField;
            }
            set
            {
                this.processDataField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class ProcessDataT : ObjectT
    {

        private ConditionT conditionField;

        private ProcessDataItemT processDataInField;

        private ProcessDataItemT processDataOutField;

        /// <remarks/>
        public ConditionT Condition
        {
            get
            {
                return this.conditionField;
            }
            set
            {
                this.conditionField = value;
            }
        }

        /// <remarks/>
        public ProcessDataItemT ProcessDataIn
        {
            get
            {
                return this.processDataInField;
            }
            set
            {
                this.processDataInField = value;
            }
        }

        /// <remarks/>
        public ProcessDataItemT ProcessDataOut
        {
            get
            {
                return this.processDataOutField;
            }
            set
            {
                this.processDataOutField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class ProcessDataItemT : DataItemT
    {

        private TextRefT nameField;

        private ushort bitLengthField;

        /// <remarks/>
        public TextRefT Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ushort bitLength
        {
            get
            {
                return this.bitLengthField;
            }
            set
            {
                this.bitLengthField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(ProcessDataItemT))]
    [XmlIncludeAttribute(typeof(AbstractVariableT))]
    [XmlIncludeAttribute(typeof(VariableT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class DataItemT : ObjectT
    {

        private object itemField;

        /// <remarks/>
        [XmlElement("DatatypeRef", typeof(DatatypeRefT))]
        [XmlElement("Datatype", typeof(DatatypeT))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(ProcessDataInUnionT))]
    [XmlIncludeAttribute(typeof(ProcessDataOutUnionT))]
    [XmlIncludeAttribute(typeof(ProcessDataUnionT))]
    [XmlIncludeAttribute(typeof(ComplexDatatypeT))]
    [XmlIncludeAttribute(typeof(RecordT))]
    [XmlIncludeAttribute(typeof(ArrayT))]
    [XmlIncludeAttribute(typeof(SimpleDatatypeT))]
    [XmlIncludeAttribute(typeof(TimeSpanT))]
    [XmlIncludeAttribute(typeof(StringT))]
    [XmlIncludeAttribute(typeof(TimeT))]
    [XmlIncludeAttribute(typeof(BooleanT))]
    [XmlIncludeAttribute(typeof(NumberT))]
    [XmlIncludeAttribute(typeof(UIntegerT))]
    [XmlIncludeAttribute(typeof(IntegerT))]
    [XmlIncludeAttribute(typeof(Float32T))]
    [XmlIncludeAttribute(typeof(OctetStringT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class DatatypeT
    {

        private string idField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(ProcessDataInUnionT))]
    [XmlIncludeAttribute(typeof(ProcessDataOutUnionT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class ProcessDataUnionT : DatatypeT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class ProcessDataInUnionT : ProcessDataUnionT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class RecordT : ComplexDatatypeT
    {

        private RecordItemT[] recordItemField;

        private ushort bitLengthField;

        /// <remarks/>
        [XmlElement("RecordItem")]
        public RecordItemT[] RecordItem
        {
            get
            {
                return this.recordItemField;
            }
            set
            {
                this.recordItemField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ushort bitLength
        {
            get
            {
                return this.bitLengthField;
            }
            set
            {
                this.bitLengthField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class RecordItemT
    {

        private object itemField;

        private TextRefT nameField;

        private TextRefT descriptionField;

        private byte subindexField;

        private ushort bitOffsetField;

        private AccessRightsT accessRightRestrictionField;

        private bool accessRightRestrictionFieldSpecified;

        /// <remarks/>
        [XmlElement("DatatypeRef", typeof(DatatypeRefT))]
        [XmlElement("SimpleDatatype", typeof(SimpleDatatypeT))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        public TextRefT Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public TextRefT Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public byte subindex
        {
            get
            {
                return this.subindexField;
            }
            set
            {
                this.subindexField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ushort bitOffset
        {
            get
            {
                return this.bitOffsetField;
            }
            set
            {
                this.bitOffsetField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public AccessRightsT accessRightRestriction
        {
            get
            {
                return this.accessRightRestrictionField;
            }
            set
            {
                this.accessRightRestrictionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool accessRightRestrictionSpecified
        {
            get
            {
                return this.accessRightRestrictionFieldSpecified;
            }
            set
            {
                this.accessRightRestrictionFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(IntegerT))]
    [XmlIncludeAttribute(typeof(UIntegerT))]
    [XmlIncludeAttribute(typeof(NumberT))]
    [XmlIncludeAttribute(typeof(BooleanT))]
    [XmlIncludeAttribute(typeof(StringT))]
    [XmlIncludeAttribute(typeof(TimeT))]
    [XmlIncludeAttribute(typeof(TimeSpanT))]
    [XmlIncludeAttribute(typeof(Float32T))]
    [XmlIncludeAttribute(typeof(OctetStringT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class SimpleDatatypeT : DatatypeT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class StringT : SimpleDatatypeT
    {

        private byte fixedLengthField;

        private CharacterEncodingT encodingField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public byte fixedLength
        {
            get
            {
                return this.fixedLengthField;
            }
            set
            {
                this.fixedLengthField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public CharacterEncodingT encoding
        {
            get
            {
                return this.encodingField;
            }
            set
            {
                this.encodingField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class OctetStringT : SimpleDatatypeT
    {

        private byte fixedLengthField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public byte fixedLength
        {
            get
            {
                return this.fixedLengthField;
            }
            set
            {
                this.fixedLengthField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(BooleanValueT))]
    [XmlIncludeAttribute(typeof(UIntegerValueT))]
    [XmlIncludeAttribute(typeof(IntegerValueT))]
    [XmlIncludeAttribute(typeof(Float32ValueT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class SingleValueT : AbstractValueT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(SingleValueT))]
    [XmlIncludeAttribute(typeof(ValueRangeT))]
    [XmlIncludeAttribute(typeof(UIntegerValueRangeT))]
    [XmlIncludeAttribute(typeof(IntegerValueRangeT))]
    [XmlIncludeAttribute(typeof(Float32ValueRangeT))]
    [XmlIncludeAttribute(typeof(BooleanValueT))]
    [XmlIncludeAttribute(typeof(UIntegerValueT))]
    [XmlIncludeAttribute(typeof(IntegerValueT))]
    [XmlIncludeAttribute(typeof(Float32ValueT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class AbstractValueT
    {

        private TextRefT nameField;

        /// <remarks/>
        public TextRefT Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(UIntegerValueRangeT))]
    [XmlIncludeAttribute(typeof(IntegerValueRangeT))]
    [XmlIncludeAttribute(typeof(Float32ValueRangeT))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class ValueRangeT : AbstractValueT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class UIntegerValueRangeT : ValueRangeT
    {

        private ulong lowerValueField;

        private ulong upperValueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ulong lowerValue
        {
            get
            {
                return this.lowerValueField;
            }
            set
            {
                this.lowerValueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ulong upperValue
        {
            get
            {
                return this.upperValueField;
            }
            set
            {
                this.upperValueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IntegerValueRangeT : ValueRangeT
    {

        private long lowerValueField;

        private long upperValueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public long lowerValue
        {
            get
            {
                return this.lowerValueField;
            }
            set
            {
                this.lowerValueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public long upperValue
        {
            get
            {
                return this.upperValueField;
            }
            set
            {
                this.upperValueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class Float32ValueT : SingleValueT
    {

        private float valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public float value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class UIntegerValueT : SingleValueT
    {

        private ulong valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ulong value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IntegerValueT : SingleValueT
    {

        private long valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public long value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(UIntegerT))]
    [XmlIncludeAttribute(typeof(IntegerT))]
    [XmlIncludeAttribute(typeof(Float32T))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class NumberT : SimpleDatatypeT
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class Float32T : NumberT
    {

        private AbstractValueT[] itemsField;

        /// <remarks/>
        [XmlElement("SingleValue", typeof(Float32ValueT))]
        [XmlElement("ValueRange", typeof(Float32ValueRangeT))]
        public AbstractValueT[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class UIntegerT : NumberT
    {

        private AbstractValueT[] itemsField;

        private ushort bitLengthField;

        /// <remarks/>
        [XmlElement("SingleValue", typeof(UIntegerValueT))]
        [XmlElement("ValueRange", typeof(UIntegerValueRangeT))]
        public AbstractValueT[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ushort bitLength
        {
            get
            {
                return this.bitLengthField;
            }
            set
            {
                this.bitLengthField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IntegerT : NumberT
    {

        private AbstractValueT[] itemsField;

        private ushort bitLengthField;

        /// <remarks/>
        [XmlElement("SingleValue", typeof(IntegerValueT))]
        [XmlElement("ValueRange", typeof(IntegerValueRangeT))]
        public AbstractValueT[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ushort bitLength
        {
            get
            {
                return this.bitLengthField;
            }
            set
            {
                this.bitLengthField = value;
            }
        }
    }
}
