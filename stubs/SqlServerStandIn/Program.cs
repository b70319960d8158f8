// Stand-in for Microsoft SQL Server, used because SQL Server can't be had here.
// This file: the command line, first-run database creation from T-SQL scripts, and the listener.
// mono SqlServerStandIn.exe --port 14330 --data <dir> --database DA --script db/schema.sql --script db/seed.sql
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    class ConsoleSink : ISink
    {
        public void Result(ResultSet rs) { }
        public void Count(long n, ushort curCmd) { }
        public void Message(string msg) => Console.Error.WriteLine(msg);
        public void Database(string newDb, string oldDb) { }
        public void Tran(byte type, long desc) { }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            int port = 14330; string data = ".", db = "DA"; var scripts = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--database": db = args[i + 1]; break;
                    case "--script": scripts.Add(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Fn.Register();
            Directory.CreateDirectory(data);
            if (!File.Exists(Session.DbPath(data, db)))
            {
                var s = new Session(data, db, true) { Out = new ConsoleSink() };
                foreach (var file in scripts)
                {
                    int n = 0;
                    foreach (var batch in Session.Batches(File.ReadAllText(file)))
                    {
                        n++;
                        try { s.RunBatch(batch, new Scope()); }
                        catch (Exception e) { Console.Error.WriteLine(file + ", batch " + n + ": " + Session.ErrText(e)); }
                    }
                }
                s.Close();
            }
            // Only loopback connections are accepted here, and each client is served on its own
            // background thread; a SQL Server instance can also listen on other addresses, as
            // configured.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                var c = listener.AcceptTcpClient();
                c.NoDelay = true;
                new Thread(() => new TdsConn(c, data, db).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
