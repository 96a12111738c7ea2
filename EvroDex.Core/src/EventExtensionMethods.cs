/*
 * Maps BCP event qualifier types to EventDescTType, and EventDescTType to EventSeverityLevel, so
 * chaining the two calls gives a BcpEvent's severity.
 */
using QuasaDex.Iodd;

namespace EvroDex.Core
{
    public static class EventDescTTypeExtensionMethods
    {
        public static EventSeverityLevel ToEventSeverityLevel(this EventDescTType type)
        {
            switch (type)
            {
                case EventDescTType.Error:
                    return EventSeverityLevel.Error;
                case EventDescTType.Warning:
                    return EventSeverityLevel.Warning;
                case EventDescTType.Notification:
                    // Notification is the one case whose name changes, becoming Info.
                    return EventSeverityLevel.Info;
                default: // Error
                    return EventSeverityLevel.Error;
            }
        }
    }
    public static class BcpEventExtensionMethods
	{
		public static EventDescTType ToEventDescTType(this BcpEvent bcpEvent)
		{
            switch (bcpEvent.EventQualifier.EventType)
            {
                case BcpEvent.Qualifier.Type.Notification:
                    return EventDescTType.Notification;
                case BcpEvent.Qualifier.Type.Warning:
                    return EventDescTType.Warning;
                // Every qualifier type other than Notification and Warning becomes Error; chained
                // with ToEventSeverityLevel, Warning stays Warning, Notification becomes Info and
                // everything else becomes Error.
                default:
                    return EventDescTType.Error;
            }
		}
	}
}
