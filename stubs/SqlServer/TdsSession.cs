// Stand-in for Microsoft SQL Server, written for this project's tests and example.
// One TDS client connection (MS-TDS 7.4: PRELOGIN, LOGIN7, SQL batch, RPC, transaction manager
// requests, attention), served by one PostgreSQL connection through Npgsql.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    sealed class Col { public string Name, PgType; public Type Clr; public byte Tds, Len, Scale; public bool Plp; }
    sealed class Result { public List<Col> Cols; public List<object[]> Rows; public byte CurCmd; public long Count = -1; }
    sealed class Param { public string Name; public object Value; public NpgsqlDbType Type; }
    sealed class TdsError : Exception { public TdsError(string m) : base(m) { } }

    // The token stream of one response; DONE tokens get the MORE flag except the last one.
    sealed class Writer
    {
        readonly MemoryStream ms = new();
        readonly List<int> dones = new();
        public void U8(int v) => ms.WriteByte((byte)v);
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
        public void U64(long v) { U32(v); U32(v >> 32); }
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void BVarChar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public bool HasDone => dones.Count > 0;
        public void Done(int token, int status, int curCmd, long count)
        {
            U8(token); dones.Add((int)ms.Position); U16(status); U16(curCmd); U64(count);
        }
        public void Token(int token, Action body)
        {
            U8(token); int at = (int)ms.Position; U16(0); body();
            int len = (int)ms.Position - at - 2; var buf = ms.GetBuffer();
            buf[at] = (byte)len; buf[at + 1] = (byte)(len >> 8);
        }
        public byte[] ToArray()
        {
            var b = ms.ToArray();
            for (int i = 0; i < dones.Count - 1; i++) b[dones[i]] |= 1;
            return b;
        }
    }

    sealed class TdsSession
    {
        // Chinese_PRC_CI_AS (LCID 0x0804, code page 936): varchar parameters arrive in GBK.
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        static readonly DateTime Base1900 = new(1900, 1, 1);
        readonly TcpClient client;
        readonly Stream net;
        readonly string pgConn;
        readonly int spid;
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        long txId;
        int packetSize = 4096;
        bool textParams;

        public TdsSession(TcpClient c, string pgConnectionString, int id)
        {
            client = c; net = new BufferedStream(c.GetStream(), 65536); pgConn = pgConnectionString; spid = id;
        }

        public void Run()
        {
            try
            {
                byte[] msg;
                while ((msg = Read(out byte type, out byte status)) != null)
                {
                    // A reset here only rolls back an open transaction, whereas SQL Server resets
                    // the whole session state, such as SET options and temporary tables.
                    if ((status & 0x08) != 0 && tx != null) { tx.Rollback(); tx = null; } // RESETCONNECTION
                    try
                    {
                        switch (type)
                        {
                            case 0x12: PreLogin(); break;
                            case 0x10: if (!Login(msg)) return; break;
                            case 0x01: Batch(msg); break;
                            case 0x03: Rpc(msg); break;
                            case 0x0E: Tm(msg); break;
                            // Each request runs to completion before the next message is read, so
                            // an attention is only acknowledged and cancels nothing, unlike SQL
                            // Server.
                            case 0x06: { var w = new Writer(); w.Done(0xFD, 0x20, 0, 0); Send(w); break; } // attention
                            default: throw new TdsError("unsupported TDS message type " + type);
                        }
                    }
                    catch (TdsError e) { var w = new Writer(); Error(w, e, null); w.Done(0xFD, 2, 0, 0); Send(w); }
                    if (pg != null && pg.FullState.HasFlag(System.Data.ConnectionState.Broken)) return;
                }
            }
            catch (Exception e) when (e is not IOException) { Console.WriteLine($"[{spid}] connection dropped: {e.Message}"); }
            catch (IOException) { }
            finally { try { pg?.Dispose(); } catch { } client.Close(); }
        }

        byte[] Read(out byte type, out byte status)
        {
            var hdr = new byte[8];
            var ms = new MemoryStream();
            type = status = 0;
            for (bool first = true; ; first = false)
            {
                if (!Fill(hdr)) return null;
                if (first) { type = hdr[0]; status = hdr[1]; }
                var body = new byte[((hdr[2] << 8) | hdr[3]) - 8];
                if (!Fill(body)) return null;
                ms.Write(body, 0, body.Length);
                if ((hdr[1] & 1) != 0) return ms.ToArray();
            }
        }

        bool Fill(byte[] buf)
        {
            for (int got = 0, n; got < buf.Length; got += n)
                if ((n = net.Read(buf, got, buf.Length - got)) <= 0) return false;
            return true;
        }

        void Send(Writer w)
        {
            var data = w.ToArray();
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                var pk = new byte[n + 8];
                pk[0] = 0x04; pk[1] = (byte)(off + n == data.Length ? 1 : 0);
                pk[2] = (byte)((n + 8) >> 8); pk[3] = (byte)(n + 8); pk[4] = (byte)(spid >> 8); pk[5] = (byte)spid; pk[6] = id++;
                Buffer.BlockCopy(data, off, pk, 8, n);
                net.Write(pk, 0, pk.Length);
                off += n;
            } while (off < data.Length);
            net.Flush();
        }

        void PreLogin()
        {
            // VERSION 8.0.2039, ENCRYPTION = NOT_SUP, INSTOPT = 0, THREADID (empty), MARS = off
            var opts = new (int tok, byte[] data)[] { (0, new byte[] { 8, 0, 0x07, 0xF7, 0, 0 }), (1, new byte[] { 2 }),
                (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
            // Encryption is reported as not supported, so no TLS is negotiated, which a real SQL
            // Server can offer.
            var w = new Writer();
            int off = opts.Length * 5 + 1;
            foreach (var (tok, data) in opts) { w.U8(tok); w.U8(off >> 8); w.U8(off); w.U8(0); w.U8(data.Length); off += data.Length; }
            w.U8(0xFF);
            foreach (var o in opts) w.Bytes(o.data);
            Send(w);
        }

        bool Login(byte[] b)
        {
            packetSize = Math.Clamp(BitConverter.ToInt32(b, 8), 512, 32767);
            string db = Encoding.Unicode.GetString(b, U16(b, 68), U16(b, 70) * 2);
            var w = new Writer();
            // The user name and password in LOGIN7 are never read, so any login succeeds if
            // PostgreSQL accepts the configured connection string. The requested database is only
            // echoed back, not switched to.
            try { pg = new NpgsqlConnection(pgConn); pg.Open(); }
            catch (Exception e)
            {
                Error(w, "Login failed: PostgreSQL: " + e.Message, 18456, 14);
                w.Done(0xFD, 2, 0, 0); Send(w);
                return false;
            }
            EnvStr(w, 1, db.Length > 0 ? db : pg.Database, "master");
            EnvBin(w, 7, Collation, Array.Empty<byte>());
            EnvStr(w, 2, "us_english", "");
            EnvStr(w, 4, packetSize.ToString(), "4096");
            w.Token(0xAD, () =>
            {
                w.U8(1); w.Bytes(new[] { b[7], b[6], b[5], b[4] }); // the client's TDS version
                // Version 8.0 (SQL Server 2000, as MsSql2000Dialect expects): the client then asks for no SQL Server 2005 catalogs.
                w.BVarChar("SQL Server stand-in"); w.Bytes(new byte[] { 8, 0, 0x07, 0xF7 });
            });
            w.Done(0xFD, 0, 0, 0);
            Send(w);
            return true;
        }

        void Batch(byte[] b)
        {
            int p = BitConverter.ToInt32(b, 0); // skip ALL_HEADERS
            string sql = Encoding.Unicode.GetString(b, p, b.Length - p);
            var w = new Writer();
            try
            {
                foreach (var st in SqlRewriter.Rewrite(sql))
                    foreach (var r in RunStatement(st, null)) WriteResult(w, r, 0xFD);
                if (!w.HasDone) w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { Error(w, e, sql); w.Done(0xFD, 2, 0, 0); }
            Send(w);
        }

        void Rpc(byte[] b)
        {
            int p = BitConverter.ToInt32(b, 0);
            var w = new Writer();
            while (p < b.Length)
            {
                int nameLen = U16(b, p), procId = 0;
                string name = null;
                p += 2;
                if (nameLen == 0xFFFF) { procId = U16(b, p); p += 2; }
                else { name = Encoding.Unicode.GetString(b, p, nameLen * 2); p += nameLen * 2; }
                p += 2; // option flags
                var ps = new List<Param>();
                while (p < b.Length && b[p] != 0x80 && b[p] != 0xFF) ps.Add(ReadParam(b, ref p));
                p++; // batch separator
                bool failed = false;
                string text = null;
                try
                {
                    List<Result> results;
                    // Only sp_executesql, given by name or by id 10, and procedures called by name
                    // are handled. Other system procedures called by id, such as sp_prepare, are
                    // rejected here, although SQL Server serves them.
                    if (procId == 10 || string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        text = (string)ps[0].Value;
                        var named = new Dictionary<string, Param>();
                        foreach (var x in ps.Skip(2)) named[x.Name] = x;
                        results = SqlRewriter.Rewrite(text).SelectMany(st => RunStatement(st, named)).ToList();
                    }
                    else if (name != null) results = RunProc(text = name, ps);
                    else throw new TdsError("unsupported system procedure id " + procId);
                    foreach (var r in results) WriteResult(w, r, 0xFF);
                    // The return status is always 0 and output parameters get no RETURNVALUE
                    // tokens, unlike a SQL Server procedure call.
                    w.U8(0x79); w.U32(0); // RETURNSTATUS 0
                }
                catch (Exception e) { Error(w, e, text); failed = true; }
                w.Done(0xFE, failed ? 2 : 0, 0, 0);
            }
            Send(w);
        }

        void Tm(byte[] b)
        {
            int p = BitConverter.ToInt32(b, 0);
            int type = U16(b, p);
            p += 2;
            var w = new Writer();
            try
            {
                // Only begin, commit and rollback are served. The isolation level sent with a
                // begin is not read, and save point and distributed transaction requests are
                // rejected, unlike SQL Server.
                if (type == 5) Begin(w);
                else if (type == 7 || type == 8)
                {
                    var old = BitConverter.GetBytes(txId);
                    var t = tx;
                    tx = null;
                    if (t != null) { if (type == 7) t.Commit(); else t.Rollback(); }
                    EnvBin(w, type == 7 ? 9 : 10, Array.Empty<byte>(), old);
                    p += 1 + b[p] * 2; // transaction name
                    if (p < b.Length && (b[p] & 1) != 0) Begin(w); // fBeginXact
                }
                else throw new TdsError("unsupported transaction manager request " + type);
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { Error(w, e, null); w.Done(0xFD, 2, 0, 0); }
            Send(w);
        }

        void Begin(Writer w)
        {
            if (tx == null) { tx = pg.BeginTransaction(); txId++; }
            EnvBin(w, 8, BitConverter.GetBytes(txId), Array.Empty<byte>());
        }

        List<Result> RunStatement(Statement st, Dictionary<string, Param> named)
        {
            // A SET NOCOUNT ON therefore does not stop row counts from being sent, as it would on
            // SQL Server.
            if (st.Verb == "set") return new List<Result> { new Result() }; // T-SQL session options: nothing to do
            var args = st.Params.Select(n => named != null && named.TryGetValue(n, out var v) ? v
                : throw new TdsError($"Must declare the scalar variable \"@{n}\".")).ToList();
            return Guarded(false, () =>
            {
                var r = Exec(st.Sql, args);
                if (r.Cols != null)
                    foreach (var c in r.Cols)
                        c.Name = c.Name == "?column?" ? "" : c.Name == c.Name.ToLowerInvariant() && st.Names.TryGetValue(c.Name, out var s) ? s : c.Name;
                r.CurCmd = st.Verb switch { "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, "select" => 0xC1, _ => 0 };
                return new List<Result> { r };
            });
        }

        // A stored procedure is a PostgreSQL function of the same name returning refcursor(s):
        // each cursor is fetched as one result set.
        List<Result> RunProc(string name, List<Param> ps)
        {
            var st = SqlRewriter.Rewrite("SELECT * FROM " + name + "(" + string.Join(", ", ps.Select(x => x.Name + " => @" + x.Name)) + ")")[0];
            var args = st.Params.Select(n => ps.First(x => x.Name == n)).ToList();
            return Guarded(true, () =>
            {
                var r = Exec(st.Sql, args);
                var list = new List<Result>();
                if (r.Cols.Count > 0 && r.Cols.All(c => c.PgType == "refcursor"))
                    foreach (var cursor in r.Rows.SelectMany(row => row).Where(v => v != null))
                    {
                        string q = "\"" + cursor.ToString().Replace("\"", "\"\"") + "\"";
                        list.Add(Exec("FETCH ALL FROM " + q, new List<Param>()));
                        Exec("CLOSE " + q, new List<Param>());
                    }
                else if (!r.Cols.All(c => c.PgType == "void")) list.Add(r);
                return list;
            });
        }

        // Runs body as one SQL Server statement: inside a client transaction a failed statement is undone
        // alone (savepoint); needTx gives it a transaction of its own otherwise. String parameters go as
        // PostgreSQL's "unknown" (typed by their context, like a literal) and, where that fails, as text.
        List<Result> Guarded(bool needTx, Func<List<Result>> body)
        {
            try
            {
                for (int attempt = 0; ; attempt++)
                {
                    var own = tx == null && needTx ? pg.BeginTransaction() : null;
                    if (tx != null) Plain("SAVEPOINT tds_statement");
                    try
                    {
                        var r = body();
                        if (own != null) own.Commit(); else if (tx != null) Plain("RELEASE SAVEPOINT tds_statement");
                        return r;
                    }
                    catch (Exception e)
                    {
                        try { if (own != null) own.Rollback(); else if (tx != null) Plain("ROLLBACK TO SAVEPOINT tds_statement; RELEASE SAVEPOINT tds_statement"); }
                        catch { }
                        if (attempt > 0 || !(e is PostgresException { SqlState: "42P18" or "42P08" })) throw;
                        textParams = true;
                    }
                }
            }
            finally { textParams = false; }
        }

        void Plain(string sql) { using var c = new NpgsqlCommand(sql, pg); c.ExecuteNonQuery(); }

        Result Exec(string sql, List<Param> args)
        {
            if (Program.Trace) Console.WriteLine($"[{spid}] {sql}");
            using var cmd = new NpgsqlCommand(sql, pg);
            foreach (var a in args)
                cmd.Parameters.Add(new NpgsqlParameter
                {
                    NpgsqlDbType = a.Type == NpgsqlDbType.Unknown && textParams ? NpgsqlDbType.Text : a.Type,
                    Value = a.Value ?? DBNull.Value
                });
            var r = new Result();
            try
            {
                using var rd = cmd.ExecuteReader();
                if (rd.FieldCount == 0) { rd.Close(); r.Count = rd.RecordsAffected; return r; }
                r.Cols = Enumerable.Range(0, rd.FieldCount).Select(i => new Col
                { Name = rd.GetName(i), PgType = rd.GetDataTypeName(i), Clr = rd.GetFieldType(i) }).ToList();
                r.Rows = new List<object[]>();
                while (rd.Read())
                {
                    var row = new object[rd.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = r.Cols[i].PgType == "void" || rd.IsDBNull(i) ? null : rd.GetValue(i);
                    r.Rows.Add(row);
                }
            }
            catch (PostgresException e) when (Log(e, sql)) { }
            Describe(r);
            return r;
        }

        bool Log(PostgresException e, string sql)
        {
            if (e.SqlState is not ("42P18" or "42P08")) Console.WriteLine($"[{spid}] PostgreSQL error {e.SqlState}: {e.MessageText}\n    in: {sql}");
            return false;
        }

        // Chooses the TDS type of each result column from the CLR type Npgsql reads it as.
        static void Describe(Result r)
        {
            for (int i = 0; i < r.Cols.Count; i++)
            {
                var c = r.Cols[i];
                var t = c.Clr;
                if (t == typeof(short) || t == typeof(int) || t == typeof(long)) { c.Tds = 0x26; c.Len = (byte)(t == typeof(short) ? 2 : t == typeof(int) ? 4 : 8); }
                else if (t == typeof(bool)) { c.Tds = 0x68; c.Len = 1; }
                else if (t == typeof(double) || t == typeof(float)) { c.Tds = 0x6D; c.Len = (byte)(t == typeof(double) ? 8 : 4); }
                else if (t == typeof(decimal))
                {
                    c.Tds = 0x6C; c.Len = 17;
                    // Precision is always 38, and the scale is the largest one among the returned
                    // values rather than the declared scale. For the values 1.5 and 2.25 the
                    // column gets scale 2.
                    c.Scale = (byte)r.Rows.Where(row => row[i] != null).Select(row => (decimal.GetBits((decimal)row[i])[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
                    // A value too large for NUMERIC(38, scale) turns the whole column into a
                    // string column, where SQL Server would still send numeric.
                    if (r.Rows.Any(row => row[i] != null && Mantissa((decimal)row[i], c.Scale) == null)) { c.Clr = typeof(string); i--; }
                }
                else if (t == typeof(DateTime) || t == typeof(DateOnly)) { c.Tds = 0x6F; c.Len = 8; }
                else if (t == typeof(byte[])) { c.Tds = 0xA5; c.Plp = r.Rows.Any(row => row[i] is byte[] v && v.Length > 8000); }
                else
                {
                    // Every other type, such as uuid, is sent as nvarchar text in the invariant
                    // culture, where SQL Server would send its own type, such as uniqueidentifier.
                    c.Tds = 0xE7;
                    foreach (var row in r.Rows)
                        if (row[i] != null && row[i] is not string) row[i] = System.Convert.ToString(row[i], CultureInfo.InvariantCulture);
                    c.Plp = r.Rows.Any(row => row[i] is string s && s.Length > 4000);
                }
            }
        }

        void WriteResult(Writer w, Result r, int token)
        {
            if (r.Cols == null) { w.Done(token, r.Count >= 0 ? 0x10 : 0, r.CurCmd, Math.Max(r.Count, 0)); return; }
            w.U8(0x81); // COLMETADATA
            w.U16(r.Cols.Count);
            foreach (var c in r.Cols)
            {
                // Every column is reported as nullable and carries no other column flags.
                w.U32(0); w.U16(0x0001); w.U8(c.Tds); // user type, flags (nullable), type
                if (c.Tds == 0x6C) { w.U8(17); w.U8(38); w.U8(c.Scale); }
                else if (c.Tds == 0xE7) { w.U16(c.Plp ? 0xFFFF : 8000); w.Bytes(Collation); }
                else if (c.Tds == 0xA5) w.U16(c.Plp ? 0xFFFF : 8000);
                else w.U8(c.Len);
                w.BVarChar(c.Name);
            }
            foreach (var row in r.Rows)
            {
                w.U8(0xD1); // ROW
                for (int i = 0; i < row.Length; i++) WriteValue(w, r.Cols[i], row[i]);
            }
            w.Done(token, 0x10, 0xC1, r.Rows.Count);
        }

        static void WriteValue(Writer w, Col c, object v)
        {
            if (c.Tds == 0xE7 || c.Tds == 0xA5)
            {
                var data = v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                if (!c.Plp) { w.U16(data == null ? 0xFFFF : data.Length); if (data != null) w.Bytes(data); return; }
                if (data == null) { w.U64(-1); return; }
                w.U64(data.Length);
                if (data.Length > 0) { w.U32(data.Length); w.Bytes(data); }
                w.U32(0);
                return;
            }
            if (v == null) { w.U8(0); return; }
            switch (c.Tds)
            {
                case 0x26: { w.U8(c.Len); long n = System.Convert.ToInt64(v); for (int k = 0; k < c.Len; k++) w.U8((int)(n >> (8 * k))); break; }
                case 0x68: w.U8(1); w.U8((bool)v ? 1 : 0); break;
                case 0x6D: w.U8(c.Len); w.Bytes(c.Len == 8 ? BitConverter.GetBytes(System.Convert.ToDouble(v)) : BitConverter.GetBytes((float)v)); break;
                case 0x6C:
                    {
                        w.U8(17); w.U8((decimal)v < 0 ? 0 : 1);
                        w.Bytes(Mantissa((decimal)v, c.Scale));
                        break;
                    }
                case 0x6F:
                    {
                        var dt = v is DateOnly dd ? dd.ToDateTime(TimeOnly.MinValue) : (DateTime)v;
                        if (dt.Kind == DateTimeKind.Utc) dt = dt.ToLocalTime();
                        int days = (dt.Date - Base1900).Days;
                        long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        w.U8(8); w.U32(days); w.U32(ticks);
                        break;
                    }
            }
        }

        // |d| * 10^scale as the 16-byte little-endian integer of a NUMERIC(38, scale) value; null if too large.
        static byte[] Mantissa(decimal d, int scale)
        {
            var bits = decimal.GetBits(d);
            var m = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0])
                    * BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
            var mag = m.ToByteArray(isUnsigned: true);
            if (mag.Length > 16) return null;
            Array.Resize(ref mag, 16);
            return mag;
        }

        Param ReadParam(byte[] b, ref int p)
        {
            var x = new Param();
            int nl = b[p++];
            x.Name = Encoding.Unicode.GetString(b, p, nl * 2).Trim().TrimStart('@').ToLowerInvariant();
            p += nl * 2 + 1; // name, status flags
            byte t = b[p++];
            int size, len, scale = 0;
            switch (t)
            {
                case 0x1F: return x; // NULL
                case 0x30: case 0x32: size = len = 1; break; // tinyint, bit
                case 0x34: size = len = 2; break;
                case 0x38: case 0x3B: case 0x3A: case 0x7A: size = len = 4; break; // int, real, smalldatetime, smallmoney
                case 0x7F: case 0x3E: case 0x3D: case 0x3C: size = len = 8; break; // bigint, float, datetime, money
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: size = b[p++]; len = b[p++]; break;
                case 0x6A: case 0x6C: size = b[p]; scale = b[p + 2]; p += 3; len = b[p++]; break;
                case 0x28: size = 3; len = b[p++]; break; // date
                case 0x2A: size = 8; scale = b[p++]; len = b[p++]; break; // datetime2
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: case 0x63: case 0x23: case 0x22:
                    {
                        bool wide = t == 0xE7 || t == 0xEF || t == 0x63, bin = t == 0xA5 || t == 0xAD || t == 0x22, longLen = t == 0x63 || t == 0x23 || t == 0x22;
                        int max = longLen ? BitConverter.ToInt32(b, p) : U16(b, p);
                        p += longLen ? 4 : 2;
                        int lcid = bin ? 0 : b[p] | b[p + 1] << 8 | (b[p + 2] & 0x0F) << 16;
                        if (!bin) p += 5;
                        byte[] data;
                        if (longLen) { int n = BitConverter.ToInt32(b, p); p += 4; data = n < 0 ? null : b[p..(p += n)]; }
                        else if (max == 0xFFFF) data = ReadPlp(b, ref p);
                        else { int n = U16(b, p); p += 2; data = n == 0xFFFF ? null : b[p..(p += n)]; }
                        x.Type = bin ? NpgsqlDbType.Bytea : NpgsqlDbType.Unknown;
                        x.Value = data == null || bin ? data : wide ? Encoding.Unicode.GetString(data)
                            : Encoding.GetEncoding(lcid == 0x0804 ? 936 : 1252).GetString(data);
                        return x;
                    }
                default: throw new TdsError($"unsupported parameter type 0x{t:X2}");
            }
            x.Type = t switch
            {
                0x30 or 0x34 or 0x38 or 0x7F or 0x26 => size <= 2 ? NpgsqlDbType.Smallint : size == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Bigint,
                0x32 or 0x68 => NpgsqlDbType.Boolean,
                0x3B or 0x3E or 0x6D => size == 4 ? NpgsqlDbType.Real : NpgsqlDbType.Double,
                0x24 => NpgsqlDbType.Uuid,
                0x28 => NpgsqlDbType.Date,
                0x3A or 0x3D or 0x6F or 0x2A => NpgsqlDbType.Timestamp,
                _ => NpgsqlDbType.Numeric, // decimal, numeric, money
            };
            if (len == 0) return x;
            var v = b[p..(p += len)];
            x.Value = t switch
            {
                0x30 => (short)v[0],
                0x32 or 0x68 => v[0] != 0,
                0x24 => new Guid(v),
                0x28 => new DateTime(1, 1, 1).AddDays(v[0] | v[1] << 8 | v[2] << 16),
                0x2A => new DateTime(1, 1, 1).AddDays(v[len - 3] | v[len - 2] << 8 | v[len - 1] << 16)
                        .AddTicks((long)(Int(v, 0, len - 3) * Math.Pow(10, 7 - scale))),
                0x3A or 0x3D or 0x6F when len == 4 => Base1900.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2)),
                0x3A or 0x3D or 0x6F => Base1900.AddDays(BitConverter.ToInt32(v, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (TimeSpan.TicksPerSecond / 300.0))),
                0x3B or 0x3E or 0x6D => len == 4 ? BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0),
                0x3C or 0x7A or 0x6E => (len == 4 ? BitConverter.ToInt32(v, 0) : (long)BitConverter.ToInt32(v, 0) << 32 | BitConverter.ToUInt32(v, 4)) / 10000m,
                0x6A or 0x6C => Dec(v, scale),
                _ => len == 2 ? BitConverter.ToInt16(v, 0) : len == 4 ? BitConverter.ToInt32(v, 0) : (object)BitConverter.ToInt64(v, 0),
            };
            return x;
        }

        static decimal Dec(byte[] v, int scale)
        {
            var m = new byte[16];
            Array.Copy(v, 1, m, 0, v.Length - 1);
            return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), v[0] == 0, (byte)scale);
        }

        static long Int(byte[] v, int from, int count)
        {
            long n = 0;
            for (int k = count - 1; k >= 0; k--) n = n << 8 | v[from + k];
            return n;
        }

        static byte[] ReadPlp(byte[] b, ref int p)
        {
            long total = BitConverter.ToInt64(b, p);
            p += 8;
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = BitConverter.ToInt32(b, p)) != 0; p += n) { p += 4; ms.Write(b, p, n); }
            p += 4;
            return ms.ToArray();
        }

        static int U16(byte[] b, int p) => b[p] | b[p + 1] << 8;

        static void EnvStr(Writer w, int type, string nv, string ov) => w.Token(0xE3, () => { w.U8(type); w.BVarChar(nv); w.BVarChar(ov); });

        static void EnvBin(Writer w, int type, byte[] nv, byte[] ov) =>
            w.Token(0xE3, () => { w.U8(type); w.U8(nv.Length); w.Bytes(nv); w.U8(ov.Length); w.Bytes(ov); });

        void Error(Writer w, Exception e, string sql)
        {
            string msg = e is PostgresException pe ? pe.MessageText + (pe.Detail != null ? " (" + pe.Detail + ")" : "") : e.Message;
            if (e is not PostgresException) Console.WriteLine($"[{spid}] error: {msg}\n    in: {sql}");
            // All errors are sent as number 50000, class 16, whatever PostgreSQL reported, unlike
            // SQL Server's specific error numbers.
            Error(w, msg, 50000, 16);
        }

        static void Error(Writer w, string msg, int number, int cls) => w.Token(0xAA, () =>
        {
            w.U32(number); w.U8(1); w.U8(cls);
            w.USVarChar(msg.Length > 4000 ? msg.Substring(0, 4000) : msg);
            w.BVarChar("stand-in"); w.BVarChar(""); w.U32(1);
        });
    }
}
