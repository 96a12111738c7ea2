/*
 * Carries the same members as the data-item reference plus a subindex byte selecting one record
 * item. accessRightRestriction, gradient and offset each have a *Specified flag, so their value
 * only applies when that flag is true, following XmlSerializer's convention.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIRecordItemRefT
    public partial interface IUIRecordItemRefT
    {
        byte subindex
        {
            get; set;
        }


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
