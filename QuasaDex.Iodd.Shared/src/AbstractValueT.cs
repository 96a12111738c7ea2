namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRangeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIntegerValueT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegerValueRangeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegerValueT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIntegerValueRangeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SingleValueT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Float32ValueRangeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Float32ValueT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BooleanValueT))]
    public abstract class AbstractValueT : IAbstractValueT
    {
        
        private ITextRefT nameField;
        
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
    }  
}
