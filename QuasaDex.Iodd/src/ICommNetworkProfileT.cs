namespace QuasaDex.Iodd
{
    #region Interface ICommNetworkProfileT
    /// <summary>
    /// Communication network profile of a device; nothing reads its members.
    /// </summary>
    public partial interface ICommNetworkProfileT
    {
    }
    #endregion
}
