// Stand-in for Microsoft SQL Server, used because SQL Server can't be had here.
// This file: splitting T-SQL into statements, running them on SQLite (variables, control flow,
// stored procedures, transactions, catalogue views, backup/restore, use).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Stmt
    {
        public string Kind; public List<Tok> A, B; public Stmt Then, Else; public List<Stmt> Body, Catch; public string Text;
    }

    static class Parser
    {
        static readonly HashSet<string> Start = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select","insert","update","delete","declare","set","if","else","while","begin","end","return","print","exec","execute",
            "create","drop","alter","truncate","use","backup","restore","commit","rollback","break","continue","raiserror","save"
        };

        public static List<Stmt> Parse(string src)
        {
            var t = Lexer.Tokenize(src); var res = new List<Stmt>(); int i = 0;
            while (i < t.Count) { var s = One(t, ref i, src); if (s != null) res.Add(s); }
            return res;
        }

        static SqlErr Syntax(List<Tok> t, int i) => new SqlErr("Incorrect syntax near '" + (i < t.Count ? t[i].T : "end of batch") + "'.");

        static Stmt One(List<Tok> t, ref int i, string src)
        {
            while (i < t.Count && t[i].Op(";")) i++;
            if (i >= t.Count) return null;
            var k = t[i];
            if (k.Is("begin"))
            {
                if (i + 1 < t.Count && t[i + 1].Is("tran", "transaction")) { i += 2; SkipName(t, ref i); return new Stmt { Kind = "begintran" }; }
                bool isTry = i + 1 < t.Count && t[i + 1].Is("try");
                i += isTry ? 2 : 1;
                var body = Block(t, ref i, src);
                if (!isTry) return new Stmt { Kind = "block", Body = body };
                if (i < t.Count && t[i].Is("try")) i++;
                if (!(i + 1 < t.Count && t[i].Is("begin") && t[i + 1].Is("catch"))) throw Syntax(t, i);
                i += 2; var c = Block(t, ref i, src);
                if (i < t.Count && t[i].Is("catch")) i++;
                return new Stmt { Kind = "try", Body = body, Catch = c };
            }
            if (k.Is("if", "while"))
            {
                i++; var cond = Read(t, ref i, null, false);
                var s = new Stmt { Kind = k.Low, A = cond, Then = One(t, ref i, src) };
                if (k.Is("if") && i < t.Count && t[i].Is("else")) { i++; s.Else = One(t, ref i, src); }
                return s;
            }
            if (k.Is("set") && i + 1 < t.Count && t[i + 1].K == TK.Var)
            {
                var name = t[i + 1].T; i += 2; string op = null;
                if (i < t.Count && t[i].K == TK.Op && "+-*/".Contains(t[i].T) && i + 1 < t.Count && t[i + 1].Op("=")) { op = t[i].T; i++; }
                if (i >= t.Count || !t[i].Op("=")) throw Syntax(t, i);
                i++;
                return new Stmt { Kind = "set", Text = name, A = Read(t, ref i, null, false), B = op == null ? null : new List<Tok> { new Tok(TK.Op, op) } };
            }
            if (k.Is("create", "alter") && i + 1 < t.Count && t[i + 1].Is("procedure", "proc"))
            {
                int j = i + 2, nameStart = j;
                while (j < t.Count && (t[j].Name && !t[j].Is("as") || t[j].Op("."))) j++;
                var name = t.GetRange(nameStart, j - nameStart).Where(x => x.Name).Last().T;
                int d = 0, asAt = -1;
                for (int m = j; m < t.Count; m++)
                {
                    if (t[m].Op("(")) d++; else if (t[m].Op(")")) d--;
                    else if (d == 0 && t[m].Is("as")) { asAt = m; break; }
                }
                if (asAt < 0) throw Syntax(t, j);
                var prm = t.GetRange(j, asAt - j);
                if (prm.Count > 1 && prm[0].Op("(") && Lexer.Match(prm, 0) == prm.Count - 1) prm = prm.GetRange(1, prm.Count - 2);
                // WITH options of a procedure, such as RECOMPILE or EXECUTE AS, are dropped and
                // have no effect.
                int wi = prm.FindIndex(x => x.Is("with")); if (wi >= 0) prm = prm.GetRange(0, wi);
                var s = new Stmt { Kind = "createproc", Text = name, A = prm, B = new List<Tok> { new Tok(TK.Str, src.Substring(t[asAt].End)) } };
                i = t.Count; return s;
            }
            if (k.Is("create", "alter") && i + 1 < t.Count && t[i + 1].Is("view", "trigger", "function"))
            {
                var s = new Stmt { Kind = "sql", A = t.GetRange(i, t.Count - i) }; i = t.Count; return s;
            }
            if (k.Is("declare")) { i++; return new Stmt { Kind = "declare", A = Read(t, ref i, null, false) }; }
            if (k.Is("return")) { i++; return new Stmt { Kind = "return", A = Read(t, ref i, null, false) }; }
            if (k.Is("print", "raiserror")) { i++; return new Stmt { Kind = k.Low, A = Read(t, ref i, null, false) }; }
            if (k.Is("exec", "execute")) { i++; return new Stmt { Kind = "exec", A = Read(t, ref i, null, false) }; }
            if (k.Is("break", "continue")) { i++; return new Stmt { Kind = k.Low }; }
            if (k.Is("commit", "rollback", "save"))
            {
                i++; if (i < t.Count && t[i].Is("tran", "transaction", "work")) i++;
                var s = new Stmt { Kind = k.Low, Text = i < t.Count && (t[i].Name && !Start.Contains(t[i].T) || t[i].K == TK.Var) ? t[i].T : null };
                if (s.Text != null) i++;
                return s;
            }
            if (k.Is("set")) { i++; return new Stmt { Kind = "setopt", A = Read(t, ref i, null, false) }; }
            if (k.Is("else", "end")) throw Syntax(t, i);
            return new Stmt { Kind = "sql", A = Read(t, ref i, k.Low, true) };
        }

        static void SkipName(List<Tok> t, ref int i) { if (i < t.Count && (t[i].K == TK.Var || t[i].Name && !Start.Contains(t[i].T))) i++; }

        static List<Stmt> Block(List<Tok> t, ref int i, string src)
        {
            var body = new List<Stmt>();
            while (true)
            {
                while (i < t.Count && t[i].Op(";")) i++;
                if (i >= t.Count) throw new SqlErr("Incorrect syntax: missing END.");
                if (t[i].Is("end")) { i++; return body; }
                var s = One(t, ref i, src); if (s != null) body.Add(s);
            }
        }

        // Reads tokens up to the start of the next statement (depth 0, outside CASE).
        static List<Tok> Read(List<Tok> t, ref int i, string kind, bool includeFirst)
        {
            var res = new List<Tok>(); int d = 0, cs = 0; bool seenSel = false, seenSet = false, seenVals = false;
            for (; i < t.Count; i++)
            {
                var k = t[i];
                if (d == 0 && cs == 0 && !(includeFirst && res.Count == 0))
                {
                    if (k.Op(";")) { i++; break; }
                    if (k.K == TK.Word && Start.Contains(k.T))
                    {
                        var prev = res.Count > 0 ? res[res.Count - 1] : null;
                        bool cont = false;
                        if (k.Is("select")) cont = prev != null && prev.Is("union", "all", "except", "intersect") || (kind == "insert" || kind == "with") && !seenSel && !seenVals;
                        else if (k.Is("set")) cont = kind == "update" && !seenSet;
                        else if (k.Is("update", "delete")) cont = prev != null && prev.Is("on");
                        if (!cont) break;
                    }
                }
                if (k.Op("(")) d++;
                else if (k.Op(")")) d--;
                else if (d == 0 && k.Is("case")) cs++;
                else if (d == 0 && k.Is("end") && cs > 0) cs--;
                if (d == 0 && k.Is("select")) seenSel = true;
                if (d == 0 && k.Is("set")) seenSet = true;
                if (d == 0 && k.Is("values")) seenVals = true;
                res.Add(k);
            }
            return res;
        }
    }

    class Variable { public string Type; public object Value; }
    class Scope { public Dictionary<string, Variable> V = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase); }
    class ReturnEx : Exception { public object Value; }
    class BreakEx : Exception { public bool Continue; }

    class ResultSet { public string[] Names; public string[] Types; public List<object[]> Rows = new List<object[]>(); }

    interface ISink
    {
        void Result(ResultSet rs);
        void Count(long n, ushort curCmd);
        void Message(string msg);
        void Database(string newDb, string oldDb);
        void Tran(byte type, long desc);
    }

    class ProcParam { public string Name, Type; public List<Tok> Default; public bool Output; }
    class Arg { public string Name; public object Value; public bool Output; public string Target; }

    class Session
    {
        public readonly string DataDir; public string Db; public SqliteConnection Conn; public ISink Out;
        public int TranCount; public long TranDesc; public bool NoCount;
        object lastIdentity; long rowCount; string lastError;
        readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static long descCounter;
        static readonly bool Trace = Environment.GetEnvironmentVariable("STANDIN_TRACE") == "1";
        static readonly ConcurrentDictionary<string, List<Stmt>> parsed = new ConcurrentDictionary<string, List<Stmt>>();

        public Session(string dataDir, string db, bool create = false)
        {
            DataDir = dataDir;
            if (!create && !IsMaster(db) && !File.Exists(DbPath(db))) throw new SqlErr("Cannot open database \"" + db + "\" requested by the login. The login failed.");
            Open(db);
        }

        static bool IsMaster(string db) => string.Equals(db, "master", StringComparison.OrdinalIgnoreCase);

        public string DbPath(string name) => DbPath(DataDir, name);

        // <dir>/<name>.db, the name matched case-insensitively to existing files.
        public static string DbPath(string DataDir, string name)
        {
            if (Directory.Exists(DataDir))
                foreach (var f in Directory.GetFiles(DataDir, "*.db"))
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) return f;
            return Path.Combine(DataDir, name + ".db");
        }

        void Open(string db)
        {
            // A master database with no file on disk is opened in memory, so anything stored in it
            // is lost when the session closes or changes database; SQL Server keeps master on
            // disk.
            string path = IsMaster(db) && !File.Exists(DbPath(db)) ? ":memory:" : DbPath(db);
            Conn = new SqliteConnection("Data Source=" + path + ";Version=3;Pooling=False");
            Conn.Open();
            Plain("PRAGMA busy_timeout=15000; PRAGMA synchronous=OFF");
            Db = path == ":memory:" ? "master" : Path.GetFileNameWithoutExtension(path);
            attached.Clear();
            catalogFilled.Clear(); // the catalogue tables are temp tables of the connection just closed
        }

        public void Close() { try { if (TranCount > 0) Plain("ROLLBACK"); } catch { } Conn.Close(); }

        public void Reset(string loginDb)
        {
            if (TranCount > 0) { TranCount = 0; try { Plain("ROLLBACK"); } catch { } }
            NoCount = false;
            if (!string.Equals(Db, loginDb, StringComparison.OrdinalIgnoreCase)) Use(loginDb);
        }

        void Plain(string sql) { using (var c = Conn.CreateCommand()) { c.CommandText = sql; c.ExecuteNonQuery(); } }

        public static IEnumerable<string> Batches(string script)
        {
            var sb = new StringBuilder();
            foreach (var line in script.Replace("\r\n", "\n").Split('\n'))
            {
                // Only a line holding GO alone ends a batch; a repeat count such as GO 5, which
                // the SQL Server tools accept, is not taken as a separator.
                if (Regex.IsMatch(line, @"^\s*go\s*;?\s*$", RegexOptions.IgnoreCase)) { if (sb.ToString().Trim() != "") yield return sb.ToString(); sb.Clear(); }
                else sb.Append(line).Append('\n');
            }
            if (sb.ToString().Trim() != "") yield return sb.ToString();
        }

        public void RunBatch(string sql, Scope sc)
        {
            if (parsed.Count > 5000) parsed.Clear();
            try { Exec(parsed.GetOrAdd(sql, Parser.Parse), sc); }
            catch (ReturnEx) { }
        }

        void Exec(List<Stmt> list, Scope sc) { foreach (var s in list) Exec(s, sc); }

        void Exec(Stmt s, Scope sc)
        {
            if (s == null) return;
            switch (s.Kind)
            {
                case "block": Exec(s.Body, sc); break;
                case "if": if (Cond(s.A, sc)) Exec(s.Then, sc); else Exec(s.Else, sc); break;
                case "while":
                    while (Cond(s.A, sc))
                    {
                        try { Exec(s.Then, sc); }
                        catch (BreakEx b) { if (!b.Continue) break; }
                    }
                    break;
                case "break": throw new BreakEx();
                case "continue": throw new BreakEx { Continue = true };
                case "try":
                    try { Exec(s.Body, sc); }
                    catch (Exception e) when (e is SqlErr || e is SqliteException) { lastError = ErrText(e); Exec(s.Catch, sc); }
                    break;
                case "declare": Declare(s.A, sc); break;
                case "set":
                    {
                        var v = Lookup(s.Text, sc);
                        object val = s.B == null ? Eval(s.A, sc) : Eval(new List<Tok> { new Tok(TK.Var, s.Text), s.B[0], new Tok(TK.Op, "(") }.Concat(s.A).Concat(new[] { new Tok(TK.Op, ")") }).ToList(), sc);
                        v.Value = Fn.Coerce(val, v.Type);
                        break;
                    }
                case "return":
                    throw new ReturnEx { Value = s.A.Count > 0 ? Eval(s.A, sc) : null };
                case "print": Out.Message(Fn.Str(Eval(s.A, sc)) ?? ""); break;
                case "raiserror":
                    {
                        // Only the message argument is used: severity and state are ignored and an
                        // error is always raised, whereas SQL Server only sends a message for
                        // severity 10 or below and fills format placeholders from further
                        // arguments.
                        var args = Lexer.Split(s.A, 0, s.A.Count);
                        if (args.Count > 0 && args[0].Count > 0 && args[0][0].Op("(")) args = Lexer.Split(args[0], 1, Lexer.Match(args[0], 0));
                        throw new SqlErr(Fn.Str(Eval(args[0], sc)) ?? "");
                    }
                case "exec": ExecStmt(s.A, sc); break;
                case "begintran": Begin(); break;
                case "commit": Commit(); break;
                case "rollback": Rollback(s.Text); break;
                case "save": Save(s.Text); break;
                case "createproc": CreateProc(s); break;
                // Only SET NOCOUNT has an effect; every other SET option, such as XACT_ABORT or
                // IDENTITY_INSERT, is accepted and ignored, where SQL Server honours it.
                case "setopt": if (s.A.Count > 1 && s.A[0].Is("nocount")) NoCount = s.A[1].Is("on"); break;
                default: RunSql(s.A, sc); break;
            }
        }

        // ---------- variables and expressions ----------

        Variable Lookup(string name, Scope sc)
        {
            Variable v;
            if (!sc.V.TryGetValue(name, out v)) throw new SqlErr("Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        object VarValue(string name, Scope sc)
        {
            switch (name.ToLowerInvariant())
            {
                case "@__identity": return lastIdentity;
                case "@__rowcount": return rowCount;
                case "@__trancount": return (long)TranCount;
                case "@__errmsg": return lastError;
            }
            return Lookup(name, sc).Value;
        }

        void Declare(List<Tok> toks, Scope sc)
        {
            foreach (var part in Lexer.Split(toks, 0, toks.Count))
            {
                if (part.Count < 2 || part[0].K != TK.Var) throw new SqlErr("Incorrect syntax near 'declare'.");
                int eq = part.FindIndex(x => x.Op("="));
                var typeToks = part.Skip(1).Take((eq < 0 ? part.Count : eq) - 1).Where(x => !x.Is("as")).ToList();
                string type = string.Concat(typeToks.Select(x => x.T));
                if (Fn.BaseType(type) == "table" || Fn.BaseType(type) == "cursor") throw new SqlErr("Table variables and cursors are not supported by this stand-in.");
                var v = new Variable { Type = type };
                sc.V[part[0].T] = v;
                if (eq >= 0) v.Value = Fn.Coerce(Eval(part.Skip(eq + 1).ToList(), sc), type);
            }
        }

        object Literal(List<Tok> e, Scope sc, out bool ok)
        {
            ok = true;
            if (e.Count == 1)
            {
                var k = e[0];
                if (k.K == TK.Str) return k.T;
                // A literal with a point or exponent becomes a double here, where SQL Server types
                // 1.5 as decimal, so arithmetic on such literals follows floating-point rounding.
                if (k.K == TK.Num && !k.T.StartsWith("X'")) return k.T.Contains(".") || k.T.Contains("e") || k.T.Contains("E") ? (object)double.Parse(k.T, Fn.Inv) : long.Parse(k.T, Fn.Inv);
                if (k.K == TK.Var && !k.T.StartsWith("@@")) return VarValue(k.T, sc);
                if (k.Is("null")) return null;
                // DEFAULT gives NULL, so passing DEFAULT as a procedure argument supplies NULL
                // instead of the parameter's declared default as SQL Server would.
                if (k.Is("default")) return null;
            }
            if (e.Count == 2 && e[0].Op("-") && e[1].K == TK.Num) { var v = Literal(e.GetRange(1, 1), sc, out ok); return v is long ? (object)-(long)v : -(double)v; }
            ok = false; return null;
        }

        public object Eval(List<Tok> e, Scope sc)
        {
            bool ok; var v = Literal(e, sc, out ok);
            if (ok) return v;
            if (e.Count == 0) return null;
            var rs = Run(new[] { new Tok(TK.Word, "select") }.Concat(e).ToList(), sc, out _);
            return rs == null || rs.Rows.Count == 0 ? null : rs.Rows[0][0];
        }

        bool Cond(List<Tok> e, Scope sc)
        {
            var q = Lexer.Tokenize("case when (").Concat(e).Concat(Lexer.Tokenize(") then 1 else 0 end")).ToList();
            var v = Eval(q, sc);
            return v is long && (long)v == 1;
        }

        // ---------- plain statements ----------

        static Tok W(string s) => new Tok(TK.Word, s);

        void RunSql(List<Tok> t, Scope sc)
        {
            string kind = t[0].Low;
            if (kind == "use") { Use(t[1].T); return; }
            if (kind == "backup" || kind == "restore") { BackupRestore(t, sc); return; }
            if (kind == "truncate")
            {
                // TRUNCATE becomes a DELETE of every row plus clearing the table's autoincrement
                // counter, so delete triggers on the table fire, which TRUNCATE in SQL Server does
                // not.
                var name = t.Last(x => x.Name).T;
                RunText("delete from \"" + name + "\"", sc);
                if (Exists("sqlite_sequence")) RunText("delete from sqlite_sequence where name = '" + name.Replace("'", "''") + "'", sc);
                return;
            }
            if (kind == "create" || kind == "alter" || kind == "drop") { if (Ddl(t, sc)) return; }
            t = new List<Tok>(t);
            if (kind == "insert" && !t[1].Is("into")) t.Insert(1, W("into"));
            if (kind == "delete" && !t[1].Is("from")) t.Insert(1, W("from"));
            List<string> assign = null;
            if (kind == "select") assign = AssignList(t);
            int changes;
            var rs = Run(t, sc, out changes);
            if (rs != null)
            {
                rowCount = rs.Rows.Count;
                if (assign != null)
                {
                    foreach (var row in rs.Rows)
                        for (int c = 0; c < assign.Count; c++) { var v = Lookup(assign[c], sc); v.Value = Fn.Coerce(row[c], v.Type); }
                }
                else Out.Result(rs);
                return;
            }
            rowCount = changes;
            if (kind == "insert" || kind == "update" || kind == "delete")
            {
                // The SQLite rowid of the last inserted row is kept whether or not the table has
                // an IDENTITY column; SQL Server records an identity value only for tables that
                // have one.
                if (kind == "insert" && changes > 0) lastIdentity = Scalar("select last_insert_rowid()");
                if (!NoCount) Out.Count(changes, (ushort)(kind == "insert" ? 0xC3 : kind == "update" ? 0xC5 : 0xC4));
            }
        }

        // select @a = x, @b = y ... : strips the targets and returns their names.
        static List<string> AssignList(List<Tok> t)
        {
            int j = 1; if (j < t.Count && t[j].Is("distinct", "all")) j++;
            if (j < t.Count && t[j].Is("top")) j += t[j + 1].Op("(") ? Lexer.Match(t, j + 1) - j + 1 : 2;
            if (!(j + 1 < t.Count && t[j].K == TK.Var && t[j + 1].Op("="))) return null;
            var names = new List<string>(); int d = 0;
            for (int k = j; k < t.Count; k++)
            {
                if (t[k].Op("(")) d++; else if (t[k].Op(")")) d--;
                else if (d == 0 && t[k].Is("from", "where", "order", "group", "union")) break;
                bool itemStart = k == j || (d == 0 && t[k - 1].Op(","));
                if (itemStart && k + 1 < t.Count && t[k].K == TK.Var && t[k + 1].Op("=")) { names.Add(t[k].T); t.RemoveRange(k, 2); k--; }
            }
            return names;
        }

        bool Exists(string table) => Scalar("select count(*) from sqlite_master where name = '" + table + "'") is long n && n > 0;

        object Scalar(string sql)
        {
            using (var c = Conn.CreateCommand()) { c.CommandText = sql; var v = c.ExecuteScalar(); return v is DBNull ? null : v; }
        }

        void RunText(string sql, Scope sc) { Run(Lexer.Tokenize(sql), sc, out _); }

        // Translates and runs one statement; returns its rows if it is a query.
        ResultSet Run(List<Tok> t, Scope sc, out int changes)
        {
            var tr = new Translator(Db);
            string sql = tr.Run(t);
            if (Trace) Console.Error.WriteLine("[" + Db + "] " + sql);
            foreach (var db in tr.Attach)
                if (!attached.Contains(db))
                {
                    if (!File.Exists(DbPath(db))) throw new SqlErr("Database '" + db + "' does not exist.");
                    Plain("ATTACH DATABASE '" + DbPath(db).Replace("'", "''") + "' AS \"" + db + "\""); attached.Add(db);
                }
            foreach (var c in tr.Catalog) FillCatalog(c);
            changes = 0;
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (var v in tr.Vars) cmd.Parameters.Add(new SqliteParameter(v, ToDb(VarValue(v, sc))));
                using (var r = cmd.ExecuteReader())
                {
                    if (r.FieldCount == 0) { r.Close(); changes = r.RecordsAffected; return null; }
                    var rs = new ResultSet { Names = new string[r.FieldCount], Types = new string[r.FieldCount] };
                    for (int i = 0; i < r.FieldCount; i++) { rs.Names[i] = r.GetName(i); rs.Types[i] = r.GetDataTypeName(i); }
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            object v;
                            try { v = r.GetValue(i); }
                            catch { try { v = r.GetString(i); } catch { v = null; } }
                            row[i] = v is DBNull ? null : v;
                        }
                        rs.Rows.Add(row);
                    }
                    return rs;
                }
            }
        }

        public static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return Fn.DT((DateTime)v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal || v is float) return Convert.ToDouble(v);
            if (v is int || v is short || v is byte) return Convert.ToInt64(v);
            if (v is Guid || v is TimeSpan) return v.ToString();
            return v;
        }

        // ---------- DDL ----------

        bool Ddl(List<Tok> t, Scope sc)
        {
            int i = 1; while (i < t.Count && t[i].Is("unique", "clustered", "nonclustered")) i++;
            string what = i < t.Count ? t[i].Low : "";
            string op = t[0].Low;
            if (op == "drop" && (what == "procedure" || what == "proc"))
            {
                // Dropping a procedure that does not exist does nothing here, where SQL Server
                // raises an error.
                foreach (var n in Lexer.Split(t, i + 1, t.Count))
                    if (Exists("__procs")) RunText("delete from __procs where name = '" + n.Last(x => x.Name).T.Replace("'", "''") + "'", sc);
                return true;
            }
            if (op == "drop" && what == "index")
            {
                var names = t.Skip(i + 1).TakeWhile(x => !x.Is("on")).Where(x => x.Name).ToList();
                // IF EXISTS is added, so dropping an index that is not there passes silently,
                // where SQL Server raises an error.
                if (names.Count > 0) RunText("drop index if exists \"" + names.Last().T + "\"", sc);
                return true;
            }
            if (op == "create" && what == "index")
            {
                var n = t.Where(x => !x.Is("clustered", "nonclustered")).ToList();
                // WITH options and an ON filegroup clause are removed, so index options such as
                // FILLFACTOR or IGNORE_DUP_KEY have no effect.
                int w = n.FindIndex(x => x.Is("with")); if (w >= 0) n = n.GetRange(0, w);
                int on = n.FindLastIndex(x => x.Is("on")); if (on > 0 && n[on - 1].Op(")")) n = n.GetRange(0, on);
                Run(n, sc, out _); return true;
            }
            if (op == "alter" && what == "view")
            {
                var name = t[i + 1]; RunText("drop view if exists \"" + Fn.ObjName(name.T) + "\"", sc);
                var n = new List<Tok>(t); n[0] = W("create"); Run(n, sc, out _); return true;
            }
            if (op == "create" && what == "view")
            {
                Run(t, sc, out _); return true;
            }
            if (op == "create" && (what == "table" || what == "temp"))
            {
                int open = t.FindIndex(x => x.Op("("));
                int close = Lexer.Match(t, open);
                var head = t.Take(open).ToList();
                if (head.Count > 2 && head[2].K == TK.Word && head[2].T.StartsWith("#")) head.Insert(1, W("temp"));
                var defs = Lexer.Split(t, open + 1, close).Select(d => Clean(d)).ToList();
                var ident = defs.FirstOrDefault(d => d.Any(x => x.Is("identity")));
                var outDefs = new List<List<Tok>>();
                foreach (var d in defs)
                {
                    if (d.Count == 0) continue;
                    bool tableCons = d[0].Is("constraint", "primary", "unique", "foreign", "check");
                    if (tableCons)
                    {
                        if (ident != null && d.Any(x => x.Is("primary"))) continue;
                        outDefs.Add(d); continue;
                    }
                    var n = new List<Tok> { d[0] };
                    int k = 1; var type = new List<Tok>();
                    if (k < d.Count && d[k].Name && !d[k].Is("identity", "not", "null", "primary", "default", "constraint", "unique"))
                    {
                        // Length and precision stay only as type text; SQLite stores values of any
                        // length, so a too-long string is neither rejected nor truncated as SQL
                        // Server would do.
                        type.Add(new Tok(TK.Word, d[k].T)); k++;
                        if (k < d.Count && d[k].Op("(")) { int c = Lexer.Match(d, k); type.AddRange(d.GetRange(k, c - k + 1)); k = c + 1; }
                    }
                    var rest = d.Skip(k).ToList();
                    // An IDENTITY column becomes SQLite's integer primary key autoincrement: seed
                    // and increment are dropped, so numbering starts at 1 and steps by 1, and any
                    // other primary key of the table turns into a unique constraint or is dropped.
                    if (d == ident)
                    {
                        int id = rest.FindIndex(x => x.Is("identity"));
                        int end = id + 1 < rest.Count && rest[id + 1].Op("(") ? Lexer.Match(rest, id + 1) + 1 : id + 1;
                        rest.RemoveRange(id, end - id);
                        int pk = rest.FindIndex(x => x.Is("primary"));
                        if (pk >= 2 && rest[pk - 2].Is("constraint")) rest.RemoveRange(pk - 2, 4); else if (pk >= 0) rest.RemoveRange(pk, 2);
                        // SQLite lets an insert give this column an explicit value, which SQL
                        // Server refuses unless IDENTITY_INSERT is on.
                        n.AddRange(Lexer.Tokenize("integer primary key autoincrement"));
                    }
                    else
                    {
                        n.AddRange(type);
                        // NOCASE folds only ASCII letters, so comparisons and sorting of non-ASCII
                        // text stay case-sensitive, unlike the case-insensitive SQL Server
                        // collations.
                        if (Fn.IsText(Fn.BaseType(Lexer.Join(type)))) n.AddRange(Lexer.Tokenize("collate nocase"));
                        if (ident != null) { int pk = rest.FindIndex(x => x.Is("primary")); if (pk >= 0) { rest.RemoveAt(pk + 1); rest[pk] = W("unique"); } }
                    }
                    for (int k2 = 0; k2 + 2 < rest.Count; k2++) // default f() needs parentheses in SQLite
                        if (rest[k2].Is("default") && rest[k2 + 1].K == TK.Word && rest[k2 + 2].Op("("))
                        { int c = Lexer.Match(rest, k2 + 2); rest.Insert(c + 1, new Tok(TK.Op, ")")); rest.Insert(k2 + 1, new Tok(TK.Op, "(")); }
                    n.AddRange(rest); outDefs.Add(n);
                }
                var all = new List<Tok>(head) { new Tok(TK.Op, "(") };
                for (int k = 0; k < outDefs.Count; k++) { if (k > 0) all.Add(new Tok(TK.Op, ",")); all.AddRange(outDefs[k]); }
                all.Add(new Tok(TK.Op, ")"));
                Run(all, sc, out _); return true;
            }
            if (op == "alter" && what == "table")
            {
                int add = t.FindIndex(x => x.Is("add"));
                if (add < 0) return false;
                var head = t.Take(add).ToList();
                foreach (var d0 in Lexer.Split(t, add + 1, t.Count))
                {
                    var d = Clean(d0);
                    // Constraints in ALTER TABLE ADD are skipped, so an added primary, foreign,
                    // unique or check constraint is never enforced.
                    if (d.Count == 0 || d[0].Is("constraint", "primary", "foreign", "unique", "check")) continue;
                    var n = new List<Tok>(head) { W("add"), W("column"), d[0] };
                    if (d.Count > 1) { n.Add(new Tok(TK.Word, d[1].T)); int k = 2; if (k < d.Count && d[k].Op("(")) { int c = Lexer.Match(d, k); n.AddRange(d.GetRange(k, c - k + 1)); k = c + 1; } if (Fn.IsText(Fn.BaseType(d[1].T))) n.AddRange(Lexer.Tokenize("collate nocase")); n.AddRange(d.Skip(k)); }
                    Run(n, sc, out _);
                }
                return true;
            }
            return false;
        }

        // Drops SQL Server storage clauses that SQLite does not take.
        static List<Tok> Clean(List<Tok> d)
        {
            var r = new List<Tok>();
            for (int k = 0; k < d.Count; k++)
            {
                if (d[k].Is("clustered", "nonclustered", "rowguidcol", "asc") && !(r.Count == 0)) continue;
                // A COLLATE clause is dropped with its collation name, so a column's declared
                // collation is not kept.
                if (d[k].Is("collate")) { k++; continue; }
                if (d[k].Op("(") && k + 2 < d.Count && d[k + 1].Is("max") && d[k + 2].Op(")")) { k += 2; continue; }
                if (d[k].Is("with") && k + 1 < d.Count && d[k + 1].Op("(")) { k = Lexer.Match(d, k + 1); continue; }
                if (d[k].Is("on", "textimage_on") && k + 1 < d.Count && d[k + 1].Name && (d[k + 1].Is("primary") || d[k + 1].K == TK.Quoted)) { k++; continue; }
                if (d[k].Is("not") && k + 2 < d.Count && d[k + 1].Is("for") && d[k + 2].Is("replication")) { k += 2; continue; }
                r.Add(d[k]);
            }
            return r;
        }

        // ---------- procedures ----------

        void CreateProc(Stmt s)
        {
            // Procedures are stored as source text and parsed only when called, so a syntax error
            // in the body surfaces at EXEC rather than at CREATE as in SQL Server.
            Plain("create table if not exists __procs(name text primary key collate nocase, params text, body text)");
            using (var c = Conn.CreateCommand())
            {
                // CREATE of a procedure that already exists silently replaces it here, where SQL
                // Server raises an error.
                c.CommandText = "insert or replace into __procs(name, params, body) values(@n, @p, @b)";
                c.Parameters.Add(new SqliteParameter("@n", s.Text));
                c.Parameters.Add(new SqliteParameter("@p", Lexer.Join(s.A)));
                c.Parameters.Add(new SqliteParameter("@b", s.B[0].T));
                c.ExecuteNonQuery();
            }
        }

        public static List<ProcParam> ParseParams(string text)
        {
            var t = Lexer.Tokenize(text ?? ""); var res = new List<ProcParam>();
            foreach (var p in Lexer.Split(t, 0, t.Count))
            {
                if (p.Count == 0 || p[0].K != TK.Var) continue;
                var q = new ProcParam { Name = p[0].T };
                int eq = p.FindIndex(x => x.Op("="));
                var tail = p.Skip(eq < 0 ? 1 : eq + 1).ToList();
                q.Output = tail.Count > 0 && tail.Last().Is("output", "out") || p.Any(x => x.Is("output", "out"));
                if (q.Output) tail = tail.Where(x => !x.Is("output", "out", "readonly")).ToList();
                q.Type = string.Concat(p.Skip(1).Take((eq < 0 ? p.Count : eq) - 1).Where(x => !x.Is("as", "output", "out", "readonly")).Select(x => x.T));
                if (eq >= 0) q.Default = tail;
                res.Add(q);
            }
            return res;
        }

        void ExecStmt(List<Tok> t, Scope sc)
        {
            if (t.Count > 0 && t[0].Op("("))
            {
                var sql = Fn.Str(Eval(t.GetRange(1, Lexer.Match(t, 0) - 1), sc));
                RunBatch(sql ?? "", new Scope()); return;
            }
            string retVar = null; int i = 0;
            if (t.Count > 2 && t[0].K == TK.Var && t[1].Op("=")) { retVar = t[0].T; i = 2; }
            int ns = i; while (i < t.Count && (t[i].Name || t[i].Op("."))) i++;
            if (i == ns) throw new SqlErr("Incorrect syntax near 'exec'.");
            string name = t.GetRange(ns, i - ns).Where(x => x.Name).Last().T;
            var args = new List<Arg>();
            foreach (var a0 in Lexer.Split(t, i, t.Count))
            {
                var a = a0; var arg = new Arg();
                if (a.Count > 2 && a[0].K == TK.Var && a[1].Op("=")) { arg.Name = a[0].T; a = a.Skip(2).ToList(); }
                if (a.Count > 0 && a.Last().Is("output", "out")) { arg.Output = true; a = a.Take(a.Count - 1).ToList(); if (a.Count == 1 && a[0].K == TK.Var) arg.Target = a[0].T; }
                arg.Value = Eval(a, sc);
                args.Add(arg);
            }
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var inner = new Scope();
                var decl = ParseParams(args.Count > 1 ? Fn.Str(args[1].Value) : "");
                foreach (var p in decl) inner.V[p.Name] = new Variable { Type = p.Type };
                for (int k = 2; k < args.Count; k++) { var p = args[k].Name != null ? decl.FirstOrDefault(x => x.Name.Equals(args[k].Name, StringComparison.OrdinalIgnoreCase)) : (k - 2 < decl.Count ? decl[k - 2] : null); if (p != null) inner.V[p.Name].Value = Fn.Coerce(args[k].Value, p.Type); }
                RunBatch(Fn.Str(args[0].Value), inner);
                for (int k = 2; k < args.Count; k++) if (args[k].Target != null) { var p = args[k].Name ?? decl[k - 2].Name; var v = Lookup(args[k].Target, sc); v.Value = Fn.Coerce(inner.V[p].Value, v.Type); }
                return;
            }
            var outs = CallProc(name, args, out object status);
            foreach (var a in args)
                if (a.Target != null && outs.ContainsKey(a.Name ?? "")) { var v = Lookup(a.Target, sc); v.Value = Fn.Coerce(outs[a.Name], v.Type); }
            if (retVar != null) Lookup(retVar, sc).Value = status;
        }

        // Runs a stored procedure; returns the final values of its parameters by name.
        public Dictionary<string, object> CallProc(string name, List<Arg> args, out object status)
        {
            name = Fn.ObjName(name) as string;
            string prm = null, body = null;
            if (Exists("__procs"))
                using (var c = Conn.CreateCommand())
                {
                    c.CommandText = "select params, body from __procs where name = @n";
                    c.Parameters.Add(new SqliteParameter("@n", name));
                    using (var r = c.ExecuteReader()) if (r.Read()) { prm = r.GetString(0); body = r.GetString(1); }
                }
            if (body == null) throw new SqlErr("Could not find stored procedure '" + name + "'.");
            var decl = ParseParams(prm);
            var sc = new Scope();
            for (int k = 0; k < decl.Count; k++)
            {
                var p = decl[k];
                var a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase)) ?? (k < args.Count && args[k].Name == null ? args[k] : null);
                object v;
                if (a != null) { v = a.Value; if (a.Name == null) a.Name = p.Name; }
                else if (p.Default != null) v = Eval(p.Default, sc);
                else throw new SqlErr("Procedure or function '" + name + "' expects parameter '" + p.Name + "', which was not supplied.");
                sc.V[p.Name] = new Variable { Type = p.Type, Value = Fn.Coerce(v, p.Type) };
            }
            bool nc = NoCount; status = 0L;
            try { Exec(parsed.GetOrAdd(body, Parser.Parse), sc); }
            catch (ReturnEx r) { status = r.Value == null ? 0L : Fn.ToLong(r.Value); }
            finally { NoCount = nc; }
            return sc.V.ToDictionary(x => x.Key, x => x.Value.Value, StringComparer.OrdinalIgnoreCase);
        }

        // ---------- transactions ----------

        public void Begin()
        {
            // BEGIN IMMEDIATE takes SQLite's write lock on the whole database file, so another
            // session's writes wait up to the 15-second busy timeout and then fail, where SQL
            // Server locks rows or pages.
            if (TranCount == 0) { Plain("BEGIN IMMEDIATE"); TranDesc = Interlocked.Increment(ref descCounter); Out.Tran(8, TranDesc); }
            TranCount++;
        }

        public void Commit()
        {
            if (TranCount == 0) throw new SqlErr("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--TranCount == 0) { Plain("COMMIT"); Out.Tran(9, TranDesc); }
        }

        public void Rollback(string savepoint)
        {
            if (TranCount == 0) throw new SqlErr("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            // A name given in a variable, or a savepoint name that does not exist, rolls back the
            // whole transaction; SQL Server resolves the variable and raises an error for an
            // unknown name.
            if (!string.IsNullOrEmpty(savepoint) && !savepoint.StartsWith("@"))
            {
                try { Plain("ROLLBACK TO \"" + savepoint + "\""); return; } catch (SqliteException) { }
            }
            TranCount = 0; Plain("ROLLBACK"); Out.Tran(10, TranDesc);
        }

        /// <summary>
        /// SAVE outside a transaction is ignored here; SQL Server raises an error.
        /// </summary>
        public void Save(string name) { if (TranCount > 0) Plain("SAVEPOINT \"" + name + "\""); }

        // ---------- use, backup, restore ----------

        public void Use(string db)
        {
            if (!IsMaster(db) && !File.Exists(DbPath(db))) throw new SqlErr("Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            // USE rolls back an open transaction, which SQL Server would keep open across the
            // change of database.
            if (TranCount > 0) { TranCount = 0; try { Plain("ROLLBACK"); } catch { } }
            string old = Db; Conn.Close(); Open(db);
            Out.Database(Db, old);
        }

        void BackupRestore(List<Tok> t, Scope sc)
        {
            // BACKUP and RESTORE copy the SQLite database file itself, and any WITH options such
            // as MOVE, REPLACE or NORECOVERY are ignored.
            bool backup = t[0].Is("backup");
            int d = t.FindIndex(x => x.Is("disk"));
            if (t.Count < 3 || d < 0 || d + 2 >= t.Count) throw new SqlErr("Incorrect syntax near '" + t[0].T + "'.");
            string db = t[2].K == TK.Var ? Fn.Str(VarValue(t[2].T, sc)) : t[2].T;
            string file = t[d + 2].K == TK.Var ? Fn.Str(VarValue(t[d + 2].T, sc)) : t[d + 2].T;
            if (backup)
            {
                if (!File.Exists(DbPath(db))) throw new SqlErr("Database '" + db + "' does not exist.");
                var dir = Path.GetDirectoryName(Path.GetFullPath(file)); if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                if (File.Exists(file)) File.Delete(file);
                Native.Copy(DbPath(db), file);
            }
            else
            {
                if (!File.Exists(file)) throw new SqlErr("Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
                if (TranCount > 0 && string.Equals(db, Db, StringComparison.OrdinalIgnoreCase)) throw new SqlErr("RESTORE cannot run inside a transaction.");
                var head = new byte[16];
                using (var f = File.OpenRead(file))
                    if (f.Read(head, 0, 16) < 16 || Encoding.ASCII.GetString(head) != "SQLite format 3\0")
                        throw new SqlErr("The media family on device '" + file + "' is incorrectly formed. SQL Server cannot process this media family.");
                // A restore accepts only a file with the SQLite header, so SQL Server backup files
                // cannot be read, and it runs while other sessions use the database, where SQL
                // Server needs exclusive access.
                Native.Copy(file, DbPath(db));
            }
            Out.Message((backup ? "BACKUP" : "RESTORE") + " DATABASE successfully processed.");
        }

        // ---------- catalogue ----------

        // which catalogue table holds which schema (database, schema_version, procedure count): refilled only when it changed
        readonly Dictionary<string, string> catalogFilled = new Dictionary<string, string>();

        void FillCatalog(string which)
        {
            const string user = "from main.sqlite_master m where m.type in ('table','view') and m.name not like 'sqlite!_%' escape '!' and m.name <> '__procs'";
            bool procs = Exists("__procs");
            string key = Db + ":" + Scalar("pragma main.schema_version") + ":" + (procs ? Scalar("select count(*) from main.__procs") : 0);
            string filled;
            if (catalogFilled.TryGetValue(which, out filled) && filled == key) return;
            catalogFilled[which] = key;
            switch (which)
            {
                case "sysobjects":
                    // Only tables, views and procedures appear, with uid 1, crdate NULL and status
                    // 0; the indexes, triggers, constraints and functions that SQL Server lists
                    // are absent.
                    Plain("drop table if exists temp.sysobjects; create temp table sysobjects(id int, name nvarchar(128) collate nocase, xtype char(2) collate nocase, type char(2) collate nocase, uid smallint, parent_obj int, crdate datetime, status int)");
                    Plain("insert into temp.sysobjects select tsql_objid(m.name, case m.type when 'table' then 'U' else 'V' end), m.name, case m.type when 'table' then 'U' else 'V' end, case m.type when 'table' then 'U' else 'V' end, 1, 0, null, 0 " + user +
                          (procs ? " union all select tsql_objid(name, 'P'), name, 'P', 'P', 1, 0, null, 0 from main.__procs" : ""));
                    break;
                case "syscolumns":
                    Plain("drop table if exists temp.syscolumns; create temp table syscolumns(id int, name nvarchar(128) collate nocase, colid smallint, colorder smallint, xtype tinyint, xusertype smallint, length smallint, prec smallint, scale int, isnullable int, type tinyint, usertype smallint, status tinyint)");
                    // prec and scale are always 0 here, whatever the column's declared type.
                    Plain("insert into temp.syscolumns select tsql_objid(m.name, case m.type when 'table' then 'U' else 'V' end), p.name, p.cid + 1, p.cid + 1, tsql_xtype(p.type), tsql_xtype(p.type), tsql_collen(p.type), 0, 0, case when p.\"notnull\" or p.pk then 0 else 1 end, tsql_xtype(p.type), 0, case when p.pk and lower(p.type) = 'integer' then 128 else 0 end from main.sqlite_master m join pragma_table_info(m.name) p where m.type in ('table','view') and m.name not like 'sqlite!_%' escape '!' and m.name <> '__procs'");
                    break;
                case "systypes":
                    Plain("drop table if exists temp.systypes; create temp table systypes(name nvarchar(128) collate nocase, xtype tinyint, xusertype smallint, length smallint)");
                    foreach (var kv in Fn.XTypes.Where(x => x.Key != "sysname"))
                        Plain("insert into temp.systypes values('" + kv.Key + "', " + kv.Value + ", " + kv.Value + ", " + Fn.ColLen(kv.Key) + ")");
                    break;
                case "sysdatabases":
                    Plain("drop table if exists temp.sysdatabases; create temp table sysdatabases(name nvarchar(128) collate nocase, dbid smallint, filename nvarchar(260), database_id int)");
                    // Database ids go to master first and then to the data files in name order, so
                    // they shift when a database is added, and there are no tempdb, model or msdb
                    // rows.
                    var names = new List<string> { "master" };
                    if (Directory.Exists(DataDir)) names.AddRange(Directory.GetFiles(DataDir, "*.db").Select(Path.GetFileNameWithoutExtension).Where(x => !IsMaster(x)).OrderBy(x => x));
                    for (int k = 0; k < names.Count; k++)
                        using (var c = Conn.CreateCommand())
                        {
                            c.CommandText = "insert into temp.sysdatabases values(@n, @i, @f, @i)";
                            c.Parameters.Add(new SqliteParameter("@n", names[k])); c.Parameters.Add(new SqliteParameter("@i", (long)k + 1));
                            c.Parameters.Add(new SqliteParameter("@f", k == 0 ? "" : DbPath(names[k]))); c.ExecuteNonQuery();
                        }
                    break;
                case "information_schema_columns":
                    Plain("drop table if exists temp.information_schema_columns; create temp table information_schema_columns(TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) collate nocase, COLUMN_NAME nvarchar(128) collate nocase, ORDINAL_POSITION int, COLUMN_DEFAULT nvarchar(4000), IS_NULLABLE varchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int)");
                    // Every column is reported under schema dbo, since the stored databases have
                    // no schemas.
                    Plain("insert into temp.information_schema_columns select '" + Db.Replace("'", "''") + "', 'dbo', m.name, p.name, p.cid + 1, p.dflt_value, case when p.\"notnull\" then 'NO' else 'YES' end, tsql_typename(p.type), case when lower(p.type) like '%char%' then tsql_collen(p.type) / (case when lower(p.type) like 'n%' then 2 else 1 end) end from main.sqlite_master m join pragma_table_info(m.name) p where m.type in ('table','view') and m.name not like 'sqlite!_%' escape '!' and m.name <> '__procs'");
                    break;
                case "information_schema_tables":
                    Plain("drop table if exists temp.information_schema_tables; create temp table information_schema_tables(TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) collate nocase, TABLE_TYPE varchar(10))");
                    Plain("insert into temp.information_schema_tables select '" + Db.Replace("'", "''") + "', 'dbo', m.name, case m.type when 'table' then 'BASE TABLE' else 'VIEW' end " + user);
                    break;
            }
        }

        public static string ErrText(Exception e)
        {
            var m = e.Message ?? "";
            if (e is SqliteException) m = string.Join(" ", m.Replace("\r", "").Split('\n').Where(l => l.Trim() != "" && l.Trim() != "SQLite error"));
            return m;
        }
    }

    // The SQLite online-backup API, used for BACKUP and RESTORE so that open sessions keep working.
    static class Native
    {
        const string L = "libsqlite3.so.0";
        [DllImport(L)] static extern int sqlite3_open_v2(byte[] name, out IntPtr db, int flags, IntPtr vfs);
        [DllImport(L)] static extern int sqlite3_close_v2(IntPtr db);
        [DllImport(L)] static extern IntPtr sqlite3_backup_init(IntPtr dst, byte[] dn, IntPtr src, byte[] sn);
        [DllImport(L)] static extern int sqlite3_backup_step(IntPtr b, int n);
        [DllImport(L)] static extern int sqlite3_backup_finish(IntPtr b);
        [DllImport(L)] static extern int sqlite3_busy_timeout(IntPtr db, int ms);
        [DllImport(L)] static extern IntPtr sqlite3_errmsg(IntPtr db);
        static byte[] U(string s) => Encoding.UTF8.GetBytes(s + "\0");

        public static void Copy(string from, string to)
        {
            IntPtr src, dst;
            sqlite3_open_v2(U(from), out src, 1, IntPtr.Zero);
            sqlite3_open_v2(U(to), out dst, 6, IntPtr.Zero);
            try
            {
                sqlite3_busy_timeout(src, 15000); sqlite3_busy_timeout(dst, 15000);
                var b = sqlite3_backup_init(dst, U("main"), src, U("main"));
                if (b == IntPtr.Zero) throw new SqlErr("backup failed: " + Marshal.PtrToStringAnsi(sqlite3_errmsg(dst)));
                int rc, tries = 0;
                while ((rc = sqlite3_backup_step(b, -1)) == 5 || rc == 6) { if (++tries > 300) break; Thread.Sleep(50); }
                sqlite3_backup_finish(b);
                if (rc != 101) throw new SqlErr("The backup or restore failed (SQLite code " + rc + "): " + Marshal.PtrToStringAnsi(sqlite3_errmsg(dst)));
            }
            finally { sqlite3_close_v2(src); sqlite3_close_v2(dst); }
        }
    }
}
