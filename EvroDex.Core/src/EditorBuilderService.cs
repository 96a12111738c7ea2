/*
 * Builds the editor configuration for one device value. GetEditor resolves a variable or
 * process-data reference to its value definition, then takes the record-item, array-element or
 * plain path. Each path fills the same VariableEditorConfig with the title, current value,
 * default, read-only flag from the access rights and datatype-specific options. Current values
 * come first from changes held in the master cache and then from the stored key-value repository.
 */
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd;

namespace EvroDex.Core
{
	public class EditorBuilderService : IEditorBuilderService
	{
		readonly INMCsddVariableValueDefinitionQueryService _variableQueryService;
		readonly INMKeyValueRepositoryService _keyValueRepository;
		readonly INMMasterCacheService _masterCacheService;
		readonly INMCsddDatatypeQueryService _datatypeQueryService;
		readonly INMCsddProcessDataQueryService _processDataQueryService; 

		public EditorBuilderService(
			INMCsddVariableValueDefinitionQueryService variableQueryService,
			INMKeyValueRepositoryService keyValueRepository,
			INMMasterCacheService masterCacheService,
			INMCsddDatatypeQueryService datatypeQueryService,
			INMCsddProcessDataQueryService processDataQueryService)
		{
			_variableQueryService = variableQueryService;
			_keyValueRepository = keyValueRepository;
			_masterCacheService = masterCacheService;
			_datatypeQueryService = datatypeQueryService;
			_processDataQueryService = processDataQueryService;
		}

		/// <summary>
		/// Returns null for any reference that is neither a variable nor a process-data reference.
		/// The record and array paths read SubIndex.Value without a check, so such references must
		/// carry a sub-index. If the datatype says record or array but the definition lacks the
		/// matching interface, the plain path is used.
		/// </summary>
		public VariableEditorConfig GetEditor(ICtxDevice device, IValueReference valueReference, AccessRightsT accessRights)
		{
			IValueDefinition valueDefinition; 
			if (valueReference is VariableValueReference)
			{
				var vvReference = valueReference as VariableValueReference;
				valueDefinition = _variableQueryService.GetValueDefinition (device, vvReference.VariableId);
			}
			else if (valueReference is ProcessDataValueReference)
			{
				var pdvReference = valueReference as ProcessDataValueReference;
				valueDefinition = _processDataQueryService.GetValueDefinition (device, pdvReference);
			}
			else
			{
				return null;
			}

			if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record)
			{
				var recordDefinition = valueDefinition as IRecordValueDefinition;
				if (recordDefinition != null)
				{
					return GetEditorRecordType(recordDefinition, valueReference.SubIndex.Value, accessRights);
				}
			}
			if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array)
			{
				var arrayDefinition = valueDefinition as IArrayValueDefinition;
				if (arrayDefinition != null)
				{
					return GetEditorArrayType(arrayDefinition, valueReference.SubIndex.Value, accessRights);
				}
			}

			return GetEditorSimpleType(valueDefinition, accessRights);
		}

		VariableEditorConfig GetEditorSimpleType(IValueDefinition definition, AccessRightsT accessRights)
		{
			var config = new VariableEditorConfig();
			config.ValueReference = definition.ValueReference;
			config.Title = definition.Name;
			config.Value = GetValueFor(config.ValueReference);
			config.DefaultValue = GetDefaultValue(definition);
			// Read-only follows only the access rights passed in, not anything in the definition.
			config.IsReadOnly = accessRights.IsReadOnly();
			config.ConfigOptions = GetEditorConfig(definition.DatatypeDefinition);
			return config;
		}

		/// <summary>
		/// The element's own reference, name and datatype come from the sub-index, but the default
		/// value is the whole array definition's, not the element's.
		/// </summary>
		VariableEditorConfig GetEditorArrayType(IArrayValueDefinition definition, byte subIndex, AccessRightsT accessRights)
		{
			var config = new VariableEditorConfig();
			config.ValueReference = definition.GetValueReferenceForSubIndex(subIndex);
			config.Title = definition.GetNameForSubIndex(subIndex);
			config.Value = GetValueFor(config.ValueReference);
			config.DefaultValue = GetDefaultValue(definition);
			config.IsReadOnly = accessRights.IsReadOnly();
			config.ConfigOptions = GetEditorConfig(((IValueDefinition)definition).GetDatatypeDefinitionForValueReference(config.ValueReference));
			return config;
		}

		/// <summary>
		/// Unlike the array path, the default value here is the record item's, looked up by
		/// sub-index in GetDefaultValue.
		/// </summary>
		VariableEditorConfig GetEditorRecordType(IRecordValueDefinition definition, byte subIndex, AccessRightsT accessRights)
		{
			var recordItemDefinition = definition.FindRecordItemDefinitionForSubIndex(subIndex);
			var config = new VariableEditorConfig();
			config.ValueReference = recordItemDefinition.ValueReference;
			config.Title = recordItemDefinition.Name;
			config.Value = GetValueFor(config.ValueReference);
			config.DefaultValue = GetDefaultValue(definition, subIndex);
			config.IsReadOnly = accessRights.IsReadOnly();
			config.ConfigOptions = GetEditorConfig(((IValueDefinition)recordItemDefinition).DatatypeDefinition);
			return config;
		}

		/// <summary>
		/// Numeric types get their specified-value rules, booleans and octet strings get basic
		/// options, and strings get length and encoding. All other types yield null options. For
		/// strings, Encoding must be set.
		/// </summary>
		VariableEditorConfigOptions GetEditorConfig(DatatypeDefinition datatypeDefinition)
		{		
			if (datatypeDefinition.Datatype.HasNumericalRules())
			{
				return new NumericalVariableEditorConfigOptions(datatypeDefinition.Datatype, datatypeDefinition.BitLength, datatypeDefinition.SpecifiedValues);
			}
			else if (datatypeDefinition.Datatype == Datatype.Boolean || datatypeDefinition.Datatype == Datatype.OctetString)
			{
				// These options carry only datatype and bit length, so boolean and octet-string
				// editors get no rules, fixed length or encoding.
				return new VariableEditorConfigOptions(datatypeDefinition.Datatype, datatypeDefinition.BitLength);
			}
			else if (datatypeDefinition.Datatype == Datatype.String)
			{
				return new StringVariableEditorConfigOptions(datatypeDefinition.Datatype, datatypeDefinition.BitLength, datatypeDefinition.FixedLength, datatypeDefinition.Encoding.Value);
			}
			return null;
		}

		/// <summary>
		/// Any exception from the lookups yields null, including a record definition called without
		/// subIndex, where subIndex.Value throws. A missing default therefore never stops the
		/// editor from being built. Non-record definitions ignore subIndex.
		/// </summary>
		object GetDefaultValue(IValueDefinition varDef, byte? subIndex = default(byte?))
		{
			try
			{
				if (varDef.DatatypeDefinition.Datatype == Datatype.Record)
				{
					var recordDefinition = varDef as IRecordValueDefinition;
					if (recordDefinition != null)
					{
						var recordItemDefinition = recordDefinition.FindRecordItemDefinitionForSubIndex(subIndex.Value);
						return ((IValueDefinition)recordItemDefinition).DefaultValue;
					}
				}
				return varDef.DefaultValue;
			}
			catch(System.Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// A change held in the master cache is shown in preference to the repository's stored
		/// value; null means neither source has the reference.
		/// </summary>
		object GetValueFor(IValueReference valueReference)
		{
			object value;
			if (_masterCacheService.TryGetChange(valueReference, out value))
			{
				return value;
			}
			if (_keyValueRepository.TryGetStoredVariableValue(valueReference, out value))
			{
				return value;
			}
			return null;
		}
	}
}
