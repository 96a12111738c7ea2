/*
 * Extension that tests whether an access right is exactly read-only.
 */
namespace QuasaDex.Iodd.Core
{
	public static class AccessRightsTExtensionMethods
	{
		public static bool IsReadOnly(this AccessRightsT accessRights)
		{
			return accessRights == AccessRightsT.ro;
		}
	}
}
