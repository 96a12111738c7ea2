/*
 * Stores objects under string keys; TryGetData reads them back typed and can remove them.
 */
namespace EvroDex.Core
{
	public interface IDataContainerService
	{
		void SaveData(string key, object data);

		bool TryGetData<TValue>(string key, bool removeData, out TValue data);
	}
}
