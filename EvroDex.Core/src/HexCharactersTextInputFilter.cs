/*
 * Accepts an inserted fragment that is empty or only hexadecimal digits, in either case.
 */
namespace EvroDex.Core
{
	public class HexCharactersTextInputFilter : RegexTextInputFilter
	{
		public HexCharactersTextInputFilter() : base("^(|[0-9A-Fa-f]+)$")
		{
		}
	}
}
