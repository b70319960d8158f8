// Stand-in for Microsoft SQL Server, used because SQL Server can't be had here.
// This file: the TDS 7.4 protocol spoken by System.Data.SqlClient (PRELOGIN without encryption,
// LOGIN7, SQL batches, RPC, transaction-manager requests) and the tokens written back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves one client connection over TDS: Run reads whole request messages, answers prelogin
    /// and login itself, and hands SQL batches, RPC calls and transaction-manager requests to a
    /// Session. The Session writes results back through the ISink members, and Flush sends the
    /// tokens buffered in o after each request.
    /// </summary>
    enum Kind { I1, I2, I4, I8, Bit, Flt, Dt, NVar, NMax }

    class RpcParam { public string Name; public byte Status, Type; public int MaxLen; public object Value; }

    // Reads TDS little-endian values from a message.
    class Rd
    {
        readonly byte[] b; public int P;
        public Rd(byte[] b, int p) { this.b = b; P = p; }
        public bool More => P < b.Length;
        public byte B() => b[P++];
        public int U16() { int v = b[P] | b[P + 1] << 8; P += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(b, P); P += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(b, P); P += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, P, r, 0, n); P += n; return r; }
        public string BVar() { int n = B(); var s = Encoding.Unicode.GetString(b, P, n * 2); P += n * 2; return s; }
        public byte[] Plp()
        {
            ulong total = (ulong)I64(); if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true) { int n = I32(); if (n == 0) break; ms.Write(b, P, n); P += n; }
            return ms.ToArray();
        }
    }

    class TdsConn : ISink
    {
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS (code page 936)
        static readonly Dictionary<string, Encoding> encodings = new Dictionary<string, Encoding>();
        readonly TcpClient client; readonly NetworkStream ns; readonly string dataDir, defaultDb;
        string loginDb; Session S; bool inProc; byte packetId;
        readonly MemoryStream o = new MemoryStream();
        const int PacketSize = 4096;

        public TdsConn(TcpClient c, string dataDir, string defaultDb) { client = c; ns = c.GetStream(); this.dataDir = dataDir; this.defaultDb = defaultDb; }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    var msg = ReadMessage(out type, out status);
                    if (msg == null) break;
                    if (S != null && (status & 0x08) != 0) S.Reset(loginDb);
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login(msg)) return; break;
                        case 0x01: Batch(msg); break;
                        case 0x03: Rpc(msg); break;
                        case 0x0E: TransactionManager(msg); break;
                        case 0x06: Done(0xFD, 0x20, 0, 0); break;
                        default: Error("Unsupported TDS request type " + type + "."); Done(0xFD, 2, 0, 0); break;
                    }
                    Flush();
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { try { S?.Close(); } catch { } client.Close(); }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            type = status = 0; var ms = new MemoryStream(); var h = new byte[8]; bool first = true;
            while (true)
            {
                if (!ReadFull(h, 8)) return null;
                if (first) { type = h[0]; status = h[1]; first = false; }
                int len = h[2] << 8 | h[3];
                var body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((h[1] & 1) != 0) return ms.ToArray();
            }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int got = 0;
            while (got < n) { int r = ns.Read(buf, got, n - got); if (r <= 0) return false; got += r; }
            return true;
        }

        void Flush()
        {
            var data = o.ToArray(); o.SetLength(0);
            int pos = 0;
            do
            {
                // Replies are always split into packets of 4096 bytes, whatever size the ENVCHANGE
                // in Login reported, whereas SQL Server uses the negotiated packet size.
                int n = Math.Min(PacketSize - 8, data.Length - pos);
                var pk = new byte[n + 8];
                pk[0] = 4; pk[1] = (byte)(pos + n >= data.Length ? 1 : 0); pk[2] = (byte)((n + 8) >> 8); pk[3] = (byte)(n + 8); pk[6] = ++packetId;
                Array.Copy(data, pos, pk, 8, n);
                ns.Write(pk, 0, pk.Length);
                pos += n;
            } while (pos < data.Length);
        }

        // ---------- writing ----------
        void B(int v) => o.WriteByte((byte)v);
        void U16(int v) { B(v); B(v >> 8); }
        void I32(int v) => Bytes(BitConverter.GetBytes(v));
        void U64(ulong v) => Bytes(BitConverter.GetBytes(v));
        void Bytes(byte[] b) => o.Write(b, 0, b.Length);
        void BVar(string s) { if (s.Length > 255) s = s.Substring(0, 255); B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void LenToken(int tok, Action body)
        {
            B(tok); long p = o.Position; U16(0); body();
            long e = o.Position; o.Position = p; U16((int)(e - p - 2)); o.Position = e;
        }
        void Done(int tok, int status, int cmd, long count) { B(tok); U16(status); U16(cmd); U64((ulong)count); }
        void Msg(int tok, int number, int cls, string text) =>
            LenToken(tok, () => { I32(number); B(1); B(cls); UsVar(text); BVar("localhost"); BVar(""); I32(1); });
        void Error(string text) => Msg(0xAA, 50000, 16, text);
        void Env(int type, Action values) => LenToken(0xE3, () => { B(type); values(); });

        // ---------- ISink ----------
        public void Result(ResultSet rs) { WriteResult(rs); Done(inProc ? 0xFF : 0xFD, 0x11, 0xC1, rs.Rows.Count); }
        public void Count(long n, ushort cmd) => Done(inProc ? 0xFF : 0xFD, 0x11, cmd, n);
        public void Message(string m) => Msg(0xAB, 0, 0, m);
        public void Database(string n, string old) => Env(1, () => { BVar(n); BVar(old); });
        public void Tran(byte type, long desc) => Env(type, () =>
        {
            if (type == 8) { B(8); U64((ulong)desc); B(0); } else { B(0); B(8); U64((ulong)desc); }
        });

        // ---------- login ----------
        void PreLogin()
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS, terminator; then their data.
            int off = 5 * 5 + 1;
            int[][] opts = { new[] { 0, 6 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 3, 0 }, new[] { 4, 1 } };
            foreach (var op in opts) { B(op[0]); B(off >> 8); B(off); B(op[1] >> 8); B(op[1]); off += op[1]; }
            B(0xFF);
            // The encryption option is answered as not supported, so LOGIN7 follows in clear with
            // no TLS handshake, unlike SQL Server, which offers encryption at least for the login.
            Bytes(new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }); B(2); B(0); B(0);
        }

        /// <summary>
        /// Only the database name and packet size are read from LOGIN7; user name and password are
        /// never checked, unlike SQL Server, which rejects a login it cannot authenticate.
        /// </summary>
        bool Login(byte[] m)
        {
            int ibDb = m[68] | m[69] << 8, cchDb = m[70] | m[71] << 8;
            int packet = BitConverter.ToInt32(m, 8);
            string db = cchDb > 0 ? Encoding.Unicode.GetString(m, ibDb, cchDb * 2) : defaultDb;
            try { S = new Session(dataDir, db) { Out = this }; }
            catch (Exception e) { Msg(0xAA, 4060, 11, Session.ErrText(e)); Done(0xFD, 2, 0, 0); Flush(); return false; }
            loginDb = S.Db;
            Database(S.Db, "master");
            Env(7, () => { B(5); Bytes(Collation); B(0); });
            LenToken(0xAD, () => { B(1); Bytes(new byte[] { 0x74, 0, 0, 4 }); BVar("Microsoft SQL Server"); Bytes(new byte[] { 16, 0, 0x07, 0xD0 }); });
            string ps = (packet > 0 ? packet : 4096).ToString(CultureInfo.InvariantCulture);
            Env(4, () => { BVar(ps); BVar(ps); });
            Done(0xFD, 0, 0, 0);
            return true;
        }

        static int SkipHeaders(byte[] m) => m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;

        // ---------- requests ----------
        void Batch(byte[] m)
        {
            int p = SkipHeaders(m);
            string sql = Encoding.Unicode.GetString(m, p, m.Length - p);
            inProc = false;
            try { S.RunBatch(sql, new Scope()); Done(0xFD, 0, 0, 0); }
            catch (Exception e) { Fail(e, 0xFD); }
        }

        void Fail(Exception e, int tok)
        {
            if (!(e is SqlErr || e is Mono.Data.Sqlite.SqliteException)) Console.Error.WriteLine(e);
            Error(Session.ErrText(e)); Done(tok, 2, 0, 0);
        }

        void TransactionManager(byte[] m)
        {
            var r = new Rd(m, SkipHeaders(m));
            int req = r.U16();
            inProc = false;
            try
            {
                switch (req)
                {
                    case 5: S.Begin(); break;
                    case 7: case 8:
                        {
                            string name = r.BVar(); int flags = r.B();
                            if (req == 7) S.Commit(); else S.Rollback(name);
                            if ((flags & 1) != 0) S.Begin();
                            break;
                        }
                    case 9: S.Save(r.BVar()); break;
                    default: throw new SqlErr("Unsupported transaction manager request " + req + ".");
                }
                Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { Fail(e, 0xFD); }
        }

        void Rpc(byte[] m)
        {
            var r = new Rd(m, SkipHeaders(m));
            int nameLen = r.U16(); string proc = null; int procId = 0;
            if (nameLen == 0xFFFF) procId = r.U16();
            else { proc = Encoding.Unicode.GetString(r.Bytes(nameLen * 2)); }
            r.U16(); // option flags
            var prms = new List<RpcParam>();
            inProc = true;
            try
            {
                while (r.More && m[r.P] != 0x80 && m[r.P] != 0xFF)
                {
                    var p = new RpcParam { Name = r.BVar(), Status = r.B() };
                    p.Value = ReadValue(r, out p.Type, out p.MaxLen);
                    prms.Add(p);
                }
                if (procId == 10 || string.Equals(proc, "sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    var sc = new Scope();
                    foreach (var d in Session.ParseParams(prms.Count > 1 ? Fn.Str(prms[1].Value) : "")) sc.V[d.Name] = new Variable { Type = d.Type };
                    foreach (var p in prms.Skip(2))
                    {
                        Variable v;
                        if (!sc.V.TryGetValue(p.Name, out v)) sc.V[p.Name] = v = new Variable();
                        v.Value = v.Type == null ? p.Value : Fn.Coerce(p.Value, v.Type);
                    }
                    S.RunBatch(Fn.Str(prms[0].Value) ?? "", sc);
                    int ord = 2;
                    foreach (var p in prms.Skip(2)) { if ((p.Status & 1) != 0) ReturnValue(ord, p, sc.V[p.Name].Value); ord++; }
                }
                else if (proc == null) throw new SqlErr("Unsupported system procedure id " + procId + ".");
                else
                {
                    var args = prms.Select(p => new Arg { Name = p.Name == "" ? null : p.Name, Value = p.Value, Output = (p.Status & 1) != 0 }).ToList();
                    object status;
                    var outs = S.CallProc(proc, args, out status);
                    B(0x79); I32((int)(long)status);
                    for (int i = 0; i < prms.Count; i++)
                        if ((prms[i].Status & 1) != 0) { object v; outs.TryGetValue(args[i].Name ?? "", out v); ReturnValue(i, prms[i], v); }
                }
                Done(0xFE, 0, 0, 0);
            }
            catch (Exception e) { Fail(e, 0xFE); }
            finally { inProc = false; }
        }

        void ReturnValue(int ordinal, RpcParam p, object value)
        {
            Kind k;
            switch (p.Type)
            {
                case 0x30: k = Kind.I1; break;
                case 0x34: k = Kind.I2; break;
                case 0x38: k = Kind.I4; break;
                case 0x7F: k = Kind.I8; break;
                case 0x26: k = p.MaxLen == 1 ? Kind.I1 : p.MaxLen == 2 ? Kind.I2 : p.MaxLen == 8 ? Kind.I8 : Kind.I4; break;
                case 0x32: case 0x68: k = Kind.Bit; break;
                case 0x3B: case 0x3E: case 0x6D: case 0x6A: case 0x6C: case 0x6E: case 0x3C: case 0x7A: k = Kind.Flt; break;
                case 0x3A: case 0x3D: case 0x6F: case 0x28: case 0x2A: k = Kind.Dt; break;
                default: k = Kind.NVar; break;
            }
            object v;
            try { v = Conv(k, value); } catch { k = Kind.NVar; v = Fn.Str(value); }
            if (k == Kind.NVar && v != null && ((string)v).Length > 4000) k = Kind.NMax;
            B(0xAC); U16(ordinal); BVar(p.Name); B(1); I32(0); U16(1);
            TypeInfo(k); Value(k, v);
        }

        // ---------- result sets ----------
        static Kind FromDecl(string decl)
        {
            switch (Fn.BaseType(decl))
            {
                case "int": case "integer": return Kind.I4;
                case "smallint": return Kind.I2;
                case "tinyint": return Kind.I1;
                case "bigint": return Kind.I8;
                case "bit": case "boolean": return Kind.Bit;
                // Date, smalldatetime and datetime2 columns go out as datetime and are clamped to
                // 1753 in Value. Decimal, numeric and money go out as an 8-byte float. SQL Server
                // instead keeps each declared type, so fractions finer than datetime, earlier
                // dates and precision beyond a double are lost here.
                case "datetime": case "date": case "smalldatetime": case "datetime2": return Kind.Dt;
                case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney": case "double": return Kind.Flt;
                default: return Kind.NVar;
            }
        }

        static Kind FromValues(IEnumerable<object> vals)
        {
            var nn = vals.Where(v => v != null).ToList();
            if (nn.Count == 0) return Kind.NVar;
            if (nn.All(v => v is long || v is int)) return nn.All(v => Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue) ? Kind.I4 : Kind.I8;
            if (nn.All(v => v is long || v is int || v is double || v is decimal || v is float)) return Kind.Flt;
            if (nn.All(v => v is bool)) return Kind.Bit;
            if (nn.All(v => v is DateTime || v is string && Fn.LooksDateTime((string)v))) return Kind.Dt;
            return Kind.NVar;
        }

        static object Conv(Kind k, object v)
        {
            if (v == null) return null;
            switch (k)
            {
                case Kind.I1: case Kind.I2: case Kind.I4: case Kind.I8: return Fn.ToLong(v);
                case Kind.Bit: return (long)Fn.ToLong(v) != 0 ? 1L : 0L;
                case Kind.Flt: { double d; if (Fn.TryNum(v, out d)) return d; throw new FormatException(); }
                case Kind.Dt: { DateTime d; if (Fn.TryDate(v, out d)) return d; throw new FormatException(); }
                default: return Fn.Str(v);
            }
        }

        static bool Fits(Kind k, long l) =>
            k == Kind.I1 ? l >= 0 && l <= 255 : k == Kind.I2 ? l >= short.MinValue && l <= short.MaxValue : k == Kind.I4 ? l >= int.MinValue && l <= int.MaxValue : true;

        void WriteResult(ResultSet rs)
        {
            int n = rs.Names.Length; var kinds = new Kind[n];
            for (int c = 0; c < n; c++)
            {
                var k = string.IsNullOrEmpty(rs.Types[c]) ? FromValues(rs.Rows.Select(r => r[c])) : FromDecl(rs.Types[c]);
                var conv = new object[rs.Rows.Count];
                try { for (int i = 0; i < conv.Length; i++) conv[i] = Conv(k, rs.Rows[i][c]); }
                catch (Exception) { k = Kind.NVar; for (int i = 0; i < conv.Length; i++) conv[i] = Fn.Str(rs.Rows[i][c]); }
                if (k <= Kind.I8 && conv.Any(v => v != null && !Fits(k, (long)v))) k = conv.All(v => v == null || Fits(Kind.I4, (long)v)) ? Kind.I4 : Kind.I8;
                if (k == Kind.NVar && conv.Any(v => v != null && ((string)v).Length > 4000)) k = Kind.NMax;
                for (int i = 0; i < conv.Length; i++) rs.Rows[i][c] = conv[i];
                kinds[c] = k;
            }
            B(0x81); U16(n);
            for (int c = 0; c < n; c++)
            {
                // an expression without an alias has no column name, as in SQL Server
                string name = rs.Names[c] ?? "";
                if (string.IsNullOrEmpty(rs.Types[c]) && !System.Text.RegularExpressions.Regex.IsMatch(name, @"^(?!\d+$)[\p{L}\p{N}_#@][\p{L}\p{N}_#@$]*$")) name = "";
                // Each column is flagged nullable with user type 0 whatever its definition,
                // whereas SQL Server reports the column's real nullability.
                I32(0); U16(1); TypeInfo(kinds[c]); BVar(name);
            }
            foreach (var row in rs.Rows) { B(0xD1); for (int c = 0; c < n; c++) Value(kinds[c], row[c]); }
        }

        void TypeInfo(Kind k)
        {
            switch (k)
            {
                case Kind.I1: B(0x26); B(1); break;
                case Kind.I2: B(0x26); B(2); break;
                case Kind.I4: B(0x26); B(4); break;
                case Kind.I8: B(0x26); B(8); break;
                case Kind.Bit: B(0x68); B(1); break;
                case Kind.Flt: B(0x6D); B(8); break;
                case Kind.Dt: B(0x6F); B(8); break;
                // Every string column is described as nvarchar(4000), or nvarchar(max) past 4000
                // characters, with the one fixed collation. SQL Server instead reports the
                // declared type, such as varchar or char, and its declared length.
                case Kind.NVar: B(0xE7); U16(8000); Bytes(Collation); break;
                case Kind.NMax: B(0xE7); U16(0xFFFF); Bytes(Collation); break;
            }
        }

        static readonly DateTime Epoch = new DateTime(1900, 1, 1);

        void Value(Kind k, object v)
        {
            if (v == null)
            {
                if (k == Kind.NVar) U16(0xFFFF); else if (k == Kind.NMax) U64(ulong.MaxValue); else B(0);
                return;
            }
            switch (k)
            {
                case Kind.I1: B(1); B((int)(long)v); break;
                case Kind.I2: B(2); U16((int)(long)v); break;
                case Kind.I4: B(4); I32((int)(long)v); break;
                case Kind.I8: B(8); U64((ulong)(long)v); break;
                case Kind.Bit: B(1); B((int)(long)v); break;
                case Kind.Flt: B(8); Bytes(BitConverter.GetBytes((double)v)); break;
                case Kind.Dt:
                    {
                        var d = (DateTime)v;
                        if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                        int days = (int)(d.Date - Epoch).TotalDays;
                        long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        B(8); I32(days); I32((int)ticks);
                        break;
                    }
                case Kind.NVar: { var b = Encoding.Unicode.GetBytes((string)v); U16(b.Length); Bytes(b); break; }
                case Kind.NMax:
                    {
                        var b = Encoding.Unicode.GetBytes((string)v);
                        U64((ulong)b.Length); if (b.Length > 0) { I32(b.Length); Bytes(b); } I32(0);
                        break;
                    }
            }
        }

        // ---------- RPC parameter values ----------
        static Encoding Enc(byte[] coll)
        {
            string key = coll == null ? "" : BitConverter.ToString(coll);
            lock (encodings)
            {
                Encoding e;
                if (encodings.TryGetValue(key, out e)) return e;
                int cp = 1252;
                try
                {
                    if (coll != null && coll[4] == 0) cp = CultureInfo.GetCultureInfo(coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16).TextInfo.ANSICodePage;
                    e = Encoding.GetEncoding(cp);
                }
                catch { e = Encoding.GetEncoding(1252); }
                return encodings[key] = e;
            }
        }

        static object Money(long raw) => raw / 10000m;
        static DateTime Dt8(Rd r) { int days = r.I32(); int ticks = r.I32(); return Epoch.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3)); }
        static DateTime Dt4(Rd r) { int days = r.U16(); int mins = r.U16(); return Epoch.AddDays(days).AddMinutes(mins); }
        static DateTime Date3(Rd r) { int d = r.B() | r.B() << 8 | r.B() << 16; return new DateTime(1, 1, 1).AddDays(d); }
        static long Money8(Rd r) { long hi = r.I32(); long lo = (uint)r.I32(); return hi << 32 | lo; }

        static object ReadValue(Rd r, out byte type, out int maxLen)
        {
            type = r.B(); maxLen = 0;
            switch (type)
            {
                case 0x1F: return null;
                case 0x30: return (long)r.B();
                case 0x32: return (long)r.B();
                case 0x34: return (long)(short)r.U16();
                case 0x38: return (long)r.I32();
                case 0x7F: return r.I64();
                case 0x3B: return (double)BitConverter.ToSingle(r.Bytes(4), 0);
                case 0x3E: return BitConverter.ToDouble(r.Bytes(8), 0);
                case 0x3C: return Money(Money8(r));
                case 0x7A: return Money(r.I32());
                case 0x3D: return Dt8(r);
                case 0x3A: return Dt4(r);
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        maxLen = r.B(); int len = r.B();
                        if (len == 0) return null;
                        switch (type)
                        {
                            case 0x26: return len == 1 ? r.B() : len == 2 ? (short)r.U16() : len == 4 ? r.I32() : r.I64();
                            case 0x68: return r.B() != 0 ? 1L : 0L;
                            case 0x6D: return len == 4 ? BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
                            case 0x6E: return Money(len == 4 ? r.I32() : Money8(r));
                            case 0x6F: return len == 4 ? Dt4(r) : Dt8(r);
                            default: return new Guid(r.Bytes(16)).ToString().ToUpperInvariant();
                        }
                    }
                case 0x6A: case 0x6C:
                    {
                        maxLen = r.B(); r.B(); int scale = r.B(); int len = r.B();
                        if (len == 0) return null;
                        bool neg = r.B() == 0; var mag = r.Bytes(len - 1);
                        var m = new byte[16]; Array.Copy(mag, m, Math.Min(16, mag.Length));
                        if (BitConverter.ToInt32(m, 12) == 0)
                            return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), neg, (byte)scale);
                        double d = 0; for (int i = 15; i >= 0; i--) d = d * 256 + m[i];
                        return (neg ? -d : d) / Math.Pow(10, scale);
                    }
                case 0x28: { int len = r.B(); return len == 0 ? null : (object)Date3(r).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = r.B(); int len = r.B();
                        if (len == 0) return null;
                        int tb = scale <= 2 ? 3 : scale <= 4 ? 4 : 5; long tv = 0;
                        for (int i = 0; i < tb; i++) tv |= (long)r.B() << (8 * i);
                        var time = TimeSpan.FromTicks(tv * (long)Math.Pow(10, 7 - scale));
                        if (type == 0x29) return time.ToString();
                        var date = Date3(r); if (type == 0x2B) r.U16();
                        return date + time;
                    }
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    {
                        maxLen = r.U16();
                        byte[] coll = type == 0xA5 || type == 0xAD ? null : r.Bytes(5);
                        byte[] data;
                        if (maxLen == 0xFFFF) data = r.Plp();
                        else { int len = r.U16(); data = len == 0xFFFF ? null : r.Bytes(len); }
                        if (data == null) return null;
                        if (coll == null) return data;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Enc(coll).GetString(data);
                    }
                case 0x23: case 0x63: case 0x22:
                    {
                        maxLen = r.I32();
                        byte[] coll = type == 0x22 ? null : r.Bytes(5);
                        int len = r.I32();
                        if (len == -1) return null;
                        var data = r.Bytes(len);
                        return type == 0x22 ? (object)data : type == 0x63 ? Encoding.Unicode.GetString(data) : Enc(coll).GetString(data);
                    }
                default: throw new SqlErr("Unsupported parameter type 0x" + type.ToString("X2") + ".");
            }
        }
    }
}
