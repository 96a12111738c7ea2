/*
 * Identifies a process data value, or one element of it, by ProcessData id, direction and in or
 * out item id, plus an optional subindex. The identity is also written as a text id of the form
 * pdvr:ProcessDataId/ItemId(Direction), with /SubIndex appended when set. TryParse reads that form
 * back, and equality and hashing both follow the same four parts. Instances are not changed after
 * construction; derived references are new objects.
 */
using System.Text.RegularExpressions;
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataValueReference : IValueReference
    {
        private const string UniqueIdPrefix = "pdvr:";
        /// <summary>
        /// Group 1 is the ProcessData id (no slash), group 2 the item id (no opening parenthesis),
        /// group 3 the direction name and group 5 the subindex digits; group 4 wraps the optional
        /// /subindex.
        /// </summary>
        private const string UniqueIdRegexPattern = "^pdvr:([^/]+)/([^(]+)[(]([^)]+)[)](/(\\d+))?$";

        /// <summary>
        /// Built once and shared by all TryParse calls.
        /// </summary>
        private static Regex UniqueIdRegex = new Regex(UniqueIdRegexPattern);

        public ProcessDataValueReference(string processDataId, ProcessDataType processDataType, string processDataItemId)
        {
            ProcessDataId = processDataId;
            ProcessDataType = processDataType;
            ProcessDataItemId = processDataItemId;
        }

        public ProcessDataValueReference(string processDataId, ProcessDataType processDataType, string processDataItemId, byte? subIndex) : this(processDataId, processDataType, processDataItemId)
        {
            SubIndex = subIndex;
        }

        /// <summary>
        /// Copies the three identifying parts of another reference and sets only the subindex,
        /// which may be null.
        /// </summary>
        public ProcessDataValueReference(ProcessDataValueReference processDataValueReference, byte? subIndex) : this(processDataValueReference.ProcessDataId, processDataValueReference.ProcessDataType, processDataValueReference.ProcessDataItemId)
        {
            SubIndex = subIndex;
        }

        public string ProcessDataId { get; private set; }

        public ProcessDataType ProcessDataType { get; private set; }

        public string ProcessDataItemId { get; private set; }

        public byte? SubIndex { get; private set; }

        public string UniqueId
        {
            get
            {
                // Example: ids PD1 and PDIn, direction ProcessDataIn and subindex 3 give
                // pdvr:PD1/PDIn(ProcessDataIn)/3. The direction is written by its enum name, which
                // TryParse parses back.
                var uniqueId = string.Format("{0}{1}/{2}({3})", UniqueIdPrefix, ProcessDataId, ProcessDataItemId, ProcessDataType);
                if (!SubIndex.HasValue)
                {
                    return uniqueId;
                }
                return string.Format("{0}/{1}", uniqueId, SubIndex);
            }
        }

        public IValueReference GetBaseReference()
        {
            // Drops the subindex; a reference without one gives an equal copy.
            return new ProcessDataValueReference(ProcessDataId, ProcessDataType, ProcessDataItemId);
        }

        public IValueReference GetReferenceToSubIndex(byte subIndex)
        {
            return new ProcessDataValueReference(this, subIndex);
        }

        public bool IsBaseReferenceForReferenceWithUniqueId(string uniqueId)
        {
            // A plain ordinal prefix test against this UniqueId, so a reference matches its own id
            // as well as ids with a subindex appended.
            return uniqueId.StartsWith(UniqueId, System.StringComparison.Ordinal);
        }

        public bool IsReferencingIndex(ushort index)
        {
            // Process data is not addressed by index here, so the result is false for every index.
            return false;
        }

        public static bool TryParse(string uniqueId, out ProcessDataValueReference processDataValueReference)
        {
            // Text that does not match gives false without throwing. A match can still throw,
            // though: Enum.Parse throws on an unknown direction name, and byte.Parse throws on a
            // subindex above 255.
            var match = UniqueIdRegex.Match(uniqueId);
            if (match.Success)
            {
                var processDataId = match.Groups[1].Value;
                var processDataItemId = match.Groups[2].Value;
                var processDataType = (ProcessDataType)System.Enum.Parse(typeof(ProcessDataType), match.Groups[3].Value);
                var subIndex = match.Groups[5].Value;
                if (string.IsNullOrEmpty(subIndex))
                {
                    processDataValueReference = new ProcessDataValueReference(processDataId, processDataType, processDataItemId);
                }
                else
                {
                    processDataValueReference = new ProcessDataValueReference(processDataId, processDataType, processDataItemId, byte.Parse(subIndex));
                }
                return true;
            }
            processDataValueReference = null;
            return false;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ProcessDataValueReference;
            if (other != null)
            {
                return string.Equals(other.ProcessDataId, ProcessDataId) && 
                       other.ProcessDataType == ProcessDataType && 
                       string.Equals(other.ProcessDataItemId, ProcessDataItemId) && 
                       other.SubIndex == SubIndex;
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
            return "[ProcessDataValueReference: " + UniqueId + "]";
        }
    }
}
