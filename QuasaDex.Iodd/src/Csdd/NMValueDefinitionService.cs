/*
 * Turns a variable or one half of a process data entry from the parsed device description into a
 * value definition object. It first replaces a datatype reference with the datatype the query
 * service looks up, then branches on whether the datatype is simple, a record or an array. A
 * record becomes one item definition per record item, each addressed by a reference narrowed to
 * that item's subindex. When a standard variable reference is passed, it takes precedence over the
 * variable's own default value, record item defaults and array length. Name references are turned
 * into text through the text resolving service.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using QuasaDex.Iodd.Core;
using System.Linq;

namespace QuasaDex.Iodd.Csdd
{
	public class NMValueDefinitionService : INMValueDefinitionService
	{
		/// <summary>
		/// Looks up datatypes by id for a given device, both for top-level datatypes and for record
		/// item or array element types.
		/// </summary>
		private readonly INMCsddDatatypeQueryService _csddDatatypeQueryService;
		private readonly INMTextResolvingService _textResolvingService;

		public NMValueDefinitionService(INMCsddDatatypeQueryService csddDatatypeQueryService, INMTextResolvingService textResolvingService)
		{
			_csddDatatypeQueryService = csddDatatypeQueryService;
			_textResolvingService = textResolvingService;
		}


		#region INMValueDefinitionService implementation.

		/// <summary>
		/// Throws ArgumentException when the resolved datatype is not simple, a record or an array.
		/// The optional standard reference can override the default value, record item defaults and
		/// the array length.
		/// </summary>
		public IValueDefinition GetValueDefinition(ICtxDevice device, IVariableCollectionTVariable variable, IStdVariableRefT stdVariableRef = null)
		{
			// Item holds either an inline datatype or a reference to one. A reference is swapped
			// for the looked-up source so that the type checks below see the actual datatype.
			object variableDatatype = variable.Item;
			var variableDatatypeRef = variable.Item as IDatatypeRefT;

			if(variableDatatypeRef != null)
			{
				variableDatatype = _csddDatatypeQueryService.GetDatatypeSourceForId(device, variableDatatypeRef.datatypeId);
			}

			// Built before the branch so all three kinds share one datatype definition; a datatype
			// that is not an IDatatypeT is passed as null.
			var datatypeDefinition = new DatatypeDefinition(device, variableDatatype as IDatatypeT, stdVariableRef);

			if(variableDatatype is ISimpleDatatypeT)
			{
				return new VariableDefinition(
					variable.id, variable.index, variable.accessRightsEnumValue, variable.dynamic, datatypeDefinition, 
					GetDefaultValue(variable, stdVariableRef), GetResolvedTextForTextReference(device, variable.Name));
			}

			var variableRecordDatatype = variableDatatype as IRecordT;

			if(variableRecordDatatype != null)
			{
				var variableValueReference = new VariableValueReference(variable.id, variable.index);
				// Standard record item references are forwarded only when a standard variable
				// reference exists, and the record item GetDefaultValue then prefers them over the
				// variable's RecordItemInfo.
				var recordItems = GetListOfRecordItems(device, variableValueReference, variable.accessRightsEnumValue, variableRecordDatatype, variable.RecordItemInfo, stdVariableRef != null ? stdVariableRef.StdRecordItemRef : null);

                return new VariableDefinition(
					variable.id, variable.index, variable.accessRightsEnumValue, variable.dynamic, datatypeDefinition, 
					GetDefaultValue(variable, stdVariableRef), GetResolvedTextForTextReference(device, variable.Name), variableRecordDatatype.subindexAccessSupported, recordItems);
			}

			var arrayDatatype = variableDatatype as IArrayT;

			if(arrayDatatype != null)
			{
				// The element type may be inline or a reference, so it is resolved the same way
				// record items are.
				var arrayItemDatatypeDefinition = GetArrayItemDatatype(device, arrayDatatype.Item);

				return new VariableDefinition(
					variable.id, variable.index, variable.accessRightsEnumValue, variable.dynamic, datatypeDefinition, 
					GetDefaultValue(variable, stdVariableRef), GetResolvedTextForTextReference(device, variable.Name), arrayDatatype.subindexAccessSupported, arrayItemDatatypeDefinition, GetNumberOfArrayItems(arrayDatatype, stdVariableRef));
			}

			// The message reports the type of the original Item, so for a reference it names the
			// reference type rather than the resolved datatype.
			throw new ArgumentException(string.Format("Cannot convert variable of type {0}", variable.Item.GetType()), "variable");
		}


		/// <summary>
		/// Returns null when the requested half of the entry is absent. With no standard reference
		/// here, the array length always comes from the datatype's count.
		/// </summary>
		public IValueDefinition GetValueDefinition(ICtxDevice device, IProcessDataT processData, ProcessDataType processDataType)
		{
			// Defaults to the input half; only ProcessDataOut selects the output half.
			var processDataItem = processData.ProcessDataIn;

			if(processDataType == ProcessDataType.ProcessDataOut)
			{
				processDataItem = processData.ProcessDataOut;
			}

			// no data for appropriate process data.
			if(processDataItem == null) return null;

			object processDataDatatype = processDataItem.Item;
			var processDataDatatypeRef = processDataItem.Item as IDatatypeRefT;

			if(processDataDatatypeRef != null)
			{
				processDataDatatype = _csddDatatypeQueryService.GetDatatypeSourceForId(device, processDataDatatypeRef.datatypeId);
			}

			var datatypeDefinition = new DatatypeDefinition(device, processDataDatatype as IDatatypeT);

			if(processDataDatatype is ISimpleDatatypeT)
			{
				return new ProcessDataValueDefinition(
					processData.id, processDataType, 
					processDataItem.id, GetResolvedTextForTextReference(device, processDataItem.Name), 
					datatypeDefinition);
			}

			var processDataRecordDatatype = processDataDatatype as IRecordT;

			if(processDataRecordDatatype != null)
			{
				var recordValueReference = new ProcessDataValueReference(processData.id, processDataType, processDataItem.id);

				// Record item access rights are derived from the direction. No record item info or
				// standard references are passed, so every item default stays an empty string.
				var recordItems = GetListOfRecordItems(device, recordValueReference, processDataType.GetAccessRights(), processDataRecordDatatype);

				return new ProcessDataValueDefinition(
					processData.id, processDataType, 
					processDataItem.id, GetResolvedTextForTextReference(device, processDataItem.Name), 
					datatypeDefinition, processDataRecordDatatype.subindexAccessSupported, recordItems);
			}

			var processDataArrayDatatype = processDataDatatype as IArrayT;

			if(processDataArrayDatatype != null)
			{
				var arrayItemDatatypeDefinition = GetArrayItemDatatype(device, processDataArrayDatatype.Item);


				return new ProcessDataValueDefinition(
					processData.id, processDataType, 
					processDataItem.id, GetResolvedTextForTextReference(device, processDataItem.Name), 
					datatypeDefinition, processDataArrayDatatype.subindexAccessSupported, arrayItemDatatypeDefinition, processDataArrayDatatype.count);
			}

			// Unlike the variable overload, this reports the failure with a dedicated exception
			// type instead of ArgumentException.
			throw new WrongProcessDataDatatypeException(string.Format("Cannot convert variable of type {0}", processDataItem.Item.GetType()));
		}

		#endregion INMValueDefinitionService


		#region Private helper methods.

		/// <summary>
		/// Produces item definitions in the order of RecordItem. Every item gets the record's
		/// access rights plus its own optional restriction, and a reference derived from the parent
		/// reference for its subindex.
		/// </summary>
		private IList<IRecordItemValueDefinition> GetListOfRecordItems(ICtxDevice device, IValueReference recordValueReference, AccessRightsT recordAccessRights, IRecordT record, IRecordItemInfoT[] recordItemInfo = null, IStdRecordItemRefT[] stdRecordItemRef = null)
		{
			var recordItemDefinitions = new List<IRecordItemValueDefinition>();

			foreach(var recordItem in record.RecordItem)
			{
				var recordItemAccessRightRestriction = GetAccessRightRestriction(recordItem);
				// Record items use the same inline-or-reference resolution as array elements.
				var recordItemDatatype = GetArrayItemDatatype(device, recordItem.Item);
				var recordItemDefault = GetDefaultValue(recordItem, recordItemInfo, stdRecordItemRef);

				var recordItemDefinition = new RecordItemValueDefinition(
					recordValueReference.GetReferenceToSubIndex(recordItem.subindex),
					recordAccessRights, 
					recordItemAccessRightRestriction, 
					recordItemDatatype, 
					recordItem.bitOffset,
					_textResolvingService.GetTextForId(device, recordItem.Name.textId),
					recordItemDefault);

				recordItemDefinitions.Add(recordItemDefinition);
			}

			return recordItemDefinitions;
		}

		/// <summary>
		/// Null means no restriction; the enum value is used only when its Specified flag is set.
		/// </summary>
		private AccessRightsT? GetAccessRightRestriction(IRecordItemT recordItem)
		{
			AccessRightsT? accessRightsRestriction = null;

			if(recordItem.accessRightRestrictionSpecified)
			{
				accessRightsRestriction = recordItem.accessRightRestrictionEnumValue;
            }

			return accessRightsRestriction;
		}


		/// <summary>
		/// Returns an empty string when nothing matches. When stdRecordItemRef is non-null,
		/// RecordItemInfo is never consulted, even if no standard entry matches. For example, with
		/// standard entries for subindexes 1 and 2, an item with subindex 3 gets an empty string
		/// even if RecordItemInfo has a default for 3. With duplicate subindexes, the first match
		/// wins.
		/// </summary>
		private string GetDefaultValue(IRecordItemT item, IRecordItemInfoT[] recordItemInfo = null, IStdRecordItemRefT[] stdRecordItemRef = null)
		{
			var defaultValue = "";

			if(stdRecordItemRef != null)
			{
				var stdRecordItem = stdRecordItemRef.FirstOrDefault((x) => x.subindex == item.subindex);

				if(stdRecordItem != null && stdRecordItem.defaultValue != null)
				{
                	defaultValue = stdRecordItem.defaultValue;
				}
			}
			else if(recordItemInfo != null)
			{
				var recordItemInfoItem = recordItemInfo.FirstOrDefault((x) => x.subindex == item.subindex);

				if(recordItemInfoItem != null && recordItemInfoItem.defaultValue != null)
				{
					defaultValue = recordItemInfoItem.defaultValue;
				}
			}

			return defaultValue;
		}


		/// <summary>
		/// An inline datatype gets a newly built definition, and a reference gets the definition
		/// returned by the query service. Anything else throws ArgumentException.
		/// </summary>
		private DatatypeDefinition GetArrayItemDatatype(ICtxDevice device, Object arrayItem)
		{
			// arrayItem can be a type definition directly or be a reference to a type definition, we now distinguish what we got.
			// type definition
			var arrayItemDatatype = arrayItem as IDatatypeT;

			if(arrayItemDatatype != null)
			{
				return new DatatypeDefinition(device, arrayItemDatatype);
			}

			// type reference
			var arrayItemDatatypeRef = arrayItem as IDatatypeRefT;

			if(arrayItemDatatypeRef != null)
			{
				return _csddDatatypeQueryService.GetDatatypeDefinitionForId(device, arrayItemDatatypeRef.datatypeId);
			}

			throw new ArgumentException(string.Format("Cannot convert variable of type {0}", arrayItem.GetType()), "arrayItem");
		}

		/// <summary>
		/// The standard reference wins only when its default is non-null; otherwise the variable's
		/// own default is returned, which may be null.
		/// </summary>
		private string GetDefaultValue(IVariableCollectionTVariable variable, IStdVariableRefT stdVariableRef = null)
		{
			if(stdVariableRef != null && stdVariableRef.defaultValue != null)
			{
				return stdVariableRef.defaultValue;
			}

			return variable.defaultValue;
		}

		/// <summary>
		/// For example, an array with count 10 and a standard reference with fixedLengthRestriction
		/// 4 and its Specified flag set yields 4; without the flag it yields 10.
		/// </summary>
		private byte GetNumberOfArrayItems(IArrayT arrayDatatype, IStdVariableRefT stdVariableRef = null)
		{
			if(stdVariableRef != null && stdVariableRef.fixedLengthRestrictionSpecified)
			{
				return stdVariableRef.fixedLengthRestriction;
			}

			return arrayDatatype.count;
		}


		/// <summary>
		/// A missing text reference yields null instead of a lookup.
		/// </summary>
		private string GetResolvedTextForTextReference(ICtxDevice device, ITextRefT textReference)
		{
			if(textReference != null)
			{
				return _textResolvingService.GetTextForId(device, textReference.textId);
			}

			return null;
		}

		#endregion
	}
}
