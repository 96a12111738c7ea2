/*
 * Checks for a non-empty hex string that fits one byte: "FF" passes, "100" overflows and fails,
 * and null or empty fail.
 */
using System;

namespace EvroDex.Core
{
	public static class StringExtensionMethods
	{
		public static bool IsCorrectHexValue(this string inputValue)
		{
			if (string.IsNullOrEmpty(inputValue))
			{
				return false;
			}
			try
			{
				Convert.ToByte(inputValue, 16);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
