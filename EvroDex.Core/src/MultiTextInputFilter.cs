/*
 * Chains text input filters in order; a null result keeps the current input, and a non-null result
 * replaces it for the next filter, while prefix and postfix stay fixed.
 */
using System.Collections.Generic;

namespace EvroDex.Core
{
	public class MultiTextInputFilter : ITextInputFilter
	{
		readonly IList<ITextInputFilter> _inputFilter;

		public MultiTextInputFilter(params ITextInputFilter[] inputFilter)
		{
			_inputFilter = new List<ITextInputFilter>(inputFilter);
		}

		public MultiTextInputFilter(IList<ITextInputFilter> inputFilter)
		{
			_inputFilter = inputFilter;
		}

		/// <summary>
		/// Unlike single filters, returns the input itself rather than null when every filter
		/// accepts it.
		/// </summary>
		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			foreach (var filter in _inputFilter)
			{
				var result = filter.FilterInput(prefix, input, postfix, replacedText);
				if (result != null)
				{
					input = result;
				}
			}
			return input;
		}
	}
}
