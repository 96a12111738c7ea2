/*
 * Input filter that always accepts, returning the inserted text uppercased instead of null.
 */
namespace EvroDex.Core
{
	public class CapitalizeCharactersTextInputFilter : ITextInputFilter
	{
		public CapitalizeCharactersTextInputFilter()
		{
		}

		public string FilterInput(string prefix, string input, string postfix, string replacedText)
		{
			return input.ToUpper();
		}
	}
}
