/*
 * Contract for converting between raw bytes, BCP datatype objects and native values, guided by
 * value definitions from the device description. It also creates message-data convertibles from
 * native values, and builds records or arrays from value dictionaries keyed by byte.
 */
using System.Collections.Generic;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
	public interface IBcpValueMappingService
	{
		IBcpDatatype CreateBcpDatatype(byte[] bytes, IValueDefinition valueDefinition);

		object CreateNativeValue(byte[] bytes, IValueDefinition valueDefinition);
		object CreateNativeValue(IBcpDatatype bcpDatatypeValue);

		IBcpMessageDataConvertible GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(object value, Datatype type, int bitLength);

		IBcpMessageDataConvertible GetBcpMessageDataConvertibleFromValue(IValueDefinition valueDefinition, object value);

		BcpRecord CreateRecordWithDefaultValue(IRecordValueDefinition valueDefinition);
		BcpRecord CreateRecordWithValues(IRecordValueDefinition valueDefinition, IDictionary<byte, object> values);

		BcpArray CreateArrayWithValues(IArrayValueDefinition valueDefinition, IDictionary<byte, object> values);
	}
}
