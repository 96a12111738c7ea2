/*
 * UI reference to a data item by variableId, with an optional button, access-right restriction,
 * gradient, offset, unit code and display format. Each value-typed option pairs with a *Specified
 * flag, the XmlSerializer convention, so the value only counts when its flag is true.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIDataItemRefT
    public partial interface IUIDataItemRefT
    {
        IButtonT Button
        {
            get; set;
        }


        string variableId
        {
            get; set;
        }


        AccessRightsT accessRightRestrictionEnumValue
        {
            get; set;
        }


        bool accessRightRestrictionSpecified
        {
            get; set;
        }


        decimal gradient
        {
            get; set;
        }


        bool gradientSpecified
        {
            get; set;
        }


        decimal offset
        {
            get; set;
        }


        bool offsetSpecified
        {
            get; set;
        }


        string unitCode
        {
            get; set;
        }


        string displayFormat
        {
            get; set;
        }


    }
    #endregion
}
