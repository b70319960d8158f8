using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>
    /// Starts the site with scripts/start.sh on a copy of web/, on free loopback ports, and stops it at the end.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public readonly string Root, WebDir, RunDir;
        public readonly int Port;

        public SiteFixture()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "DORTELOR.slnx"))) Root = Path.GetDirectoryName(Root);
            string temp = Path.Combine(Path.GetTempPath(), "dortelor-test-" + Guid.NewGuid().ToString("N"));
            WebDir = Path.Combine(temp, "web");
            RunDir = Path.Combine(temp, "run");
            Directory.CreateDirectory(temp);
            Run("cp", "-r", Path.Combine(Root, "web"), WebDir);
            Port = FreePort();
            Run(Path.Combine(Root, "scripts/start.sh"));
        }

        public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

        public SiteClient Client() { return new SiteClient(this); }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Run(string file, params string[] args)
        {
            var psi = new ProcessStartInfo(file, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\""))) { UseShellExecute = false };
            psi.EnvironmentVariables["PORT"] = Port.ToString();
            psi.EnvironmentVariables["WEB_DIR"] = WebDir;
            psi.EnvironmentVariables["DATA_DIR"] = Path.Combine(Path.GetDirectoryName(WebDir), "data");
            psi.EnvironmentVariables["RUN_DIR"] = RunDir;
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception(file + " exited with " + p.ExitCode);
            }
        }

        public void Dispose()
        {
            Run(Path.Combine(Root, "scripts/stop.sh"));
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
