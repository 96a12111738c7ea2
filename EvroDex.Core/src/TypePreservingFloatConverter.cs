/*
 * Type-preserving JSON converter fixed to float.
 */
namespace EvroDex.Core
{
    public class TypePreservingFloatConverter : TypePreservingConverter<float>
    {
    }
}
