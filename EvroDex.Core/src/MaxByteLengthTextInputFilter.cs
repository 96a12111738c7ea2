/*
 * Rejects an edit when the full resulting text, in the given encoding, would take more bytes than
 * the limit.
 */
using System.Text;

namespace EvroDex.Core
{
	public class MaxByteLengthTextInputFilter : ITextInputFilter
	{
		readonly Encoding _encoding;
		readonly int _maxLength;

		public MaxByteLengthTextInputFilter(Encoding encoding, int maxLength)
		{
			_encoding = encoding;
			_maxLength = maxLength;
		}

		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			var inputString = string.Format("{0}{1}{2}", prefix, input, postfix);
			// With UTF-8 and limit 3, "aä" takes 3 bytes and passes; null accepts, replacedText
			// rejects.
			if (_encoding.GetBytes(inputString).Length <= _maxLength)
			{
				return null;
			}
			return replacedText;
		}
	}
}
