/*
 * Singleton that reports the Windows caption from WMI and a coarse version category from
 * Environment.OSVersion. Both are cached after the first successful read.
 */
using System;
using System.Linq;
using System.Management;

namespace Cyrerio.Common
{
    public class OSManager : Singleton<OSManager>
    {
        public enum WindowsType
        {
            Unknown,
            Windows7,
            Windows8,
            Windows8_1,
            Windows10
        }

        private string _windowsName;
        private WindowsType _version;
        public string WindowsName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._windowsName))
                {
                    // Queries Win32_OperatingSystem and keeps the first Caption. An empty result
                    // converts to an empty string, so the query runs again on the next read.
                    using (var searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                    using (var objectCollection = searcher.Get())
                    {
                        this._windowsName = Convert
                            .ToString(objectCollection.Cast<ManagementObject>().Select(managementObject => managementObject.GetPropertyValue("Caption")).FirstOrDefault());
                    }
                }

                return this._windowsName;
            }
        }
        public WindowsType Version
        {
            get
            {
                // Unknown doubles as the not-yet-computed marker, so on a system that stays
                // Unknown the check repeats on every read.
                if (this._version == WindowsType.Unknown)
                {
                    OperatingSystem info = System.Environment.OSVersion;
                    Version version = info.Version;

                    if (info.Platform == PlatformID.Win32NT)
                    {
                        // Only NT platforms with major version 6 or 10 are classified; anything
                        // else stays Unknown.
                        if (version.Major == 6)
                        {
                            this._version = GetMajor6Version(version.Minor);
                        }
                        else if (version.Major == 10)
                        {
                            this._version = WindowsType.Windows10;
                        }
                    }
                }

                return this._version;
            }
        }

        private WindowsType GetMajor6Version(int minor)
        {
            // Minor versions 0 to 4 map onto enum values by position, for example 1 → Windows7, 2
            // → Windows8 and 3 → Windows8_1. Values outside that range fall back to Windows8_1.
            if (Enum.IsDefined(typeof(WindowsType), minor))
            { return (WindowsType)minor; }
            return WindowsType.Windows8_1;
        }

        public override string ToString()
        {
            WindowsType version = this.Version;
            if (version == WindowsType.Windows8_1)
            {
                // Windows8_1 prints as Windows8.1; every other member prints by its name.
                return version.ToString().Replace("_", ".");
            }

            return version.ToString();
        }
    }
}
