/*
 * Event payload carrying the list of BcpEvent items received together, stored as given without
 * copying.
 */
using System;

using System.Collections.Generic;

namespace EvroDex.Core
{
    public class BcpEventReceivedArgs : EventArgs
    {
        public IList<BcpEvent> ReceivedEvents { get; private set; }

        public BcpEventReceivedArgs(IList<BcpEvent> receivedEvents) {
			ReceivedEvents = receivedEvents;
        }
    }
}
