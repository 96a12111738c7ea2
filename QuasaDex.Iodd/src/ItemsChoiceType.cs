/*
 * Serializable enum mapped by XmlType to the schema type ItemsChoiceType, with Text fixed at 0 and
 * TextRedefine at 1.
 */
using System;
using System.Xml.Serialization;
namespace QuasaDex.Iodd
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ItemsChoiceType", AnonymousType=false, Namespace = "http://www.io-link.com/IODD/2010/10")]
    
    public enum ItemsChoiceType
    {
        
        Text = 0,
        
        TextRedefine = 1,
    }
}
