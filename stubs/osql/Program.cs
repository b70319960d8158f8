// Stand-in for SQL Server's osql.exe, which can't be had here. The upgrade page (teacher/Shengji.aspx) and
// ImportExcel start it as `osql.exe -U user -S server -i script.sql -d database` with the password in OSQLPASSWORD
// (or -P), as osql takes it: it reads the script, splits it into batches on the lines that are just GO, and sends each
// batch through System.Data.SqlClient to that server and database. As osql does, it prints each error and goes on
// with the next batch; the exit code is 1 when a batch failed, else 0.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;

static class Program
{
    static int Main(string[] args)
    {
        var opt = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].ToUpperInvariant()] = args[i + 1];
        if (!opt.ContainsKey("-I") || !opt.ContainsKey("-S"))
        {
            Console.Error.WriteLine("usage: osql -U user -P password -S server -i file [-d database]");
            return 2;
        }
        var cs = new SqlConnectionStringBuilder { DataSource = opt["-S"] };
        if (opt.ContainsKey("-D")) cs.InitialCatalog = opt["-D"];
        if (opt.ContainsKey("-U")) cs.UserID = opt["-U"];
        if (opt.ContainsKey("-P")) cs.Password = opt["-P"];
        else if (Environment.GetEnvironmentVariable("OSQLPASSWORD") != null) cs.Password = Environment.GetEnvironmentVariable("OSQLPASSWORD");
        int failed = 0;
        using (var conn = new SqlConnection(cs.ConnectionString))
        {
            conn.Open();
            var batch = new StringBuilder();
            foreach (var line in File.ReadAllLines(opt["-I"]))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) { failed += Run(conn, batch); continue; }
                batch.AppendLine(line);
            }
            failed += Run(conn, batch);
        }
        return failed > 0 ? 1 : 0;
    }

    static int Run(SqlConnection conn, StringBuilder batch)
    {
        string sql = batch.ToString();
        batch.Clear();
        if (sql.Trim() == "") return 0;
        try
        {
            using (var cmd = new SqlCommand(sql, conn)) cmd.ExecuteNonQuery();
            return 0;
        }
        catch (SqlException e)
        {
            Console.WriteLine("Msg " + e.Number + ", Level " + e.Class + ", State " + e.State + ":\n" + e.Message);
            return 1;
        }
    }
}
