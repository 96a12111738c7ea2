/*
 * The result type of NMCsddEventQueryService: a 16-bit event code, the event type from its
 * description, and the resolved title and description texts. All of them can be set only through
 * the constructors.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class EventDefinition
    {
        public EventDefinition() {}

        public EventDefinition(ushort code, EventDescTType type, string title, string description)
        {
            Code = code;
            Type = type;
            Title = title;
            Description = description;
        }

        public ushort Code { get; private set; }

        public EventDescTType Type { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }
    }
}
