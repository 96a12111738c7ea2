/*
 * Turns a device template into JSON and hands it to a platform subclass to share as a file;
 * subclasses also supply email sending.
 */
using System.Threading.Tasks;

namespace EvroDex.Core
{
    public abstract class AbstractSharingService : ISharingService
    {
        protected const string DeviceTemplateFileExtension = ".ctx";

        private readonly IJsonConverterService _jsonConverterService;

        protected AbstractSharingService(IJsonConverterService jsonConverterService)
        {
            _jsonConverterService = jsonConverterService;
        }

        /// <summary>
        /// The template's Id becomes the file name, and the fixed template extension is passed
        /// separately, so the subclass decides how to join them.
        /// </summary>
        public void ShareTemplate(DeviceTemplate template)
        {
            var jsonTemplate = _jsonConverterService.Serialize(template);
            string fileName = template.Id;

            ShareFile(fileName, jsonTemplate, DeviceTemplateFileExtension);
        }

        public abstract Task<bool> SendEmail(string recipient, string subject, string body);
        public abstract void ShareFile(string fileName, string content, string extension);
    }
}
