/*
 * Holds whether input was confirmed and the entered text, both fixed at construction.
 */
namespace EvroDex.Core
{
    public class TextInputAlertResult
    {
        public TextInputAlertResult(bool isConfirmed, string textInput)
		{
			IsConfirmed = isConfirmed;
			TextInput = textInput;
		}

		public bool IsConfirmed { get; private set; }

		public string TextInput { get; private set; }
	}
}
