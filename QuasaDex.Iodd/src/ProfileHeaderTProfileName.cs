/*
 * Enum that XmlSerializer uses to read the profile name in an IODD profile header; member order
 * gives the numeric values.
 */
using System;
using System.Xml.Serialization;

namespace QuasaDex.Iodd
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProfileHeader.ProfileNameType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum ProfileHeaderTProfileName
    {
        
        /// <summary>
        /// Profile names accepted, one for each profile identification.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Device Profile for IO Devices")]
        DeviceProfileforIODevices = 0,
        /// <summary>
        /// With no XmlEnum attribute, XmlSerializer matches this member by its own name.
        /// </summary>
        DeviceProfileforCtxDevices = 1,
    }
}
