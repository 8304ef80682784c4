/*
 * Wraps one application kind from the nested enum and derives from it a display name, a default
 * install folder, a registry subkey path and an icon loaded from a WPF pack resource. Each derived
 * property is computed on every read by switching on the stored kind, so changing ApplicationType
 * changes all of them together. GetApplications builds a lookup with one instance per known kind
 * and leaves out Unknown, for which Name, RegistryPath and IconUri all give null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RegistryKeyCreationTool
{
    public class Application
    {
        private ZaltefenApplications _ApplicationType;

        public Application(ZaltefenApplications applicationType)
        {
            ApplicationType = applicationType;
        }

        public ZaltefenApplications ApplicationType
        {
            get => _ApplicationType;
            set
            {
                if (_ApplicationType == value)
                {
                    return;
                }

                _ApplicationType = value;
            }
        }

        public String DefaultInstallationDirectory
        {
            // Built from Name, so for Unknown the null Name concatenates as empty and the result
            // is just the Program Files folder with a trailing backslash.
            get => "C:\\Program Files\\" + Name;
        }

        public ImageSource Icon
        {
            get
            {
                // IconUri is null for Unknown and for any unmapped kind, so Icon returns null
                // rather than handing a null URI to BitmapFrame.Create.
                if (IconUri == null)
                {
                    return null;
                }

                // A new frame is created on every read; nothing here caches it.
                return BitmapFrame.Create(IconUri);
            }
        }

        private Uri IconUri
        {
            // Each URI names the executing assembly so the pack path resolves to a file compiled
            // into that assembly under Resources; one kind points to a PNG and the rest to ICO
            // files.
            get => _ApplicationType switch
            {
                ZaltefenApplications.AirParrot3 => new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ";component/Resources/AirParrot3.ico", UriKind.RelativeOrAbsolute),
                ZaltefenApplications.DittoConnect => new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ";component/Resources/DittoConnect.ico", UriKind.RelativeOrAbsolute),
                ZaltefenApplications.DittoReceiver => new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ";component/Resources/DittoReceiver.ico", UriKind.RelativeOrAbsolute),
                ZaltefenApplications.ReflectorTeacher => new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ";component/Resources/rft-256.png", UriKind.RelativeOrAbsolute),
                ZaltefenApplications.Reflector4 => new Uri("pack://application:,,,/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ";component/Resources/Reflector4.ico", UriKind.RelativeOrAbsolute),
                _ => null

            };
        }

        public String Name
        {
            get => _ApplicationType switch
            {
                ZaltefenApplications.AirParrot3 => "AirParrot 3",
                ZaltefenApplications.DittoConnect => "Ditto Connect",
                ZaltefenApplications.DittoReceiver => "Ditto Receiver",
                ZaltefenApplications.ReflectorTeacher => "Reflector Teacher",
                ZaltefenApplications.Reflector4 => "Reflector 4",
                _ => null

            };
        }

        public String RegistryPath
        {
            // Most kinds append Name to the shared prefix, so editing a display name in Name also
            // changes that kind's registry path; one kind uses a fixed subkey that does not depend
            // on its Name.
            get => _ApplicationType switch
            {
                ZaltefenApplications.AirParrot3 => "Software\\Zaltefen\\" + Name,
                ZaltefenApplications.DittoReceiver => "Software\\Zaltefen\\" + Name,
                ZaltefenApplications.ReflectorTeacher => "Software\\Zaltefen\\" + Name,
                ZaltefenApplications.Reflector4 => "Software\\Zaltefen\\" + Name,
                ZaltefenApplications.DittoConnect => "Software\\Zaltefen\\Ditto",
                _ => null

            };
        }

        /// <summary>
        /// Every call returns a new dictionary with new instances, and each key equals the
        /// ApplicationType of the instance stored under it.
        /// </summary>
        public static Dictionary<ZaltefenApplications, Application> GetApplications()
        {
            return new Dictionary<ZaltefenApplications, Application>()
            {
                { ZaltefenApplications.AirParrot3, new Application(ZaltefenApplications.AirParrot3) },
                { ZaltefenApplications.DittoReceiver, new Application(ZaltefenApplications.DittoReceiver) },
                { ZaltefenApplications.DittoConnect, new Application(ZaltefenApplications.DittoConnect) },
                { ZaltefenApplications.Reflector4, new Application(ZaltefenApplications.Reflector4) },
                { ZaltefenApplications.ReflectorTeacher, new Application(ZaltefenApplications.ReflectorTeacher) },
            };
        }

        /// <summary>
        /// Unknown is 0, the default of the backing field, so it stands for no mapped application.
        /// </summary>
        public enum ZaltefenApplications
        {
            Unknown, // 0
            AirParrot3, // 1
            DittoConnect, // 2
            DittoReceiver, // 3
            ReflectorTeacher, // 4
            Reflector4 // 5
        }
    }
}
