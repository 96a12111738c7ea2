/*
 * Composite BCP datatype whose member values are keyed by byte, and which can be turned into
 * message bytes.
 */
using System.Collections.Generic;

namespace EvroDex.Core
{
	public interface IBcpComplexDatatype : IBcpDatatype, IBcpMessageDataConvertible
	{
		IDictionary<byte, object> NativeValue { get; }
	}
}
