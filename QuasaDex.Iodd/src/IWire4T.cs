/*
 * Wire with a text-referenced Name, a color and a function, each enum valid only when its paired
 * *Specified flag is true, following XmlSerializer's convention.
 */
namespace QuasaDex.Iodd
{
    #region Interface IWire4T
    public partial interface IWire4T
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
