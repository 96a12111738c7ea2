/*
 * Three-way outcome of a value check; Unknown is zero and so is the default.
 */
namespace EvroDex.Core
{
	public enum CheckValueOptions
	{
		Unknown,
		Valid,
		Invalid
	}
}
