/*
 * Enumerates device system commands, including resets, user level and password changes and
 * parameter saving.
 */
using QuasaDex.Iodd.Csdd;
using EvroDex.Core;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
    public enum SystemCommand
    {
        DeviceReset,
        ApplicationReset,
        RestoreFactorySettings,
        UserLevelChange,
        PasswordChange,
        ParameterSaving,
        PasswordsReset,
    }
}
