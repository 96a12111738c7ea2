/*
 * Variable shape: ushort index, text-referenced name and description, access rights, dynamic,
 * modifiesOtherVariables and excludedFromDataStorage flags, record item infos, an untyped Item and
 * an id. It has no defaultValue, unlike the collection's variable type, and Item is typed object,
 * so readers must cast it.
 */
using System.Xml.Serialization;
namespace QuasaDex.Iodd
{
    #region Interface IVariableT
    public partial interface IVariableT
    {
        ushort index
        {
            get; set;
        }


        IRecordItemInfoT[] RecordItemInfo
        {
            get; set;
        }


        ITextRefT Name
        {
            get; set;
        }


        ITextRefT Description
        {
            get; set;
        }


        AccessRightsT accessRightsEnumValue
        {
            get; set;
        }


        bool dynamic
        {
            get; set;
        }


        bool modifiesOtherVariables
        {
            get; set;
        }


        bool excludedFromDataStorage
        {
            get; set;
        }


        object Item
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
