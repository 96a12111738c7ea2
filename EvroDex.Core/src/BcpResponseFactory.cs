/*
 * Turns a received BcpMessage into the matching typed BcpResponse subclass in one of two ways. The
 * generic overload trusts the caller's request and expected response type, and only checks that
 * the pair is one of seven known request/response pairs. The non-generic overload reads the
 * message's control byte fields (channel, then data category, then step) to pick the response type
 * without any request. Both paths hand construction to the chosen subclass's static
 * CreateResponse, and any combination not listed ends in an exception rather than a null result.
 */
using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Factory class to create a <see cref="BcpResponse" /> from a given <see cref="BcpMessage" /> or <see cref="BcpRequest" />.
    /// </summary>
    public static class BcpResponseFactory
    {
        /// <summary>
        /// Create the appropriate <see cref="BcpResponse" /> for a given request and message.
        /// </summary>
        /// <typeparam name="TExpectedResponse">The type of the expected response.</typeparam>
        /// <param name="bcpMessage">The initial <see cref="BcpMessage" />, which was received from a BCP-Device in response to the <paramref name="bcpRequest" />.</param>
        /// <param name="bcpRequest">The initial BCP-Request, which yielded the given <paramref name="bcpMessage" />.</param>
        /// <returns>The specific <seealso cref="BcpResponse" />, containing the <paramref name="bcpMessage" />.</returns>
        /// <exception cref="BcpRequestResponseTypeMismatchException" />
        public static TExpectedResponse CreateResponseWithMessage<TExpectedResponse>(BcpMessage bcpMessage, BcpRequest bcpRequest)
            where TExpectedResponse : BcpResponse
        {
            // GetType gives the runtime type, so the equality checks below match only the exact
            // request classes; a subclass of, say, BcpGetIndexRequest falls into the mismatch
            // branch.
            var requestType = bcpRequest.GetType();
            var responseType = typeof(TExpectedResponse);

            // Both halves must hold: asking for a BcpSetIndexResponse with a BcpGetIndexRequest
            // skips every branch and throws.
            if (requestType == typeof(BcpGetIndexRequest) && responseType == typeof(BcpGetIndexResponse))
            {
                return BcpGetIndexResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else if (requestType == typeof(BcpGetSubIndexRequest) && responseType == typeof(BcpGetSubIndexResponse))
            {
                return BcpGetSubIndexResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else if (requestType == typeof(BcpSetIndexRequest) && responseType == typeof(BcpSetIndexResponse))
            {
                return BcpSetIndexResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else if (requestType == typeof(BcpSetSubIndexRequest) && responseType == typeof(BcpSetSubIndexResponse))
            {
                return BcpSetSubIndexResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else if (requestType == typeof(BcpSetOutputRequest) && responseType == typeof(BcpSetOutputResponse))
            {
                return BcpSetOutputResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else if (requestType == typeof(BcpGetEventRequest) && responseType == typeof(BcpGetEventResponse))
            {
                return BcpGetEventResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else if (requestType == typeof(BcpClearEventRequest) && responseType == typeof(BcpClearEventResponse))
            {
                return BcpClearEventResponse.CreateResponse(bcpMessage) as TExpectedResponse;
            }
            else
            {
                // The message names the requested response type first and the actual request type
                // second.
                throw new BcpRequestResponseTypeMismatchException(
                    string.Format("Response-type {0} is not valid for request-type {1}",
                    typeof(TExpectedResponse),
                    requestType));
            }
        }

        /// <summary>
        /// Create the appropriate <see cref="BcpResponse" /> based on the given <see cref="BcpMessage" />.
        /// </summary>
        /// <param name="bcpMessage">The initial <see cref="BcpMessage" />, which was received from a BCP-Device.</param>
        /// <returns>The specific <seealso cref="BcpResponse" />, containing the <paramref name="bcpMessage" />.</returns>
        /// <exception cref="BcpUnknownResponseException" />
        public static BcpResponse CreateResponseWithMessage(BcpMessage bcpMessage)
        {
            // Only MessageControl decides the type; the message itself is passed on to the chosen
            // factory untouched.
            var mc = bcpMessage.MessageControl;
            if (mc.Channel == BcpMessageControlChannel.ParameterAndCommands)
            {
                // Index and SubIndex messages share the same step values, so the data category
                // alone decides between the plain and sub-index response classes.
                if (mc.DataCategory == BcpMessageControlDataCategory.Index)
                {
                    // Either of the two get-response steps yields the same response type.
                    if (mc.Step == BcpMessageControlStep.GetIndexResponse1 || mc.Step == BcpMessageControlStep.GetIndexResponse2)
                    {
                        return BcpGetIndexResponse.CreateResponse(bcpMessage);
                    }
                    else if (mc.Step == BcpMessageControlStep.SetIndexResponse1 || mc.Step == BcpMessageControlStep.SetIndexResponse2)
                    {
                        return BcpSetIndexResponse.CreateResponse(bcpMessage);
                    }
                }
                else if (mc.DataCategory == BcpMessageControlDataCategory.SubIndex)
                {
                    if (mc.Step == BcpMessageControlStep.GetIndexResponse1 || mc.Step == BcpMessageControlStep.GetIndexResponse2)
                    {
                        return BcpGetSubIndexResponse.CreateResponse(bcpMessage);
                    }
                    else if (mc.Step == BcpMessageControlStep.SetIndexResponse1 || mc.Step == BcpMessageControlStep.SetIndexResponse2)
                    {
                        return BcpSetSubIndexResponse.CreateResponse(bcpMessage);
                    }
                }
            }
            else if (mc.Channel == BcpMessageControlChannel.ProcessData)
            {
                // In the process-data channel the step is not checked, so any InputOutput message
                // becomes a BcpSetOutputResponse.
                if (mc.DataCategory == BcpMessageControlDataCategory.InputOutput)
                {
                    return BcpSetOutputResponse.CreateResponse(bcpMessage);
                }
            }
            else if (mc.Channel == BcpMessageControlChannel.Diagnosis)
            {
                // Only Event data is recognised in the diagnosis channel.
                if (mc.DataCategory == BcpMessageControlDataCategory.Event)
                {
                    // Steps other than the listed ones fall out of every branch to the throw
                    // below.
                    if (mc.Step == BcpMessageControlStep.GetEventResponse)
                    {
                        return BcpGetEventResponse.CreateResponse(bcpMessage);
                    }
                    else if (mc.Step == BcpMessageControlStep.ClearEventResponse1 || mc.Step == BcpMessageControlStep.ClearEventResponse2)
                    {
                        return BcpClearEventResponse.CreateResponse(bcpMessage);
                    }
                }
            }

            // Reached for any channel, category or step not handled above, for example an Index
            // message whose step is GetEventResponse.
            throw new BcpUnknownResponseException(
                string.Format("The response type could not be identified by the message control byte 0x{0:X}", 
                mc));
        }
    }
}
