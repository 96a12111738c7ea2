/*
 * Adds the datatype's specified-value rules to the base datatype and bit length;
 * EditorBuilderService fills Rules from SpecifiedValues, and only the constructor sets them.
 */
using System.Collections.Generic;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
	public class NumericalVariableEditorConfigOptions : VariableEditorConfigOptions
	{
		public NumericalVariableEditorConfigOptions(Datatype datatype, int bitLength, IList<IAbstractValueT> rules) : base(datatype, bitLength)
		{
			Rules = rules;
		}

		public IList<IAbstractValueT> Rules
		{
			get;
			private set;
		}
	}
}
