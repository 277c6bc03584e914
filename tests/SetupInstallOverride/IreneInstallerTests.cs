using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SetupInstallOverride;
using Xunit;

namespace Tests.SetupInstall
{
    public class IreneInstallerTests
    {
        [Fact]
        public void InstallWritesTheChosenLanguageIntoTheProgramsUserSettings()
        {
            var dir = Path.Combine(Path.GetTempPath(), "zr-installer-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllBytes(Path.Combine(dir, "DalvaNex.exe"), new byte[0]);
                // The config the build puts beside the program, as the MSI installs it.
                var config = Path.Combine(dir, "DalvaNex.exe.config");
                File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DalvaNex.exe.config"), config);

                // The MSI passes language 1 (English) and the path of the installer assembly beside the program.
                // (Set one by one: Mono's InstallContext does not parse "/key=value" arguments.)
                var context = new InstallContext();
                context.Parameters["language"] = "1";
                context.Parameters["assemblypath"] = Path.Combine(dir, "SetupInstallOverride.dll");
                var installer = new IreneInstaller { Context = context };
                installer.Install(new Hashtable());

                var settings = XDocument.Load(config).Descendants("DalvaNex.Properties.Settings").Single();
                var language = settings.Elements("setting").Where(e => (string)e.Attribute("name") == "Language");
                Assert.Equal("en", language.Single().Element("value").Value);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
