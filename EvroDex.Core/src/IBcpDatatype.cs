namespace EvroDex.Core
{
	/// <summary>
	/// Common base of the simple and complex BCP datatypes; callers cast to either.
	/// </summary>
	public interface IBcpDatatype
	{
	}
}
