/*
 * Enumerates three action kinds; their declared order gives them the values zero to two.
 */
namespace EvroDex.Core
{
	public enum ActionType
	{
		Regular,
		Destructive,
		Normal
	};
}
