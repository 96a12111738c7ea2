using System.Globalization;
using QuasaDex.Resources.Core.I18n;

namespace QuasaDex.Resources.Droid
{
    /// <summary>
    /// The language of the current culture, which Android sets from the device's locale.
    /// </summary>
    public class NMLocaleService : INMLocaleService
    {
        public string LanguageCode => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
    }
}
