namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class ButtonT : IButtonT
    {
        
        private ITextRefT descriptionField;
        
        private ITextRefT actionStartedMessageField;
        
        private string buttonValueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(TextRefT))]
        public ITextRefT Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(TextRefT))]
        public ITextRefT ActionStartedMessage
        {
            get
            {
                return this.actionStartedMessageField;
            }
            set
            {
                this.actionStartedMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string buttonValue
        {
            get
            {
                return this.buttonValueField;
            }
            set
            {
                this.buttonValueField = value;
            }
        }
    }
}
