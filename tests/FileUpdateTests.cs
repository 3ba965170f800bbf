/*
 * These are out-of-process tests. The first runs update.exe with no arguments against the release
 * under stubs/server, with a process named lorlafen running from the program folder. It then
 * checks the installed files, the rewritten update.xml, and that the running process ended. The
 * second calls the private IsUnderFolder through reflection to check which paths count as inside a
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using LORLAFEN.update.Controls;
using Xunit;

namespace LORLAFEN.update.Tests
{
    public class FileUpdateTests
    {
        static readonly string Release = Path.Combine(Updater.Root, "stubs", "server");

        [Fact]
        public void UpdateInstallsTheFilesTheLocalVersionNeeds()
        {
            using (Updater updater = new Updater(Release))
            {
                string dir = updater.ProgramDir;
                string lorlafen = Path.Combine(dir, "lorlafen");
                // Copies sleep into the program folder as lorlafen and runs it for 300 seconds;
                // the last assertion expects the update to end it within ten seconds.
                File.Copy("/bin/sleep", lorlafen);
                Process running = Process.Start(new ProcessStartInfo(lorlafen, "300") { UseShellExecute = false });
                try
                {
                    // An empty argument string gives update.exe no arguments, so FrmUpdate takes
                    // the file-update path rather than the installer path.
                    updater.Start("");
                    // The update counts as done once the temp folder is gone and update.xml holds
                    // version 2.0; WaitFor gives this about a minute.
                    Assert.True(Updater.WaitFor(() => !Directory.Exists(Path.Combine(dir, "temp"))
                        && File.Exists(Path.Combine(dir, "update.xml")) && File.ReadAllText(Path.Combine(dir, "update.xml")).Contains("<version>2.0</version>")));
                    foreach (string file in new[] { "readme.txt", "plugins/report.txt", "fix-1.x.txt" })
                        Assert.Equal(File.ReadAllText(Path.Combine(Release, "files", file)), File.ReadAllText(Path.Combine(dir, file)));
                    // fix-0.9.txt must not appear in the program folder.
                    Assert.False(File.Exists(Path.Combine(dir, "fix-0.9.txt")));
                    Assert.DoesNotContain("<filelist", File.ReadAllText(Path.Combine(dir, "update.xml")));
                    Assert.True(running.WaitForExit(10000));
                }
                finally
                {
                    // Kills the process if the update did not end it, so a failed assertion leaves
                    // nothing running for 300 seconds.
                    if (!running.HasExited)
                        running.Kill();
                }
            }
        }

        [Fact]
        public void IsUnderFolderRefusesPathsOutsideTheFolder()
        {
            MethodInfo isUnderFolder = typeof(UclDownloadFile).GetMethod("IsUnderFolder", BindingFlags.NonPublic | BindingFlags.Static);
            string folder = Path.GetTempPath() + "\\temp\\";
            Assert.True((bool)isUnderFolder.Invoke(null, new object[] { folder + "plugins\\report.txt", folder }));
            // A path that climbs out of the folder with .. must be refused.
            Assert.False((bool)isUnderFolder.Invoke(null, new object[] { folder + "..\\report.txt", folder }));
        }
    }
}
