namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class ProcessDataItemT : DataItemT, IProcessDataItemT
    {
        
        private ITextRefT nameField;
        
        private ushort bitLengthField;
        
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
