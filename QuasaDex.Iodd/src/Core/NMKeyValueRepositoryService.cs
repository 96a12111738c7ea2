using System.Collections.Generic;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    /// <summary>
    /// In-memory store of variable values read from the device, keyed by value reference unique id.
    /// </summary>
    public class NMKeyValueRepositoryService : INMKeyValueRepositoryService
    {
        private readonly IDictionary<string, object> _storage = new Dictionary<string, object>();

        /// <summary>
        /// An exact match on the full reference wins; otherwise a subindexed reference is looked up
        /// inside a record dictionary stored under its base reference.
        /// </summary>
        public bool TryGetStoredVariableValue(IValueReference valueReference, out object value)
        {
            object objectValue;

            // First we try to retrieve the value using the complete already stored value reference, including subindex
            if (_storage.TryGetValue(valueReference.UniqueId, out objectValue))
            {
                value = objectValue;
                return true;
            }
            else
            {
                // If the value reference has a subindex, now we try if only the base reference part is stored in the storage
                IValueReference baseReference = valueReference.GetBaseReference();
                if (_storage.TryGetValue(baseReference.UniqueId, out objectValue))
                {
                    // A subindexed reference whose base holds something other than a dictionary is
                    // reported as not found.
                    if (valueReference.SubIndex.HasValue)
                    {
                        // If yes, we check if the stored value is an IDictionary which is the perfect match in this case
                        var dict = objectValue as IDictionary<byte, object>;
                        if (dict != null)
                        {
                            // We now determined that the desired value is stored as part of a record, store it in the out parameter and exit
                            return dict.TryGetValue((byte)valueReference.SubIndex, out value);
                        }
                    }
                    else
                    {
                        // Use the returned value object to set the value out parameter and return true accordingly
                        value = objectValue;
                        return true;
                    }
                }
            }

            value = null;
            return false;
        }

        public void Set(IValueReference valueReference, object value)
        {
            // Overwrites silently; storing the whole record and a single item keep separate keys,
            // and the exact key is read first.
            _storage[valueReference.UniqueId] = value;
        }

        public void Clear()
        {
            _storage.Clear();
        }
    }
}
