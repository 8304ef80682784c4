/*
 * Builds a .reg file from a WPF form: the user picks an application and a registry root, ticks
 * feature checkboxes, sets each feature with radio buttons or a text box, and exports.
 * PrepareApplicationSettings creates the ApplicationSetting objects, tags form controls with them
 * and maps each control to the checkbox that gates it. RefreshControls then enables only the
 * controls whose setting supports the chosen application and root. On export, ResetSettingsValues
 * wipes the shared setting objects, ExportSettings copies control state into them and checks that
 * each requested value is present, and GenerateRegFile writes the sections and saves them through
 * a save dialog. The setting objects live as long as the window and are reused by every export, so
 * the reset must come first.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace RegistryKeyCreationTool
{

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Every known application keyed by its enum value, loaded once in the constructor. Its
        /// values feed the application combo box, and PrepareApplicationSettings indexes it by
        /// specific members, so each of those members must be present.
        /// </summary>
        private Dictionary<Application.ZaltefenApplications, Application> Applications;
        /// <summary>
        /// Settings keyed by a lookup string that is usually, but not always, the setting's Name:
        /// the second auto-update entry is keyed DisableAutoUpdates-True while its Name is
        /// DisableAutoUpdates.
        /// </summary>
        private Dictionary<String, ApplicationSetting> ApplicationSettings;
        /// <summary>
        /// Registry roots keyed by root key. Their values feed the directory combo box, and each
        /// setting lists the entries it may be written under.
        /// </summary>
        private Dictionary<RegistryDirectory.RegistryRootKeys, RegistryDirectory> RegistryDirectories;
        /// <summary>
        /// Maps each settings control to the checkbox that gates its feature, with a gating
        /// checkbox mapped to itself; ExportSettings relies on that self-mapping to tell gates from
        /// value controls. Null until PrepareApplicationSettings runs.
        /// </summary>
        private Dictionary<FrameworkElement, FrameworkElement> SettingsControls;
        public enum InstructionsType
        {
            Neutral,
            LicenseKey,
            CheckAutoUpdate,
            RoamingCompatibility,
            AutoDisplayQuickConnect
        }

        /// <summary>
        /// Order matters here. PrepareApplicationSettings indexes Applications and
        /// RegistryDirectories, so both are loaded first. RefreshControls runs last, and with no
        /// combo box selection yet it leaves every mapped control disabled.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            Applications = Application.GetApplications();
            RegistryDirectories = RegistryDirectory.GetRegistryDirectories();
            cbApplication.ItemsSource = Applications.Values;
            cbRegistryDirectory.ItemsSource = RegistryDirectories.Values;
            this.PrepareApplicationSettings();
            this.RefreshControls();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            this.GridAll.IsEnabled = false;
            this.ClearFields();
            GridAll.IsEnabled = true;
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            this.GridAll.IsEnabled = false;
            // Setting objects keep Value and ShouldHaveValue from the previous export, and
            // ExportSettings only assigns a Value when a control is checked or filled. Without
            // this reset, stale values would be exported or would wrongly suppress an alternate
            // setting.
            this.ResetSettingsValues();
            this.ExportSettings();
            GridAll.IsEnabled = true;
        }

        /// <summary>
        /// Changing either combo box goes through RefreshControls, which also clears every field,
        /// so input entered before switching application or registry root is lost.
        /// </summary>
        private void cbApplication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshControls();
        }

        private void cbRegistryDirectory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshControls();
        }

        /// <summary>
        /// Dispatches on the exact runtime type name, upper-cased, so only CheckBox, RadioButton
        /// and TextBox themselves are reset. A subclass or any other control type falls to default
        /// and keeps its state.
        /// </summary>
        private void ClearField(FrameworkElement control)
        {
            if (control == null || control.GetType() == null)
            {
                return;
            }
            switch (control.GetType().ToString().ToUpper())
            {
                case "SYSTEM.WINDOWS.CONTROLS.CHECKBOX":
                    (control as CheckBox).IsChecked = false;
                    break;
                case "SYSTEM.WINDOWS.CONTROLS.RADIOBUTTON":
                    (control as RadioButton).IsChecked = false;
                    break;
                case "SYSTEM.WINDOWS.CONTROLS.TEXTBOX":
                    (control as TextBox).Text = "";
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Visits every key of SettingsControls, including the gating checkboxes, so clearing also
        /// unticks every feature. The null check lets it run before PrepareApplicationSettings has
        /// built the map.
        /// </summary>
        private void ClearFields()
        {
            if (SettingsControls != null)
            {
                foreach (FrameworkElement control in SettingsControls.Keys)
                {
                    this.ClearField(control);
                }
            }
        }

        /// <summary>
        /// Runs in two passes. The first copies control state into the tagged settings, but only
        /// for value controls whose setting supports the chosen application and root and whose
        /// gating checkbox is ticked. The second pass drops settings whose alternate received a
        /// value and stops at the first flagged setting still lacking one. It collects the rest by
        /// Name for GenerateRegFile.
        /// </summary>
        private void ExportSettings()
        {
            Application currentApplication = cbApplication.SelectedItem as Application;
            RegistryDirectory currentRegistryDirectory = cbRegistryDirectory.SelectedItem as RegistryDirectory;
            if (currentApplication == null)
            {
                MessageBox.Show("Please select an Application.");
                return;
            }
            if (currentRegistryDirectory == null)
            {
                MessageBox.Show("Please select a Registry Directory.");
                return;
            }
            foreach (KeyValuePair<FrameworkElement, FrameworkElement> control in SettingsControls)
            {
                // Gating checkboxes map to themselves; they only decide whether their feature is
                // exported and carry no value of their own.
                if (control.Key == control.Value)
                {
                    continue;
                }
                FrameworkElement fe = control.Key;
                if (fe != null && fe.GetType() != null)
                {
                    // The Tag is the ApplicationSetting assigned in PrepareApplicationSettings,
                    // and a control without one is skipped. The cast of control.Value to CheckBox
                    // relies on every gate in SettingsControls being a CheckBox.
                    ApplicationSetting setting = fe.Tag as ApplicationSetting;
                    if (setting != null && setting.SupportedApplications.Contains(currentApplication)
                        && setting.SupportedRegistryDirectories.Contains(currentRegistryDirectory)
                        && (control.Value as CheckBox).IsChecked == true)
                    {
                        // The flag is set before the control's own state is read, so both radios
                        // of a pair flag their setting. The unchecked one leaves Value null, which
                        // the second pass uses to pick between alternates or to report a missing
                        // choice.
                        setting.ShouldHaveValue = true;
                        switch (fe.GetType().ToString().ToUpper())
                        {
                            case "SYSTEM.WINDOWS.CONTROLS.CHECKBOX":
                                if ((fe as CheckBox).IsChecked == true)
                                {
                                    if (setting.InvertValueFromControl)
                                    {
                                        setting.Value = false;
                                    }
                                    else
                                    {
                                        setting.Value = true;
                                    }
                                }
                                break;
                            case "SYSTEM.WINDOWS.CONTROLS.RADIOBUTTON":
                                RadioButton radioButton = (fe as RadioButton);
                                if (radioButton.IsChecked == true)
                                {
                                    // A radio's meaning comes from its Name. Any name containing
                                    // DISABLE, in any case, yields false (true when
                                    // InvertValueFromControl is set), and every other checked
                                    // radio yields true (false when inverted). Renaming a radio
                                    // can therefore flip the exported value.
                                    if (radioButton.Name.ToUpper().Contains("DISABLE"))
                                    {
                                        if (setting.InvertValueFromControl)
                                        {
                                            setting.Value = true;
                                        }
                                        else
                                        {
                                            setting.Value = false;
                                        }
                                    }
                                    else
                                    {
                                        if (setting.InvertValueFromControl)
                                        {
                                            setting.Value = false;
                                        }
                                        else
                                        {
                                            setting.Value = true;
                                        }
                                    }
                                }
                                break;
                            case "SYSTEM.WINDOWS.CONTROLS.TEXTBOX":
                                string value = (fe as TextBox).Text;
                                // When spaces are not allowed, tabs and line breaks become spaces
                                // and then all spaces are removed, so a key typed as "AB CD" over
                                // two lines becomes "ABCD". Empty or all-whitespace text leaves
                                // Value null, which is later reported with MissingValueWarning.
                                if (!setting.TextAllowSpaces)
                                {
                                    value = Regex.Replace(value, @"[\n\r\t]", " ");
                                    value = value.Replace(" ", "");
                                }
                                if (!String.IsNullOrEmpty(value))
                                {
                                    setting.Value = value;
                                }
                                break;
                            // Any control type other than the three handled ones ends the whole
                            // export without a message, not just this entry.
                            case "SYSTEM.WINDOWS.CONTROLS.GRID":
                                return;
                            default:
                                return;
                        }
                    }
                }
            }
            // Keyed by setting Name. Two settings sharing a Name, as the DisableAutoUpdates pair
            // does, get past the loop below only if the alternate rule removes one of them;
            // otherwise Add would throw on the duplicate key.
            Dictionary<String, ApplicationSetting> settings = new Dictionary<String, ApplicationSetting>();
            foreach (ApplicationSetting setting in ApplicationSettings.Values)
            {
                // Example: with the update feature ticked and rbDisableCheckForAutomaticUpdates
                // checked, both DisableAutoUpdates entries are flagged, but only the one keyed
                // DisableAutoUpdates has a Value. The DisableAutoUpdates-True entry sees its
                // alternate's Value and is dropped here. If neither radio was checked, neither
                // entry is dropped and the first one reached shows its warning.
                if (setting.ShouldHaveValue && setting.AlternateSetting != null && setting.AlternateSetting.Value != null)
                {
                    setting.ShouldHaveValue = false;
                }
                if (setting.ShouldHaveValue)
                {
                    if (setting.Value == null)
                    {
                        MessageBox.Show(setting.MissingValueWarning);
                        return;
                    }
                    else
                    {
                        settings.Add(setting.Name, setting);
                    }
                }
            }
            // Empty when no gate was ticked for a setting that supports the current selection.
            if (settings.Count < 1)
            {
                MessageBox.Show("Please select a feature.");
                return;
            }
            this.GenerateRegFile(currentApplication, currentRegistryDirectory, settings);
        }

        /// <summary>
        /// Builds the whole file as one string: the .reg header, then for each setting a [key]
        /// line, the optional named value line, any extra lines chosen by setting name, and two
        /// line breaks. Nothing is written unless the user confirms a file name.
        /// </summary>
        private void GenerateRegFile(Application application, RegistryDirectory registryDirectory, Dictionary<String, ApplicationSetting> settings)
        {
            String regCode = "";
            regCode += "Windows Registry Editor Version 5.00";
            regCode += Environment.NewLine + Environment.NewLine;
            foreach (KeyValuePair<String, ApplicationSetting> pair in settings)
            {
                ApplicationSetting setting = pair.Value;
                // The key path is the root's Path, plus the application's RegistryPath when
                // GeneratePathFromAppName is set, plus RegistrySubDirectory when non-empty. No
                // separator is added between the parts, so each part must carry its own
                // backslashes.
                String settingRegistryPath = registryDirectory.Path;
                if (setting.GeneratePathFromAppName)
                {
                    settingRegistryPath += application.RegistryPath;
                }
                if (!String.IsNullOrEmpty(setting.RegistrySubDirectory))
                {
                    settingRegistryPath += setting.RegistrySubDirectory;
                }
                regCode += "[" + settingRegistryPath + "]";
                regCode += Environment.NewLine;
                if (setting.GenerateEntryFromSettingName)
                {
                    String settingEntryValue = null;
                    // A setting flagged ShouldRemoveSubKey writes "Name"=- with no quotes around
                    // the dash, which in .reg syntax deletes that value. Here that is the
                    // DisableAutoUpdates-True entry.
                    if (setting.ShouldRemoveSubKey)
                    {
                        settingEntryValue = "-";
                    }
                    else
                    {
                        switch (setting.ApplicationSettingType)
                        {
                            case ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE:
                                // Booleans are written as lower-case text inside quotes, so a true
                                // Value gives "Name"="true" as a string value rather than a DWORD.
                                settingEntryValue = ((bool)setting.Value).ToString().ToLower();
                                break;
                            case ApplicationSetting.ApplicationSettingTypes.TEXT:
                                settingEntryValue = (String)setting.Value;
                                break;
                            default:
                                break;
                        }
                        settingEntryValue = "\"" + settingEntryValue + "\"";
                    }
                    if (!String.IsNullOrEmpty(settingEntryValue))
                    {
                        regCode += "\"" + setting.Name + "\"=" + settingEntryValue;
                    }
                    regCode += Environment.NewLine;
                }

                // Some settings need lines beyond, or instead of, the generated entry; they are
                // picked by upper-cased setting Name.
                switch (setting.Name.ToUpper())
                {
                    // LaunchAtLogin has GenerateEntryFromSettingName off, so this is its only
                    // value line. The value name is the application Name with spaces removed and
                    // upper-cased, and backslashes are doubled for .reg escaping. Example: Name
                    // "My App" with directory C:\Apps\My gives "MYAPP"="C:\\Apps\\My\\MyApp.exe".
                    // A false Value writes an empty string instead.
                    case "LAUNCHATLOGIN":
                        regCode += "\"";
                        regCode += application.Name.Replace(" ", "").ToUpper();
                        regCode += "\"=";
                        if ((bool)setting.Value)
                        {
                            regCode += ("\"" + application.DefaultInstallationDirectory.Replace(@"\", @"\\") + @"\\" + application.Name.Replace(" ", "") + ".exe\"");
                        }
                        else
                        {
                            regCode += "\"\"";
                        }
                        regCode += Environment.NewLine;
                        break;
                    case "DISABLEAUTOUPDATES":
                        // Only when the value is false and the root is not HKLM does this write an
                        // extra AutoUpdate key under the application's path, filled with fixed
                        // values.
                        if (!((bool)setting.Value) && registryDirectory.RootKey != RegistryDirectory.RegistryRootKeys.HKLM)
                        {
                            regCode += "[" + registryDirectory.Path + application.RegistryPath + @"\AutoUpdate]";
                            regCode += Environment.NewLine;
                            regCode += @"""CheckForUpdate""=""True""" + Environment.NewLine;
                            regCode += @"""DidRunOnce""=""True""" + Environment.NewLine;
                            regCode += @"""LastCheckTime""=""1/1/1901 12:00:00 AM""" + Environment.NewLine;
                            regCode += @"""LastProfileUpdate""=""1/1/0001 12:00:00 AM""" + Environment.NewLine;
                            regCode += @"""SkipThisVersion""=""False""" + Environment.NewLine;
                        }
                        break;
                    default:
                        break;
                }
                regCode += Environment.NewLine + Environment.NewLine;
            }
            // The filter offers .reg files first and any file second. Cancelling the dialog
            // discards the generated text without a message.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Reg Files(*.reg)|*.reg|All(*.*)|*";
            if (sfd.ShowDialog() == true)
            {
                System.IO.File.WriteAllText(sfd.FileName, regCode);
                MessageBox.Show("File " + sfd.FileName + " saved.");
            }
        }


        /// <summary>
        /// Builds the catalogue of settings and its ties to the form. Each ApplicationSetting gets
        /// the applications and registry roots it supports, and one object is tagged on a feature's
        /// gate and on its radios or text box. RefreshControls and ExportSettings therefore read
        /// and write one shared object per feature. Indexing the dictionaries by enum throws
        /// KeyNotFoundException if a listed member was not loaded.
        /// </summary>
        private void PrepareApplicationSettings()
        {

            List<Application> supportedApplicationsAll = new List<Application>(Applications.Values);
            List<Application> supportedApplicationsLicenseKey = new List<Application>();
            supportedApplicationsLicenseKey.Add(Applications[Application.ZaltefenApplications.AirParrot3]);
            supportedApplicationsLicenseKey.Add(Applications[Application.ZaltefenApplications.ReflectorTeacher]);
            supportedApplicationsLicenseKey.Add(Applications[Application.ZaltefenApplications.Reflector4]);
            supportedApplicationsLicenseKey.Add(Applications[Application.ZaltefenApplications.DittoReceiver]);
            List<Application> supportedApplicationsCheckAutoUpdate = new List<Application>();
            supportedApplicationsCheckAutoUpdate.Add(Applications[Application.ZaltefenApplications.AirParrot3]);
            supportedApplicationsCheckAutoUpdate.Add(Applications[Application.ZaltefenApplications.Reflector4]);
            supportedApplicationsCheckAutoUpdate.Add(Applications[Application.ZaltefenApplications.ReflectorTeacher]);
            List<Application> supportedApplicationsAirParrot3Only = new List<Application>();
            supportedApplicationsAirParrot3Only.Add(Applications[Application.ZaltefenApplications.AirParrot3]);
            List<Application> supportedApplicationsReflectorsOnly = new List<Application>();
            supportedApplicationsReflectorsOnly.Add(Applications[Application.ZaltefenApplications.ReflectorTeacher]);
            supportedApplicationsReflectorsOnly.Add(Applications[Application.ZaltefenApplications.Reflector4]);
            List<Application> supportedApplicationsWindowsOnly = new List<Application>();
            supportedApplicationsWindowsOnly.Add(Applications[Application.ZaltefenApplications.ReflectorTeacher]);
            supportedApplicationsWindowsOnly.Add(Applications[Application.ZaltefenApplications.Reflector4]);
            supportedApplicationsWindowsOnly.Add(Applications[Application.ZaltefenApplications.DittoReceiver]);
            List<Application> supportedApplicationsReflectorTeacherOnly = new List<Application>();
            supportedApplicationsReflectorTeacherOnly.Add(Applications[Application.ZaltefenApplications.ReflectorTeacher]);
            List<Application> supportedApplicationsDittoCommercialOnly = new List<Application>();
            supportedApplicationsDittoCommercialOnly.Add(Applications[Application.ZaltefenApplications.DittoReceiver]);


            List<RegistryDirectory> supportedRegistryDirectoriesAll = new List<RegistryDirectory>(RegistryDirectories.Values);
            List<RegistryDirectory> supportedRegistryDirectoriesHKCU = new List<RegistryDirectory>();
            supportedRegistryDirectoriesHKCU.Add(RegistryDirectories[RegistryDirectory.RegistryRootKeys.HKCU]);
            List<RegistryDirectory> supportedRegistryDirectoriesHKLM = new List<RegistryDirectory>();
            supportedRegistryDirectoriesHKLM.Add(RegistryDirectories[RegistryDirectory.RegistryRootKeys.HKLM]);
            this.ApplicationSettings = new Dictionary<String, ApplicationSetting>();
            // The Key setting is offered to the three applications in
            // supportedApplicationsCheckAutoUpdate, and it is the only setting whose text has
            // whitespace stripped on export.
            this.ApplicationSettings.Add("Key", new ApplicationSetting("Key", ApplicationSetting.ApplicationSettingTypes.TEXT,
                supportedApplicationsCheckAutoUpdate, supportedRegistryDirectoriesAll, null, "Please enter a License Key.", false));
            this.ApplicationSettings["Key"].TextAllowSpaces = false;
            this.ApplicationSettings.Add("AutoDisplayQuickConnect", new ApplicationSetting("AutoDisplayQuickConnect", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsReflectorsOnly, supportedRegistryDirectoriesAll, null, "Please enable or disable Automatically Display Quick Connect Code.", false));
            this.ApplicationSettings.Add("ClassHubHideIntroWindow", new ApplicationSetting("ClassHubHideIntroWindow", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsReflectorTeacherOnly, supportedRegistryDirectoriesAll, @"\com.zaltefen.reflector3", "Please enable or disable Hide ClassHub Window at Startup.", false));
            this.ApplicationSettings.Add("UseRoamingFolder", new ApplicationSetting("UseRoamingFolder", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsAll, supportedRegistryDirectoriesHKCU, null, "Please enable or disable Roaming Profile Compatibility.", false));
            this.ApplicationSettings.Add("OpenMenuAtStartup", new ApplicationSetting("OpenMenuAtStartup", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsCheckAutoUpdate, supportedRegistryDirectoriesAll, null, "Please enable or disable Show Menu At Startup.", false));
            this.ApplicationSettings.Add("UseClassicRenderer", new ApplicationSetting("UseClassicRenderer", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsWindowsOnly, supportedRegistryDirectoriesAll, null, "Please enable or disable Use Classic Renderer.", false));
            this.ApplicationSettings.Add("SystemTrayMode", new ApplicationSetting("SystemTrayMode", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsAirParrot3Only, supportedRegistryDirectoriesAll, null, "Please enable or disable Use System Tray Mode.", false));

            // Check-for-updates is modelled as two settings with the same Name that point at each
            // other as AlternateSetting. The one keyed DisableAutoUpdates takes the gate and the
            // disable radio; the one keyed DisableAutoUpdates-True takes the enable radio and
            // deletes the value instead of writing it.
            ApplicationSetting disableAutoUpdatesFalse = new ApplicationSetting("DisableAutoUpdates", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsAll, supportedRegistryDirectoriesAll, null, "Please select an option for Check For Updates Automatically.", true);
            ApplicationSetting disableAutoUpdatesTrue = new ApplicationSetting("DisableAutoUpdates", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsAll, supportedRegistryDirectoriesAll, null, "Please select an option for Check For Updates Automatically.", true);
            disableAutoUpdatesFalse.AlternateSetting = disableAutoUpdatesTrue;
            disableAutoUpdatesTrue.AlternateSetting = disableAutoUpdatesFalse;
            disableAutoUpdatesTrue.ShouldRemoveSubKey = true;
            this.ApplicationSettings.Add("DisableAutoUpdates", disableAutoUpdatesFalse);
            this.ApplicationSettings.Add("DisableAutoUpdates-True", disableAutoUpdatesTrue);

            // LaunchAtLogin writes to the Run subkey directly under the root rather than under the
            // application's key. It is offered under HKCU only.
            ApplicationSetting launchAtLogin = new ApplicationSetting("LaunchAtLogin", ApplicationSetting.ApplicationSettingTypes.ENABLEDISABLE,
                supportedApplicationsLicenseKey, supportedRegistryDirectoriesHKCU, @"Software\Microsoft\Windows\CurrentVersion\Run", "Please enable or disable Launch At Login.", false);
            launchAtLogin.GeneratePathFromAppName = false;
            launchAtLogin.GenerateEntryFromSettingName = false;
            this.ApplicationSettings.Add("LaunchAtLogin", launchAtLogin);

            chbLicenseKey.Tag = this.ApplicationSettings["Key"];
            tbLicenseKey.Tag = this.ApplicationSettings["Key"];
            chbAutoDisplayQuickConnect.Tag = this.ApplicationSettings["AutoDisplayQuickConnect"];
            rbEnableAutoDisplayQuickConnect.Tag = this.ApplicationSettings["AutoDisplayQuickConnect"];
            rbDisableAutoDisplayQuickConnect.Tag = this.ApplicationSettings["AutoDisplayQuickConnect"];
            chbCheckAutoUpdate.Tag = this.ApplicationSettings["DisableAutoUpdates"];
            rbEnableCheckForAutomaticUpdates.Tag = this.ApplicationSettings["DisableAutoUpdates-True"];
            rbDisableCheckForAutomaticUpdates.Tag = this.ApplicationSettings["DisableAutoUpdates"];
            chbHideClassHubWindowAtStartup.Tag = this.ApplicationSettings["ClassHubHideIntroWindow"];
            rbEnableHideClassHubWindowAtStartup.Tag = this.ApplicationSettings["ClassHubHideIntroWindow"];
            rbDisableHideClassHubWindowAtStartup.Tag = this.ApplicationSettings["ClassHubHideIntroWindow"];
            chbLaunchAtLogin.Tag = this.ApplicationSettings["LaunchAtLogin"];
            rbEnableLaunchAtLogin.Tag = this.ApplicationSettings["LaunchAtLogin"];
            rbDisableLaunchAtLogin.Tag = this.ApplicationSettings["LaunchAtLogin"];
            chbRoamingCompatibility.Tag = this.ApplicationSettings["UseRoamingFolder"];
            rbEnableRoamingCompatibility.Tag = this.ApplicationSettings["UseRoamingFolder"];
            rbDisableRoamingCompatibility.Tag = this.ApplicationSettings["UseRoamingFolder"];
            chbOpenMenuAtStartup.Tag = this.ApplicationSettings["OpenMenuAtStartup"];
            rbEnableOpenMenuAtStartup.Tag = this.ApplicationSettings["OpenMenuAtStartup"];
            rbDisableOpenMenuAtStartup.Tag = this.ApplicationSettings["OpenMenuAtStartup"];
            chbUseClassicRenderer.Tag = this.ApplicationSettings["UseClassicRenderer"];
            rbEnableUseClassicRenderer.Tag = this.ApplicationSettings["UseClassicRenderer"];
            rbDisableUseClassicRenderer.Tag = this.ApplicationSettings["UseClassicRenderer"];
            chbUseSystemTrayMode.Tag = this.ApplicationSettings["SystemTrayMode"];
            rbEnableUseSystemTrayMode.Tag = this.ApplicationSettings["SystemTrayMode"];
            rbDisableUseSystemTrayMode.Tag = this.ApplicationSettings["SystemTrayMode"];

            // A control on the form but missing from this map is ignored by clearing, enabling and
            // export.
            this.SettingsControls = new Dictionary<FrameworkElement, FrameworkElement>();
            this.SettingsControls.Add(chbLicenseKey, chbLicenseKey);
            this.SettingsControls.Add(tbLicenseKey, chbLicenseKey);
            this.SettingsControls.Add(chbAutoDisplayQuickConnect, chbAutoDisplayQuickConnect);
            this.SettingsControls.Add(rbEnableAutoDisplayQuickConnect, chbAutoDisplayQuickConnect);
            this.SettingsControls.Add(rbDisableAutoDisplayQuickConnect, chbAutoDisplayQuickConnect);
            this.SettingsControls.Add(chbCheckAutoUpdate, chbCheckAutoUpdate);
            this.SettingsControls.Add(rbEnableCheckForAutomaticUpdates, chbCheckAutoUpdate);
            this.SettingsControls.Add(rbDisableCheckForAutomaticUpdates, chbCheckAutoUpdate);
            this.SettingsControls.Add(chbHideClassHubWindowAtStartup, chbHideClassHubWindowAtStartup);
            this.SettingsControls.Add(rbEnableHideClassHubWindowAtStartup, chbHideClassHubWindowAtStartup);
            this.SettingsControls.Add(rbDisableHideClassHubWindowAtStartup, chbHideClassHubWindowAtStartup);
            this.SettingsControls.Add(chbLaunchAtLogin, chbLaunchAtLogin);
            this.SettingsControls.Add(rbEnableLaunchAtLogin, chbLaunchAtLogin);
            this.SettingsControls.Add(rbDisableLaunchAtLogin, chbLaunchAtLogin);
            this.SettingsControls.Add(chbRoamingCompatibility, chbRoamingCompatibility);
            this.SettingsControls.Add(rbEnableRoamingCompatibility, chbRoamingCompatibility);
            this.SettingsControls.Add(rbDisableRoamingCompatibility, chbRoamingCompatibility);
            this.SettingsControls.Add(chbOpenMenuAtStartup, chbOpenMenuAtStartup);
            this.SettingsControls.Add(rbEnableOpenMenuAtStartup, chbOpenMenuAtStartup);
            this.SettingsControls.Add(rbDisableOpenMenuAtStartup, chbOpenMenuAtStartup);
            this.SettingsControls.Add(chbUseClassicRenderer, chbUseClassicRenderer);
            this.SettingsControls.Add(rbEnableUseClassicRenderer, chbUseClassicRenderer);
            this.SettingsControls.Add(rbDisableUseClassicRenderer, chbUseClassicRenderer);
            this.SettingsControls.Add(chbUseSystemTrayMode, chbUseSystemTrayMode);
            this.SettingsControls.Add(rbEnableUseSystemTrayMode, chbUseSystemTrayMode);
            this.SettingsControls.Add(rbDisableUseSystemTrayMode, chbUseSystemTrayMode);

        }

        /// <summary>
        /// Clears all fields, then disables every mapped control and re-enables only those whose
        /// tagged setting lists both the selected application and the selected registry root; with
        /// either combo box empty, everything stays disabled. The direct casts assume SelectedItem
        /// is null or one of the bound dictionary values.
        /// </summary>
        private void RefreshControls()
        {
            this.ClearFields();
            Application currentApplication = (Application)this.cbApplication.SelectedItem;
            RegistryDirectory currentRegistryDirectory = (RegistryDirectory)this.cbRegistryDirectory.SelectedItem;
            if (SettingsControls != null)
            {
                foreach (FrameworkElement control in SettingsControls.Keys)
                {
                    control.IsEnabled = false;
                    ApplicationSetting applicationSetting = (ApplicationSetting)control.Tag;
                    if (currentApplication != null && currentRegistryDirectory != null && applicationSetting != null
                        && applicationSetting.SupportedApplications.Contains(currentApplication)
                        && applicationSetting.SupportedRegistryDirectories.Contains(currentRegistryDirectory))
                    {
                        control.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears Value and ShouldHaveValue on every setting, including both DisableAutoUpdates
        /// entries, so each export starts from the controls alone.
        /// </summary>
        private void ResetSettingsValues()
        {
            foreach (ApplicationSetting setting in ApplicationSettings.Values)
            {
                setting.ShouldHaveValue = false;
                setting.Value = null;
            }
        }

    }

}
