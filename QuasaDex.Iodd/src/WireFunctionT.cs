using System;
using System.Xml.Serialization;

namespace QuasaDex.Iodd
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Wire.FunctionType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum WireFunctionT
    {
        
        /// <summary>
        ///Remarks:
        ///Not connected
        /// </summary>
        NC = 0,
        
        /// <summary>
        ///Remarks:
        ///L+
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("L+")]
        L = 1,
        
        /// <summary>
        ///Remarks:
        ///L
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("L-")]
        L1 = 2,
        
        /// <summary>
        ///Remarks:
        ///P24 port class A or B
        /// </summary>
        P24 = 3,
        
        /// <summary>
        ///Remarks:
        ///N24 port class B
        /// </summary>
        N24 = 4,
        
        /// <summary>
        ///Remarks:
        ///Others
        /// </summary>
        Other = 5,
        
        /// <summary>
        ///Remarks:
        ///IO-Link communication port C/Q
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("C/Q")]
        CQ = 6,
    }
}
