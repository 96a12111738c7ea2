/*
 * Describes how each system command behaves for a device and which CSDD button byte encodes it.
 */
namespace EvroDex.Core
{
    public static class SystemCommandExtensionMethods
    {
        public static bool WillCauseDeviceDisconnection (this SystemCommand command)
        {
            // Every command except UserLevelChange, including unlisted values, is treated as
            // causing a disconnection.
            return ! (command == SystemCommand.UserLevelChange);
        }

        public static byte GetCsddButtonValue (this SystemCommand command)
        {
            switch (command) 
            {
            case SystemCommand.DeviceReset:
                return 0x80;
            case SystemCommand.ApplicationReset:
                return 0x81;
            case SystemCommand.RestoreFactorySettings:
                return 0x82;
            case SystemCommand.UserLevelChange:
                return 0xa0;
            case SystemCommand.PasswordChange:
                return 0xa1;
            case SystemCommand.ParameterSaving:
                return 0xa2;
            case SystemCommand.PasswordsReset:
                return 0xa3;
            default:
                // An unmapped command yields 0xff, which GetSystemCommandFromButtonValue turns
                // back into null.
                return 0xff;
            }
        }
    }
}
