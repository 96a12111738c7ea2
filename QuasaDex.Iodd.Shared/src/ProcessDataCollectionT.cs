namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class ProcessDataCollectionT : CollectionT, IProcessDataCollectionT
    {
        
        private IProcessDataT[] processDataField;
        
        [System.Xml.Serialization.XmlElementAttribute("ProcessData", Type=typeof(ProcessDataT))]
        public IProcessDataT[] ProcessData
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
}
