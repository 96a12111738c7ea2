/*
 * Menu entry for one element of a record-typed process data item. The base loads the value
 * definition of the whole item, and this class picks out the element by the subindex carried in
 * its value reference. Name, datatype and default text come from that element definition, while
 * stored values are read under the subindexed reference, so each element has its own value.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataRecordItemMenuDataEntry : AbstractProcessDataMenuDataEntry
    {
        /// <summary>
        /// Set once in the constructor; every override below reads from it.
        /// </summary>
        private readonly IRecordItemValueDefinition _recordItemValueDefinition;

        public ProcessDataRecordItemMenuDataEntry(ICtxDevice ctxDevice, string processDataId, ProcessDataType processDataType, string processDataItemId, byte subIndex, DisplayFormatDefinition displayFormat = null) : base(ctxDevice, 
                                                                                                                                                                                                                               new ProcessDataValueReference(processDataId, 
                                                                                                                                                                                                                                                             processDataType, 
                                                                                                                                                                                                                                                             processDataItemId, 
                                                                                                                                                                                                                                                             subIndex
                                                                                                                                                                                                                                                            ),
                                                                                                                                                                                                                               displayFormat)
        {
            // This relies on the item's value definition being a record; otherwise
            // RecordValueDefinition is null.
            _recordItemValueDefinition = RecordValueDefinition.FindRecordItemDefinitionForSubIndex(_valueReference.SubIndex.Value);

            Name = _recordItemValueDefinition.Name;
        }

        public override DatatypeDefinition DatatypeDefinition
        {
            get
            {
                return _recordItemValueDefinition.DatatypeDefinition;
            }
        }

        public override string DefaultValueString
        {
            get
            {
                // The element's default string is returned as stored, without passing through the
                // display service.
                return _recordItemValueDefinition.DefaultValueString;
            }
        }

        /// <summary>
        /// Uses an as-cast, so it is null when the item's definition is not a record.
        /// </summary>
        private IRecordValueDefinition RecordValueDefinition
        {
            get
            {
                return ValueDefinition as IRecordValueDefinition;
            }
        }
    }
}
