namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class RecordT : ComplexDatatypeT, IRecordT
    {
        
        private IRecordItemT[] recordItemField;
        
        private ushort bitLengthField;
        
        [System.Xml.Serialization.XmlElementAttribute("RecordItem", Type=typeof(RecordItemT))]
        public IRecordItemT[] RecordItem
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
