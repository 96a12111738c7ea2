/*
 * Resolves which process data definition currently applies to a device. Each public method reads
 * the device's process data conditions. With none, it queries using the default condition value.
 * Otherwise it picks the one condition whose referenced variable, as stored in the key-value
 * repository, equals that condition's value to match, and asks the query service for the
 * in-definition, out-definition or id under it. Several matches or no match raise
 * ProcessDataConditionException.
 */
using System.Collections.Generic;
using System.Text;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
	public class CsddProcessDataService : ICsddProcessDataService
	{
		private readonly INMCsddProcessDataQueryService _processDataQueryService;
		private readonly INMKeyValueRepositoryService _keyValueRepositoryService;

		public CsddProcessDataService(INMCsddProcessDataQueryService processDataQueryService,
		                        INMKeyValueRepositoryService keyValueRepositoryService)
		{
			_processDataQueryService = processDataQueryService;
			_keyValueRepositoryService = keyValueRepositoryService;
		}

		public IValueDefinition GetCurrentProcessDataIn(ICtxDevice ctxDevice)
		{
			ISet<ProcessDataCondition> receivedProcessDataConditions = _processDataQueryService.GetProcessDataConditions(ctxDevice);

			if (receivedProcessDataConditions.Count == 0)
			{
				return _processDataQueryService.GetValueDefinitionForProcessDataIn(ctxDevice, default(ProcessDataCondition));
			}

			ProcessDataCondition matchingCondition = GetMatchingCondition(receivedProcessDataConditions);
			return _processDataQueryService.GetValueDefinitionForProcessDataIn(ctxDevice, matchingCondition);
		}

		public IValueDefinition GetCurrentProcessDataOut(ICtxDevice ctxDevice)
		{
			ISet<ProcessDataCondition> receivedProcessDataConditions = _processDataQueryService.GetProcessDataConditions(ctxDevice);

			if (receivedProcessDataConditions.Count == 0)
			{
				return _processDataQueryService.GetValueDefinitionForProcessDataOut(ctxDevice, default(ProcessDataCondition));
			}

			ProcessDataCondition matchingCondition = GetMatchingCondition(receivedProcessDataConditions);
			return _processDataQueryService.GetValueDefinitionForProcessDataOut(ctxDevice, matchingCondition);
		}

		public string GetIdOfCurrentProcessData(ICtxDevice ctxDevice)
		{
			ISet<ProcessDataCondition> receivedProcessDataConditions = _processDataQueryService.GetProcessDataConditions(ctxDevice);

			if (receivedProcessDataConditions.Count == 0)
			{
				return _processDataQueryService.GetProcessDataId(ctxDevice, default(ProcessDataCondition));
			}

			ProcessDataCondition matchingCondition = GetMatchingCondition(receivedProcessDataConditions);
			return _processDataQueryService.GetProcessDataId(ctxDevice, matchingCondition);
		}

		/// <summary>
		/// Every condition is checked rather than stopping at the first hit, so multiple matches
		/// are detected. matchInfo gets one line per condition for the exception text. Example:
		/// conditions matching 1 and 2 with a stored value of true give integer 1, so only the
		/// first one is returned.
		/// </summary>
		private ProcessDataCondition GetMatchingCondition(ISet<ProcessDataCondition> conditions)
		{
			var matchInfo = new StringBuilder();
			var matchedConditions = new List<ProcessDataCondition>();
			
			object variableValue = default(object);
			foreach (ProcessDataCondition condition in conditions)
			{
				int? integerValue = null;
				
				// A variable missing from the repository leaves integerValue null, so that
				// condition cannot match and its value prints blank in matchInfo.
				if (_keyValueRepositoryService.TryGetStoredVariableValue(condition.VariableValueReference, out variableValue))
				{
					integerValue = this.GetIntegerValueForConditionMatching(variableValue);
				}
				
				matchInfo.AppendFormat("Condition: {0}, Variable Value: {1}\n", condition, integerValue);	
				
				if (integerValue.HasValue && (integerValue == condition.ValueToMatch))
				{
					matchedConditions.Add(condition);
				}
			}
			
			// Exactly one match is required. Zero matches and two or more matches both throw, with
			// the per-condition values attached.
			if (matchedConditions.Count == 1)
			{
				return matchedConditions[0];
			}
			else if (matchedConditions.Count > 0)
			{
				throw new ProcessDataConditionException("Multiple ProcessDataConditions match:\n" + matchInfo);
			}
			else
			{
				throw new ProcessDataConditionException("No ProcessDataCondition matches:\n" + matchInfo);
			}
		}
		
		/// <summary>
		/// Booleans map to 1 or 0, and other values go through Convert.ToInt32. A value that cannot
		/// be cast yields null. Other exceptions, such as a FormatException from a non-numeric
		/// string, are not caught here.
		/// </summary>
		private int? GetIntegerValueForConditionMatching(object nativeVariableValue)
		{
			if (nativeVariableValue is bool)
			{
				return ((bool)nativeVariableValue) ? 1 : 0;
			}

			try
			{
				return System.Convert.ToInt32(nativeVariableValue);
			}
			catch (System.InvalidCastException)
			{	
			}
			
			return null;
		}
	}
}
