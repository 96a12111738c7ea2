using System.Xml.Serialization;
using QuasaDex.Iodd.Shared;

namespace QuasaDex.Iodd.Csdd
{
    /// <summary>
    /// Root element of a CSDD file: the same children as the IODD root IODevice.
    /// </summary>
    [XmlRoot(Namespace = "http://www.io-link.com/IODD/2010/10", IsNullable = false)]
    public class CtxDevice : IODevice, ICtxDevice
    {
        object ICtxDevice.DocumentInfo
        {
            get { return DocumentInfo; }
            set { DocumentInfo = (IDocumentInfoT)value; }
        }
    }
}
