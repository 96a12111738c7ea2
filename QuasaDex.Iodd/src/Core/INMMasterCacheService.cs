/*
 * Holds staged value changes per value reference: add, try-get, remove by reference or by change
 * model, clear, list all, or copy into a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace QuasaDex.Iodd.Core
{
    public interface INMMasterCacheService
    {
        IDictionary<string, StagedValueChangeModel> CreateCopyOfStagedValueChanges();
        ICollection<StagedValueChangeModel> GetAllChanges();
        void AddChange(IValueReference valueReference, object value);
        bool TryGetChange(IValueReference valueReference, out object value);
        void RemoveChange(IValueReference valueReference);
        void RemoveChange(StagedValueChangeModel change);
        void Clear();
    }
}
