/*
 * Finds an event by its 16-bit code and turns it into an EventDefinition with resolved texts.
 * Events described in the device's own event collection take precedence. A code that the device
 * only lists as a standard event reference is described from the standard definition held by the
 * standard service. Texts are always resolved in the device's context, even for events taken from
 * the standard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMCsddEventQueryService : INMCsddEventQueryService
    {
        private readonly INMCsddStandardService _csddStandardService;
        private readonly INMTextResolvingService _textResolvingService;

        public NMCsddEventQueryService(INMCsddStandardService csddStandardService, INMTextResolvingService textResolvingService)
        {
            _csddStandardService = csddStandardService;
            _textResolvingService = textResolvingService;
        }

        public EventDefinition GetEventDefinition(ICtxDevice ctxDevice, ushort code)
        {
            IEnumerable<IEventDescT> matchingEvents = GetAllEvents(ctxDevice.ProfileBody).Where(e => e.code == code);
            // When several device events share the code, the first one in collection order is
            // used.
            if (matchingEvents.Count() > 0)
            {
                return CreateEventDefinition(ctxDevice, matchingEvents.FirstOrDefault());
            }

            // If the event with the matching code isn't part of the device event collection, but only one reference to it, it needs to be resolved via the standard
            IStdEventRefT eventReference = GetAllEventReferences(ctxDevice.ProfileBody).FirstOrDefault(e => e.code == code);
            if (eventReference != null)
            {
                // The standard is consulted only when the device references the code, so a code
                // defined in the standard but not referenced by the device still throws.
                IEventDescT csddEventDescription = GetAllEvents(_csddStandardService.CtxStandard.ProfileBody).FirstOrDefault(e => e.code == code);
                if (csddEventDescription != null)
                {
                    return CreateEventDefinition(ctxDevice, csddEventDescription);
                }
            }

            // The code appears in decimal and in hex, e.g. 6144/1800.
            throw new IdNotFoundException(String.Format("Event with code {0}/{0:X} doesn't exist", code));
        }

        private IList<IEventDescT> GetAllEvents(IProfileBodyT body)
        {
            // A missing Event list becomes an empty array, so the lookup simply finds nothing;
            // GetAllEventReferences does the same for StdEventRef.
            return body.DeviceFunction.EventCollection.Event ?? new IEventDescT[0];
        }

        private IList<IStdEventRefT> GetAllEventReferences(IProfileBodyT body)
        {
            return body.DeviceFunction.EventCollection.StdEventRef ?? new IStdEventRefT[0];
        }

        private EventDefinition CreateEventDefinition(ICtxDevice ctxDevice, IEventDescT csddEvent)
        {
            // A missing name or description, or an empty text id, gives an empty string without
            // asking the text service.
            string title = string.Empty;
            if (csddEvent.Name != null && !string.IsNullOrEmpty(csddEvent.Name.textId))
            {
                title = _textResolvingService.GetTextForId(ctxDevice, csddEvent.Name.textId);
            }
            string description = string.Empty;
            if (csddEvent.Description != null && !string.IsNullOrEmpty(csddEvent.Description.textId))
            {
                description = _textResolvingService.GetTextForId(ctxDevice, csddEvent.Description.textId);
            }
            return new EventDefinition(csddEvent.code, csddEvent.typeEnumValue, title, description);
        }
    }
}
