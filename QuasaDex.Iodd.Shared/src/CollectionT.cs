namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnitCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExternalTextCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatatypeCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VariableCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessDataCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceVariantCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MenuCollectionT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ErrorTypeCollectionT))]
    public class CollectionT : ICollectionT
    {        
    }
}
