/*
 * Accepts input matching a regular expression; subclasses may build the Regex later through the
 * protected constructor and setter.
 */
using System.Text.RegularExpressions;

namespace EvroDex.Core
{
	public class RegexTextInputFilter : ITextInputFilter
	{
		public RegexTextInputFilter(string regexPattern)
		{
			Regex = new Regex(regexPattern);
		}

		protected RegexTextInputFilter()
		{
		}

		protected Regex Regex { get; set; }

		/// <summary>
		/// Only the inserted fragment is tested, not prefix or postfix; null means accept.
		/// </summary>
		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			if (Regex.IsMatch(input))
			{
				return null;
			}
			return replacedText;
		}
	}
}
