/*
 * MvvmCross trace sink whose three Trace overloads discard every message, so nothing is logged and
 * message delegates are never invoked.
 */
using System;
using MvvmCross.Platform.Platform;

namespace EvroDex.Core
{
	public class NoLogOutputTrace : IMvxTrace
	{
		public NoLogOutputTrace()
		{
		}

		public void Trace (MvxTraceLevel level, string tag, System.Func<string> message)
		{
		}

		public void Trace (MvxTraceLevel level, string tag, string message)
		{
		}

		public void Trace (MvxTraceLevel level, string tag, string message, params object[] args)
		{
		}
	}
}
