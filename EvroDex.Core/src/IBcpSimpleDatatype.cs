/*
 * Single-valued BCP datatype that can create a new value of itself from raw bytes.
 */
namespace EvroDex.Core
{
	public interface IBcpSimpleDatatype : IBcpDatatype, IBcpMessageDataConvertible
	{
		object NativeValue { get; }
		IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes);
	}
}
