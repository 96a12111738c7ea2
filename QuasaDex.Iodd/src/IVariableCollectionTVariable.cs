/*
 * A variable of the variable collection: ushort index, text-referenced name and description,
 * access rights, dynamic, modifiesOtherVariables and excludedFromDataStorage flags, record item
 * infos, an untyped Item, an id and a defaultValue string. It matches IVariableT member for member
 * and adds only defaultValue.
 */
namespace QuasaDex.Iodd
{
    #region Interface IVariableCollectionTVariable
    public partial interface IVariableCollectionTVariable
    {
        string defaultValue
        {
            get; set;
        }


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
