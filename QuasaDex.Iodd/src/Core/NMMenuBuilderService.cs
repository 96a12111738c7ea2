/*
 * Turns a device description's user-interface menus into a tree of MenuSubMenuEntry objects for
 * display. A user level picks one of four role menu sets, and their top menus (up to four) are
 * resolved recursively. Variable references become plain, array-element or record-item data
 * entries; record item references become record item entries; menu references become nested
 * submenus if their condition holds against values in the key-value repository. Variable
 * definitions and texts come from services resolved through Mvx at call time, while the repository
 * is injected. The button search resolves every menu in the collection and walks the resulting
 * trees depth-first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd.Core;

namespace QuasaDex.Iodd.Core
{
    public class NMMenuBuilderService : INMMenuBuilderService
    {
        private readonly INMKeyValueRepositoryService _keyValueRepositoryService;
        /// <summary>
        /// The tag under which the invalid-condition warning in ShouldIncludeMenu is logged.
        /// </summary>
        private const string MvxTraceTag = "NMIODD";

        public NMMenuBuilderService(INMKeyValueRepositoryService keyValueRepositoryService)
        {
            _keyValueRepositoryService = keyValueRepositoryService;
        }

        /// <summary>
        /// Resolved from the Mvx container on every access rather than stored, so each condition
        /// check asks the container afresh.
        /// </summary>
        private INMCsddVariableValueDefinitionQueryService VariableQueryService
        {
            get
            {
                return Mvx.Resolve<INMCsddVariableValueDefinitionQueryService>();
            }
        }

        /// <summary>
        /// Suppose a menu set has only Identification and Parameter menus: the result is two
        /// resolved root entries, in that order.
        /// </summary>
        public IList<MenuSubMenuEntry> GetCompleteMenuForUserLevel(ICtxDevice device, UserLevel userLevel)
        {
            IMenuSetT menuSet = GetMenuSetForUserLevel(device, userLevel);
            var menuList = GetMenusForMenuSet(device, menuSet);

            return ResolveMenusForMenuList(device, menuList);
        }

        /// <summary>
        /// Resolves a single menu and its submenus by id; an unknown id throws IdNotFoundException
        /// from GetIMenuTForId.
        /// </summary>
        public MenuSubMenuEntry GetMenuForId(ICtxDevice device, string menuId)
        {
            IMenuT menu = GetIMenuTForId(device, menuId);

            return ResolveMenuForIMenuT(device, menu);
        }

        /// <summary>
        /// Searches all menus in the collection, not only those of one role menu set. Each menu is
        /// resolved in full, including menu conditions, before the depth-first search, and the
        /// first button found in collection order wins. Returns null when no button matches.
        /// </summary>
        public CsddButton FindFirstButtonDefinitionWithButtonValue(ICtxDevice device, byte buttonValue)
        {
            IList<IMenuT> menus = GetAllMenus(device);
            IList<MenuSubMenuEntry> resolvedMenus = ResolveMenusForMenuList(device, menus);

            foreach (var menu in resolvedMenus)
            {
                CsddButton button = FindFirstButtonWithButtonValue(menu, buttonValue);
                if (button != null)
                {
                    return button;
                }
            }

            return null;
        }

        private IUserInterfaceT GetUserInterface(ICtxDevice device)
        {
            return device.ProfileBody.DeviceFunction.UserInterface;
        }

        private IList<IMenuT> GetAllMenus(ICtxDevice device)
        {
            // Copies the collection's Menu array into a new list, so callers cannot change the
            // device description through it.
            return new List<IMenuT>(GetUserInterface(device).MenuCollection.Menu);
        }

        private IMenuT GetIMenuTForId(ICtxDevice device, string id)
        {
            // The id comparison uses string.Equals, which is ordinal and case-sensitive.
            var menu = GetAllMenus(device).FirstOrDefault(x => x.id.Equals(id));

            if (menu != null) return menu;

            throw new IdNotFoundException(String.Format("Menu with id: {0} not found", id));
        }

        private IList<MenuSubMenuEntry> ResolveMenusForMenuList(ICtxDevice device, IList<IMenuT> menuList)
        {
            return menuList.Select(x => ResolveMenuForIMenuT(device, x)).ToList();
        }

        private MenuSubMenuEntry ResolveMenuForIMenuT(ICtxDevice device, IMenuT menu)
        {
            var returnValue = new MenuSubMenuEntry(device, menu);

            // The three type checks below are independent ifs, so each runs on every item; items
            // matching none of the three interfaces add nothing.
            foreach (object item in menu.Items)
            {
                // VariableMenuDataEntry
                var variableRef = item as IUIVariableRefT;

                if (variableRef != null)
                {
                    var valueDefinition = Mvx.Resolve<INMCsddVariableValueDefinitionQueryService>().GetValueDefinition(device, variableRef.variableId);
                    var arrayValueDefinition = valueDefinition as IArrayValueDefinition;
                    var recordValueDefinition = valueDefinition as IRecordValueDefinition;

                    // Arrays are expanded into one entry per element and records into one entry
                    // per item. The datatype must agree with the definition's interface; otherwise
                    // the variable falls through to a single plain entry.
                    if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array && arrayValueDefinition != null)
                    {
                        foreach (VariableArrayItemMenuDataEntry dataEntry in ResolveMenuDataEntriesForArrayVariableRef(device, variableRef, arrayValueDefinition))
                        {
                            returnValue.Items.Add(dataEntry);
                        }
                    }
                    else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record && recordValueDefinition != null)
                    {
                        foreach (VariableRecordItemMenuDataEntry dataEntry in ResolveMenuDataEntriesForRecordVariableRef(device, variableRef, recordValueDefinition))
                        {
                            returnValue.Items.Add(dataEntry);
                        }
                    }
                    else
                    {
                        returnValue.Items.Add(new VariableMenuDataEntry(device, variableRef));
                    }
                }

                // VariableRecordItemMenuDataEntry
                var recordItemRef = item as IUIRecordItemRefT;

                if (recordItemRef != null)
                {
                    returnValue.Items.Add(new VariableRecordItemMenuDataEntry(device, recordItemRef));
                }

                // MenuSubmenuEntry
                var menuRef = item as IUIMenuRefT;

                // A conditional submenu whose condition fails is left out together with everything
                // below it. An included one is resolved recursively, and a menuId absent from the
                // collection throws IdNotFoundException.
                if (menuRef != null && ShouldIncludeMenu(menuRef, device))
                {
                    var subMenu = GetIMenuTForId(device, menuRef.menuId);
                    var subMenuEntry = ResolveMenuForIMenuT(device, subMenu);
                    returnValue.Items.Add(subMenuEntry);
                }
            }

            return returnValue;
        }

        private IList<IMenuDataEntry> ResolveMenuDataEntriesForArrayVariableRef(ICtxDevice device, IUIVariableRefT variableRef, IArrayValueDefinition arrayValueDefinition)
        {
            var returnValue = new List<IMenuDataEntry>();
            // Element indices are 1-based; with 3 elements the entries get indices 1, 2 and 3. The
            // counter is an int so that an element count of 255 still ends the loop.
            for (int i = 1; i <= arrayValueDefinition.NumberOfArrayElements; i++)
            {
                // Builds the reference to element i by adding i as the subindex to the array
                // variable's reference.
                var valueReference = new VariableValueReference(arrayValueDefinition.ValueReference as VariableValueReference, (byte)i);
                returnValue.Add(new VariableArrayItemMenuDataEntry(device, variableRef, arrayValueDefinition, valueReference));
            }

            return returnValue;
        }

        private IList<IMenuDataEntry> ResolveMenuDataEntriesForRecordVariableRef(ICtxDevice device, IUIVariableRefT variableRef, IRecordValueDefinition recordValueDefinition)
        {
            var returnValue = new List<IMenuDataEntry>();

            // Entries follow ascending subindex, not definition order: items defined with
            // subindices 3, 1, 2 come out as 1, 2, 3.
            foreach (IRecordItemValueDefinition recordItemValueDefinition in recordValueDefinition.RecordItemValueDefinitions.OrderBy(d => d.ValueReference.SubIndex))
            {
                returnValue.Add(new VariableRecordItemMenuDataEntry(device, variableRef, recordItemValueDefinition));
            }

            return returnValue;
        }

        private IMenuSetT GetMenuSetForUserLevel(ICtxDevice device, UserLevel userLevel)
        {
            // Each of the four levels maps to its own role menu set. Any other UserLevel value
            // falls out of the switch and throws KeyNotFoundException.
            switch (userLevel)
            {
                case UserLevel.Observer:
                    return GetUserInterface(device).ObserverRoleMenuSet;
                case UserLevel.Maintenance:
                    return GetUserInterface(device).MaintenanceRoleMenuSet;
                case UserLevel.Specialist:
                    return GetUserInterface(device).SpecialistRoleMenuSet;
                case UserLevel.Manufacturer:
                    return GetUserInterface(device).ManufacturerRoleMenuSet;
            }

            throw new KeyNotFoundException(String.Format("Menu with User Level: {0} not found", userLevel));
        }

        private List<IMenuT> GetMenusForMenuSet(ICtxDevice device, IMenuSetT menuSet)
        {
            // The order is fixed: Identification, Parameter, Observation, Diagnosis. Missing
            // entries are skipped, so the list holds zero to four menus.
            var returnValue = new List<IMenuT>();
            if (menuSet.IdentificationMenu != null)
            {
                returnValue.Add(GetIMenuTForId(device, menuSet.IdentificationMenu.menuId));
            }
            if (menuSet.ParameterMenu != null)
            {
                returnValue.Add(GetIMenuTForId(device, menuSet.ParameterMenu.menuId));
            }
            if (menuSet.ObservationMenu != null)
            {
                returnValue.Add(GetIMenuTForId(device, menuSet.ObservationMenu.menuId));
            }
            if (menuSet.DiagnosisMenu != null)
            {
                returnValue.Add(GetIMenuTForId(device, menuSet.DiagnosisMenu.menuId));
            }
            return returnValue;
        }

        private bool ShouldIncludeMenu(IUIMenuRefT menuRef, ICtxDevice ctxDevice)
        {
            // With no condition, the submenu is always shown.
            var conditionT = menuRef.Condition;
            if (conditionT != null)
            {
                IValueDefinition valueDefinition = VariableQueryService.GetValueDefinition(ctxDevice,
                    conditionT.variableId);
                IValueReference valueReference = valueDefinition.ValueReference;
                // With a subindex, the condition targets one record item, so both the stored value
                // and its datatype are looked up for that item's reference instead of the whole
                // variable.
                if (conditionT.subindexSpecified)
                {
                    valueReference = valueReference.GetReferenceToSubIndex(conditionT.subindex);
                }
                var datatypeDefinition = valueDefinition.GetDatatypeDefinitionForValueReference(valueReference);

                if (conditionT.IsValidRecordConditionAndVariableCombination(valueDefinition) ||
                    conditionT.IsValidSimpleConditionAndVariableCombination(valueDefinition))
                {
                    object currentValue;

                    // The variable must already have a value in the repository; if none is stored,
                    // the condition counts as not met.
                    if (_keyValueRepositoryService.TryGetStoredVariableValue(valueReference, out currentValue))
                    {
                        // Both sides are widened to the same 64-bit or bool type before comparing,
                        // so a stored byte 2 and a condition value of int 2 compare equal as 2L ==
                        // 2L.
                        if (datatypeDefinition.Datatype == Datatype.Integer)
                        {
                            var value = Convert.ToInt64(currentValue);
                            var conditionValue = Convert.ToInt64(conditionT.value);

                            return value == conditionValue;
                        }
                        if (datatypeDefinition.Datatype == Datatype.UInteger)
                        {
                            var value = Convert.ToUInt64(currentValue);
                            var conditionValue = Convert.ToUInt64(conditionT.value);

                            return value == conditionValue;
                        }
                        if (datatypeDefinition.Datatype == Datatype.Boolean)
                        {
                            var value = Convert.ToBoolean(currentValue);
                            var conditionValue = Convert.ToBoolean(conditionT.value);

                            return value == conditionValue;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Mvx.TaggedWarning(MvxTraceTag, "Invalid combination of menu reference condition and variable type detected. Assuming condition as not met.");
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Depth-first: data entries are checked in item order, and a submenu is searched
        /// completely before the items after it.
        /// </summary>
        private CsddButton FindFirstButtonWithButtonValue(MenuSubMenuEntry menu, byte buttonValue)
        {
            foreach (IMenuEntry child in menu.Items)
            {
                var dataEntry = child as IMenuDataEntry;
                if (dataEntry != null)
                {
                    CsddButton button = dataEntry.Button;
                    if (button != null)
                    {
                        // A button value that Convert.ToByte rejects, such as 300 or non-numeric
                        // text, is treated as no match, and the search continues.
                        try
                        {
                            if (Convert.ToByte(button.Value) == buttonValue)
                            {
                                return button;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    var childMenu = child as MenuSubMenuEntry;
                    if (childMenu != null)
                    {
                        CsddButton button = FindFirstButtonWithButtonValue(childMenu, buttonValue);
                        if (button != null)
                        {
                            return button;
                        }
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// A node of the menu tree. Its id and resolved name are fixed at construction, while Items
    /// starts empty and is filled by NMMenuBuilderService.
    /// </summary>
    public class MenuSubMenuEntry : IMenuSubMenuEntry
    {
        private readonly IList<IMenuEntry> _items = new List<IMenuEntry>();

        public MenuSubMenuEntry(ICtxDevice device, IMenuT menu)
        {
            var textResolvingService = Mvx.Resolve<INMTextResolvingService>();
            Id = menu.id;
            // The name is resolved at once, so a text id that the text service cannot find makes
            // construction throw IdNotFoundException.
            Name = textResolvingService.GetTextForId(device, menu.Name.textId);
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// A list of <see cref="IMenuDataEntry"/>s or <see cref="IMenuSubMenuEntry"/>s
        /// </summary>
        public IList<IMenuEntry> Items
        {
            get { return _items; }
        }
    }
}
