/*
 * Lists password actions for a device management session and gates each one by the user level
 * passed to Init. Each row's CanBeEdited uses the same level check as its command's CanExecute.
 * The change rows open SetPasswordViewModel with the current and target levels. Reset prompts for
 * a password, sends it to the session service, shows the response and closes down to the root;
 * failures are reported through base helpers that also close down to the root.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvroDex.Core
{
    public class ManagePasswordsViewModel : AbstractDeviceManagementSessionViewModel
    {
        private readonly ITextInputAlertService _textInputAlertService;

        /// <summary>
        /// Set by Init and read by each command's CanExecute and by CreateViewItems.
        /// </summary>
        private UserLevel _userLevel;
        private IList<NMListSectionViewItem<ViewItem, ViewItem>> _items;

        public ManagePasswordsViewModel(
            ITextInputAlertService textInputAlertService,
            IDeviceManagementSessionService deviceManagementSessionService,
            INMAlertService alertService,
            IExceptionReportingService exceptionReportingService,
            IMvxMessenger messenger,
            INMDeviceInfoService deviceInfoService) : base(
                deviceManagementSessionService,
                alertService,
                exceptionReportingService,
                messenger,
                deviceInfoService)
        {
            _textInputAlertService = textInputAlertService;
        }

        public void Init(UserLevel userLevel)
        {
            _userLevel = userLevel;
            // Must come after _userLevel is set, because the rows' CanBeEdited flags and the
            // footer text read it.
            Items = CreateViewItems();
        }

        public string Title => NMResources.GetString("ManagePasswordsViewModelTitle");

        public IList<NMListSectionViewItem<ViewItem, ViewItem>> Items
        {
            get => _items;
            set
            {
                _items = value;
                // Notifies bindings so a bound list rebuilds when the sections are replaced.
                RaisePropertyChanged(nameof(Items));
            }
        }

        public IMvxCommand ItemSelectedCommand => new MvxCommand<ViewItem>((item) =>
        {
            // Only password rows with a command react to selection; hint views and other items are
            // ignored.
            ManagePasswordsViewModelTitleWithDividerViewItem viewItem = item as ManagePasswordsViewModelTitleWithDividerViewItem;
            if (viewItem != null && viewItem.Command != null)
                viewItem.Command.Execute();
        });

        public IMvxCommand ChangeMaintenancePasswordCommand => new MvxCommand(() =>
        {
            // Carries both the current level and the level whose password is being changed.
            SetPasswordViewModel.Input input = new SetPasswordViewModel.Input(_userLevel, UserLevel.Maintenance);
            ShowViewModel<SetPasswordViewModel>(input);
        }, () => { return _userLevel.IsAtLeastMaintenance(); });

        public IMvxCommand ChangeSpecialistPasswordCommand => new MvxCommand(() =>
        {
            SetPasswordViewModel.Input input = new SetPasswordViewModel.Input(_userLevel, UserLevel.Specialist);
            ShowViewModel<SetPasswordViewModel>(input);
        }, () => { return _userLevel.IsAtLeastSpecialist(); });

        public IMvxCommand ResetPasswordsCommand => new MvxCommand(async () =>
        {
            await ResetPasswords();
        }, () => { return _userLevel.IsAtLeastManufacturer(); });

        public IMvxCommand CloseCommand => new MvxCommand(() =>
        {
            Close(this);
        });

        private IList<NMListSectionViewItem<ViewItem, ViewItem>> CreateViewItems()
        {
            ManagePasswordsViewModelTitleWithDividerViewItem changeMaintenancePasswordViewItem = new ManagePasswordsViewModelTitleWithDividerViewItem
            {
                Title = NMResources.GetString("ManagePasswordsViewModelChangeMaintenancePasswordTitle"),
                ShouldShowDivider = true,
                Command = ChangeMaintenancePasswordCommand,
                ActionType = ActionType.Regular,
                CanBeEdited = _userLevel.IsAtLeastMaintenance()
            };

            ManagePasswordsViewModelTitleWithDividerViewItem changeSpecialistPasswordViewItem = new ManagePasswordsViewModelTitleWithDividerViewItem
            {
                Title = NMResources.GetString("ManagePasswordsViewModelChangeSpecialistPasswordTitle"),
                Command = ChangeSpecialistPasswordCommand,
                ActionType = ActionType.Regular,
                CanBeEdited = _userLevel.IsAtLeastSpecialist(),
                ShouldShowDivider = false
            };

            ManagePasswordsViewModelTitleWithDividerViewItem resetPasswordsViewItem = new ManagePasswordsViewModelTitleWithDividerViewItem
            {
                Title = NMResources.GetString("ManagePasswordsViewModelResetPasswordsTitle"),
                Command = ResetPasswordsCommand,
                ActionType = ActionType.Destructive,
                CanBeEdited = _userLevel.IsAtLeastManufacturer(),
                ShouldShowDivider = false
            };

            return new List<NMListSectionViewItem<ViewItem, ViewItem>>()
            {
                new NMListSectionViewItem<ViewItem, ViewItem>
                {
                    Items = new List<ViewItem>()
                    {
                        changeMaintenancePasswordViewItem,
                        changeSpecialistPasswordViewItem
                    },
                    Footer = new ManagePasswordsViewModelHintViewItem { Hint = string.Format(NMResources.GetString("ManagePasswordsViewModelChangePasswordHintFormat"), _userLevel.ToString()) }
                },
                new NMListSectionViewItem<ViewItem, ViewItem>
                {
                    Items = new List<ViewItem>()
                    {
                        resetPasswordsViewItem,
                    },
                    Footer = new ManagePasswordsViewModelHintViewItem { Hint = NMResources.GetString("ManagePasswordsViewModelResetPasswordHint") }
                }
            };
        }

        public async Task ResetPasswords()
        {
            TextInputAlertResult result = await _textInputAlertService.ShowTextInputAlertOnMainThread
                (
                    NMResources.GetString("ManagePasswordsViewModelResetPasswordsPasswordAlertTitle"),
                    NMResources.GetString("ManagePasswordsViewModelResetPasswordsPasswordAlertMessage"),
                    NMResources.GetString("CommonOk"),
                    NMResources.GetString("CommonCancel"),
                    true
                );

            // A cancelled prompt ends here with no device call.
            if (result.IsConfirmed)
            {
                try
                {
                    string responseMessage = await _deviceManagementSessionService.ResetPasswords(result.TextInput);
                    // The success message is awaited before closing, so the user sees the device's
                    // response before the stack unwinds to the root.
                    await ShowSystemCommandSuccessMessage(responseMessage);
                    CloseDownToRoot();
                }
                catch (BcpCommunicationException exception)
                {
                    // Communication failures get their own report, and this screen closes down to
                    // the root rather than staying open after a failed reset.
                    await ReportBcpCommunicationExceptionAndCloseDownToRoot(exception);
                }
                catch (System.Exception exception)
                {
                    // Any other exception is reported and also closes down to the root, so every
                    // failure leaves this screen the same way.
                    await ReportExceptionAndCloseDownToRoot(exception);
                }
            }
        }
    }
}
