/*
 * Asks the user for a password and stores it under a key supplied by the caller. Init receives the
 * hint and the storage key, Start clears Password, and EnterPasswordCommand marks the state
 * Checked, saves the text through IDataContainerService and closes. Editing Password always resets
 * PasswordValidationState to Unchecked, so the state reads Checked only between a submit and the
 * next edit.
 */
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
    public class EnterPasswordViewModel : FennobexViewModel
    {

        private readonly IDataContainerService _dataContainerService;

        private string _passwordKey;
        private string _passwordHint;
        private string _password;
        private PasswordValidationState _passwordValidationState;
        private bool _shouldShowLoadingIndicator;

        public EnterPasswordViewModel(IDataContainerService dataContainerService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {
            _dataContainerService = dataContainerService;
        }

        public void Init(Input input)
        {
            PasswordHint = input.PasswordHint;
            _passwordKey = input.PasswordKey;

            // Assigned to the field directly, so no change notification is raised for this initial
            // value.
            _passwordValidationState = PasswordValidationState.Unchecked;
        }

        public override void Start()
        {
            base.Start();

            // Going through the setter raises change notifications and resets the validation state
            // to Unchecked.
            Password = string.Empty;
        }


        public string Title => NMResources.GetString("EnterPasswordViewModelTitle");

        public string PasswordHint
        {
            get { return _passwordHint; }
            private set
            {
                _passwordHint = value;
                this.RaisePropertyChanged("PasswordHint");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                this.RaisePropertyChanged("Password");

                // Any new text invalidates an earlier check, including setting the same value
                // again.
                PasswordValidationState = PasswordValidationState.Unchecked;
            }
        }

        public PasswordValidationState PasswordValidationState
        {
            get { return _passwordValidationState; }
            set
            {
                _passwordValidationState = value;
                this.RaisePropertyChanged("PasswordValidationState");
            }
        }

        public bool ShouldShowLoadingIndicator
        {
            get { return _shouldShowLoadingIndicator; }
            set
            {
                _shouldShowLoadingIndicator = value;
                this.RaisePropertyChanged("ShouldShowLoadingIndicator");
            }
        }

        public IMvxCommand CloseCommand =>
            new MvxCommand(() => Close(this));

        public IMvxCommand EnterPasswordCommand =>
            new MvxCommand(() =>
            {
                PasswordValidationState = PasswordValidationState.Checked;

                // The text is saved without any content check, so an empty string is stored as it
                // is. If Init was never called, _passwordKey is still null here.
                _dataContainerService.SaveData(_passwordKey, Password);

                Close(this);
            });

        /// <summary>
        /// Navigation parameter for Init. PasswordHint and PasswordKey can be set only through the
        /// two-argument constructor.
        /// </summary>
        public class Input
        {
            public Input()
            {

            }

            public Input(string passwordHint, string passwordKey)
            {
                PasswordHint = passwordHint;
                PasswordKey = passwordKey;
            }

            public string PasswordHint { get; private set; }
            public string PasswordKey { get; private set; }
        }


    }
}
