/*
 * Looks up variable value definitions across a device's profile and the standard CSDD, building
 * each one through the value definition service. Lookups by index or id check the device's own
 * variables first. A standard variable is used only when the device lists a StdVariableRef with
 * the same id. The user-level methods walk the menu tree from the menu builder, recursing into
 * submenus, and resolve each variable reference found. The standard service must be initialized
 * before any call.
 */
using QuasaDex.Iodd.Core;
using System.Collections.Generic;
using System.Linq;

namespace QuasaDex.Iodd.Csdd
{
	public class NMCsddVariableValueDefinitionQueryService : INMCsddVariableValueDefinitionQueryService
	{
		private readonly INMCsddStandardService _csddStandardService;
		private readonly INMCsddDatatypeQueryService _csddDatatypeQueryService;
		private readonly INMValueDefinitionService _variableDefinitionService;
		private readonly INMMenuBuilderService _menuBuilderService;

		public NMCsddVariableValueDefinitionQueryService(
			INMCsddStandardService csddStandardService,
			INMCsddDatatypeQueryService csddDatatypeQueryService,
			INMValueDefinitionService variableDefinitionService,
			INMMenuBuilderService menuBuilderService
		)
		{
			_csddStandardService = csddStandardService;
			_csddDatatypeQueryService = csddDatatypeQueryService;
			_variableDefinitionService = variableDefinitionService;
			_menuBuilderService = menuBuilderService;
		}

		public IList<ushort> GetAllIndices(ICtxDevice ctxDevice)
		{
			var standardIndices = GetAllVariables(_csddStandardService.CtxStandard.ProfileBody).Select(v => v.index);
			var deviceIndices = GetAllVariables(ctxDevice.ProfileBody).Select(v => v.index);
			// Union drops duplicate indices, so an index defined in both the standard and the
			// device appears once, with standard indices listed first.
			return standardIndices.Union(deviceIndices).ToList();
		}

		public IList<IValueDefinition> GetAllValueDefinitions(ICtxDevice ctxDevice)
		{
			var standardVariableDefinitions = GetAllVariables(_csddStandardService.CtxStandard.ProfileBody)
				.Select(v => _variableDefinitionService.GetValueDefinition(ctxDevice, v, (IStdVariableRefT)null));
			var deviceVariableDefinitions = GetAllVariables(ctxDevice.ProfileBody)
				.Select(v => _variableDefinitionService.GetValueDefinition(ctxDevice, v, (IStdVariableRefT)null));

			// Unlike the index lookup, this includes every standard variable, whether or not the
			// device references it. A null reference is passed, so no device default overrides
			// apply.
			return standardVariableDefinitions.Union(deviceVariableDefinitions).ToList();
		}

		public IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, ushort index)
		{
			var deviceVariable = GetAllVariables(ctxDevice.ProfileBody)
				.FirstOrDefault(v => v.index == index);

			if (deviceVariable != null)
			{
				return _variableDefinitionService.GetValueDefinition(ctxDevice, deviceVariable, (IStdVariableRefT)null);
			}

			var stdVariable = GetAllVariables(_csddStandardService.CtxStandard.ProfileBody)
				.FirstOrDefault(v => v.index == index);

			if (stdVariable != null)
			{
				// A standard variable counts only if the device has a StdVariableRef with the same
				// id, and otherwise the index is reported as missing. No default-value overrides
				// are applied here, unlike in the id overload.
				var stdVariableRef = GetAllVariableReferences(ctxDevice.ProfileBody).FirstOrDefault(r => r.id.Equals(stdVariable.id));
				if (stdVariableRef != null)
				{
					return _variableDefinitionService.GetValueDefinition(ctxDevice, stdVariable, stdVariableRef);
				}
			}

			throw new IdNotFoundException(string.Format("Variable with index {0} doesn't exist", index));
		}

		public IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, string id)
		{
			var deviceVariable = GetAllVariables(ctxDevice.ProfileBody)
				.FirstOrDefault(v => v.id == id);

			if (deviceVariable != null)
			{
				return _variableDefinitionService.GetValueDefinition(ctxDevice, deviceVariable, (IStdVariableRefT)null);
			}

			// If the device has no variable of its own with this id, the id must appear as a
			// StdVariableRef in the device before the standard variable is used.
			var stdVariableRef = GetAllVariableReferences(ctxDevice.ProfileBody)
				.FirstOrDefault(r => r.id == id);

			if (stdVariableRef != null)
			{
				var stdVariable = GetAllVariables(_csddStandardService.CtxStandard.ProfileBody)
					.FirstOrDefault(v => v.id.Equals(stdVariableRef.id));

				if (stdVariable != null)
				{				
					var result = _variableDefinitionService.GetValueDefinition(
						ctxDevice,
						stdVariable,
						stdVariableRef
					);

					// Update default value if string is not null
					if (result.DatatypeDefinition.Datatype != Datatype.Record)
					{
						// For non-record types, a non-null defaultValue in the device reference
						// replaces the standard default.
						if (stdVariableRef.defaultValue != null)
						{
							result.UpdateDefaultValueString(stdVariableRef.defaultValue);
						}
					}
					else
					{
						// Update record item default values
						if (stdVariableRef.StdRecordItemRef != null)
						{
							// Records take their defaults per item. Each StdRecordItemRef is
							// matched by subindex, and refs whose subindex has no item are
							// skipped.
							var recordValueDefinition = result as IRecordValueDefinition;
							if (recordValueDefinition != null)
							{
								foreach (var recordItemRef in stdVariableRef.StdRecordItemRef)
								{
									var recordItemDefinition = recordValueDefinition.FindRecordItemDefinitionForSubIndex(recordItemRef.subindex);
									if (recordItemDefinition != null)
									{
										recordItemDefinition.UpdateDefaultValueString(recordItemRef.defaultValue);
									}
								}
							}
						}
					}

					return result;
				}
			}

			throw new IdNotFoundException(string.Format("Variable with id {0} doesn't exist", id));
		}

		public IValueDefinition GetValueDefinition(ICtxDevice ctxDevice, VariableValueReference variableValueReference)
		{
			// Delegates to the id overload, so the same device-then-standard order and default
			// overrides apply.
			return GetValueDefinition(ctxDevice, variableValueReference.VariableId);
		}

		public IList<IValueDefinition> GetAllValueDefinitionsForUserLevel(ICtxDevice ctxDevice, UserLevel userLevel)
		{
			// Get all variable references from device specific menu
			var fullMenu = _menuBuilderService.GetCompleteMenuForUserLevel(ctxDevice, userLevel);
			var valueDefinitions = new List<IValueDefinition>();

			foreach (var subMenuItem in fullMenu)
			{
				foreach (var menuItem in subMenuItem.Items)
				{
					var variableRefs = GetVariableRefsForMenuModel(ctxDevice, menuItem);
					// Each reference is resolved through the id-based lookup, so an unresolvable
					// reference throws IdNotFoundException. A variable shown in several menus is
					// added more than once here, and those duplicates are removed by Distinct
					// before returning.
					valueDefinitions.AddRange(variableRefs.Select(x => GetValueDefinition(ctxDevice, x)));
				}
			}

			// this is used to grab the values only for the variables shown in the user level menus
			return valueDefinitions.Distinct().ToList();
		}

		public IList<IValueDefinition> GetAllDynamicValueDefinitionsForUserLevel(ICtxDevice ctxDevice, UserLevel userLevel)
		{
			// Get all dynamic variable references from device specific menu
			var fullMenu = _menuBuilderService.GetCompleteMenuForUserLevel(ctxDevice, userLevel);
			var dynamicValueDefinitions = new List<IValueDefinition>();

			foreach (var subMenuItem in fullMenu)
			{
				foreach (var menuItem in subMenuItem.Items)
				{
					// Only definitions that implement IVariableValueDefinition and have Dynamic
					// set are kept. Unlike the method above, this one does not remove duplicates.
					var valueDefinitions = GetVariableRefsForMenuModel(ctxDevice, menuItem)
						.Select(x => GetValueDefinition(ctxDevice, x))
						.Where(x => x is IVariableValueDefinition && ((IVariableValueDefinition)x).Dynamic);
					dynamicValueDefinitions.AddRange(valueDefinitions);
				}
			}
		
			return dynamicValueDefinitions;
		}

		public IList<VariableValueReference> GetAllWritableVariableRefsForUserLevel(ICtxDevice ctxDevice, UserLevel userLevel)
		{
			// Get all variable references from device specific menu
			var fullMenu = _menuBuilderService.GetCompleteMenuForUserLevel(ctxDevice, userLevel);
			var writableVariableRefs = new List<VariableValueReference>();

			foreach (var subMenuItem in fullMenu)
			{
				foreach (var menuItem in subMenuItem.Items)
				{
					// Passing true skips entries whose access rights are read-only. This method
					// returns references rather than definitions and keeps duplicates.
					writableVariableRefs.AddRange(GetVariableRefsForMenuModel(ctxDevice, menuItem, true));
				}
			}

			return writableVariableRefs;
		}

		#region "Private methods"

		private IList<IVariableCollectionTVariable> GetAllVariables(IProfileBodyT body)
		{
			// A missing Variable array is treated as empty, so lookups find nothing instead of
			// failing; the same holds for StdVariableRef below.
			return body.DeviceFunction.VariableCollection.Variable ?? new IVariableCollectionTVariable[0];
		}

		private IList<IStdVariableRefT> GetAllVariableReferences(IProfileBodyT body)
		{
			return body.DeviceFunction.VariableCollection.StdVariableRef ?? new IStdVariableRefT[0];
		}

		/// <summary>
		/// Recursively flattens a menu entry. Submenus contribute all their descendants in order,
		/// and data entries contribute their reference only when it is a VariableValueReference.
		/// </summary>
		private IList<VariableValueReference> GetVariableRefsForMenuModel(ICtxDevice ctxDevice, IMenuEntry menuEntry, bool onlyWritableVariableDefinitions = false)
		{
			var menuVariables = new List<VariableValueReference>();

			// Add submenu item references
			var menu = menuEntry as MenuSubMenuEntry;
			if (menu != null)
			{
				foreach (var item in menu.Items)
				{
					menuVariables.AddRange(GetVariableRefsForMenuModel(ctxDevice, item, onlyWritableVariableDefinitions));
				}
			}
			else
			{
				// Add normal menu item reference
				IValueReference valueReference = null;
				var menuEntrySafe = menuEntry as IMenuDataEntry;
				if (menuEntrySafe != null)
				{
					// With the writable filter on, entries whose access rights are exactly
					// read-only are dropped, and any other access right passes.
					if (!onlyWritableVariableDefinitions || !menuEntrySafe.AccessRights.IsReadOnly())
					{
						valueReference = menuEntrySafe.ValueReference;
					}
				}

				// Other reference kinds, and entries that are neither submenus nor data entries,
				// contribute nothing.
				var itemReference = valueReference as VariableValueReference;
				if (itemReference != null)
				{
					menuVariables.Add(itemReference);
				}
			}

			return menuVariables;
		}
	
		#endregion

	}
}
