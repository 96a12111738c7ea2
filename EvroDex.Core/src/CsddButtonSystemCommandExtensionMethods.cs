/*
 * Maps a CSDD button's value to the system command it triggers, as the inverse of
 * GetCsddButtonValue for the seven known commands.
 */
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
    public static class CsddButtonSystemCommandExtensionMethods
    {
        public static SystemCommand? GetSystemCommandFromButtonValue (this CsddButton button)
        {
            var value = button.Value;
            // The pattern match only succeeds for a boxed byte. A button value boxed as an int,
            // such as 128, returns null even though it equals 0x80.
            if (value is byte) 
            {
                var b = (byte)value;
                switch (b) 
                {
                case 0x80:
                    return SystemCommand.DeviceReset;
                case 0x81:
                    return SystemCommand.ApplicationReset;
                case 0x82:
                    return SystemCommand.RestoreFactorySettings;
                case 0xa0:
                    return SystemCommand.UserLevelChange;
                case 0xa1:
                    return SystemCommand.PasswordChange;
                case 0xa2:
                    return SystemCommand.ParameterSaving;
                case 0xa3:
                    return SystemCommand.PasswordsReset;
                default:
                    // Unlisted bytes, including the 0xff that GetCsddButtonValue returns for
                    // unknown commands, yield null.
                    return null;
                }
            }
            return null;
        }
    }
}
