/*
 * Maps a device, a value reference and its access rights to a variable editor configuration.
 */
using EvroDex.Core;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd;

namespace EvroDex.Core
{
    public interface IEditorBuilderService
    {
        VariableEditorConfig GetEditor(ICtxDevice device, IValueReference valueReference, AccessRightsT accessRights);
    }
}
