/*
 * Looks up an error for a device by its code pair. The device's own error types are searched
 * first, then its references to standard errors, which are resolved against the definitions held
 * by the standard service. The matching entry becomes an ErrorDefinition whose name and
 * description texts are resolved in the device context. If neither source yields a match,
 * IdNotFoundException is thrown. Absent error lists count as empty.
 */
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMCsddErrorQueryService : INMCsddErrorQueryService
    {
        private readonly INMCsddStandardService _csddStandardService;
        private readonly INMTextResolvingService _textResolvingService;

        public NMCsddErrorQueryService(
            INMCsddStandardService csddStandardService,
            INMTextResolvingService textResolvingService
        )
        {
            _csddStandardService = csddStandardService;
            _textResolvingService = textResolvingService;
        }

        public ErrorDefinition GetErrorDefinition(ICtxDevice ctxDevice, byte code, byte additionalCode)
        {
            var error = GetAllErrors(ctxDevice.ProfileBody)
                .FirstOrDefault(e => e.code == code && e.additionalCode == additionalCode);

            if (error != null)
            {
                return CreateErrorDefinition(ctxDevice, error);
            }
            else
            {
                // A reference only marks a standard error as applicable. Its name and description
                // come from the standard's own error list, looked up with the same code pair.
                var errorRef = GetAllErrorReferences(ctxDevice.ProfileBody)
                    .FirstOrDefault(r => r.code == code && r.additionalCode == additionalCode);

                if (errorRef != null)
                {
                    var stdError = GetAllErrors(_csddStandardService.CtxStandard.ProfileBody)
                        .FirstOrDefault(e => e.code == errorRef.code && e.additionalCode == errorRef.additionalCode);

                    if (stdError != null)
                    {
                        return CreateErrorDefinition(ctxDevice, stdError);
                    }
                }
            }

            // For code 128 and additional code 17, the message reads "Error with code 128-17/8011
            // doesn't exist".
            throw new IdNotFoundException(string.Format("Error with code {0}-{1}/{0:X2}{1:X2} doesn't exist", code,
                additionalCode));
        }

        private IList<IErrorType129T> GetAllErrors(IProfileBodyT body)
        {
            // A null array becomes an empty one, so the searches above simply find nothing.
            return body.DeviceFunction.ErrorTypeCollection.ErrorType ?? new IErrorType129T[0];
        }

        private IList<IStdErrorTypeRefT> GetAllErrorReferences(IProfileBodyT body)
        {
            return body.DeviceFunction.ErrorTypeCollection.StdErrorTypeRef ?? new IStdErrorTypeRefT[0];
        }

        private ErrorDefinition CreateErrorDefinition(ICtxDevice ctxDevice, IErrorType129T error)
        {
            string name = string.Empty;
            // A missing name or an empty text id leaves the text empty instead of calling the
            // resolver.
            if (error.Name != null && !string.IsNullOrEmpty(error.Name.textId))
            {
                name = _textResolvingService.GetTextForId(ctxDevice, error.Name.textId);
            }

            string description = string.Empty;
            // Descriptions follow the same rule and default to an empty string.
            if (error.Description != null && !string.IsNullOrEmpty(error.Description.textId))
            {
                description = _textResolvingService.GetTextForId(ctxDevice, error.Description.textId);
            }

            // The main code forms the high byte and the additional code the low byte of the
            // definition's identifier.
            return new ErrorDefinition((ushort) ((error.code << 8) | error.additionalCode), name, description);
        }
    }
}
