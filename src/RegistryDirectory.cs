/*
 * Represents one registry root hive, mapping its enum value to the full hive name and to that name
 * with a trailing backslash, ready for a subkey path to be appended. GetRegistryDirectories
 * returns a new dictionary with one instance per known hive, leaving out UNKNOWN.
 */
using System;
using System.Collections.Generic;

namespace RegistryKeyCreationTool
{
    public class RegistryDirectory
    {
        private RegistryRootKeys _RootKey;

        public RegistryDirectory(RegistryRootKeys rootKey)
        {
            RootKey = rootKey;
        }

        public RegistryRootKeys RootKey
        {
            get => _RootKey;
            set
            {
                if (_RootKey == value)
                {
                    return;
                }

                _RootKey = value;
            }
        }

        public String Name
        {
            get => _RootKey switch
            {
                RegistryRootKeys.HKCU => "HKEY_CURRENT_USER",
                RegistryRootKeys.HKLM => "HKEY_LOCAL_MACHINE",
                _ => null

            };
        }

        public String Path
        {
            get
            {
                // For UNKNOWN, Name is null; returning null here avoids producing a lone backslash
                // from concatenating null with it.
                if (Name == null)
                {
                    return null;
                }

                // Example: HKLM gives HKEY_LOCAL_MACHINE followed by a single backslash.
                return Name + "\\";
            }
        }

        public static Dictionary<RegistryRootKeys, RegistryDirectory> GetRegistryDirectories()
        {
            return new Dictionary<RegistryRootKeys, RegistryDirectory>()
            {
                { RegistryRootKeys.HKCU, new RegistryDirectory(RegistryRootKeys.HKCU) },
                { RegistryRootKeys.HKLM, new RegistryDirectory(RegistryRootKeys.HKLM) }
            };
        }

        /// <summary>
        /// UNKNOWN is 0, the default of _RootKey, so it marks a hive with no name or path.
        /// </summary>
        public enum RegistryRootKeys
        {
            UNKNOWN, // 0
            HKCU, // 1
            HKLM, // 2
        }
    }
}
