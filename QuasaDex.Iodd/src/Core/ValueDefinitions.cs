/*
 * Defines the value definitions for device variables and process data. Each one holds a name, a
 * value reference, a datatype, a default value and access rights, and array and record definitions
 * also hold their sub-structure. Every constructor chains down to the five-argument base
 * constructor, which parses the default string once through the parser service resolved from the
 * MvvmCross container. The array and record overloads then fill in the extra fields. Lookups by
 * reference go through GetDatatypeDefinitionForValueReference, which chooses the whole value, the
 * array element type or a record item depending on the subindex and the datatype. Equality and
 * hashing depend on the value reference alone.
 */
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;
using System.Collections.Generic;
using System.Linq;

namespace QuasaDex.Iodd.Core
{
    /// <summary>
    /// A variable-backed value; Dynamic is only stored here.
    /// </summary>
    public class VariableDefinition : AbstractValueDefinition, IVariableValueDefinition
    {
        /// <summary>
        /// No subindex is passed to the reference, so it names the variable as a whole. The array
        /// and record fields keep their defaults: null, false and 0.
        /// </summary>
        public VariableDefinition(string variableId, ushort index, AccessRightsT accessRightsT, bool dynamic, DatatypeDefinition datatypeDefinition, string defaultValueString, string variableName)
            : base(variableName, new VariableValueReference(variableId, index), datatypeDefinition, defaultValueString, accessRightsT)
        {
            Dynamic = dynamic;
        }

        /// <summary>
        /// The array overload stores one element datatype and a count, and
        /// RecordItemValueDefinitions stays null.
        /// </summary>
        public VariableDefinition(string variableId, ushort index, AccessRightsT accessRightsT, bool dynamic, DatatypeDefinition datatypeDefinition, string defaultValueString, string variableName, bool subIndexAccessSupported, DatatypeDefinition subTypeDatatypeDefinition, int numberOfArrayElements)
            : base(variableName, new VariableValueReference(variableId, index), datatypeDefinition, defaultValueString, accessRightsT, subIndexAccessSupported, subTypeDatatypeDefinition, numberOfArrayElements)
        {
            Dynamic = dynamic;
        }

        /// <summary>
        /// The record overload leaves SubTypeDatatypeDefinition null and NumberOfArrayElements at
        /// 0.
        /// </summary>
        public VariableDefinition(string variableId, ushort index, AccessRightsT accessRightsT, bool dynamic, DatatypeDefinition datatypeDefinition, string defaultValueString, string variableName, bool subIndexAccessSupported, IList<IRecordItemValueDefinition> recordItemValueDefinitions)
            : base(variableName, new VariableValueReference(variableId, index), datatypeDefinition, defaultValueString, accessRightsT, subIndexAccessSupported, recordItemValueDefinitions)
        {
            Dynamic = dynamic;
        }

        public bool Dynamic { get; private set; }
    }

    /// <summary>
    /// Process data values always have an empty default string, and their access follows the
    /// direction: input is read-only, output read-write.
    /// </summary>
    public class ProcessDataValueDefinition : AbstractValueDefinition
    {
        /// <summary>
        /// Access rights come from the direction through GetAccessRights below, so a ProcessDataIn
        /// value is built as ro and a ProcessDataOut value as rw.
        /// </summary>
        public ProcessDataValueDefinition(string processDataId, ProcessDataType processDataType, string processDataItemId, string name, DatatypeDefinition datatypeDefinition)
            : base(name, new ProcessDataValueReference(processDataId, processDataType, processDataItemId), datatypeDefinition, "", processDataType.GetAccessRights())
        {
        }

        public ProcessDataValueDefinition(string processDataId, ProcessDataType processDataType, string processDataItemId, string name, DatatypeDefinition datatypeDefinition, bool subIndexAccessSupported, DatatypeDefinition subTypeDatatypeDefinition, int numberOfArrayElements)
            : base(name, new ProcessDataValueReference(processDataId, processDataType, processDataItemId), datatypeDefinition, "", processDataType.GetAccessRights(), subIndexAccessSupported, subTypeDatatypeDefinition, numberOfArrayElements)
        {
        }

        public ProcessDataValueDefinition(string processDataId, ProcessDataType processDataType, string processDataItemId, string name, DatatypeDefinition datatypeDefinition, bool subIndexAccessSupported, IList<IRecordItemValueDefinition> recordItemValueDefinitions)
            : base(name, new ProcessDataValueReference(processDataId, processDataType, processDataItemId), datatypeDefinition, "", processDataType.GetAccessRights(), subIndexAccessSupported, recordItemValueDefinitions)
        {
        }
    }

    /// <summary>
    /// Shared base for simple, array and record values; identity is the value reference alone.
    /// </summary>
    public abstract class AbstractValueDefinition : IValueDefinition, IArrayValueDefinition, IRecordValueDefinition
    {
        /// <summary>
        /// datatypeDefinition must not be null, because its Datatype is read to choose how the
        /// default string is parsed.
        /// </summary>
        protected AbstractValueDefinition(string name, IValueReference valueReference, DatatypeDefinition datatypeDefinition, string defaultValueString, AccessRightsT accessRights)
        {
            Name = name;
            ValueReference = valueReference;
            DatatypeDefinition = datatypeDefinition;
            DefaultValueString = defaultValueString;
            AccessRights = accessRights;

            // The default value is parsed once here through the service locator, so the parser
            // service must be registered before any definition is built.
            var defaultValueStringParser = Mvx.Resolve<INMDefaultValueStringParserService>();
            // DefaultValue depends only on the string and datatype given here; later string
            // updates do not recompute it.
            DefaultValue = defaultValueStringParser.ParseValueFromStringForDatatype(defaultValueString, datatypeDefinition.Datatype);
        }
        
        /// <summary>
        /// The chained call runs first, so the default value is already parsed before the array
        /// fields are assigned.
        /// </summary>
        protected AbstractValueDefinition(string name, IValueReference valueReference, DatatypeDefinition datatypeDefinition, string defaultValueString, AccessRightsT accessRights, bool subIndexAccessSupported, DatatypeDefinition subTypeDatatypeDefinition, int numberOfArrayElements)
            : this(name, valueReference, datatypeDefinition, defaultValueString, accessRights)
        {
            SubIndexAccessSupported = subIndexAccessSupported;
            SubTypeDatatypeDefinition = subTypeDatatypeDefinition;
            NumberOfArrayElements = numberOfArrayElements;
        }

        /// <summary>
        /// Only the record items are added here; SubTypeDatatypeDefinition and
        /// NumberOfArrayElements keep their defaults.
        /// </summary>
        protected AbstractValueDefinition(string name, IValueReference valueReference, DatatypeDefinition datatypeDefinition, string defaultValueString, AccessRightsT accessRights, bool subIndexAccessSupported, IList<IRecordItemValueDefinition> recordItemValueDefinitions)
            : this(name, valueReference, datatypeDefinition, defaultValueString, accessRights)
        {
            SubIndexAccessSupported = subIndexAccessSupported;
            RecordItemValueDefinitions = recordItemValueDefinitions;
        }

        public string Name { get; private set; }
        public IValueReference ValueReference { get; private set; }
        public DatatypeDefinition DatatypeDefinition { get; private set; }
        public string DefaultValueString { get; private set; }
        public object DefaultValue { get; private set; }
        public AccessRightsT AccessRights { get; private set; }

        /// <summary>
        /// Both array and record sub-references reach this method, and GetBaseReference lets them
        /// match the parent definition.
        /// </summary>
        public DatatypeDefinition GetDatatypeDefinitionForValueReference(IValueReference valueReference)
        {
            // A sub-value reference matches when its base reference equals this one; otherwise
            // null.
            if (valueReference.GetBaseReference().Equals(ValueReference))
            {
                // A reference with no subindex gets the datatype of the whole value, even for
                // arrays and records.
                if (!valueReference.SubIndex.HasValue)
                {
                    return DatatypeDefinition;
                }
                else if (DatatypeDefinition.Datatype == Datatype.Array)
                {
                    // Every element of an array shares this single definition, which is null if
                    // the object was not built with the array overload.
                    return SubTypeDatatypeDefinition;
                }
                else
                {
                    // For a non-array with a subindex this assumes a record; an unknown subindex
                    // makes the lookup return null and the property access throw.
                    return FindRecordItemDefinitionForSubIndex(valueReference.SubIndex.Value).DatatypeDefinition;
                }
            }

            // References that belong to another value give null here, so callers can query several
            // definitions in turn.
            return null;
        }


        /// <summary>
        /// Only the string changes; DefaultValue keeps the value parsed at construction.
        /// </summary>
        public void UpdateDefaultValueString(string defaultValueString)
        {
            DefaultValueString = defaultValueString;
        }

        #region Array

        public DatatypeDefinition SubTypeDatatypeDefinition { get; private set; }
        public int NumberOfArrayElements { get; private set; }

        /// <summary>
        /// The result depends on the datatype: array and record values give a sub-reference, and
        /// other datatypes give null.
        /// </summary>
        public IValueReference GetValueReferenceForSubIndex(byte subIndex)
        {
            if (DatatypeDefinition.Datatype == Datatype.Array)
            {
                // Array sub-values are derived from the base reference, while record sub-values
                // come from their item definitions.
                return ValueReference.GetReferenceToSubIndex(subIndex);
            }
            else if (DatatypeDefinition.Datatype == Datatype.Record)
            {
                // If no record item has this subindex, the lookup returns null and reading
                // ValueReference throws.
                return FindRecordItemDefinitionForSubIndex(subIndex).ValueReference;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The name does not depend on the datatype, so record values also get "#n" here rather
        /// than their item names.
        /// </summary>
        public string GetNameForSubIndex(byte subIndex)
        {
            // Array items are named by position, e.g. subindex 3 gives "#3".
            return string.Format("#{0}", subIndex);
        }

        #endregion

        #region Record

        public bool SubIndexAccessSupported { get; private set; }
        public IList<IRecordItemValueDefinition> RecordItemValueDefinitions { get; private set; }

        public IRecordItemValueDefinition FindRecordItemDefinitionForSubIndex(byte subIndex)
        {
            // Throws if no record items were given, as with the simple and array constructors.
            return RecordItemValueDefinitions.FirstOrDefault(rid => rid.ValueReference.SubIndex == subIndex);
        }

        #endregion

        /// <summary>
        /// Two definitions with the same reference are equal whatever their type or name.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as-cast yields null for other types, so comparing with a non-definition returns
            // false without throwing.
            var abstractValueDefinition = obj as AbstractValueDefinition;

            return abstractValueDefinition != null && ValueReference.Equals(abstractValueDefinition.ValueReference);
        }

        public override int GetHashCode()
        {
            // The hash uses the same reference as Equals, so definitions that are equal hash alike
            // in dictionaries and sets.
            return ValueReference.GetHashCode();
        }
    }

    public class RecordItemValueDefinition : IRecordItemValueDefinition
    {
        /// <summary>
        /// This field is read only when no restriction is set.
        /// </summary>
        private readonly AccessRightsT _parentAccessRights;

        /// <summary>
        /// Record items inherit the parent's access rights unless they carry their own restriction.
        /// </summary>
        public RecordItemValueDefinition(IValueReference valueReference, AccessRightsT parentAccessRights, AccessRightsT? accessRightRestriction, DatatypeDefinition datatypeDefinition, int bitOffset, string recordItemName, string defaultValueString)
        {
            ValueReference = valueReference;
            _parentAccessRights = parentAccessRights;
            AccessRightRestriction = accessRightRestriction;
            DatatypeDefinition = datatypeDefinition;
            BitOffset = bitOffset;
            Name = recordItemName;

            // The raw string is kept alongside its parsed form; as in the base class, updating the
            // string later does not re-parse it.
            DefaultValueString = defaultValueString;
            var defaultValueStringParser = Mvx.Resolve<INMDefaultValueStringParserService>();
            // As in the base class, the parser service must be registered first.
            DefaultValue = defaultValueStringParser.ParseValueFromStringForDatatype(defaultValueString, datatypeDefinition.Datatype);
        }

        public string Name { get; private set; }
        public IValueReference ValueReference { get; private set; }
        public DatatypeDefinition DatatypeDefinition { get; private set; }
        public string DefaultValueString { get; private set; }
        public object DefaultValue { get; private set; }
        /// <summary>
        /// For example, a parent with rw and a restriction of ro gives ro, and a parent with ro and
        /// no restriction gives ro.
        /// </summary>
        public AccessRightsT AccessRights
        {
            get
            {
                // A restriction replaces the parent rights outright rather than intersecting with
                // them.
                return AccessRightRestriction != null ? (AccessRightsT) AccessRightRestriction : _parentAccessRights;
            }
        }
        public AccessRightsT? AccessRightRestriction { get; private set; }
        public int BitOffset { get; private set; }

        /// <summary>
        /// Only the string is replaced, and DefaultValue keeps the value parsed in the constructor.
        /// </summary>
        public void UpdateDefaultValueString(string defaultValueString)
        {
            DefaultValueString = defaultValueString;
        }

        /// <summary>
        /// Matches only the exact reference, subindex included.
        /// </summary>
        public DatatypeDefinition GetDatatypeDefinitionForValueReference(IValueReference valueReference)
        {
            // A reference to the parent record, with no subindex, does not match an item, so that
            // lookup has to go through the parent definition.
            if (valueReference.Equals(ValueReference))
            {
                return DatatypeDefinition;
            }

            return null;
        }
    }

    public static class ProcessDataTypeExtensionMethods
    {
        /// <summary>
        /// Used by the process data constructors; every value other than ProcessDataIn falls to the
        /// default branch and is writable.
        /// </summary>
        public static AccessRightsT GetAccessRights(this ProcessDataType processDataType)
        {
            switch (processDataType)
            {
                case ProcessDataType.ProcessDataIn:
                    return AccessRightsT.ro;
                default:
                    return AccessRightsT.rw;
            }
        }
    }
}
