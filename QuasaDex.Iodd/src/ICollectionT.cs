namespace QuasaDex.Iodd
{
    #region Interface ICollectionT
    /// <summary>
    /// Common interface of the collection types; no members.
    /// </summary>
    public partial interface ICollectionT
    {
    }
    #endregion
}
