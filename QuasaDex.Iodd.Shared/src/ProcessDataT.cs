namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class ProcessDataT : ObjectT, IProcessDataT
    {
        
        private IConditionT conditionField;
        
        private IProcessDataItemT processDataInField;
        
        private IProcessDataItemT processDataOutField;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ConditionT))]
        public IConditionT Condition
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
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ProcessDataItemT))]
        public IProcessDataItemT ProcessDataIn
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
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ProcessDataItemT))]
        public IProcessDataItemT ProcessDataOut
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
}
