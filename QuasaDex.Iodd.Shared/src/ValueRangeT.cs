namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegerValueRangeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIntegerValueRangeT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Float32ValueRangeT))]
    public abstract class ValueRangeT : AbstractValueT, IValueRangeT
    {        
    }   
}
