/*
 * Runs the built StrongNamingUpdater.exe under Mono on config files written to a per-test temp
 * folder and checks the rewritten XML and the console output. Arguments are the config path
 * followed by name and version pairs. The tests expect the listed bindingRedirect newVersion
 * values to change, the prior file to be copied to a .OLD file, and a strong-named assembly given
 * by path to be added with its public key token. They also expect a wrong argument count or a
 * missing assemblyBinding section to leave the file untouched.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the built StrongNamingUpdater.exe under Mono, as its users do, on configs written to a
    /// temp folder.
    /// </summary>
    public class StrongNamingUpdaterTests : IDisposable
    {
        /// <summary>
        /// {0} receives the dependentAssembly entries. The assemblyBinding element carries the
        /// asm.v1 namespace that .NET binding redirects use.
        /// </summary>
        private const string Template =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <runtime>\n" +
            "    <assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\">\n{0}    </assemblyBinding>\n" +
            "  </runtime>\n</configuration>\n";

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, and
        /// Dispose deletes it with everything in it.
        /// </summary>
        private readonly string m_folder = Directory.CreateTempSubdirectory("snu").FullName;

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void UpdatesListedEntriesAndKeepsTheOriginalAsOld()
        {
            // The apostrophe in "Delta's" checks that a name containing a quote character is
            // matched and rewritten.
            string config = WriteConfig(Entry("Alpha", "1.0.0.0") + Entry("Beta", "1.0.0.0") + Entry("Gamma", "1.0.0.0") + Entry("Delta's", "1.0.0.0"));
            string original = File.ReadAllText(config);
            // A stale read-only .OLD file is put in place first; the test expects the tool to
            // replace it with the original text.
            File.WriteAllText(config + ".OLD", "stale");
            File.SetAttributes(config + ".OLD", FileAttributes.ReadOnly);

            string output = Run(config, "Alpha", "2.1.0.0", "Gamma", "3.0.0.0", "Delta's", "4.0.0.0");

            Assert.Equal("2.1.0.0", NewVersion(config, "Alpha"));
            Assert.Equal("1.0.0.0", NewVersion(config, "Beta"));
            Assert.Equal("3.0.0.0", NewVersion(config, "Gamma"));
            Assert.Equal("4.0.0.0", NewVersion(config, "Delta's"));
            Assert.Equal(original, File.ReadAllText(config + ".OLD"));
            Assert.Contains("version number 2.1.0.0 for the 'Alpha' file.", output);
            Assert.Contains("version number 3.0.0.0 for the 'Gamma' file.", output);
            Assert.Contains(config + " was updated to use the new version numbers.", output);
        }

        [Fact]
        public void AddsAStrongNamedAssemblyWithItsPublicKeyToken()
        {
            string library = typeof(Assert).Assembly.Location;
            // BitConverter gives uppercase hex pairs joined by dashes, so removing the dashes
            // yields the token form the test expects in the config.
            string expectedToken = BitConverter.ToString(AssemblyName.GetAssemblyName(library).GetPublicKeyToken()).Replace("-", "");
            string config = WriteConfig(Entry("Alpha", "1.0.0.0"));

            Run(config, library, "5.0.0.0");

            // The new identity is looked up by the full path, so the test expects the name
            // attribute to be stored exactly as it was passed.
            XmlElement added = Identity(config, library);
            Assert.NotNull(added);
            // Without this, an unsigned assembly would give an empty token, and the next assertion
            // would pass against a missing attribute, which also reads as empty.
            Assert.NotEmpty(expectedToken);
            Assert.Equal(expectedToken, added.GetAttribute("publicKeyToken"));
            Assert.Equal("5.0.0.0", NewVersion(config, library));
            Assert.Equal("1.0.0.0", NewVersion(config, "Alpha"));
        }

        [Fact]
        public void RejectsAnEvenArgumentCountAndSavesNothingWithoutABindingSection()
        {
            string config = WriteConfig(Entry("Alpha", "1.0.0.0"));
            string original = File.ReadAllText(config);

            // Valid calls are the path plus pairs, so an odd count of arguments. Zero and two are
            // both even, and the tool is still expected to exit with code 0.
            Assert.Contains("Invalid number of arguments passed.", Run());
            Assert.Contains("Invalid number of arguments passed.", Run(config, "Alpha"));
            Assert.Equal(original, File.ReadAllText(config));
            Assert.False(File.Exists(config + ".OLD"));

            string bare = Path.Combine(m_folder, "bare.config");
            // The runtime element has no assemblyBinding child, so there is nothing to update.
            File.WriteAllText(bare, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <runtime />\n</configuration>\n");
            string bareOriginal = File.ReadAllText(bare);

            string output = Run(bare, "Alpha", "2.0.0.0");

            Assert.Equal(bareOriginal, File.ReadAllText(bare));
            Assert.DoesNotContain("was updated", output);
        }

        private static string Entry(string name, string version)
        {
            return "      <dependentAssembly>\n" +
                "        <assemblyIdentity name=\"" + name + "\" publicKeyToken=\"0123456789abcdef\" culture=\"neutral\" />\n" +
                "        <bindingRedirect oldVersion=\"0.0.0.0-" + version + "\" newVersion=\"" + version + "\" />\n" +
                "      </dependentAssembly>\n";
        }

        private string WriteConfig(string entries)
        {
            // Every call writes to the same app.config path, overwriting any earlier file in the
            // folder.
            string path = Path.Combine(m_folder, "app.config");
            File.WriteAllText(path, string.Format(Template, entries));
            return path;
        }

        private static XmlElement Identity(string config, string name)
        {
            XmlDocument document = new XmlDocument();
            document.Load(config);
            // Returns null if no identity has the name, and throws if two do.
            return document.GetElementsByTagName("assemblyIdentity").Cast<XmlElement>().SingleOrDefault(element => element.GetAttribute("name") == name);
        }

        private static string NewVersion(string config, string name)
        {
            // Follows the identity to its parent dependentAssembly element and expects exactly one
            // bindingRedirect inside it.
            return ((XmlElement) Identity(config, name).ParentNode).GetElementsByTagName("bindingRedirect").Cast<XmlElement>().Single().GetAttribute("newVersion");
        }

        private static string Run(params string[] args)
        {
            // tests/bin/<Configuration>/net10.0/ -> StrongNamingUpdater/bin/<Configuration>/net48/
            DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // Four Parent steps climb from the framework folder to the folder above tests.
            // output.Parent.Name reuses the test build's configuration name, so the tool is taken
            // from a matching build.
            string exe = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "StrongNamingUpdater", "bin", output.Parent.Name, "net48", "StrongNamingUpdater.exe");
            // Redirecting output requires UseShellExecute to be false. ArgumentList passes each
            // argument separately, so paths with spaces and names with quotes arrive intact.
            ProcessStartInfo start = new ProcessStartInfo("mono") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(exe);
            foreach (string arg in args)
            {
                start.ArgumentList.Add(arg);
            }
            using (Process process = Process.Start(start))
            {
                // Reading all output before WaitForExit stops the tool from blocking on a full
                // pipe.
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Every expected case, error messages included, ends with exit code 0, so any
                // other code fails the test.
                Assert.Equal(0, process.ExitCode);
                return text;
            }
        }
    }
}
