namespace QuasaDex.Resources.Core.I18n
{
    /// <summary>
    /// Tells the language of the user interface.
    /// </summary>
    public interface INMLocaleService
    {
        /// <summary>
        /// Two-letter code of the current language, for example "en".
        /// </summary>
        string LanguageCode { get; }
    }
}
