/*
 * Wire with a text-referenced Name, a color and a function; each enum is meaningful only when its
 * *Specified flag is true, following XmlSerializer's optional-value convention.
 */
namespace QuasaDex.Iodd
{
    #region Interface IWireAnyT
    public partial interface IWireAnyT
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
