/*
 * Keeps pending value changes keyed by the UniqueId of each value reference, so a later change to
 * the same reference replaces the earlier one. Changes can be staged for a whole variable or for
 * single subindices. Reading a base reference that has only subindex changes assembles them into a
 * subindex-to-value dictionary. The value reference service turns stored ids back into references
 * for that assembly.
 */
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMMasterCacheService : INMMasterCacheService
    {
        private readonly INMValueReferenceService _valueReferenceService;
        private readonly IDictionary<string, StagedValueChangeModel> _stagedValueChanges = new Dictionary<string, StagedValueChangeModel>();

        public NMMasterCacheService(INMValueReferenceService valueReferenceService)
        {
            _valueReferenceService = valueReferenceService;
        }

        /// <summary>
        /// Exposes the live dictionary, so edits through it change the cache directly, unlike
        /// CreateCopyOfStagedValueChanges and GetAllChanges.
        /// </summary>
        public IDictionary<string, StagedValueChangeModel> StagedValueChanges
        {
            get { return _stagedValueChanges; }
        }

        public IDictionary<string, StagedValueChangeModel> CreateCopyOfStagedValueChanges()
        {
            // Each model is copied, so editing a copied model leaves the cache alone, though the
            // Value objects themselves are shared.
            return _stagedValueChanges.Select(x => new KeyValuePair<string, StagedValueChangeModel>(
                x.Key,
                new StagedValueChangeModel(x.Value))).ToDictionary(x => x.Key, x => x.Value);
        }

        public ICollection<StagedValueChangeModel> GetAllChanges()
        {
            return new List<StagedValueChangeModel>(_stagedValueChanges.Values);
        }

        public void AddChange(IValueReference valueReference, object value)
        {
            _stagedValueChanges[valueReference.UniqueId] = new StagedValueChangeModel(valueReference, value);
        }

        public bool TryGetChange(IValueReference valueReference, out object value)
        {
            StagedValueChangeModel valueChange;

            if (_stagedValueChanges.TryGetValue(valueReference.UniqueId, out valueChange))
            {
                value = valueChange.Value;

                return true;
            }

            // An exact entry wins over subindex entries. Otherwise, with staged changes for
            // subindices 1 and 3 of a record, asking for the record returns {1: first value, 3:
            // second value}, and unstaged subindices are simply absent.
            if (ContainsSubIndicesForPotentialBaseReference(valueReference))
            {
                value = GetValueFromSubIndexValuesForBaseReference(valueReference);
                return true;
            }

            value = null;

            return false;
        }

        public void RemoveChange(IValueReference valueReference)
        {
            _stagedValueChanges.Remove(valueReference.UniqueId);

            // Also drops every staged subindex change under this reference. The keys are copied
            // first because removing from a Dictionary while enumerating its Keys throws.
            foreach (string uniqueId in new List<string>(_stagedValueChanges.Keys))
            {
                if (valueReference.IsBaseReferenceForReferenceWithUniqueId(uniqueId))
                {
                    _stagedValueChanges.Remove(uniqueId);
                }
            }
        }

        /// <summary>
        /// Removes only the entry with this id; any subindex entries under it stay.
        /// </summary>
        public void RemoveChange(StagedValueChangeModel change)
        {
            _stagedValueChanges.Remove(change.ValueReferenceUniqueId);
        }

        public void Clear()
        {
            _stagedValueChanges.Clear();
        }

        private bool ContainsSubIndicesForPotentialBaseReference(IValueReference valueReference)
        {
            foreach (string subValueReferenceUniqueId in _stagedValueChanges.Keys)
            {
                if (valueReference.IsBaseReferenceForReferenceWithUniqueId(subValueReferenceUniqueId))
                {
                    return true;
                }
            }

            return false;
        }

        private IDictionary<byte, object> GetValueFromSubIndexValuesForBaseReference(IValueReference baseReference)
        {
            var result = new Dictionary<byte, object>();

            foreach (string subValueReferenceUniqueId in _stagedValueChanges.Keys)
            {
                if (baseReference.IsBaseReferenceForReferenceWithUniqueId(subValueReferenceUniqueId))
                {
                    var subValueReference = _valueReferenceService.GetValueReference(subValueReferenceUniqueId);
                    result[subValueReference.SubIndex.Value] = _stagedValueChanges[subValueReferenceUniqueId].Value;
                }
            }

            return result;
        }
    }
}
