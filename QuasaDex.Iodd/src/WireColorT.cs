using System;
using System.Xml.Serialization;

namespace QuasaDex.Iodd
{
    /// <summary>
    /// Wire color codes as written in the XML; the numbers are only the enum order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Wire.ColorType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum WireColorT
    {
        
        /// <summary>
        ///Remarks:
        ///black
        /// </summary>
        BK = 0,
        
        /// <summary>
        ///Remarks:
        ///brown
        /// </summary>
        BN = 1,
        
        /// <summary>
        ///Remarks:
        ///red
        /// </summary>
        RD = 2,
        
        /// <summary>
        ///Remarks:
        ///orange
        /// </summary>
        OG = 3,
        
        /// <summary>
        ///Remarks:
        ///yellow
        /// </summary>
        YE = 4,
        
        /// <summary>
        ///Remarks:
        ///green
        /// </summary>
        GN = 5,
        
        /// <summary>
        ///Remarks:
        ///blue
        /// </summary>
        BU = 6,
        
        /// <summary>
        ///Remarks:
        ///purple
        /// </summary>
        VT = 7,
        
        /// <summary>
        ///Remarks:
        ///gray
        /// </summary>
        GY = 8,
        
        /// <summary>
        ///Remarks:
        ///white
        /// </summary>
        WH = 9,
        
        /// <summary>
        ///Remarks:
        ///pink
        /// </summary>
        PK = 10,
        
        /// <summary>
        ///Remarks:
        ///gold
        /// </summary>
        GD = 11,
        
        /// <summary>
        ///Remarks:
        ///turquoise
        /// </summary>
        TQ = 12,
        
        /// <summary>
        ///Remarks:
        ///silver
        /// </summary>
        SR = 13,
    }
}
