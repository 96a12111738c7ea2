/*
 * Runs the screen that changes a device password for one user level through the device management
 * session. Init reads the two user levels from Input and takes the device descriptor from the
 * session service. Editing any of the three text properties clears
 * PasswordValidationResultMessage, so an error shown for earlier input disappears as soon as the
 * user types. SetPasswordCommand runs ChangePassword, which either sets a validation message for
 * empty or mismatched new passwords or calls the session service, shows its response and closes
 * down to the root. If the call fails, the exception is reported instead.
 */
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
    public class SetPasswordViewModel : AbstractDeviceManagementSessionViewModel
    {

        private ICtxDevice _ctxDevice;
        private UserLevel _userLevelToSetPasswordWith;
        private UserLevel _userLevelToSetPasswordFor;
        private string _passwordForAuthentication;
        private string _password;
        private string _confirmPassword;
        private string _passwordValidationResultMessage;
        private bool _isProcessing;

        public SetPasswordViewModel(IDeviceManagementSessionService deviceManagementSessionService, INMAlertService alertService, IExceptionReportingService exceptionReportingService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
            : base(deviceManagementSessionService, alertService, exceptionReportingService, messenger, deviceInfoService)
        {


        }

        public void Init(Input input)
        {
            // A snapshot taken at this call; it is not re-read later in this class.
            _ctxDevice = _deviceManagementSessionService.DeviceDescriptor;
            _userLevelToSetPasswordWith = input.UserLevelToSetPasswordWith;
            _userLevelToSetPasswordFor = input.UserLevelToSetPasswordFor;
        }

        public string Title => NMResources.GetString("SetPasswordViewModelTitle");

        public string CloseButtonTitle => NMResources.GetString("AbstractWebViewViewModelAlertDeclineButtonText");

        public string SaveButtonTitle => NMResources.GetString("SetPasswordViewViewModelSaveBarButtonText");

        public string DescriptionTitle => NMResources.GetString("SetPasswordViewModelDescription");


        public string PasswordForAuthenticationHint => NMResources.GetString("SetPasswordViewModelPasswordForAuthenticationHint");


        public string PasswordForAuthentication
        {
            get { return _passwordForAuthentication; }
            set
            {
                _passwordForAuthentication = value;
                this.RaisePropertyChanged("PasswordForAuthentication");
                PasswordValidationResultMessage = null;
            }
        }
        

        public string PasswordHint => NMResources.GetString("SetPasswordViewModelPasswordHint");

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                this.RaisePropertyChanged("Password");

                PasswordValidationResultMessage = null;
            }
        }

        public string ConfirmPasswordHint => NMResources.GetString("SetPasswordViewModelConfirmPasswordHint");

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                this.RaisePropertyChanged("ConfirmPassword");

                PasswordValidationResultMessage = null;
            }
        }


        /// <summary>
        /// Null means no message. ChangePassword sets it only for local validation failures, never
        /// for service errors.
        /// </summary>
        public string PasswordValidationResultMessage
        {
            get { return _passwordValidationResultMessage; }
            set
            {
                _passwordValidationResultMessage = value;
                this.RaisePropertyChanged("PasswordValidationResultMessage");
            }
        }

        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                _isProcessing = value;
                this.RaisePropertyChanged("IsProcessing");
            }
        }

        public string IsProcessingMessage => NMResources.GetString("SetPasswordViewModelChangePasswordPasswordOverlayTitle");




        public IMvxCommand CloseCommand =>
            new MvxCommand(() => Close(this));

        /// <summary>
        /// MvxCommand receives a plain action here, so whoever invokes the command does not wait
        /// for the change to finish.
        /// </summary>
        public IMvxCommand SetPasswordCommand =>
            new MvxCommand(async () => await ChangePassword());

        private async Task ChangePassword()
        {
            // Both new-password fields are checked for null or empty first, so a blank
            // confirmation counts as empty rather than as a mismatch; for example, Password "abc"
            // with ConfirmPassword "" lands here. PasswordForAuthentication is not checked locally
            // and is passed on as it is.
            if (Password == null || Password.Length == 0 || ConfirmPassword == null || ConfirmPassword.Length == 0)
            {
                PasswordValidationResultMessage = NMResources.GetString("SetPasswordViewModelChangePasswordNewPasswordEmptyAlertMessage");

                // The message property is set on every platform; Android additionally gets a modal
                // alert with the same text.
                if (_deviceInfoService.Platform == NMPlatform.Android)
                {
                    _alertService.ShowInfoAlert(NMResources.GetString("SetPasswordViewModelChangePasswordNewPasswordEmptyAlertTitle"),
                                                 NMResources.GetString("SetPasswordViewModelChangePasswordNewPasswordEmptyAlertMessage"),
                                                 "OK");
                }

            }
            else if (String.Equals(Password, ConfirmPassword) == false)
            {
                // Reached when both fields are non-empty but differ under String.Equals, which
                // compares ordinally and case-sensitively, so "Secret" and "secret" count as
                // different.
                PasswordValidationResultMessage = NMResources.GetString("SetPasswordViewModelChangePasswordNewPasswordsDontMatchAlertMessage");

                if (_deviceInfoService.Platform == NMPlatform.Android)
                {
                    _alertService.ShowInfoAlert(NMResources.GetString("SetPasswordViewModelChangePasswordNewPasswordsDontMatchAlertTitle"),
                                                 NMResources.GetString("SetPasswordViewModelChangePasswordNewPasswordsDontMatchAlertMessage"),
                                                 "OK");
                }

            }
            else
            {
                // Set before the service call so bound views can show the busy state; this method
                // never sets it back to false.
                IsProcessing = true;

                try
                {
                    // Sends the authentication password, the target level from Input and the new
                    // password twice; the two copies are known to be equal at this point.
                    var responseMessage = await _deviceManagementSessionService.ChangePassword(PasswordForAuthentication, _userLevelToSetPasswordFor,
                                                                                               Password, ConfirmPassword);
                    // Awaited so the success message finishes before the view closes down to the
                    // root.
                    await ShowSystemCommandSuccessMessage(responseMessage);

                    CloseDownToRoot();
                }
                catch (BcpCommunicationException bcpCommunicationException)
                {
                    await ReportBcpCommunicationExceptionAndCloseDownToRoot(bcpCommunicationException);
                }
                catch (Exception exception)
                {
                    await ReportExceptionAndCloseDownToRoot(exception);
                }
            }

        }



        /// <summary>
        /// Navigation parameter for Init. Values can be set only through the two-argument
        /// constructor, so an instance made with the parameterless one carries default user levels.
        /// </summary>
        public class Input
        {
            public Input()
            {
                
            }

            public Input(UserLevel userLevelToSetPasswordWith, UserLevel userLevelToSetPasswordFor)
            {
                UserLevelToSetPasswordWith = userLevelToSetPasswordWith;
                UserLevelToSetPasswordFor = userLevelToSetPasswordFor;
            }

            public UserLevel UserLevelToSetPasswordWith { get; private set; }
            public UserLevel UserLevelToSetPasswordFor { get; private set; }
        }

        private enum PasswordChangeResult
        {
            ExceptionReported,
            DeviceCommunicationFailed,
            Success,
            AuthenticationFailed,
            NewPasswordEmpty,
            NewPasswordsDontMatch
        }
    }
}
