/*
 * Describes one configurable setting: its name, whether it is an on/off switch or text, which
 * applications and registry roots it applies to, the subdirectory it lives under and its current
 * value. The constructor fills the core fields, while the two internal flags and TextAllowSpaces
 * start as true and can be changed after construction.
 */
using System;
using System.Collections.Generic;

namespace RegistryKeyCreationTool
{
    public class ApplicationSetting
    {
        internal Boolean GenerateEntryFromSettingName = true;
        internal Boolean GeneratePathFromAppName = true;

        /// <summary>
        /// Refers to another setting instance; it stays null unless assigned after construction.
        /// </summary>
        public ApplicationSetting AlternateSetting;
        public ApplicationSettingTypes ApplicationSettingType;
        public Boolean InvertValueFromControl;
        public String MissingValueWarning;
        public String Name;
        public String RegistrySubDirectory;
        public Boolean ShouldHaveValue;
        public Boolean ShouldRemoveSubKey;
        public List<Application> SupportedApplications;
        public List<RegistryDirectory> SupportedRegistryDirectories;
        /// <summary>
        /// Held as Object so one field can store a value for either setting type; readers cast
        /// according to ApplicationSettingType.
        /// </summary>
        public Object Value;

        public Boolean TextAllowSpaces = true;

        public ApplicationSetting(String name, ApplicationSettingTypes settingType, List<Application> supportedApplications, List<RegistryDirectory> supportedRegistryDirectories,
            String registrySubDirectory, String missingValueWarning, Boolean invertValueFromControl)
        {
            Name = name;
            ApplicationSettingType = settingType;
            SupportedApplications = supportedApplications;
            SupportedRegistryDirectories = supportedRegistryDirectories;
            RegistrySubDirectory = registrySubDirectory;
            MissingValueWarning = missingValueWarning;
            InvertValueFromControl = invertValueFromControl;
        }

        /// <summary>
        /// UNKNOWN is first, so an unassigned ApplicationSettingType field reads as UNKNOWN.
        /// </summary>
        public enum ApplicationSettingTypes
        {
            UNKNOWN,
            ENABLEDISABLE,
            TEXT
        }
    }
}
