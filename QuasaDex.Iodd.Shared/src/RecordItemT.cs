namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class RecordItemT : IRecordItemT
    {
        
        private object itemField;
        
        private ITextRefT nameField;
        
        private ITextRefT descriptionField;
        
        private byte subindexField;
        
        private ushort bitOffsetField;
        
        private AccessRightsT accessRightRestrictionField;

        private bool accessRightRestrictionFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("DatatypeRef", typeof(DatatypeRefT))]
        [System.Xml.Serialization.XmlElementAttribute("SimpleDatatype", typeof(SimpleDatatypeT))]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(TextRefT))]
        public ITextRefT Name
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
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(TextRefT))]
        public ITextRefT Description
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuasaDex.Iodd.AccessRightsT accessRightRestrictionEnumValue
        {
            get
            {
                return this.accessRightRestriction;
            }
            set
            {
                this.accessRightRestriction = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
}
