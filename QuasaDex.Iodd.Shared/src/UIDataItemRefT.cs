namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIVariableRefT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIRecordItemRefT))]
    public abstract class UIDataItemRefT : ProcessDataInfoT, IUIDataItemRefT
    {
        
        private IButtonT buttonField;
        
        private string variableIdField;
        
        private AccessRightsT accessRightRestrictionField;

        private bool accessRightRestrictionFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(typeof(ButtonT))]
        public IButtonT Button
        {
            get
            {
                return this.buttonField;
            }
            set
            {
                this.buttonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string variableId
        {
            get
            {
                return this.variableIdField;
            }
            set
            {
                this.variableIdField = value;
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
