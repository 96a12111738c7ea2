using System;
using System.CodeDom.Compiler;

namespace QuasaDex.Iodd.Shared.Csdd.Concrete
{
    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    public enum AccessRightsT
    {
        ro, rw, wo
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    public enum CharacterEncodingT
    {
        [System.Xml.Serialization.XmlEnumAttribute("UTF-8")]
            UTF8,
        [System.Xml.Serialization.XmlEnumAttribute("US-ASCII")]
            USASCII
    }
}
