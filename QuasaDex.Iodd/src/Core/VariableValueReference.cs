/*
 * Identifies a device variable by id and index, optionally narrowed to one element by a subindex.
 * The identity is written as a text id of the form vvr:VariableId(Index), with /SubIndex appended
 * when set. TryParse reverses that text form, and Equals and GetHashCode both follow the same
 * three parts, so they stay consistent with each other. Derived references are always new
 * instances, and instances are not changed after construction.
 */
using System;
using System.Text.RegularExpressions;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class VariableValueReference : IValueReference
    {
        private const string UniqueIdPrefix = "vvr:";
        /// <summary>
        /// Group 1 is the variable id (no opening parenthesis), group 2 the index digits and group
        /// 4 the subindex digits; group 3 wraps the optional /subindex.
        /// </summary>
        private const string UniqueIdRegexPattern = "^vvr:([^(]+)[(](\\d+)[)](/(\\d+))?$";

        private static Regex UniqueIdRegex = new Regex(UniqueIdRegexPattern);

        public VariableValueReference(string variableId, ushort index)
        {
            VariableId = variableId;
            Index = index;
        }

        public VariableValueReference(VariableValueReference baseReference, byte? subIndex) : this(baseReference.VariableId, baseReference.Index)
        {
            SubIndex = subIndex;
        }

        public VariableValueReference(string variableId, ushort index, byte? subIndex) : this(variableId, index)
        {
            SubIndex = subIndex;
        }

        public string VariableId { get; private set; }

        public ushort Index { get; private set; }

        public byte? SubIndex { get; private set; }

        public string UniqueId
        {
            get
            {
                // Example: variable id V1, index 40 and subindex 2 give vvr:V1(40)/2. Without a
                // subindex the id ends after the closing parenthesis.
                var uniqueId = string.Format("{0}{1}({2})", UniqueIdPrefix, VariableId, Index);
                if (!SubIndex.HasValue)
                {
                    return uniqueId;
                }
                return string.Format("{0}/{1}", uniqueId, SubIndex.Value);
            }
        }

        public IValueReference GetBaseReference()
        {
            return new VariableValueReference(VariableId, Index);
        }

        public IValueReference GetReferenceToSubIndex(byte subIndex)
        {
            return new VariableValueReference(this, subIndex);
        }

        public bool IsBaseReferenceForReferenceWithUniqueId(string uniqueId)
        {
            // An ordinal prefix test. A reference without a subindex matches its own id and the
            // ids of its elements; for example, vvr:V1(40) matches vvr:V1(40)/2.
            return uniqueId.StartsWith(UniqueId, StringComparison.Ordinal);
        }

        public bool IsReferencingIndex(ushort index)
        {
            // Compares the index only, so references to any element of the same index also match.
            return Index == index;
        }

        public static bool TryParse(string uniqueId, out VariableValueReference variableValueReference)
        {
            // Text that does not match gives false, but digits that overflow still throw:
            // ushort.Parse on an index above 65535, or byte.Parse on a subindex above 255.
            var match = UniqueIdRegex.Match(uniqueId);
            if (match.Success)
            {
                var variableId = match.Groups[1].Value;
                var index = match.Groups[2].Value;
                var subIndex = match.Groups[4].Value;
                if (string.IsNullOrEmpty(subIndex))
                {
                    variableValueReference = new VariableValueReference(variableId, ushort.Parse(index));
                }
                else
                {
                    variableValueReference = new VariableValueReference(variableId, ushort.Parse(index), byte.Parse(subIndex));
                }
                return true;
            }
            variableValueReference = null;
            return false;
        }

        public override bool Equals(object obj)
        {
            var other = obj as VariableValueReference;
            if (other != null)
            {
                return string.Equals(other.VariableId, VariableId) && other.Index == Index && other.SubIndex == SubIndex;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Equal references produce the same UniqueId, so hashing that string gives them equal
            // hash codes.
            return UniqueId.GetHashCode();
        }

        public override string ToString()
        {
            return "[IndexDefinition: " + UniqueId + "]";
        }
    }
}
