/*
 * Base exception whose virtual members tell the reporting service whether to show an alert and
 * which title and text to use; by default it alerts with generic resource strings.
 */
using System;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public class NMException : Exception
	{
		public NMException() : base()
		{
		}

		public NMException(string message) : base(message)
		{
		}

		public NMException(string message, Exception e) : base(message, e)
		{
		}

		public string DebugMessage
		{
			get
			{
				return this.Message;
			}
		}

		public virtual bool ShouldShowAlertMessage
		{
			get
			{
				return true;
			}
		}

		public virtual string AlertTitle
		{
			get
			{
				return NMResources.GetString("CommonError");
			}
		}

		public virtual string AlertMessage
		{
			get
			{
				return NMResources.GetString("CommonUnexpectedException");
			}
		}
	}
}
