/*
 * Type-preserving JSON converter fixed to TimeSpan.
 */
using System;

namespace EvroDex.Core
{
    public class TypePreservingTimeSpanConverter : TypePreservingConverter<TimeSpan>
    {
    }
}
