/*
 * Looks up display text for a text id in a fixed fallback order: first the device's additional
 * languages matching the current locale, then the device's primary language, then the same two
 * sources in the standard definition. The first hit wins. The private overloads differ only by
 * array type: one picks the locale's language, the other scans that language's text definitions.
 */
using System;
using System.Linq;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Resources.Core.I18n;

namespace QuasaDex.Iodd.Core
{
    public class NMTextResolvingService : INMTextResolvingService
    {
        private readonly INMCsddStandardService _csddStandardService;
        private readonly INMLocaleService _localeService;

        public NMTextResolvingService(INMCsddStandardService csddStandardService, INMLocaleService localeService)
        {
            _csddStandardService = csddStandardService;
            _localeService = localeService;
        }

        public string GetTextForId(ICtxDevice device, string id)
        {
            // If no stage yields text, IdNotFoundException is thrown rather than returning null or
            // an empty string.
            string returnValue = GetTextForId(id, device.ExternalTextCollection.Language);
            if (returnValue != null)
                return returnValue;

            returnValue = GetTextForId(id, device.ExternalTextCollection.PrimaryLanguage.Items);
            if (returnValue != null)
                return returnValue;

            returnValue = GetTextForId(id, _csddStandardService.CtxStandard.ExternalTextCollection.Language);
            if (returnValue != null)
                return returnValue;

            returnValue = GetTextForId(id, _csddStandardService.CtxStandard.ExternalTextCollection.PrimaryLanguage.Items);
            if (returnValue != null)
                return returnValue;

            throw new IdNotFoundException(String.Format("ITextDefinition with id {0} not found.", id));
        }

        private string GetTextForId(string id, ILanguageT[] languages)
        {
            if (languages != null && languages.Length > 0)
            {
                // string.Equals is ordinal, so a language tagged "DE" does not match a locale code
                // "de". A null or empty array also yields null and moves on to the next stage.
                var matchedLanguage = languages.FirstOrDefault(l => string.Equals(l.lang, _localeService.LanguageCode));
                if (matchedLanguage != null)
                {
                    return GetTextForId(id, matchedLanguage.Items);
                }
            }

            return null;
        }

        private string GetTextForId(string id, ITextDefinitionT[] textDefinitions)
        {
            var matchedTextDefinition = textDefinitions.FirstOrDefault(i => string.Equals(i.id, id));

            return matchedTextDefinition == null ? null : matchedTextDefinition.value;
        }
    }
}
