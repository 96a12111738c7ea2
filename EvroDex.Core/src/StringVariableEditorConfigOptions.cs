/*
 * Adds string length and character encoding to the base options; EditorBuilderService fills them
 * from the datatype definition, and only the constructor sets them.
 */
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
	public class StringVariableEditorConfigOptions : VariableEditorConfigOptions
	{
		public StringVariableEditorConfigOptions(Datatype datatype, int bitLength, int fixedLength, CharacterEncodingT encoding)
			: base(datatype, bitLength)
		{
			FixedLength = fixedLength;
			Encoding = encoding;
		}
			
		public int FixedLength
		{
			get;
			private set;
		}

		public CharacterEncodingT Encoding
		{
			get;
			private set;
		}
	}
}
