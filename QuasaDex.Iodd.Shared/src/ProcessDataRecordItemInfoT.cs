namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class ProcessDataRecordItemInfoT : ProcessDataInfoT, IProcessDataRecordItemInfoT
    {
        
        private byte subindexField;
        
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
    }
}
