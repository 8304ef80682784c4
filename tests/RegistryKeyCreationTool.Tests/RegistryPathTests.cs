/*
 * xUnit tests covering two things: the registry path and default install folder for every
 * application from Application.GetApplications, and the text paths of the registry root keys from
 * RegistryDirectory.GetRegistryDirectories.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace RegistryKeyCreationTool.Tests
{
    public class RegistryPathTests
    {
        [Fact]
        public void ApplicationsLiveUnderZaltefenAndInstallUnderProgramFiles()
        {
            foreach (Application application in Application.GetApplications().Values)
            {
                // DittoConnect is the one case whose registry folder is "Ditto" rather than its
                // Name; every other application uses its Name under Software\Zaltefen.
                String expected = application.ApplicationType == Application.ZaltefenApplications.DittoConnect
                    ? "Software\\Zaltefen\\Ditto"
                    : "Software\\Zaltefen\\" + application.Name;
                Assert.Equal(expected, application.RegistryPath);
                Assert.Equal("C:\\Program Files\\" + application.Name, application.DefaultInstallationDirectory);
            }
            // Spot-checks one name containing a space, so its expected install folder is
            // "C:\Program Files\Reflector Teacher".
            Assert.Equal("Reflector Teacher", Application.GetApplications()[Application.ZaltefenApplications.ReflectorTeacher].Name);
        }

        [Fact]
        public void RootsHavePathsAndUnknownRootHasNone()
        {
            Dictionary<RegistryDirectory.RegistryRootKeys, RegistryDirectory> directories = RegistryDirectory.GetRegistryDirectories();
            Assert.Equal("HKEY_CURRENT_USER\\", directories[RegistryDirectory.RegistryRootKeys.HKCU].Path);
            Assert.Equal("HKEY_LOCAL_MACHINE\\", directories[RegistryDirectory.RegistryRootKeys.HKLM].Path);
            // UNKNOWN is built directly instead of read from the dictionary, and its Path is
            // expected to be null.
            Assert.Null(new RegistryDirectory(RegistryDirectory.RegistryRootKeys.UNKNOWN).Path);
        }
    }
}
