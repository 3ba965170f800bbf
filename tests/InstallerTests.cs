/*
 * Checks the installer path end to end. The test compiles a tiny setup.exe whose only effect is to
 * create a marker file, and serves it from a fresh folder. It then passes the address and a size
 * to update.exe. It expects the updater to exit, the downloaded copy under temp to match the
 * compiled bytes, and the marker to show that the installer ran.
 */
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace LORLAFEN.update.Tests
{
    public class InstallerTests
    {
        [Fact]
        public void InstallerIsDownloadedStartedAndTheUpdaterCloses()
        {
            string served = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string marker = Path.Combine(served, "installed");
            CompilerParameters parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(served, "setup.exe") };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "class Setup { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"\"); } }");
            Assert.Empty(results.Errors);
            using (Updater updater = new Updater(served))
            {
                // Two arguments, the address and a size, make FrmUpdate use the installer path.
                updater.Start("http://127.0.0.1:" + updater.Port + "/setup.exe 4KB");
                // The updater closes itself once the installer has started, so its exit is awaited
                // before the download is compared.
                Assert.True(updater.Program.WaitForExit(60000));
                Assert.Equal(File.ReadAllBytes(parameters.OutputAssembly), File.ReadAllBytes(Path.Combine(updater.ProgramDir, "temp", "setup.exe")));
                Assert.True(Updater.WaitFor(() => File.Exists(marker)));
            }
        }
    }
}
