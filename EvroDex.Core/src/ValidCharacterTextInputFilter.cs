/*
 * Text input filter that checks whether the typed text can be encoded with the given encoding.
 * Only input is encoded, and prefix and postfix are not examined.
 */
using System.Text;

namespace EvroDex.Core
{
    public class ValidCharacterTextInputFilter : ITextInputFilter
    {
        private readonly Encoding _encoding;

        public ValidCharacterTextInputFilter(Encoding encoding)
        {
            _encoding = encoding;
        }

        public string FilterInput(string prefix, string input, string postfix, string replacedText) 
        {
            try
            {
                // The bytes are discarded, since only whether encoding succeeds matters. An
                // encoding that substitutes unmappable characters instead of throwing lets
                // everything through.
                _encoding.GetBytes(input);
                return null;
            }
            catch 
            {
                // Any exception from GetBytes, including one for null input, returns replacedText,
                // while success returns null.
                return replacedText;     
            }
        }
    }
}
