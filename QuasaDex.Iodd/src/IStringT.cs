/*
 * String datatype with an id, an encoding and a fixed length typed as byte, so at most 255.
 */
namespace QuasaDex.Iodd
{
    #region Interface IStringT
    public partial interface IStringT
    {
        byte fixedLength
        {
            get; set;
        }


        CharacterEncodingT encodingEnumValue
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
