/*
 * This is the test harness for running update.exe. Each instance picks a free loopback port and
 * serves a folder on it with python3's http.server. It also builds a fresh temp program folder
 * holding update.exe, its config pointed at that port, and the source update.xml. Start runs
 * update.exe under mono in that folder. WaitFor polls a condition for about a minute. Dispose
 * kills both processes and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LORLAFEN.update.Tests
{
    /// <summary>
    /// Runs update.exe out of process, in a temp copy of the build output, against python3's http.server.
    /// </summary>
    sealed class Updater : IDisposable
    {
        /// <summary>
        /// This goes four folders up from the test output folder; the tests find stubs and src
        /// under it.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        public readonly string ProgramDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        public readonly int Port;
        readonly Process server;
        public Process Program;

        public Updater(string servedDir)
        {
            // Binding port 0 lets the system choose a free port, which is read and then released
            // for the server to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + Port + " --bind 127.0.0.1 --directory \"" + servedDir + "\"") { UseShellExecute = false });
            foreach (string name in new[] { "update.exe", "update.exe.config" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(ProgramDir, name));
            //the shipped update.xml: the one in the build output is the last update's
            File.Copy(Path.Combine(Root, "src", "update.xml"), Path.Combine(ProgramDir, "update.xml"));
            string config = Path.Combine(ProgramDir, "update.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8765", "127.0.0.1:" + Port));
            // Blocks until the server accepts a TCP connection, or about a minute has passed.
            WaitFor(() => { try { using (new TcpClient("127.0.0.1", Port)) return true; } catch (SocketException) { return false; } });
        }

        public void Start(string args)
        {
            Program = Process.Start(new ProcessStartInfo("mono", "update.exe " + args) { UseShellExecute = false, WorkingDirectory = ProgramDir });
        }

        public static bool WaitFor(Func<bool> done)
        {
            // 600 tries at 100 ms each come to about a minute. done is asked once more after the
            // loop, so a condition met during the last sleep still returns true.
            for (int i = 0; i < 600 && !done(); i++)
                Thread.Sleep(100);
            return done();
        }

        public void Dispose()
        {
            // Program is null if Start was never called.
            if (Program != null && !Program.HasExited)
                Program.Kill();
            server.Kill();
            // Deletes the folder recursively, along with whatever the update downloaded into it.
            Directory.Delete(ProgramDir, true);
        }
    }
}
