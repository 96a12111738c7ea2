namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ArrayT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecordT))]
    public abstract class ComplexDatatypeT : DatatypeT, IComplexDatatypeT
    {
        
        private bool subindexAccessSupportedField;

        public ComplexDatatypeT()
        {
            this.subindexAccessSupportedField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool subindexAccessSupported
        {
            get
            {
                return this.subindexAccessSupportedField;
            }
            set
            {
                this.subindexAccessSupportedField = value;
            }
        }
    }   
}
