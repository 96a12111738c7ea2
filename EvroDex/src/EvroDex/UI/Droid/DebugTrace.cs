/*
 * Writes trace lines to the console when the inherited ShouldLog allows the level and tag. The
 * Func overload builds its message only after the filter passes. The params overload treats the
 * combined text as a composite format string, so "{0} items" with 3 prints "tag: Info: 3 items".
 */
using System;
using MvvmCross.Platform.Platform;

namespace EvroDex.UI.Droid
{
    public class DebugTrace : EvroDex.Core.AbstractDebugTrace
    {
        public override void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            if (ShouldLog(level, tag))
                System.Console.WriteLine(tag + ":" + level + ":" + message());
        }

        public override void Trace(MvxTraceLevel level, string tag, string message)
        {
            if (ShouldLog(level, tag))
                System.Console.WriteLine(tag + ": " + level + ": " + message);
        }

        public override void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            if (ShouldLog(level, tag))
                System.Console.WriteLine(tag + ": " + level + ": " + message, args);
        }
    }
}
