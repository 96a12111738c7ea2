/*
 * Gives variable menu entries a value definition fetched through a query service that is resolved
 * from the MvvmCross container, keyed by device and variable id.
 */
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    /// <summary>
    /// Looks up the variable's value definition by id once, at construction.
    /// </summary>
    public abstract class AbstractVariableMenuDataEntry : AbstractMenuDataEntry
    {
        protected AbstractVariableMenuDataEntry(ICtxDevice ctxDevice, string variableId) : base(ctxDevice)
        {
            // Runs after the base constructor has set _ctxDevice, which the lookup uses; subclass
            // constructors can then read ValueDefinition.
            ValueDefinition = GetValueDefinition(variableId);
        }

        protected IValueDefinition ValueDefinition { get; private set; }

        private IValueDefinition GetValueDefinition(string variableId)
        {
            var variableValueDefinitionQueryService = Mvx.Resolve<INMCsddVariableValueDefinitionQueryService>();
            return variableValueDefinitionQueryService.GetValueDefinition(_ctxDevice, variableId);
        }
    }
}
