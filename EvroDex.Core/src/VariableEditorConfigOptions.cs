/*
 * Base editor options holding datatype and bit length; ByteLength rounds bits up to whole bytes,
 * so 12 bits gives 2 and 16 bits gives 2.
 */
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
	public class VariableEditorConfigOptions
	{
		public VariableEditorConfigOptions(Datatype datatype, int bitLength)
		{
			Datatype = datatype;
			BitLength = bitLength;
		}

		public Datatype Datatype
		{
			get;
			protected set;
		}

		public int BitLength
		{
			get;
			protected set;
		}

		public int ByteLength
		{
			get
			{
				int byteLength = BitLength / 8;
				int restBitLength = BitLength % 8;
				return byteLength + (restBitLength > 0 ? 1 : 0);
			}
		}
	}
}
