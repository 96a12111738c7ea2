/*
 * Packs and unpacks the one-byte control field of a message. Bit 7 is the event flag, bits 6-5 the
 * channel, bits 4-3 the data category and bits 2-0 the step. Instances come only from the static
 * factories, which fix a matching channel, category and step for each request or response kind, or
 * from CreateControlWithByte, which decodes a received byte. ToByte ORs together the encodings
 * produced by the extension methods in the second class, and the decoders there mask the byte and
 * match whole bit patterns. Category and step codes repeat across channels, so decoding a category
 * or step includes the higher fields in its mask.
 */
using System;

namespace EvroDex.Core
{
	/// ***********************************************************************************************
	/// 
	///  Class BcpMessageControl.
	///  This class defines the structure of the 8-bit Control field 
	///  in each message on the CX interface with providing all the 
	///  required information about the sender or receiver channel,
	///  parameter category, and the message's step number.
	/// 
	public class BcpMessageControl
	{
		/// <summary>
		/// Both constants are 0x80. One is ORed in when encoding and the other tests the bit when
		/// decoding.
		/// </summary>
		private const byte EventFlagSetValue = 1 << 7;
		private const byte EventFlagMask = 1 << 7;
		/// <summary>
		/// The constructor is private, so instances are made only through the factories below. The
		/// event flag starts false, and only CreateSetOutputResponseControl and
		/// CreateControlWithByte can set it.
		/// </summary>
		private BcpMessageControl()
		{
			this.EventFlag = false;
		}

		#region BcpMessageControl factory methods

		/// <summary>
		/// Encodes to 0x29: channel 0x20 | category 0x08 | step 1.
		/// </summary>
		public static BcpMessageControl CreateGetIndexRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.Index, 
				Step = BcpMessageControlStep.GetIndexRequest
			};
		}

		/// <summary>
		/// Response steps follow the request step, so the two get-index responses encode to 0x2A
		/// and 0x2B.
		/// </summary>
		public static BcpMessageControl CreateGetIndexResponse1Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.Index, 
				Step = BcpMessageControlStep.GetIndexResponse1
			};
		}

		public static BcpMessageControl CreateGetIndexResponse2Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.Index, 
				Step = BcpMessageControlStep.GetIndexResponse2
			};
		}

		/// <summary>
		/// Set steps start at 5, leaving step 4 unused, so this encodes to 0x2D.
		/// </summary>
		public static BcpMessageControl CreateSetIndexRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.Index, 
				Step = BcpMessageControlStep.SetIndexRequest
			};
		}

		public static BcpMessageControl CreateSetIndexResponse1Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.Index, 
				Step = BcpMessageControlStep.SetIndexResponse1
			};
		}

		public static BcpMessageControl CreateSetIndexResponse2Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.Index, 
				Step = BcpMessageControlStep.SetIndexResponse2
			};
		}

		/// <summary>
		/// Sub-index messages reuse the index step values and differ only in category bits 0x10.
		/// This one encodes to 0x31 and decodes back to GetIndexRequest with DataCategory SubIndex.
		/// </summary>
		public static BcpMessageControl CreateGetSubIndexRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.SubIndex, 
				Step = BcpMessageControlStep.GetIndexRequest
			};
		}

		/// <summary>
		/// Encodes to 0x32, the sub-index counterpart of 0x2A.
		/// </summary>
		public static BcpMessageControl CreateGetSubIndexResponse1Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.SubIndex, 
				Step = BcpMessageControlStep.GetIndexResponse1
			};
		}

		public static BcpMessageControl CreateGetSubIndexResponse2Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.SubIndex, 
				Step = BcpMessageControlStep.GetIndexResponse2
			};
		}

		/// <summary>
		/// Encodes to 0x35 and, like the other sub-index controls, shares its Step with the index
		/// variant.
		/// </summary>
		public static BcpMessageControl CreateSetSubIndexRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.SubIndex, 
				Step = BcpMessageControlStep.SetIndexRequest
			};
		}

		public static BcpMessageControl CreateSetSubIndexResponse1Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.SubIndex, 
				Step = BcpMessageControlStep.SetIndexResponse1
			};
		}

		public static BcpMessageControl CreateSetSubIndexResponse2Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ParameterAndCommands, 
				DataCategory = BcpMessageControlDataCategory.SubIndex, 
				Step = BcpMessageControlStep.SetIndexResponse2
			};
		}

		/// <summary>
		/// Encodes to 0x49: process-data channel 0x40 | category 0x08 | step 1.
		/// </summary>
		public static BcpMessageControl CreateSetOutputRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.ProcessData, 
				DataCategory = BcpMessageControlDataCategory.InputOutput, 
				Step = BcpMessageControlStep.SetOutputRequest	
			};
		}

		/// <summary>
		/// The optional eventFlag adds bit 7, so the result encodes to 0x4A, or to 0xCA when
		/// eventFlag is true.
		/// </summary>
		public static BcpMessageControl CreateSetOutputResponseControl(bool eventFlag = false)
		{
			return new BcpMessageControl()
			{
				EventFlag = eventFlag,
				Channel = BcpMessageControlChannel.ProcessData, 
				DataCategory = BcpMessageControlDataCategory.InputOutput, 
				Step = BcpMessageControlStep.SetOutputResponse	
			};
		}

		/// <summary>
		/// Diagnosis channel 0x60 | event category 0x08 | step 1 gives 0x69.
		/// </summary>
		public static BcpMessageControl CreateGetEventRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.Diagnosis,
				DataCategory = BcpMessageControlDataCategory.Event, 
				Step = BcpMessageControlStep.GetEventRequest
			};
		}

		/// <summary>
		/// Encodes to 0x6A. There is a single get-event response step.
		/// </summary>
		public static BcpMessageControl CreateGetEventResponseControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.Diagnosis,
				DataCategory = BcpMessageControlDataCategory.Event, 
				Step = BcpMessageControlStep.GetEventResponse
			};
		}

		/// <summary>
		/// Encodes to 0x6D. The clear-event steps 5 to 7 use the same numbering as the index set
		/// steps.
		/// </summary>
		public static BcpMessageControl CreateClearEventRequestControl()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.Diagnosis,
				DataCategory = BcpMessageControlDataCategory.Event, 
				Step = BcpMessageControlStep.ClearEventRequest
			};
		}

		/// <summary>
		/// Encodes to 0x6E, and the second clear-event response encodes to 0x6F.
		/// </summary>
		public static BcpMessageControl CreateClearEventResponse1Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.Diagnosis,
				DataCategory = BcpMessageControlDataCategory.Event, 
				Step = BcpMessageControlStep.ClearEventResponse1
			};
		}

		public static BcpMessageControl CreateClearEventResponse2Control()
		{
			return new BcpMessageControl()
			{
				Channel = BcpMessageControlChannel.Diagnosis,
				DataCategory = BcpMessageControlDataCategory.Event, 
				Step = BcpMessageControlStep.ClearEventResponse2
			};
		}

		/// <summary>
		/// Decodes each field separately from the raw byte. A part that matches no known pattern
		/// becomes Unspecified instead of throwing. For example, 0x2C yields ParameterAndCommands,
		/// Index and an Unspecified step, and any byte with bits 6-5 clear gives Unspecified for
		/// all three fields. The flag is read from bit 7 whatever the other bits hold.
		/// </summary>
		public static BcpMessageControl CreateControlWithByte(byte messageControlByte)
		{
			return new BcpMessageControl()
			{
				EventFlag = (messageControlByte & EventFlagMask) == EventFlagMask,
				Channel = BcpMessageControlExtensionMethods.ToChannel(messageControlByte),
				DataCategory = BcpMessageControlExtensionMethods.ToDataCategory(messageControlByte),
				Step = BcpMessageControlExtensionMethods.ToStep(messageControlByte)
			};
		}
		#endregion

		// Description of the error state indicated by the sensor
		public bool EventFlag { get; private set; }	// bit 7

		// '00' Unspecified
		// '01' IndexAndCommand
		// '10' InputOutput
		// '11' Diagnosis
		public BcpMessageControlChannel Channel	{ get; private set; }	// bits 6 and 5

		/// <summary>
		/// Encoded without regard to Channel, but decoded only together with it; see
		/// ToDataCategory.
		/// </summary>
		public BcpMessageControlDataCategory DataCategory {	get; private set; } // bits 4, 3
		
		// The step bits gives the actual step number of the message.
		public BcpMessageControlStep Step {	get; private set; }	// bits 2, 1, 0
		
		/// <summary>
		/// ORs the four field encodings. The fields use disjoint bit ranges, so none overwrites
		/// another. For example, SetOutputResponse with the flag set gives 0x80 | 0x40 | 0x08 |
		/// 0x02 = 0xCA, and without the flag it gives 0x4A.
		/// </summary>
		public byte ToByte() {
			if (this.EventFlag) {
				return (byte)((int)EventFlagSetValue | 
				        	  (int)Channel.ToByte() | 
				         	  (int)DataCategory.ToByte() | 
				          	  (int)Step.ToByte());
			}
			else {
				Step.ToByte();
				return (byte)((int)Channel.ToByte() | 
				         	  (int)DataCategory.ToByte() | 
				          	  (int)Step.ToByte());
			}
		}
	}

	/// ******************************* End of class BcpMessageControl ******************************

	/// ***********************************************************************************************
	/// 
	/// extension methods for message header types
	/// 
	public static class BcpMessageControlExtensionMethods
	{
		/// <summary>
		/// Masks for bits 6-5, 4-3 and 2-0. ChannelMask | DataCategoryMask | StepMask is 0x7F,
		/// which drops only the event flag.
		/// </summary>
		private const byte ChannelMask = 3 << 5;			// 0x60
		private const byte DataCategoryMask = 3 << 3;		// 0x18
		private const byte StepMask = 7;					// 0x07
		
		private const byte ParameterAndCommandsChannel = 1 << 5;
		private const byte ProcessDataChannel = 2 << 5;
		private const byte DiagnosisChannel = 3 << 5;
		
		/// <summary>
		/// Index, IO and Event all use the same category value 0x08, so a category can only be told
		/// apart together with its channel bits.
		/// </summary>
		private const byte ParameterAndCommandsCategoryIndex = 1 << 3;
		private const byte ParameterAndCommandsCategorySubIndex = 2 << 3;
		private const byte ProcessDataCategoryIO = 1 << 3;
		private const byte DiagnosisCategoryEvent = 1 << 3;

		/// <summary>
		/// Step values restart for each channel and overlap. For example, 1 is a get-index request,
		/// a set-output request and a get-event request, so decoding matches steps together with
		/// channel and category bits. Value 4 has no meaning on the parameter channel.
		/// </summary>
		private const byte ParameterAndCommandsStepGetRequest = 1;
		private const byte ParameterAndCommandsStepGetResponse1 = 2;
		private const byte ParameterAndCommandsStepGetResponse2 = 3;
		private const byte ParameterAndCommandsStepSetRequest	= 5;
		private const byte ParameterAndCommandsStepSetResponse1 = 6;
		private const byte ParameterAndCommandsStepSetResponse2 = 7;
		
		private const byte ProcessDataStepSetRequest = 1;
		private const byte ProcessDataStepSetResponse = 2;
		
		private const byte DiagnosisStepGetEventRequest = 1;
		private const byte DiagnosisStepGetEventResponse = 2;
		private const byte DiagnosisStepClearEventRequest = 5;
		private const byte DiagnosisStepClearEventResponse1 = 6;
		private const byte DiagnosisStepClearEventResponse2 = 7;
		
		/// <summary>
		/// converts the channel to a byte, using the 2CD Bcp Message CONTROL layout
		/// </summary>
		/// <param name="channel"></param>
		/// <returns></returns>
		public static byte ToByte(this BcpMessageControlChannel channel)
		{
			// Unlike the decoder, this ignores the other fields. The value returned already sits
			// in bits 6-5.
			switch(channel) {
			case BcpMessageControlChannel.ParameterAndCommands:
				return ParameterAndCommandsChannel;
			case BcpMessageControlChannel.ProcessData:
				return ProcessDataChannel;
			case BcpMessageControlChannel.Diagnosis:
				return DiagnosisChannel;			
			// Unspecified and any other value encode as 0, which CreateControlWithByte reads back
			// as Unspecified.
			default: // zero bytes
				return 0;
			}
		}
		
		/// <summary>
		/// converts the byte to a Channel
		/// </summary>
		/// <param name="messageControlByte">the byte to convert from</param>
		/// <returns></returns>
		public static BcpMessageControlChannel ToChannel(this byte messageControlByte)
		{
			// Only bits 6-5 are tested, so flag, category and step bits do not affect the channel.
			// For example, 0x29 & 0x60 = 0x20 gives ParameterAndCommands.
			switch (messageControlByte & ChannelMask) {
			case ParameterAndCommandsChannel:
				return BcpMessageControlChannel.ParameterAndCommands;
			case ProcessDataChannel:
				return BcpMessageControlChannel.ProcessData;
			case DiagnosisChannel:
				return BcpMessageControlChannel.Diagnosis;
			default:
				return BcpMessageControlChannel.Unspecified;
			}
		}
		
		/// <summary>
		/// converts the DataCategory to a byte, using the 2CD Bcp Message CONTROL layout
		/// </summary>
		/// <param name="category">the category to convert</param>
		/// <returns></returns>
		public static byte ToByte(this BcpMessageControlDataCategory category)
		{
			// Returns only the bits 4-3 pattern, with no channel. Index and InputOutput both give
			// 0x08, so the category is unambiguous only after it is ORed with the channel.
			switch(category) {
			case BcpMessageControlDataCategory.Index: 
				return ParameterAndCommandsCategoryIndex;
			case BcpMessageControlDataCategory.SubIndex: 
				return ParameterAndCommandsCategorySubIndex;
			case BcpMessageControlDataCategory.InputOutput: 
				return ProcessDataCategoryIO;
			case BcpMessageControlDataCategory.Event:
				return DiagnosisCategoryEvent;
			default:
				return 0;
			}
		}
		
		/// <summary>
		/// converts the byte to the message category
		/// </summary>
		/// <param name="messageControlByte">the byte to convert from</param>
		/// <returns></returns>
		public static BcpMessageControlDataCategory ToDataCategory(this byte messageControlByte)
		{
			// Masking with 0x78 keeps channel and category together. For example, 0x29 gives 0x28,
			// which matches ParameterAndCommands | Index. A category code under the wrong channel,
			// such as 0x50, matches no case.
			int calculatedDataCategory = messageControlByte & (ChannelMask | DataCategoryMask);
			switch (calculatedDataCategory) {
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex:
				return BcpMessageControlDataCategory.Index;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex:
				return BcpMessageControlDataCategory.SubIndex;
			case ProcessDataChannel | ProcessDataCategoryIO:
				return BcpMessageControlDataCategory.InputOutput;
			case DiagnosisChannel | DiagnosisCategoryEvent:
				return BcpMessageControlDataCategory.Event;
			default:
				return BcpMessageControlDataCategory.Unspecified;
			}
		}

		/// <summary>
		/// converts the DataCategory and step to a byte, using the 2CD Bcp Message CONTROL layout
		/// </summary>
		/// <param name="step">the category to convert</param>
		/// <returns></returns>
		public static byte ToByte(this BcpMessageControlStep step)
		{
			// Yields just the three low bits. The channel and category of the surrounding control
			// decide what the number means.
			switch(step) {
			case BcpMessageControlStep.GetIndexRequest:
				return ParameterAndCommandsStepGetRequest;;
			case BcpMessageControlStep.GetIndexResponse1:
				return ParameterAndCommandsStepGetResponse1;
			case BcpMessageControlStep.GetIndexResponse2:
				return ParameterAndCommandsStepGetResponse2;
			case BcpMessageControlStep.SetIndexRequest:
				return ParameterAndCommandsStepSetRequest;
			case BcpMessageControlStep.SetIndexResponse1:
				return ParameterAndCommandsStepSetResponse1;
			case BcpMessageControlStep.SetIndexResponse2:
				return ParameterAndCommandsStepSetResponse2;
			case BcpMessageControlStep.SetOutputRequest:
				return ProcessDataStepSetRequest;
			case BcpMessageControlStep.SetOutputResponse:
				return ProcessDataStepSetResponse;
			case BcpMessageControlStep.GetEventRequest:
				return DiagnosisStepGetEventRequest;
			case BcpMessageControlStep.GetEventResponse:
				return DiagnosisStepGetEventResponse;
			case BcpMessageControlStep.ClearEventRequest:
				return DiagnosisStepClearEventRequest;
			case BcpMessageControlStep.ClearEventResponse1:
				return DiagnosisStepClearEventResponse1;
			case BcpMessageControlStep.ClearEventResponse2:
				return DiagnosisStepClearEventResponse2;
			default:
				return 0;
			}
		}

		/// <summary>
		/// converts the byte to the message step
		/// </summary>
		/// <param name="messageControlByte">the byte to convert from</param>
		/// <returns></returns>
		public static BcpMessageControlStep ToStep(this byte messageControlByte)
		{
			// Masking with 0x7F keeps channel, category and step, so only complete valid
			// combinations decode. For example, 0x69 gives GetEventRequest, while 0x49, with the
			// same step value 1, gives SetOutputRequest.
			int calculatedStep = messageControlByte & (ChannelMask | DataCategoryMask | StepMask);
			switch (calculatedStep) {
			// Each case constant is the full 7-bit pattern; this first one evaluates to 0x20 |
			// 0x08 | 1 = 0x29.
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex | ParameterAndCommandsStepGetRequest:
				return BcpMessageControlStep.GetIndexRequest;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex | ParameterAndCommandsStepGetResponse1:
				return BcpMessageControlStep.GetIndexResponse1;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex | ParameterAndCommandsStepGetResponse2:
				return BcpMessageControlStep.GetIndexResponse2;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex | ParameterAndCommandsStepSetRequest:
				return BcpMessageControlStep.SetIndexRequest;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex | ParameterAndCommandsStepSetResponse1:
				return BcpMessageControlStep.SetIndexResponse1;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategoryIndex | ParameterAndCommandsStepSetResponse2:
				return BcpMessageControlStep.SetIndexResponse2;
			// Sub-index patterns map to the same step values as index patterns, leaving the
			// distinction to DataCategory.
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex | ParameterAndCommandsStepGetRequest:
				return BcpMessageControlStep.GetIndexRequest;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex | ParameterAndCommandsStepGetResponse1:
				return BcpMessageControlStep.GetIndexResponse1;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex | ParameterAndCommandsStepGetResponse2:
				return BcpMessageControlStep.GetIndexResponse2;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex | ParameterAndCommandsStepSetRequest:
				return BcpMessageControlStep.SetIndexRequest;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex | ParameterAndCommandsStepSetResponse1:
				return BcpMessageControlStep.SetIndexResponse1;
			case ParameterAndCommandsChannel | ParameterAndCommandsCategorySubIndex | ParameterAndCommandsStepSetResponse2:
				return BcpMessageControlStep.SetIndexResponse2;
			case ProcessDataChannel | ProcessDataCategoryIO | ProcessDataStepSetRequest:
				return BcpMessageControlStep.SetOutputRequest;
			case ProcessDataChannel | ProcessDataCategoryIO | ProcessDataStepSetResponse:
				return BcpMessageControlStep.SetOutputResponse;
			case DiagnosisChannel | DiagnosisCategoryEvent | DiagnosisStepGetEventRequest:
				return BcpMessageControlStep.GetEventRequest;
			case DiagnosisChannel | DiagnosisCategoryEvent | DiagnosisStepGetEventResponse:
				return BcpMessageControlStep.GetEventResponse;
			case DiagnosisChannel | DiagnosisCategoryEvent | DiagnosisStepClearEventRequest:
				return BcpMessageControlStep.ClearEventRequest;
			case DiagnosisChannel | DiagnosisCategoryEvent | DiagnosisStepClearEventResponse1:
				return BcpMessageControlStep.ClearEventResponse1;
			case DiagnosisChannel | DiagnosisCategoryEvent | DiagnosisStepClearEventResponse2:
				return BcpMessageControlStep.ClearEventResponse2;
			// Step 0 in every channel, step 4 on the parameter channel, steps 3 to 7 on process
			// data and steps 3 and 4 on diagnosis all land here. So does any unmatched channel or
			// category.
			default:
				return BcpMessageControlStep.Unspecified;
			}
		}
	}
	/// ************ End of extension methods for converting message header types *******************
}
