/*
 * Converts a default-value string into a typed object chosen by a Datatype. When the text cannot
 * be parsed, it returns a fixed fallback instead of throwing. Numeric text is parsed into long,
 * ulong or float, time into DateTime or TimeSpan, and octet strings into a list of hex byte texts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace QuasaDex.Iodd.Core
{
	public class NMDefaultValueStringParserService: INMDefaultValueStringParserService
	{
		public object ParseValueFromStringForDatatype(String str, Datatype type)
		{
			switch (type)
			{
				case Datatype.String:
					return str;
				case Datatype.Integer:
					long int64Value;
					// Integer text is parsed with the current culture's default integer rules.
					// Text that is unparseable or out of range yields zero, boxed as a long, and
					// the UInteger branch below does the same with a ulong.
					if (!long.TryParse(str, out int64Value))
					{
						return 0L;
					}
                    return int64Value;
				case Datatype.UInteger:
					ulong uInt64Value;
                    if (!ulong.TryParse (str, out uInt64Value))
                    {
                        return (ulong)0;
                    }
                    return uInt64Value;
				case Datatype.Float32:
                    float floatValue;
                    // Invariant culture with thousands separators allowed means "1,234.5" parses
                    // as 1234.5 whatever the device locale is. A failure gives 0f.
                    if (!float.TryParse (str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatValue))
                    {
                        return 0f;
                    }
                    return floatValue;
				case Datatype.Time:
                    DateTime time;
                    // A parsed time is converted to UTC, and a value of unspecified kind is
                    // treated as local time. A failure yields default(DateTime), which is
                    // DateTime.MinValue.
                    if (!DateTime.TryParse (str, out time))
                    {
                        return new DateTime ();
                    }
                    return time.ToUniversalTime ();
				case Datatype.Timespan:
                    try
                    {
                        // It appears the format used is the xsd:duration
                        return XmlConvert.ToTimeSpan(str);
                    }
                    catch
                    {
                        // Any exception from the duration parse yields a zero TimeSpan.
                        return new TimeSpan ();
                    }
				case Datatype.OctetString:
                    // Empty or null input returns an empty string rather than a list.
                    if (String.IsNullOrEmpty (str))
                    {
                        return "";
                    }
			    
                    // Add the missing , in the begining
                    str = "," + str;
                    return str.Split(new[] { ",0x" }, StringSplitOptions.RemoveEmptyEntries).ToList();

			    // Any other datatype falls back to bool parsing, and text that is not a boolean
			    // gives false.
			    default:
                    bool boolValue;
                    if (!bool.TryParse (str, out boolValue))
                    {
                        return false;
                    }
                    return boolValue;
			}
		}
	}
}
