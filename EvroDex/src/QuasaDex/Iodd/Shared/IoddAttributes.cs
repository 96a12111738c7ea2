using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [XmlTypeAttribute]
    public enum WireColorT
    {
        BK, BN, RD, OG, YE, GN, BU, VT, GY, WH, PK, GD, TQ, SR
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [XmlTypeAttribute]
    public enum WireFunctionT
    {
        NC, [XmlEnum("L+")] L, [XmlEnum("L-")] L1, P24, N24, Other, [XmlEnum("C/Q")] CQ
    }
}
