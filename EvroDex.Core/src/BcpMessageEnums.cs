/*
 * Enumerations for BCP message header fields: who a message is addressed to, the control channel,
 * the request or response step of a get, set, output, event or clear exchange, and the category of
 * the data. Only the address and channel enums carry explicit numeric values.
 */
namespace EvroDex.Core
{
	public enum BcpMessageAddress
	{
		Unspecified = 0,
		ExternalBluetoothCommunicationDevice = 1,
		BluetoothCommunicationPlatform = 2
	}

	public enum BcpMessageControlChannel
	{
		Unspecified = 0,
		ParameterAndCommands = 1,
		ProcessData = 2,
		Diagnosis = 3
	}

	public enum BcpMessageControlStep
	{
		Unspecified,
		GetIndexRequest,
		GetIndexResponse1,
		GetIndexResponse2,
		SetIndexRequest,
		SetIndexResponse1,
		SetIndexResponse2,
		SetOutputRequest,
		SetOutputResponse,
		GetEventRequest,
		GetEventResponse,
		ClearEventRequest,
		ClearEventResponse1,
		ClearEventResponse2
	}

	public enum BcpMessageControlDataCategory
	{
		Unspecified,
		Index,
		SubIndex,
		InputOutput,
		Event
	}
}
