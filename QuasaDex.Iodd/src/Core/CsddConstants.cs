/*
 * Holds fixed numbers in nested static classes: DeviceManagement pairs one ushort index with byte
 * subindex constants, and SystemCommand pairs one ushort index with byte command values. Being
 * const, these are copied into calling assemblies at compile time, so a change needs those callers
 * rebuilt.
 */
namespace QuasaDex.Iodd.Core
{
    public static class CsddConstants
    {
        public static class DeviceManagement
        {
            public const ushort Index = 0x0040;
            public const byte UserLevelSubIndex = 0x01;
            public const byte Password1SubIndex = 0x02;
            public const byte Password2SubIndex = 0x03;
            public const byte DeviceTimeSubIndex = 0x04;
            public const byte DeviceNameSubIndex = 0x05;
        }

        public static class SystemCommand
        {
            public const ushort Index = 0x0002;
            public const byte DeviceResetValue = 0x80;
            public const byte ApplicationResetValue = 0x81;
            public const byte RestoreFactorySettingsValue = 0x82;
            public const byte UserLevelChangeValue = 0xA0;
            public const byte PasswordChangeValue = 0xA1;
            public const byte ParameterSavingValue = 0xA2;
            public const byte PasswordsResetValue = 0xA3;
        }
    }
}
