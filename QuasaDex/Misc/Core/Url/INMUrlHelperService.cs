namespace QuasaDex.Misc.Core.Url
{
    /// <summary>
    /// Opens URLs (web pages, "tel:" and "mailto:" links) in the app the system chooses.
    /// </summary>
    public interface INMUrlHelperService
    {
        /// <summary>
        /// True when some app on the device can open the URL.
        /// </summary>
        bool CanOpenUrl(string url);

        void OpenUrl(string url);
    }
}
