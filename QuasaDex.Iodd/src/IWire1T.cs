/*
 * Wire with a text-referenced Name, a color and a function; each enum pairs with a *Specified flag
 * telling whether it was set, as XmlSerializer expects.
 */
namespace QuasaDex.Iodd
{
    #region Interface IWire1T
    public partial interface IWire1T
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
