namespace QuasaDex.Misc.Core.Version
{
    /// <summary>
    /// Tells the version of the installed app.
    /// </summary>
    public interface INMVersionService
    {
        /// <summary>
        /// The version as shown to the user, for example "1.2.0".
        /// </summary>
        string CurrentVersionString { get; }
    }
}
