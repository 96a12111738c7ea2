// Stands in for MvvmCross 5's trace contract (MvvmCross.Platform.Platform): the sink Mvx.Tagged*/Mvx.Error write to.
using System;

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);
        void Trace(MvxTraceLevel level, string tag, string message);
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }

    /// <summary>A start-up step the platform setup runs (the plugin bootstrap actions).</summary>
    public interface IMvxBootstrapAction
    {
        void Run();
    }
}
