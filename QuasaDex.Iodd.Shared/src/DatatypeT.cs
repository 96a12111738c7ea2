namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComplexDatatypeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegerT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIntegerT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Float32T))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NumberT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BooleanT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OctetStringT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TimeSpanT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TimeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SimpleDatatypeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ArrayT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecordT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StringT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessDataUnionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessDataInUnionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessDataOutUnionT))]
    public abstract class DatatypeT : IDatatypeT
    {
        
        private string idField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
}
