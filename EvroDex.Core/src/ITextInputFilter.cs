/*
 * Produces filtered text from a prefix, the input, a postfix and replaced text.
 */
namespace EvroDex.Core
{
    public interface ITextInputFilter
    {
        string FilterInput(string prefix, string input, string postfix, string replacedText);
    }
}
