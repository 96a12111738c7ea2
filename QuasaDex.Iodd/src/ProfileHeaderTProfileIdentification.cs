/*
 * Serializable enum mapped by XmlType to ProfileHeader.ProfileIdentificationType. Through XmlEnum,
 * IODeviceProfile reads and writes as the XML text "IO Device Profile", while CtxDeviceProfile
 * uses its own member name.
 */
using System;
using System.Xml.Serialization;

namespace QuasaDex.Iodd
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProfileHeader.ProfileIdentificationType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum ProfileHeaderTProfileIdentification
    {
        
        [System.Xml.Serialization.XmlEnumAttribute("IO Device Profile")]
        IODeviceProfile = 0,
        CtxDeviceProfile = 1,
    }
}
