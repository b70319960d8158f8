using System;
using System.Collections;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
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
        public readonly int Port, DbPort;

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
            DbPort = FreePort();
            string config = Path.Combine(WebDir, "Web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,14330", "127.0.0.1," + DbPort)
                .Replace("/tmp/dortelor-backup/", Path.Combine(temp, "backup") + "/"));
            Run(Path.Combine(Root, "scripts/start.sh"));
            // the library classes, called in this process, read their connection string from MyConfig
            typeof(LANBEREX.DORTELOR.Entity.MyConfig).GetField("table", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new Hashtable { { "ConnectionString", ConnectionString } });
            // a fresh site has no school code until the administrator saves one; the tests' rows carry 10000
            Sql("update 当前学校 set CurrentSchoolID = '10000'");
        }

        public string ConnectionString { get { return "Data Source=127.0.0.1," + DbPort + ";Initial Catalog=DA;User ID=sa;Password=sa"; } }

        public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

        /// <summary>Runs a batch on the site's database and returns its first result set.</summary>
        public DataTable Sql(string sql, params SqlParameter[] parameters)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                var table = new DataTable();
                new SqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        /// <summary>Starts (w) or stops (r) the data collection.</summary>
        public void Collect(bool running)
        {
            Sql("update 当前学校 set ReadOnly = '" + (running ? "w" : "r") + "'");
        }

        /// <summary>MD5 as the site computes it (lower-case hex of the UTF-8 bytes); passwords are stored as Md5(Md5(pw)).</summary>
        public static string Md5(string s)
        {
            var sb = new System.Text.StringBuilder();
            foreach (byte b in System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(s))) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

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
            psi.EnvironmentVariables["DB_PORT"] = DbPort.ToString();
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
