using System.Threading.Tasks;

namespace EvroDex.Core
{
    /// <summary>
    /// Service interface to decouple sharing tasks from other logic or dependencies.
    /// </summary>
    public interface ISharingService
    {
        /// <summary>
        /// Sends an email with the specified subject and body.
        /// </summary>
        /// <returns>The email.</returns>
        /// <param name="recipient">Recipient.</param>
        /// <param name="subject">Subject.</param>
        /// <param name="body">Body.</param>
        Task<bool> SendEmail(string recipient, string subject, string body);

        /// <summary>
        /// Shares a device template via email.
        /// The template will be serialized to json and attached to the email as a file.
        /// </summary>
        /// <param name="template">Template.</param>
        void ShareTemplate(DeviceTemplate template);

        /// <summary>
        /// Shares the file using the platform specific sharing mechanism.
        /// </summary>
        /// <param name="fileName">Filename.</param>
        /// <param name="content">Content.</param>
        /// <param name="extension">Extension.</param>
        void ShareFile(string fileName, string content, string extension);
    }
}
