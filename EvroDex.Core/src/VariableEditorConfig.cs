/*
 * Plain settable data for one editor; Value and ConfigOptions may be null when no value is found
 * or the datatype has no options.
 */
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
	public class VariableEditorConfig
	{
		public IValueReference ValueReference { get; set; }

		public string Title { get; set; }

		public object Value { get; set; }

		public object DefaultValue { get; set; }

		public bool IsReadOnly { get; set; }

		public VariableEditorConfigOptions ConfigOptions { get; set; }
	}
}
