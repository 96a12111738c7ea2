/*
 * Enum that XmlSerializer uses to read the profile source in an IODD profile header.
 */
using System;
using System.Xml.Serialization;

namespace QuasaDex.Iodd
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProfileHeader.ProfileSourceType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum ProfileHeaderTProfileSource
    {
        
        /// <summary>
        /// Sources allowed in the profile header.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("IO-Link Consortium")]
        IOLinkConsortium = 0,
        /// <summary>
        /// With no XmlEnum attribute, XmlSerializer matches this member by its own name.
        /// </summary>
        FennobexConsortium = 1,
    }
}
