/*
 * Severity of device events, ordered from Error (zero) down to Info.
 */
namespace EvroDex.Core
{
    public enum EventSeverityLevel
    {
		Error,
		Warning,
		Info
    }
}
