/*
 * Enum that XmlSerializer uses to read the profile revision in an IODD profile header.
 */
using System;
using System.Xml.Serialization;

namespace QuasaDex.Iodd
{
    /// <summary>
    /// The XmlEnum attribute maps the XML text "1.1" to Item11, because "1.1" cannot be a member
    /// name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProfileHeader.ProfileRevisionType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum ProfileHeaderTProfileRevision
    {
        
        /// <summary>
        /// The only profile revision accepted.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1.1")]
        Item11 = 0,
    }
}
