using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared.Concrete
{
    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public enum CharacterEncodingT
    {
        [XmlEnum("UTF-8")]
            UTF8,
        [XmlEnum("US-ASCII")]
            USASCII
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public enum WireColorT
    {
        BK, BN, RD, OG, YE, GN, BU, VT, GY, WH, PK, GD, TQ, SR
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public enum WireFunctionT
    {
        NC, [XmlEnum("L+")] L, [XmlEnum("L-")]
        L1, P24, N24, Other, [XmlEnum("C/Q")] CQ
    }
}
