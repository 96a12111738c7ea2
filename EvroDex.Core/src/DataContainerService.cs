/*
 * Keeps objects in memory under string keys. A save replaces any earlier value stored for the same
 * key.
 */
using System.Collections.Generic;

namespace EvroDex.Core
{
	public class DataContainerService : IDataContainerService
	{
		private readonly IDictionary<string, object> _dataContainer;

		public DataContainerService()
		{
			_dataContainer = new Dictionary<string, object>();
		}

		public void SaveData(string key, object data)
		{
			_dataContainer.Remove(key);
			_dataContainer.Add(key, data);
		}

		public bool TryGetData<TValue>(string key, bool removeData, out TValue data)
		{
			object tempData;
			bool dataFound = false;

			if (_dataContainer.TryGetValue(key, out tempData))
			{
				// Stored values that are null, of another type, or equal to TValue's default (such
				// as int 0) are reported as not found.
				if (tempData is TValue && !tempData.Equals(default(TValue)))
				{
					data = (TValue)tempData;
					dataFound = true;
				}
				else
				{
					data = default(TValue);
				}
			}
			else
			{
				data = default(TValue);
			}

			// Removal happens whether or not a value was found.
			if (removeData)
			{
				_dataContainer.Remove(key);
			}

			return dataFound;
		}
	}
}
