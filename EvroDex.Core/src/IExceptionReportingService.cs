/*
 * Reports exceptions either synchronously or asynchronously, optionally shown as an alert, with a
 * separate variant for BCP communication failures that also takes the device.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvroDex.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
    public interface IExceptionReportingService
    {
        /// <summary>
        /// The trailing CallerMemberName, CallerFilePath and CallerLineNumber parameters are filled
        /// by the compiler with the calling site when callers omit them.
        /// </summary>
        void ReportException(Exception exception, bool showAsAlert = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        Task ReportExceptionAsync(Exception exception, bool showAsAlert = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        Task ReportBcpCommunincationExceptionAsync(BcpCommunicationException ex, ICtxDevice ctxDevice, bool showAsAlert = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
    }
}
