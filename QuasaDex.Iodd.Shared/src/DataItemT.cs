namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessDataItemT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VariableT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractVariableT))]
    public class DataItemT : ObjectT, IDataItemT
    {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("Datatype", typeof(DatatypeT))]
        [System.Xml.Serialization.XmlElementAttribute("DatatypeRef", typeof(DatatypeRefT))]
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
}
