/*
 * Unsigned integer datatype with an id, a bit length typed ushort and an array of value items.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIntegerT
    public partial interface IUIntegerT
    {
        IAbstractValueT[] Items
        {
            get; set;
        }


        ushort bitLength
        {
            get; set;
        }


        string id
        {
            get; set;
        }


    }
    #endregion
}
