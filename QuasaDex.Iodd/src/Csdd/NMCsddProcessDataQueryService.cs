using MvvmCross.Platform;
using QuasaDex.Iodd.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuasaDex.Iodd.Csdd
{
	public class NMCsddProcessDataQueryService : INMCsddProcessDataQueryService
	{
		private const string MvxTraceTag = "CSDD";

		private readonly INMCsddVariableValueDefinitionQueryService _variableQueryService;
		private readonly INMValueDefinitionService _variableDefinitionService;

		public NMCsddProcessDataQueryService(INMCsddVariableValueDefinitionQueryService variableQueryService, INMValueDefinitionService variableDefinitionService)
		{
			_variableQueryService = variableQueryService;
			_variableDefinitionService = variableDefinitionService;
		}

		/// <summary>
		/// Conditions are gathered in a set, so equal conditions on several process data appear
		/// once.
		/// </summary>
		public ISet<ProcessDataCondition> GetProcessDataConditions(ICtxDevice ctxDevice)
		{
			var processDataList = GetProcessDataList(ctxDevice);
			var conditions = new HashSet<ProcessDataCondition>();

			// find all process data out and in that have a condition (meaning they are selectable by the condition defined)
			// a condition is defined by a variable reference and a value that the variable needs to contain

			foreach (var processData in processDataList)
			{
				var condition = processData.Condition;
				if (condition != null)
				{					
					// first resolve the referenced variable with the given variable id
					var variableDefinition = _variableQueryService.GetValueDefinition(ctxDevice, condition.variableId);
					var variableRef = variableDefinition.ValueReference as VariableValueReference;

					if (variableRef != null &&
						(condition.IsValidRecordConditionAndVariableCombination(variableDefinition) ||
						 condition.IsValidSimpleConditionAndVariableCombination(variableDefinition)))
					{
						var valueRef = variableDefinition.ValueReference;
						if (condition.subindexSpecified)
						{
							// Get subindex value reference
							valueRef = valueRef.GetReferenceToSubIndex(condition.subindex);
						}
						// The condition uses the subindex reference when one is specified,
						// otherwise the whole variable reference.
						conditions.Add(new ProcessDataCondition((VariableValueReference)valueRef, condition.value));
					}
					else
					{
						// Log broken condition
						Mvx.TaggedWarning(MvxTraceTag, "Invalid combination of process data condition and variable type detected. Ignoring condition.");
					}
				}
			}
			return conditions;
		}

		public IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, ProcessDataValueReference processDataValueReference)
		{
			// Get actual process data instance
			var processDataItem = GetProcessDataItem(ctxDevice, processDataValueReference.ProcessDataItemId);

			// Get value definition for this actual process data
			return _variableDefinitionService.GetValueDefinition(ctxDevice, processDataItem.Item1, processDataItem.Item2);
		}

		public IValueDefinition GetValueDefinitionForProcessDataIn(ICtxDevice ctxDevice, ProcessDataCondition condition = default(ProcessDataCondition))
		{
			var processData = GetProcessData(ctxDevice, condition);
			return _variableDefinitionService.GetValueDefinition(ctxDevice, processData, ProcessDataType.ProcessDataIn);
		}

		public IValueDefinition GetValueDefinitionForProcessDataOut(ICtxDevice ctxDevice, ProcessDataCondition condition = default(ProcessDataCondition))
		{
			var processData = GetProcessData(ctxDevice, condition);
			return _variableDefinitionService.GetValueDefinition(ctxDevice, processData, ProcessDataType.ProcessDataOut);
		}

		public string GetProcessDataId(ICtxDevice ctxDevice, ProcessDataCondition condition = default(ProcessDataCondition))
		{
			return GetProcessData(ctxDevice, condition).id;
		}

		public ProcessDataType GetProcessDataTypeForProcessDataInOrOutId(ICtxDevice ctxDevice, string processDataInOrOutId)
		{
			// Get actual process data instance
			var processDataItem = GetProcessDataItem(ctxDevice, processDataInOrOutId);

			if (processDataItem != null)
			{
				return processDataItem.Item2;
			}
			throw new IdNotFoundException("No process data in or out found with id " + processDataInOrOutId);
		}

		public IValueDefinition GetValueDefinitionForProcessDataInOrOut(ICtxDevice ctxDevice, string processDataInOrOutId)
		{
			// Get actual process data instance
			var processDataItem = GetProcessDataItem(ctxDevice, processDataInOrOutId);

			if (processDataItem != null)
			{
				// Get value definition for this actual process data
				return _variableDefinitionService.GetValueDefinition(ctxDevice, processDataItem.Item1, processDataItem.Item2);
			}
			return null;
		}

		#region Private helper methods

		/// <summary>
		/// Queries the applicable process data from the given device using the passed condition.
		/// If now condition is given the first process data from the device is returned.
		/// </summary>
		private IProcessDataT GetProcessData(ICtxDevice device, ProcessDataCondition condition)
		{
			var allProcessData = GetProcessDataList(device);
			// The default condition is accepted without matching only when the device has exactly
			// one process data.
			if (allProcessData.Count == 1)
			{
				if (condition == default(ProcessDataCondition))
				{
					// this device has only one process data and no condition is given
					return allProcessData[0];
				}
			}

			var matches = allProcessData
				.Where(processData => condition.Equals(processData.Condition))
				.ToList();

			// Zero matches and more than one match both throw, so an ambiguous condition is never
			// resolved by order.
			if (matches.Count == 1)
			{
				return matches[0];
			}

			throw new ProcessDataNotFoundException(
				string.Format("Failed to find suitable process data out of {0} process data items with condition: {1}",
					allProcessData.Count, condition));
		}

		private IList<IProcessDataT> GetProcessDataList(ICtxDevice device)
		{
			var processDataArray = device.ProfileBody.DeviceFunction.ProcessDataCollection.ProcessData;
			if (processDataArray != null)
			{
				// this implicitly copies all data as passed array is a reference
				return new List<IProcessDataT>(processDataArray);
			}
			return new List<IProcessDataT>();
		}

		/// <summary>
		/// Returns the process data that contains an in or out process data item with
		/// the given id. As process data in and process data out can have the same id (at least in the standard CSDD)
		/// a tuple is returned containing the information whether it is in or out.
		/// </summary>
		private Tuple<IProcessDataT, ProcessDataType> GetProcessDataItem(ICtxDevice device, string processDataItemId)
		{
			foreach (var processData in GetProcessDataList(device))
			{
				// In is checked before out, so when both share the id the in direction wins.
				if (string.Equals(processData.ProcessDataIn?.id, processDataItemId))
				{
					return Tuple.Create(processData, ProcessDataType.ProcessDataIn);
				}

				if (string.Equals(processData.ProcessDataOut?.id, processDataItemId))
				{
					return Tuple.Create(processData, ProcessDataType.ProcessDataOut);
				}
			}

			return null;
		}

		#endregion
	}
}
