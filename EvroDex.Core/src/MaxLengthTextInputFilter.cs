/*
 * Rejects an edit when prefix, input and postfix together exceed the character limit; with limit
 * 3, "-68" passes and "-680" returns replacedText.
 */
namespace EvroDex.Core
{
	public class MaxLengthTextInputFilter : ITextInputFilter
	{
		readonly int _maxLength;

		public MaxLengthTextInputFilter(int maxLength)
		{
			_maxLength = maxLength;
		}

		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			if (string.Format("{0}{1}{2}", prefix, input, postfix).Length <= _maxLength)
			{
				return null;
			}
			return replacedText;
		}
	}
}
