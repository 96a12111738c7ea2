/*
 * Loads the standard CSDD definitions into memory and merges translated texts for the current
 * language into them. Initialize must be awaited before CtxStandard is read, because the field
 * stays null until deserialization finishes. Initialize then runs UpdateLocalization, which reads
 * the locale's language code each time it runs.
 */
using QuasaDex.Resources.Core.I18n;
using System;
using System.IO;
using System.Threading.Tasks;

namespace QuasaDex.Iodd.Csdd
{
	public class NMCsddStandardService : INMCsddStandardService
	{
		private const string CtxFileExtension = "xml";
		private const string CtxStandardFileName = "CSDD-StandardDefinitions/CSDD-StandardDefinitions1.1";

		private readonly INMCsddSerializationService _csddSerializationService;
		private readonly INMCsddFileStreamService _csddFileStreamService;
		private readonly INMLocaleService _localeService;

		private ICtxDevice _ctxStandard;

		public NMCsddStandardService(
			INMCsddSerializationService csddSerializationService,
			INMCsddFileStreamService csddFileStreamService,
			INMLocaleService localeService)
		{
			_csddSerializationService = csddSerializationService;
			_csddFileStreamService = csddFileStreamService;
			_localeService = localeService;
		}

		public async Task Initialize()
		{
			// Deserialize standard into memory
			_ctxStandard = await _csddSerializationService.DeserializeIoDeviceFromCsddXml(
				_csddFileStreamService.GetStreamForCsddFile(CtxStandardFileName, CtxFileExtension, null));

			await UpdateLocalization();
		}

		public ICtxDevice CtxStandard
		{
			get { return _ctxStandard; }
			private set { _ctxStandard = value; }
		}

		public async Task UpdateLocalization()
		{
			// Update standard model with translations from UDB
			Stream markupStream = _csddFileStreamService.GetStreamForCsddFile(CtxStandardFileName, CtxFileExtension, _localeService.LanguageCode);
			// A null stream, meaning no localized file for this language, leaves the standard's
			// texts unchanged.
			if (markupStream != null)
			{
				var ctxStandard = await _csddSerializationService.DeserializeIoDeviceFromCsddXml(markupStream);
				var existingLanguages = GetLanguages(CtxStandard);
				var newLanguages = GetLanguages(ctxStandard);

				// Languages are appended, not replaced, and the existing ones come first. For
				// example, 1 existing and 2 new languages give an array of 3.
				var languages = new ILanguageT[existingLanguages.Length + newLanguages.Length];
				Array.Copy(existingLanguages, 0, languages, 0, existingLanguages.Length);
				Array.Copy(newLanguages, 0, languages, existingLanguages.Length, newLanguages.Length);

				CtxStandard.ExternalTextCollection.Language = languages;
			}
		}

		#region "Private methods"

		private ILanguageT[] GetLanguages(ICtxDevice ctxDevice)
		{
			var languages = ctxDevice.ExternalTextCollection.Language;
			// A missing Language array counts as empty, so the merge can copy without null checks.
			return languages ?? new ILanguageT[0];
		}

		#endregion

	}
}
