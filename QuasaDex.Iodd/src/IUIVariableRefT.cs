/*
 * UI reference to a whole variable by variableId, with an optional button, access-right
 * restriction, gradient, offset, unit code and display format; unlike the record-item reference it
 * has no subindex. Each *Specified flag says whether its paired value was given, per
 * XmlSerializer's convention.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIVariableRefT
    public partial interface IUIVariableRefT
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
