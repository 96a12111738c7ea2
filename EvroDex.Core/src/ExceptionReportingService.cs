/*
 * Logs exceptions with the caller's member, file and line, and can show them to the user as an
 * alert. An NMException supplies its own alert title, text and a flag that can suppress the alert;
 * any other exception gets generic resource text, and an OperationCanceledException gets no alert.
 * In Develop builds the alert shows the debug or exception message instead. BCP communication
 * errors are first resolved to an error definition for the device and wrapped in a
 * CsddErrorException before being reported the same way.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using QuasaDex.Core.Core;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using System.Runtime.CompilerServices;

namespace EvroDex.Core
{
	public class ExceptionReportingService : IExceptionReportingService
	{
		private readonly IConfigurationService _configurationService;
		private readonly INMAlertService _alertService;
		private readonly INMCsddErrorQueryService _errorQueryService; 

		public ExceptionReportingService(IConfigurationService configurationService,
			INMAlertService alertService,
			INMCsddErrorQueryService errorQueryService)
		{
			_configurationService = configurationService;
			_alertService = alertService;
			_errorQueryService = errorQueryService;
		}

		/// <summary>
		/// Fire-and-forget form: the caller cannot await the alert. When left out, memberName, file
		/// and line are filled in with the call site by the caller-info attributes.
		/// </summary>
		public async void ReportException(Exception exception, bool showAsAlert = true, [CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
		{
			await ReportExceptionAsyncInternal(exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
		}

		/// <summary>
		/// The returned task completes after logging and, if an alert is shown, only after the user
		/// closes it.
		/// </summary>
		public Task ReportExceptionAsync(Exception exception, bool showAsAlert = true, [CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
		{
			return ReportExceptionAsyncInternal(exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
		}

		public Task ReportBcpCommunincationExceptionAsync(
			BcpCommunicationException ex,
			ICtxDevice ctxDevice,
			bool showAsAlert = true,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "",
			[CallerLineNumber] int sourceLineNumber = 0)
		{
			// Any exception from the lookup is replaced by a fallback definition built from the
			// raw error code and resource strings, so the report is still made.
			ErrorDefinition error = null;
			try
			{
				error = _errorQueryService.GetErrorDefinition(ctxDevice, ex.Error.CodeBase, ex.Error.AdditionalCode);
			}
			catch
			{
				var detail = string.Format(NMResources.GetString("UnknownErrorCodeExceptionMessageFormat"), ex.Error.Code);
				error = new ErrorDefinition(ex.Error.Code, NMResources.GetString("UnknownErrorCodeExceptionTitle"), detail);
			}

			// The caller info is passed on explicitly so the log names the original call site
			// rather than this method.
			return ReportExceptionAsync(new CsddErrorException(error, ex), showAsAlert, memberName, sourceFilePath, sourceLineNumber);
		}

		private async Task ReportExceptionAsyncInternal(Exception exception, bool showAsAlert = true, string memberName = "",
			string sourceFilePath = "", int sourceLineNumber = 0)
		{
			var nmException = exception as NMException;

			if (nmException != null)
			{
				await ReportExceptionInternal(nmException, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
			}
			else
			{
				// Cancellation is still logged but never shown as an alert, even when the caller
				// asked for one.
				if (this.ShouldPreventAlertForExceptionType (exception))
				{
					showAsAlert = false;
				}

				await ReportGenericExceptionInternal(exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
			}
		}

		/// <summary>
		/// An alert appears only when both the caller's flag and the exception's
		/// ShouldShowAlertMessage are true; the log entry is written either way.
		/// </summary>
		protected async Task ReportExceptionInternal(NMException reportableException, bool showAsAlert, string memberName, string sourceFilePath,
			int sourceLineNumber)
		{
			var debugMessage = reportableException.DebugMessage;
			Mvx.Error("ERROR: {0} ({1}:{2}): {3}\n{4}", memberName, sourceFilePath, sourceLineNumber, debugMessage, reportableException);

			if (showAsAlert && reportableException.ShouldShowAlertMessage)
			{
				var message = _configurationService.UseDebugMessagesInExceptionAlerts ? debugMessage : reportableException.AlertMessage;
				await this.ShowInfoAlertAsync(reportableException.AlertTitle, message);
			}
		}

		private async Task ReportGenericExceptionInternal(Exception exception, bool showAsAlert, string memberName,
			string sourceFilePath, int sourceLineNumber)
		{
			Mvx.Error("ERROR: {0} ({1}:{2}) failed with an unexpected exception: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

			if (showAsAlert)
			{
				string title = NMResources.GetString("DefaultExceptionTitle");
                string message = _configurationService.UseDebugMessagesInExceptionAlerts ? exception.Message : NMResources.GetString("DefaultExceptionMessage");
				await this.ShowInfoAlertAsync(title, message);
			}
		}

		/// <summary>
		/// Turns the callback-based alert into a task: both callbacks complete it, so awaiting it
		/// waits until the alert is closed by either path. TrySetResult keeps a second call from
		/// throwing.
		/// </summary>
		private Task ShowInfoAlertAsync(string title, string message)
		{
			var taskCompletionSource = new TaskCompletionSource<bool>();

			_alertService.ShowInfoAlert(
				title,
				message,
				NMResources.GetString("CommonOk"),
				() =>
				{ 
					taskCompletionSource.TrySetResult(true);
				},
				() =>
				{ 
					taskCompletionSource.TrySetResult(true);
				});

			return taskCompletionSource.Task;
		}

		private bool ShouldPreventAlertForExceptionType(Exception ex)
		{
			return ex is OperationCanceledException;
		}
	}
}
