// Stand-in for Microsoft SQL Server, used because SQL Server can't be had here.
// This file: the T-SQL tokenizer, the token-level translation to SQLite, and the
// functions SQLite lacks, registered on every connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    enum TK { Word, Quoted, Str, Num, Var, Op }

    class Tok
    {
        public TK K; public string T; public int Pos, End;
        public Tok(TK k, string t, int pos = -1, int end = -1) { K = k; T = t; Pos = pos; End = end; }
        public bool Is(params string[] w) { if (K != TK.Word) return false; foreach (var x in w) if (string.Equals(T, x, StringComparison.OrdinalIgnoreCase)) return true; return false; }
        public bool Op(string o) => K == TK.Op && T == o;
        public bool Name => K == TK.Word || K == TK.Quoted;
        public string Low => T.ToLowerInvariant();
        public override string ToString()
        {
            switch (K)
            {
                case TK.Str: return "'" + T.Replace("'", "''") + "'";
                case TK.Quoted: return "\"" + T.Replace("\"", "\"\"") + "\"";
                case TK.Var: return T.ToLowerInvariant();
                case TK.Word: return T.IndexOfAny(new[] { '#', '$' }) >= 0 ? "\"" + T + "\"" : T;
                default: return T;
            }
        }
    }

    class SqlErr : Exception { public SqlErr(string m) : base(m) { } }

    static class Lexer
    {
        static bool WordStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
        static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>(); int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                int st = i;
                // The N prefix is dropped, so N'abc' and 'abc' give the same string token, while
                // SQL Server types N'abc' as nvarchar and 'abc' as varchar.
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c; var sb = new StringBuilder(); i++;
                    while (i < n)
                    {
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok(c == '\'' ? TK.Str : TK.Quoted, sb.ToString(), st, i)); continue;
                }
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                    string hex = s.Substring(st + 2, i - st - 2); if (hex.Length % 2 == 1) hex = "0" + hex;
                    r.Add(new Tok(TK.Num, "X'" + hex + "'", st, i)); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < n && char.IsDigit(s[i + 2]))))
                    { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    r.Add(new Tok(TK.Num, s.Substring(st, i - st), st, i)); continue;
                }
                if (c == '@') { i++; while (i < n && (WordChar(s[i]) || s[i] == '@')) i++; r.Add(new Tok(TK.Var, s.Substring(st, i - st), st, i)); continue; }
                if (WordStart(c)) { while (i < n && WordChar(s[i])) i++; r.Add(new Tok(TK.Word, s.Substring(st, i - st), st, i)); continue; }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||") { r.Add(new Tok(TK.Op, two, st, i + 2)); i += 2; continue; }
                if (two == "!<" || two == "!>") { r.Add(new Tok(TK.Op, two == "!<" ? ">=" : "<=", st, i + 2)); i += 2; continue; }
                r.Add(new Tok(TK.Op, c.ToString(), st, i + 1)); i++;
            }
            return r;
        }

        public static int Match(List<Tok> t, int open)
        {
            int d = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Op("(")) d++;
                else if (t[i].Op(")") && --d == 0) return i;
            }
            throw new SqlErr("Incorrect syntax: missing ')'.");
        }

        // Splits t[from..to) at commas of depth 0 into ranges.
        public static List<List<Tok>> Split(List<Tok> t, int from, int to)
        {
            var res = new List<List<Tok>>(); var cur = new List<Tok>(); int d = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].Op("(")) d++; else if (t[i].Op(")")) d--;
                if (d == 0 && t[i].Op(",")) { res.Add(cur); cur = new List<Tok>(); } else cur.Add(t[i]);
            }
            if (cur.Count > 0 || res.Count > 0) res.Add(cur);
            return res;
        }

        public static string Join(IEnumerable<Tok> t) => string.Join(" ", t.Select(x => x.ToString()));
    }

    // Token-level translation of one T-SQL statement to SQLite.
    class Translator
    {
        public HashSet<string> Vars = new HashSet<string>();
        public HashSet<string> Attach = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Catalog = new HashSet<string>();
        readonly string curDb;
        public Translator(string db) { curDb = db; }

        static readonly string[] CatalogNames = { "sysobjects", "syscolumns", "systypes", "sysdatabases", "information_schema_columns", "information_schema_tables" };

        public string Run(List<Tok> input)
        {
            var t = new List<Tok>(input);
            Names(t); Funcs(t); Top(t); Alias(t); t = Plus(t);
            foreach (var k in t)
            {
                if (k.K == TK.Var) Vars.Add(k.Low);
                else if (k.Name && CatalogNames.Contains(k.Low)) Catalog.Add(k.Low);
            }
            return Lexer.Join(t);
        }

        static Tok W(string s) => new Tok(TK.Word, s);
        static Tok O(string s) => new Tok(TK.Op, s);

        void Names(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Name || (i > 0 && t[i - 1].Op("."))) continue;
                var parts = new List<Tok> { t[i] }; int j = i + 1;
                while (j + 1 < t.Count && t[j].Op("."))
                {
                    if (t[j + 1].Name) { parts.Add(t[j + 1]); j += 2; }
                    else if (t[j + 1].Op(".")) { parts.Add(null); j++; }
                    else break;
                }
                if (parts.Count == 1 || parts.Contains(null) && parts.Count < 3) continue;
                var low = parts.Select(p => p == null ? "" : p.Low).ToList();
                List<Tok> outp = null;
                string last = low[low.Count - 1];
                if ((low[0] == "sys" || low.Contains("master") || low[0] == "information_schema" || low.Count > 1 && low[low.Count - 2] == "information_schema") && parts.Count <= 4)
                {
                    if (last == "databases" || last == "sysdatabases") outp = new List<Tok> { W("sysdatabases") };
                    else if (low[low.Count - 2] == "information_schema") outp = new List<Tok> { W("information_schema_" + last) };
                    else if (last == "objects" || last == "sysobjects") outp = new List<Tok> { W("sysobjects") };
                }
                if (outp == null && low[0] == "dbo") outp = parts.Skip(1).ToList();
                else if (outp == null && parts.Count >= 3 && (low[1] == "dbo" || low[1] == ""))
                {
                    var rest = parts.Skip(2).ToList();
                    string db = parts[0].T;
                    if (string.Equals(db, curDb, StringComparison.OrdinalIgnoreCase) || low[0] == "tempdb") outp = rest;
                    else { Attach.Add(db); outp = new List<Tok> { new Tok(TK.Quoted, db) }; outp.AddRange(rest); }
                }
                if (outp == null) { i = j - 1; continue; }
                var toks = new List<Tok>();
                for (int k = 0; k < outp.Count; k++) { if (k > 0) toks.Add(O(".")); toks.Add(outp[k]); }
                t.RemoveRange(i, j - i); t.InsertRange(i, toks); i += toks.Count - 1;
            }
        }

        static readonly Dictionary<string, string> Renames = new Dictionary<string, string>
        {
            { "isnull", "ifnull" }, { "substring", "substr" }, { "left", "tsql_left" }, { "right", "tsql_right" },
            { "ceiling", "ceil" }, { "datalength", "length" }, { "datediff", "tsql_datediff" }, { "dateadd", "tsql_dateadd" },
            { "datepart", "tsql_datepart" }, { "datename", "tsql_datepart" }, { "convert", "tsql_convert" }, { "char", "char" },
        };

        void Funcs(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.K == TK.Var && k.T.StartsWith("@@"))
                {
                    switch (k.Low)
                    {
                        case "@@identity": t[i] = new Tok(TK.Var, "@__identity"); break;
                        case "@@rowcount": t[i] = new Tok(TK.Var, "@__rowcount"); break;
                        case "@@trancount": t[i] = new Tok(TK.Var, "@__trancount"); break;
                        // @@error always gives 0, @@fetch_status 0 and @@spid 51 here, unlike SQL
                        // Server, where @@error is the last statement's error number,
                        // @@fetch_status reflects the last cursor fetch and @@spid is the
                        // session's own id.
                        case "@@error": case "@@spid": case "@@fetch_status": t[i] = new Tok(TK.Num, k.Low == "@@spid" ? "51" : "0"); break;
                        // @@version is a fixed string here, not SQL Server's version banner.
                        case "@@version": t[i] = new Tok(TK.Str, "Microsoft SQL Server (SQLite stand-in)"); break;
                        // @@servername always gives localhost, unlike SQL Server, which gives the
                        // instance's name.
                        case "@@servername": t[i] = new Tok(TK.Str, "localhost"); break;
                    }
                    continue;
                }
                // Table hints such as (nolock) are simply removed, so they change no locking here,
                // unlike SQL Server, which applies them.
                if (k.Op("(") && i + 2 < t.Count && t[i + 1].Is("nolock", "readuncommitted", "rowlock", "updlock", "holdlock") && t[i + 2].Op(")"))
                { t.RemoveRange(i, 3); i--; continue; }
                if (k.K != TK.Word || i + 1 >= t.Count || !t[i + 1].Op("(")) continue;
                if (i > 0 && t[i - 1].Op(".")) continue;
                int close = Lexer.Match(t, i + 1);
                var args = Lexer.Split(t, i + 2, close);
                string name = k.Low;
                List<Tok> repl = null;
                switch (name)
                {
                    case "with":
                        if (args.Count > 0 && args[0].Count > 0 && args[0][0].Is("nolock", "readuncommitted", "rowlock", "updlock", "holdlock", "tablock", "readpast", "index"))
                        { t.RemoveRange(i, close - i + 1); i--; }
                        continue;
                    case "getdate": case "sysdatetime": case "getutcdate":
                        // These give a text value here, not a datetime, and sysdatetime keeps only
                        // milliseconds, unlike SQL Server, where SYSDATETIME is a datetime2 with
                        // seven fractional digits.
                        repl = Lexer.Tokenize("strftime('%Y-%m-%d %H:%M:%f','now'" + (name == "getutcdate" ? "" : ",'localtime'") + ")"); break;
                    case "scope_identity": repl = new List<Tok> { new Tok(TK.Var, "@__identity") }; break;
                    case "error_message": repl = new List<Tok> { new Tok(TK.Var, "@__errmsg") }; break;
                    case "ident_current":
                        repl = Lexer.Tokenize("(select seq from sqlite_sequence where name = tsql_objname(");
                        repl.AddRange(args[0]); repl.AddRange(Lexer.Tokenize("))")); break;
                    case "object_id":
                        repl = Lexer.Tokenize("(select id from sysobjects where name = tsql_objname(");
                        repl.AddRange(args[0]); repl.AddRange(Lexer.Tokenize("))")); break;
                    case "object_name":
                        repl = Lexer.Tokenize("(select name from sysobjects where id = (");
                        repl.AddRange(args[0]); repl.AddRange(Lexer.Tokenize("))")); break;
                    case "objectproperty":
                        {
                            // A property other than IsView or IsProcedure is tested as IsUserTable
                            // here, while SQL Server answers each property by its own meaning and
                            // gives NULL for one it does not know.
                            string prop = args.Count > 1 && args[1].Count == 1 ? args[1][0].T.ToLowerInvariant() : "isusertable";
                            string code = prop == "isview" ? "2" : prop == "isprocedure" ? "3" : "1"; // object ids carry their type
                            repl = Lexer.Tokenize("((("); repl.AddRange(args[0]); repl.AddRange(Lexer.Tokenize(") % 4) = " + code + ")")); break;
                        }
                    case "db_name": if (args.Count == 0) repl = new List<Tok> { new Tok(TK.Str, curDb) }; break;
                    // These always give dbo here, unlike SQL Server, which names the current user
                    // or login.
                    case "user_name": case "suser_sname": case "system_user": repl = new List<Tok> { new Tok(TK.Str, "dbo") }; break;
                    case "cast":
                        {
                            int d = 0, asAt = -1;
                            for (int j = i + 2; j < close; j++)
                            {
                                if (t[j].Op("(")) d++; else if (t[j].Op(")")) d--;
                                else if (d == 0 && t[j].Is("as")) asAt = j;
                            }
                            if (asAt < 0) break;
                            repl = new List<Tok> { W("tsql_convert"), O("("), new Tok(TK.Str, string.Concat(t.Skip(asAt + 1).Take(close - asAt - 1).Select(x => x.T))), O(",") };
                            repl.AddRange(t.Skip(i + 2).Take(asAt - i - 2)); repl.Add(O(")"));
                            break;
                        }
                    case "convert":
                        {
                            repl = new List<Tok> { W("tsql_convert"), O("("), new Tok(TK.Str, string.Concat(args[0].Select(x => x.T))) };
                            foreach (var a in args.Skip(1)) { repl.Add(O(",")); repl.AddRange(a); }
                            repl.Add(O(")")); break;
                        }
                    // datename goes to the same function as datepart, so it gives a number (3 for
                    // March), while SQL Server's DATENAME gives text such as the month's name.
                    case "datediff": case "dateadd": case "datepart": case "datename":
                        if (args.Count > 0 && args[0].Count == 1 && args[0][0].Name)
                        {
                            repl = new List<Tok> { W(Renames[name]), O("("), new Tok(TK.Str, args[0][0].Low) };
                            repl.AddRange(t.Skip(i + 2 + 1).Take(close - i - 2)); // from the first comma to ')'
                        }
                        break;
                    default:
                        if (Renames.TryGetValue(name, out var nn)) t[i] = W(nn);
                        break;
                }
                if (repl != null) { t.RemoveRange(i, close - i + 1); t.InsertRange(i, repl); i--; }
            }
        }

        static void Top(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int j = i + 1; if (j < t.Count && t[j].Is("distinct", "all")) j++;
                if (j + 1 >= t.Count || !t[j].Is("top")) continue;
                int k = j + 1; List<Tok> cnt;
                if (t[k].Op("(")) { int c = Lexer.Match(t, k); cnt = t.GetRange(k, c - k + 1); k = c + 1; }
                else { cnt = new List<Tok> { t[k] }; k++; }
                bool percent = k < t.Count && t[k].Is("percent"); if (percent) k++;
                if (k + 1 < t.Count && t[k].Is("with") && t[k + 1].Is("ties")) k += 2;
                int d = 0, e = k;
                for (; e < t.Count; e++)
                {
                    if (t[e].Op("(")) d++;
                    else if (t[e].Op(")")) { if (d == 0) break; d--; }
                    else if (d == 0 && t[e].Op(";")) break;
                }
                // TOP n PERCENT is dropped with no limit, so every row comes back, while SQL
                // Server returns that share of rows; WITH TIES is dropped too, so rows tied with
                // the last one are not added.
                if (!percent) { t.Insert(e, W("limit")); t.InsertRange(e + 1, cnt); }
                t.RemoveRange(j, k - j);
            }
        }

        static void Alias(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int j = i + 1; if (j < t.Count && t[j].Is("distinct", "all")) j++;
                int d = 0, start = j;
                for (int k = j; k <= t.Count; k++)
                {
                    bool end = k == t.Count;
                    if (!end)
                    {
                        if (t[k].Op("(")) d++;
                        else if (t[k].Op(")")) { if (d == 0) end = true; else d--; }
                        else if (d == 0 && (t[k].Op(";") || t[k].Is("from", "into", "where", "union", "order", "group", "having", "limit", "except", "intersect"))) end = true;
                    }
                    if (end || (d == 0 && t[k].Op(",")))
                    {
                        if (k - start >= 3 && (t[start].Name || t[start].K == TK.Str) && t[start + 1].Op("="))
                        {
                            var alias = t[start]; t.Insert(k, alias); t.Insert(k, W("as")); t.RemoveRange(start, 2);
                        }
                        if (end) break;
                        start = k + 1;
                    }
                }
            }
        }

        static readonly HashSet<string> Kw = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select","from","where","and","or","not","when","then","else","end","case","as","on","is","like","in","between","exists",
            "distinct","top","by","order","group","having","union","all","values","set","into","join","inner","left","right","outer",
            "cross","full","limit","offset","asc","desc","escape","collate","insert","update","delete","create","table","view","index",
            "default","primary","key","unique","check","references","constraint","except","intersect","return","if","while","print","glob"
        };
        static readonly HashSet<string> ArithOps = new HashSet<string> { "+", "-", "*", "/", "%", ".", "&", "|", "^", "~" };

        static List<Tok> Plus(List<Tok> t)
        {
            var items = new List<List<Tok>>();
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Op("("))
                {
                    int c = Lexer.Match(t, i);
                    var g = new List<Tok> { t[i] }; g.AddRange(Plus(t.GetRange(i + 1, c - i - 1))); g.Add(t[c]);
                    items.Add(g); i = c;
                }
                else if (t[i].Is("case"))
                {
                    int e = i + 1, d = 0, cs = 0;
                    for (; e < t.Count; e++)
                    {
                        if (t[e].Op("(")) d++; else if (t[e].Op(")")) d--;
                        else if (d == 0 && t[e].Is("case")) cs++;
                        else if (d == 0 && t[e].Is("end")) { if (cs == 0) break; cs--; }
                    }
                    if (e >= t.Count) throw new SqlErr("Incorrect syntax: CASE without END.");
                    var g = new List<Tok> { t[i] }; g.AddRange(Plus(t.GetRange(i + 1, e - i - 1))); g.Add(t[e]);
                    items.Add(g); i = e;
                }
                else items.Add(new List<Tok> { t[i] });
            }
            var res = new List<Tok>(); int s = 0;
            for (int i = 0; i <= items.Count; i++)
            {
                bool boundary = i < items.Count && items[i].Count == 1 &&
                    ((items[i][0].K == TK.Op && !ArithOps.Contains(items[i][0].T)) || (items[i][0].K == TK.Word && Kw.Contains(items[i][0].T)));
                // a name right after an operand (and not a function call) is an alias without AS
                if (!boundary && i < items.Count && i > s && items[i].Count == 1 && items[i][0].Name && !(i + 1 < items.Count && items[i + 1][0].Op("(")))
                {
                    var prev = items[i - 1][items[i - 1].Count - 1];
                    boundary = !(prev.K == TK.Op && ArithOps.Contains(prev.T));
                }
                if (i == items.Count || boundary)
                {
                    res.AddRange(Segment(items, s, i));
                    if (i < items.Count) res.AddRange(items[i]);
                    s = i + 1;
                }
            }
            return res;
        }

        static List<Tok> Segment(List<List<Tok>> items, int s, int e)
        {
            var terms = new List<List<Tok>>(); var ops = new List<string>(); var cur = new List<Tok>(); bool plus = false;
            for (int p = s; p < e; p++)
            {
                var it = items[p];
                bool pm = it.Count == 1 && (it[0].Op("+") || it[0].Op("-"));
                bool prevOperand = cur.Count > 0 && !(cur[cur.Count - 1].K == TK.Op && ArithOps.Contains(cur[cur.Count - 1].T));
                if (pm && prevOperand) { terms.Add(cur); ops.Add(it[0].T); plus |= it[0].T == "+"; cur = new List<Tok>(); }
                else cur.AddRange(it);
            }
            terms.Add(cur);
            if (!plus) return terms.Count == 1 ? cur : items.Skip(s).Take(e - s).SelectMany(x => x).ToList();
            var acc = terms[0];
            for (int k = 0; k < ops.Count; k++)
            {
                var n = new List<Tok>();
                if (ops[k] == "+") { n.Add(W("tsql_add")); n.Add(O("(")); n.AddRange(acc); n.Add(O(",")); n.AddRange(terms[k + 1]); n.Add(O(")")); }
                else { n.AddRange(acc); n.Add(O("-")); n.AddRange(terms[k + 1]); }
                acc = n;
            }
            return acc;
        }
    }

    // Values, dates and the functions registered on every SQLite connection.
    static class Fn
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static string DT(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
        static readonly Regex FullDate = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$"); // as getdate() and datetime parameters are stored
        public static bool LooksDateTime(string s) => FullDate.IsMatch(s);
        static readonly Regex DateStart = new Regex(@"^\d{4}-\d{1,2}-\d{1,2}");

        public static bool TryDate(object v, out DateTime d)
        {
            d = default(DateTime);
            if (v is DateTime) { d = (DateTime)v; return true; }
            var s = v as string; if (s == null) return false;
            s = s.Trim();
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" }, Inv, DateTimeStyles.None, out d)) return true;
            return s.Length >= 6 && DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        public static bool IsNum(object v) => v is long || v is double || v is int || v is decimal || v is short || v is byte || v is bool || v is float;

        public static bool TryNum(object v, out double d)
        {
            d = 0;
            if (v is bool) { d = (bool)v ? 1 : 0; return true; }
            if (IsNum(v)) { d = Convert.ToDouble(v, Inv); return true; }
            var s = v as string;
            return s != null && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d);
        }

        public static object ToLong(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is long) return v;
            if (v is double || v is decimal || v is float) return (long)Math.Truncate(Convert.ToDouble(v, Inv));
            if (IsNum(v)) return Convert.ToInt64(v, Inv);
            var s = (v as string ?? v.ToString()).Trim();
            if (s == "") return 0L;
            long l; if (long.TryParse(s, NumberStyles.Integer, Inv, out l)) return l;
            // A fractional string such as '2.7' becomes 2 here, while SQL Server fails to convert
            // a string like '2.7' to int.
            double d; if (double.TryParse(s, NumberStyles.Float, Inv, out d)) return (long)Math.Truncate(d);
            // 'true' and 'false' become 1 and 0 for every integer type here; SQL Server accepts
            // them only when converting to bit.
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
            if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
            throw new SqlErr("Conversion failed when converting the value '" + s + "' to data type int.");
        }

        public static string Str(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is DateTime) return DT((DateTime)v);
            if (v is double) return ((double)v).ToString("0.###############", Inv);
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is byte[]) return BitConverter.ToString((byte[])v).Replace("-", "");
            return Convert.ToString(v, Inv);
        }

        public static string BaseType(string type)
        {
            if (type == null) return "";
            var b = type.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
            int p = b.IndexOf('('); if (p >= 0) b = b.Substring(0, p);
            return b.Trim();
        }

        public static int TypeLen(string type)
        {
            var m = Regex.Match(type ?? "", @"\(\s*(\d+)");
            return m.Success ? int.Parse(m.Groups[1].Value) : (Regex.IsMatch(type ?? "", @"\(\s*max", RegexOptions.IgnoreCase) ? -1 : 0);
        }

        public static bool IsText(string b) => b.Contains("char") || b == "text" || b == "ntext" || b == "sysname" || b == "xml";

        // Converts a value to a declared T-SQL type; returns null for NULL.
        public static object Coerce(object v, string type, int style = -1)
        {
            if (v == null || v is DBNull) return null;
            string b = BaseType(type);
            switch (b)
            {
                case "int": case "bigint": case "smallint": case "tinyint": case "integer": return ToLong(v);
                case "bit": return (long)ToLong(v) != 0 ? 1L : 0L;
                case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney":
                    {
                        // decimal, numeric and money come back as a double, so they lose the exact
                        // precision and scale SQL Server keeps for them.
                        double d; if (TryNum(v, out d)) return d;
                        throw new SqlErr("Error converting data type varchar to " + b + ".");
                    }
                case "datetime": case "smalldatetime": case "datetime2":
                    { DateTime d; if (TryDate(v, out d)) return d; if (IsNum(v)) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v, Inv)); throw new SqlErr("Conversion failed when converting date and/or time from character string."); }
                case "date": { DateTime d; if (TryDate(v, out d)) return d.ToString("yyyy-MM-dd", Inv); throw new SqlErr("Conversion failed when converting date and/or time from character string."); }
                case "uniqueidentifier": return Str(v);
            }
            if (IsText(b))
            {
                string s;
                DateTime d;
                if (style >= 0 && !IsNum(v) && TryDate(v, out d)) s = FormatStyle(d, style);
                else s = Str(v);
                int len = TypeLen(type);
                if (len > 0 && s.Length > len) s = s.Substring(0, len);
                return s;
            }
            return v is DateTime ? (object)DT((DateTime)v) : v;
        }

        static string FormatStyle(DateTime d, int style)
        {
            string f;
            switch (style % 100)
            {
                case 1: f = "MM/dd/yyyy"; break;
                case 2: f = "yyyy.MM.dd"; break;
                case 3: f = "dd/MM/yyyy"; break;
                case 4: f = "dd.MM.yyyy"; break;
                case 5: f = "dd-MM-yyyy"; break;
                // Style 14 gives HH:mm:ss here, while SQL Server's style 14 also appends
                // milliseconds.
                case 8: case 24: case 14: f = "HH:mm:ss"; break;
                case 11: f = "yyyy/MM/dd"; break;
                case 12: f = "yyyyMMdd"; break;
                case 20: f = "yyyy-MM-dd HH:mm:ss"; break;
                case 21: case 25: f = "yyyy-MM-dd HH:mm:ss.fff"; break;
                case 23: f = "yyyy-MM-dd"; break;
                case 26: f = "yyyy-MM-ddTHH:mm:ss.fff"; break;
                // Styles not listed fall back to the yyyy-MM-dd HH:mm:ss.fff form, while SQL
                // Server formats each of its other styles (such as 106 or 113) in that style's own
                // way.
                default: return DT(d);
            }
            if (style < 100 && style != 20 && style != 21 && style != 23 && style != 8 && style != 24 && style != 25) f = f.Replace("yyyy", "yy");
            return d.ToString(f, Inv);
        }

        static bool Null(object[] a) => a.Any(x => x == null || x is DBNull);

        public static object Add(object a, object b)
        {
            if (a == null || a is DBNull || b == null || b is DBNull) return null;
            bool sa = a is string, sb = b is string;
            if (sa && sb) return (string)a + (string)b;
            DateTime d; double n;
            if (sa && IsNum(b) && DateStart.IsMatch((string)a) && TryDate(a, out d)) return DT(d.AddDays(Convert.ToDouble(b, Inv)));
            if (sb && IsNum(a) && DateStart.IsMatch((string)b) && TryDate(b, out d)) return DT(d.AddDays(Convert.ToDouble(a, Inv)));
            // A non-numeric string added to a number is concatenated here ('abc' + 1 gives abc1),
            // while SQL Server tries to convert the string to a number and fails.
            if ((sa && !TryNum(a, out n)) || (sb && !TryNum(b, out n))) return Str(a) + Str(b);
            if (a is byte[] || b is byte[]) return Str(a) + Str(b);
            if (a is long && b is long) return (long)a + (long)b;
            if (sa && b is long && long.TryParse(((string)a).Trim(), out var la)) return la + (long)b;
            if (sb && a is long && long.TryParse(((string)b).Trim(), out var lb)) return (long)a + lb;
            double x, y; TryNum(a, out x); TryNum(b, out y); return x + y;
        }

        public static object Len(object[] a) => Null(a) ? null : (object)(long)Str(a[0]).TrimEnd(' ').Length;

        public static object CharIndex(object[] a)
        {
            if (Null(a)) return null;
            string needle = Str(a[0]), hay = Str(a[1]);
            int start = a.Length > 2 ? Math.Max(1, (int)(long)ToLong(a[2])) : 1;
            if (start > hay.Length + 1) return 0L;
            return (long)(hay.IndexOf(needle, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        }

        public static object Convert3(object[] a)
        {
            if (a.Length < 2 || a[1] == null || a[1] is DBNull) return null;
            int style = a.Length > 2 && !(a[2] is DBNull) ? (int)(long)ToLong(a[2]) : -1;
            var v = Coerce(a[1], Str(a[0]), style);
            return v is DateTime ? DT((DateTime)v) : v;
        }

        static DateTime D(object v) { DateTime d; if (TryDate(v, out d)) return d; throw new SqlErr("Conversion failed when converting date and/or time from character string."); }

        static string Part(string p)
        {
            switch (p)
            {
                case "yy": case "yyyy": case "year": return "year";
                case "qq": case "q": case "quarter": return "quarter";
                case "mm": case "m": case "month": return "month";
                case "dd": case "d": case "day": case "dy": case "y": case "dayofyear": return p == "dy" || p == "y" || p == "dayofyear" ? "dayofyear" : "day";
                case "wk": case "ww": case "week": return "week";
                case "dw": case "weekday": return "weekday";
                case "hh": case "hour": return "hour";
                case "mi": case "n": case "minute": return "minute";
                case "ss": case "s": case "second": return "second";
                case "ms": case "millisecond": return "millisecond";
            }
            return p;
        }

        public static object DatePart(object[] a)
        {
            if (Null(a)) return null;
            var d = D(a[1]);
            switch (Part(Str(a[0]).ToLowerInvariant()))
            {
                case "year": return (long)d.Year;
                case "quarter": return (long)((d.Month - 1) / 3 + 1);
                case "month": return (long)d.Month;
                case "day": return (long)d.Day;
                case "dayofyear": return (long)d.DayOfYear;
                case "week": return (long)((d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1);
                case "weekday": return (long)d.DayOfWeek + 1;
                case "hour": return (long)d.Hour;
                case "minute": return (long)d.Minute;
                case "second": return (long)d.Second;
                default: return (long)d.Millisecond;
            }
        }

        public static object DateDiff(object[] a)
        {
            if (Null(a)) return null;
            DateTime x = D(a[1]), y = D(a[2]);
            switch (Part(Str(a[0]).ToLowerInvariant()))
            {
                case "year": return (long)(y.Year - x.Year);
                case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                case "week": return (long)Math.Floor(((y.Date - x.Date).TotalDays + (int)x.DayOfWeek) / 7.0);
                case "hour": return (long)(Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": return (long)(Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": return (long)(Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                case "millisecond": return (long)(y - x).TotalMilliseconds;
                default: return (long)(y.Date - x.Date).TotalDays;
            }
        }
        static long Trunc(DateTime d, long unit) => d.Ticks / unit * unit;

        public static object DateAdd(object[] a)
        {
            if (Null(a)) return null;
            double n = Convert.ToDouble(ToLong(a[1]), Inv); var d = D(a[2]); int i = (int)n;
            switch (Part(Str(a[0]).ToLowerInvariant()))
            {
                case "year": d = d.AddYears(i); break;
                case "quarter": d = d.AddMonths(3 * i); break;
                case "month": d = d.AddMonths(i); break;
                case "week": d = d.AddDays(7 * n); break;
                case "hour": d = d.AddHours(n); break;
                case "minute": d = d.AddMinutes(n); break;
                case "second": d = d.AddSeconds(n); break;
                case "millisecond": d = d.AddMilliseconds(n); break;
                default: d = d.AddDays(n); break;
            }
            return DT(d);
        }

        public static object ObjName(object v)
        {
            var s = Str(v); if (s == null) return null;
            var parts = s.Split('.').Select(p => p.Trim().Trim('[', ']', '"')).ToArray();
            return parts[parts.Length - 1];
        }

        // Object ids are a hash of the name with the type in the low two bits (1 table, 2 view, 3 procedure).
        public static long ObjId(string name, string type)
        {
            uint h = 2166136261;
            foreach (char c in name.ToLowerInvariant()) { h ^= c; h *= 16777619; }
            // The id follows from the name alone, so the same name always gives the same id, while
            // SQL Server assigns an object's id when the object is created.
            return ((h & 0x0FFFFFFF) + 1000) * 4 + (type == "V" ? 2 : type == "P" ? 3 : 1);
        }

        public static readonly Dictionary<string, int> XTypes = new Dictionary<string, int>
        {
            { "image", 34 }, { "text", 35 }, { "uniqueidentifier", 36 }, { "date", 40 }, { "time", 41 }, { "datetime2", 42 },
            { "tinyint", 48 }, { "smallint", 52 }, { "int", 56 }, { "smalldatetime", 58 }, { "real", 59 }, { "money", 60 },
            { "datetime", 61 }, { "float", 62 }, { "ntext", 99 }, { "bit", 104 }, { "decimal", 106 }, { "numeric", 108 },
            { "smallmoney", 122 }, { "bigint", 127 }, { "varbinary", 165 }, { "varchar", 167 }, { "binary", 173 },
            { "char", 175 }, { "nvarchar", 231 }, { "nchar", 239 }, { "sysname", 231 }
        };
        static readonly Dictionary<string, int> FixedLen = new Dictionary<string, int>
        {
            { "image", 16 }, { "text", 16 }, { "ntext", 16 }, { "uniqueidentifier", 16 }, { "date", 3 }, { "tinyint", 1 }, { "smallint", 2 },
            { "int", 4 }, { "smalldatetime", 4 }, { "real", 4 }, { "money", 8 }, { "datetime", 8 }, { "float", 8 }, { "bit", 1 },
            { "decimal", 9 }, { "numeric", 9 }, { "smallmoney", 4 }, { "bigint", 8 }, { "datetime2", 8 }
        };

        public static string TypeName(string decl) { var b = BaseType(decl); return b == "integer" ? "int" : b == "" ? "nvarchar" : b; }
        public static long XType(string decl) { int x; return XTypes.TryGetValue(TypeName(decl), out x) ? x : 231; }
        public static long ColLen(string decl)
        {
            var b = TypeName(decl); int l;
            if (FixedLen.TryGetValue(b, out l)) return l;
            int n = TypeLen(decl);
            if (n < 0) return -1;
            if (n == 0) n = b.Contains("char") || b.Contains("binary") ? 1 : 4000;
            return b == "nvarchar" || b == "nchar" ? 2 * n : n;
        }

        public static void Register()
        {
            foreach (var t in typeof(Fn).Assembly.GetTypes())
                if (t.IsSubclassOf(typeof(SqliteFunction))) SqliteFunction.RegisterFunction(t);
        }
    }

    [SqliteFunction(Name = "tsql_add", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FAdd : SqliteFunction { public override object Invoke(object[] a) => Fn.Add(a[0], a[1]); }
    [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FLen : SqliteFunction { public override object Invoke(object[] a) => Fn.Len(a); }
    [SqliteFunction(Name = "charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
    class FCharIndex : SqliteFunction { public override object Invoke(object[] a) => Fn.CharIndex(a); }
    [SqliteFunction(Name = "tsql_convert", Arguments = -1, FuncType = FunctionType.Scalar)]
    class FConvert : SqliteFunction { public override object Invoke(object[] a) => Fn.Convert3(a); }
    [SqliteFunction(Name = "year", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FYear : SqliteFunction { public override object Invoke(object[] a) => Fn.DatePart(new object[] { "year", a[0] }); }
    [SqliteFunction(Name = "month", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FMonth : SqliteFunction { public override object Invoke(object[] a) => Fn.DatePart(new object[] { "month", a[0] }); }
    [SqliteFunction(Name = "day", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FDay : SqliteFunction { public override object Invoke(object[] a) => Fn.DatePart(new object[] { "day", a[0] }); }
    [SqliteFunction(Name = "tsql_datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FDatePart : SqliteFunction { public override object Invoke(object[] a) => Fn.DatePart(a); }
    [SqliteFunction(Name = "tsql_datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDateDiff : SqliteFunction { public override object Invoke(object[] a) => Fn.DateDiff(a); }
    [SqliteFunction(Name = "tsql_dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDateAdd : SqliteFunction { public override object Invoke(object[] a) => Fn.DateAdd(a); }
    [SqliteFunction(Name = "tsql_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FLeft : SqliteFunction { public override object Invoke(object[] a) { var s = Fn.Str(a[0]); if (s == null || a[1] is DBNull) return null; int n = (int)(long)Fn.ToLong(a[1]); return s.Substring(0, Math.Max(0, Math.Min(n, s.Length))); } }
    [SqliteFunction(Name = "tsql_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FRight : SqliteFunction { public override object Invoke(object[] a) { var s = Fn.Str(a[0]); if (s == null || a[1] is DBNull) return null; int n = Math.Max(0, Math.Min((int)(long)Fn.ToLong(a[1]), s.Length)); return s.Substring(s.Length - n); } }
    [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
    class FNewId : SqliteFunction { public override object Invoke(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }
    [SqliteFunction(Name = "isnumeric", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FIsNumeric : SqliteFunction { public override object Invoke(object[] a) { double d; return Fn.TryNum(a[0], out d) && !(a[0] is string && ((string)a[0]).Trim() == "") ? 1L : 0L; } }
    [SqliteFunction(Name = "replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FReplicate : SqliteFunction { public override object Invoke(object[] a) { var s = Fn.Str(a[0]); if (s == null) return null; return string.Concat(Enumerable.Repeat(s, Math.Max(0, (int)(long)Fn.ToLong(a[1])))); } }
    [SqliteFunction(Name = "space", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FSpace : SqliteFunction { public override object Invoke(object[] a) => new string(' ', Math.Max(0, (int)(long)Fn.ToLong(a[0]))); }
    [SqliteFunction(Name = "tsql_objname", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FObjName : SqliteFunction { public override object Invoke(object[] a) => Fn.ObjName(a[0]); }
    [SqliteFunction(Name = "tsql_objid", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FObjId : SqliteFunction { public override object Invoke(object[] a) => Fn.ObjId(Fn.Str(a[0]) ?? "", Fn.Str(a[1])); }
    [SqliteFunction(Name = "tsql_xtype", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FXType : SqliteFunction { public override object Invoke(object[] a) => Fn.XType(Fn.Str(a[0])); }
    [SqliteFunction(Name = "tsql_collen", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FColLen : SqliteFunction { public override object Invoke(object[] a) => Fn.ColLen(Fn.Str(a[0])); }
    [SqliteFunction(Name = "tsql_typename", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FTypeName : SqliteFunction { public override object Invoke(object[] a) => Fn.TypeName(Fn.Str(a[0])); }
}
