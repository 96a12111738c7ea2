/*
 * One unit: a ushort code with an abbreviation and a text id.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUnitT
    public partial interface IUnitT
    {
        ushort code
        {
            get; set;
        }


        string abbr
        {
            get; set;
        }


        string textId
        {
            get; set;
        }


    }
    #endregion
}
