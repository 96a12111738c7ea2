namespace QuasaDex.Misc.Core
{
    /// <summary>
    /// The operating system the app runs on.
    /// </summary>
    public enum NMPlatform
    {
        Android,
        Ios,
        Windows,
        Wp8
    }

    /// <summary>
    /// The kind of device the app runs on.
    /// </summary>
    public enum NMFormFactor
    {
        Phone,
        Tablet
    }
}
