/*
 * Serializable enum mapped by XmlType to ProfileHeader.ProfileClassIDType; its only member,
 * Device, is zero.
 */
using System;
using System.Xml.Serialization;
namespace QuasaDex.Iodd
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProfileHeader.ProfileClassIDType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum ProfileHeaderTProfileClassID
    {
        
        Device = 0,
    }
}
