using System;
using Microsoft.Win32;

namespace JalleTec.Media.Core.Base
{
    /// <summary>
    /// The graphics hardware-acceleration level of the first display device (0 = full
    /// acceleration, 5 = none), kept by Windows as "Acceleration.Level" in the device's registry key.
    /// </summary>
    public static class AccelerationLevel
    {
        private const string DeviceMapKey = @"HARDWARE\DEVICEMAP\VIDEO";
        private const string ValueName = "Acceleration.Level";

        /// <summary>The device key that \Device\Video0 points at, or null where there is none.</summary>
        private static RegistryKey OpenDeviceKey(bool writable)
        {
            using (RegistryKey map = Registry.LocalMachine.OpenSubKey(DeviceMapKey))
            {
                string path = map == null ? null : map.GetValue(@"\Device\Video0") as string;
                const string prefix = @"\Registry\Machine\";
                if (path == null || !path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                return Registry.LocalMachine.OpenSubKey(path.Substring(prefix.Length), writable);
            }
        }

        public static int GetAccelerationLevel()
        {
            using (RegistryKey key = OpenDeviceKey(false))
            {
                object value = key == null ? null : key.GetValue(ValueName);
                return value == null ? 0 : Convert.ToInt32(value);
            }
        }

        public static void SetAccelerationLevel(int level)
        {
            using (RegistryKey key = OpenDeviceKey(true))
            {
                if (key == null)
                {
                    return;
                }
                if (level == 0)
                {
                    key.DeleteValue(ValueName, false);
                }
                else
                {
                    key.SetValue(ValueName, level, RegistryValueKind.DWord);
                }
            }
        }
    }
}
