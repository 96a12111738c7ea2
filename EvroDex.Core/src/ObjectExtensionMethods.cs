/*
 * Tests whether a boxed object is one of the four signed or the four unsigned built-in integer
 * types.
 */
namespace EvroDex.Core
{
    public static class ObjectExtensionMethods
    {
        // Verifies whether or not the object passed as a parameter is
        // an integer type.  I always find it so silly that we can't
        // say: "if (int32Value is int)" to figure this out.   
        public static bool IsIntegerType(this object obj)
        {
            // Only sbyte, short, int and long match; null, unsigned types and values such as
            // decimal or char return false.
            return obj != null && (obj is sbyte || obj is short || obj is int || obj is long);
        }

        // Verifies whether or not the object passed in is an unsigned
        // integer.
        public static bool IsUIntegerType(this object obj)
        {
            return obj != null && (obj is byte || obj is ushort || obj is uint || obj is ulong);
        }
    }
}
