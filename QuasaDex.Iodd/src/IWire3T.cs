/*
 * Wire with a text-referenced Name, a color and a function; colorEnumValue and functionEnumValue
 * only count when their *Specified flag is true, per XmlSerializer.
 */
namespace QuasaDex.Iodd
{
    #region Interface IWire3T
    public partial interface IWire3T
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
