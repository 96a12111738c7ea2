/*
 * Base view model for screens open during a device management session, which turns session
 * failures into a report or alert and then navigation back to the root. Start caches the session's
 * device descriptor, and the three session event handlers are attached while the view is appearing
 * and detached when it disappears. Every handler path ends in CloseDownToRoot. Reporting and
 * alerts are awaited first, so navigation only happens once they have completed. Bcp communication
 * exceptions are reported together with the cached device, and other exceptions are reported
 * without it.
 */
using System;
using System.Threading.Tasks;
using EvroDex.Core;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    public class AbstractDeviceManagementSessionViewModel : FennobexViewModel
    {
        protected readonly IDeviceManagementSessionService _deviceManagementSessionService;
        protected readonly INMAlertService _alertService;
        private readonly IExceptionReportingService _exceptionReportingService;
        /// <summary>
        /// Set in Start and passed along with every Bcp communication exception report.
        /// </summary>
        private ICtxDevice _ctxDevice;

        public AbstractDeviceManagementSessionViewModel(IDeviceManagementSessionService deviceManagementSessionService, INMAlertService alertService, IExceptionReportingService exceptionReportingService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService) 
        {
            _deviceManagementSessionService = deviceManagementSessionService;
            _alertService = alertService;
            _exceptionReportingService = exceptionReportingService;
        }

        public override void Start()
        {
            base.Start();
            _ctxDevice = _deviceManagementSessionService.DeviceDescriptor;
        }

        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            // These subscriptions are paired with the removals in OnViewModelWillDisappear.
            // Without that pairing, the service would keep a reference to this instance and a
            // hidden screen would still react by showing alerts and navigating.
            _deviceManagementSessionService.ExceptionOccurredInNominalWorking_OnMainThread += OnBcpExceptionOccurredInNominalWorking;
            _deviceManagementSessionService.ExceptionOccurredInCyclicUpload_OnMainThread += OnExceptionOccurredInCyclicUpload;
            _deviceManagementSessionService.DeviceDisconnectedUnexpectedly_OnMainThread += OnDeviceDisconnectedUnexpectedly;
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            _deviceManagementSessionService.ExceptionOccurredInNominalWorking_OnMainThread -= OnBcpExceptionOccurredInNominalWorking;
            _deviceManagementSessionService.ExceptionOccurredInCyclicUpload_OnMainThread -= OnExceptionOccurredInCyclicUpload;
            _deviceManagementSessionService.DeviceDisconnectedUnexpectedly_OnMainThread -= OnDeviceDisconnectedUnexpectedly;        }

        protected void CloseDownToRoot()
        {
            // The hint carries no data, so the root-closing behavior is decided by whichever
            // presenter handles NMCloseToRootPresentationHint.
            ChangePresentation(new NMCloseToRootPresentationHint());
        }

        protected async Task ShowSystemCommandSuccessMessage (string successMessage)
        {
            // A null message skips the alert entirely, so callers can pass null when a command
            // needs no confirmation.
            if(successMessage != null)
            {
                await _alertService.ShowInfoAlertAsync(NMResources.GetString("CommonInformation"), successMessage, NMResources.GetString("CommonOk"));
            }
        }

        /// <summary>
        /// The handler is async void because it has to match the event handler signature. Bcp
        /// communication failures get the device-aware report, and anything else is reported and
        /// then shown to the user.
        /// </summary>
        private async void OnBcpExceptionOccurredInNominalWorking(object sender, ExceptionEventArgs e)
        {
            var exception = e.Exception as BcpCommunicationException;
            if (exception != null) 
            {
                 await ReportBcpCommunicationExceptionAndCloseDownToRoot(exception);
            }
            else
            {
                // This report is not awaited and passes false, unlike
                // ReportExceptionAndCloseDownToRoot, which awaits and passes true. The exception
                // text is then formatted into the localized message.
                _exceptionReportingService.ReportException(e.Exception, false);
                await ShowInfoAlertAndCloseDownToRoot(NMResources.GetString("DeviceViewModelExceptionDuringNominalWorkingAlertTitle"), string.Format(NMResources.GetString("DeviceViewModelExceptionDuringNominalWorkingAlertMessage"), e.Exception.Message));
            }
        }
        
        /// <summary>
        /// Unlike the nominal-working handler, a non-Bcp exception here is reported and closed down
        /// without any alert to the user.
        /// </summary>
        private async void OnExceptionOccurredInCyclicUpload (object sender, ExceptionEventArgs e)
        {
            var exception = e.Exception as BcpCommunicationException;
            if (exception != null)
            {
                await ReportBcpCommunicationExceptionAndCloseDownToRoot(exception);
            }
            else
            {
                await ReportExceptionAndCloseDownToRoot(e.Exception);
            }
        }

        private async void OnDeviceDisconnectedUnexpectedly(object sender, EventArgs e)
        {
            await ShowInfoAlertAndCloseDownToRoot(NMResources.GetString("DeviceViewModelDeviceDisconnectedUnexpectedlyAlertTitle"), NMResources.GetString("DeviceViewModelDeviceDisconnectedUnexpectedlyAlertMessage"));
        }

        protected async Task ReportExceptionAndCloseDownToRoot (Exception e)
        {
            await _exceptionReportingService.ReportExceptionAsync(e, true);
            // The report is awaited first, so if it throws, the navigation to the root is skipped.
            CloseDownToRoot();
        }

        protected async Task ReportBcpCommunicationExceptionAndCloseDownToRoot (BcpCommunicationException e)
        {
            await _exceptionReportingService.ReportBcpCommunincationExceptionAsync(e, _ctxDevice, true);
            CloseDownToRoot();
        }

        /// <summary>
        /// The alert task is awaited before closing down, so navigation follows the alert's
        /// completion.
        /// </summary>
        private async Task ShowInfoAlertAndCloseDownToRoot (string title, string message)
        {
            await _alertService.ShowInfoAlertAsync(title, message, NMResources.GetString("CommonOk"));
            CloseDownToRoot();
        }
    }
}
