namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class BooleanT : SimpleDatatypeT, IBooleanT
    {
        
        private IBooleanValueT[] singleValueField;
        
        [System.Xml.Serialization.XmlElementAttribute("SingleValue", Type=typeof(BooleanValueT))]
        public IBooleanValueT[] SingleValue
        {
            get
            {
                return this.singleValueField;
            }
            set
            {
                this.singleValueField = value;
            }
        }
    }  
}
