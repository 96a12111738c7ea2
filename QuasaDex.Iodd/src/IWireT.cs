/*
 * Wire with a text-referenced Name, a color and a function, each enum paired with a *Specified
 * flag that XmlSerializer uses to mark it as given. Its members match the numbered wire interfaces
 * one for one.
 */
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace QuasaDex.Iodd
{
    #region Interface IWireT
    public partial interface IWireT
    {
        ITextRefT Name
        {
            get; set;
        }


        WireColorT colorEnumValue
        {
            get; set;
        }


        bool colorSpecified
        {
            get; set;
        }


        WireFunctionT functionEnumValue
        {
            get; set;
        }


        bool functionSpecified
        {
            get; set;
        }


    }
    #endregion
}
