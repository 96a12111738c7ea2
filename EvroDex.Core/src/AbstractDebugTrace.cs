/*
 * Base for MvvmCross trace sinks: subclasses implement the three Trace overloads, and ShouldLog
 * returns true for every level and tag.
 */
using System;
using MvvmCross.Platform.Platform;

namespace EvroDex.Core
{
	public abstract class AbstractDebugTrace : IMvxTrace
	{
		protected AbstractDebugTrace ()
		{
		}

		public abstract void Trace (MvxTraceLevel level, string tag, Func<string> message);

		public abstract  void Trace (MvxTraceLevel level, string tag, string message);

		public abstract void Trace (MvxTraceLevel level, string tag, string message, params object[] args);

		protected bool ShouldLog(MvxTraceLevel level, string tag)
		{
			return true;
		}
	}
}
