// Stand-in for SQL Server: speaks TDS 7.4, as far as Mono's System.Data.SqlClient uses it, on 127.0.0.1
// and hands every statement on to PostgreSQL through Npgsql, which does the real work.
// Usage: TdsServer PORT "PostgreSQL connection string"
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, args[1]).Run());
}

record Param(string Name, object Value, bool Output);

class Session(TcpClient client, string pg)
{
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly Stream net = client.GetStream();
    readonly MemoryStream reply = new();
    BinaryWriter o;
    NpgsqlConnection db;
    byte[] data;
    int p;

    public void Run()
    {
        o = new BinaryWriter(reply);
        using (client)
        using (db = new NpgsqlConnection(pg))
            try
            {
                while (Read() is byte type)
                {
                    if (type == 0x12) o.Write([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2]);
                    else if (type == 0x10) Login();
                    else if (type == 6) Done(0xFD, 0x20, 0, 0);
                    else Request(type == 3);
                    Send();
                }
            }
            catch (EndOfStreamException) { }
            catch (IOException) { }
    }

    byte? Read()
    {
        var body = new MemoryStream();
        var head = new byte[8];
        do
        {
            if (net.ReadAtLeast(head, 8, false) < 8) return null;
            var part = new byte[(head[2] << 8 | head[3]) - 8];
            net.ReadExactly(part);
            body.Write(part);
        } while ((head[1] & 1) == 0);
        data = body.ToArray();
        p = 0;
        return head[0];
    }

    void Send()
    {
        var all = reply.ToArray();
        reply.SetLength(0);
        for (int i = 0; i < all.Length; i += 4088)
        {
            int n = Math.Min(4088, all.Length - i);
            net.Write([4, (byte)(i + n == all.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0]);
            net.Write(all, i, n);
        }
    }

    /// <summary>
    /// Opens the PostgreSQL connection and accepts every login without reading the user name or
    /// password in the packet, whereas SQL Server refuses a wrong login.
    /// </summary>
    void Login()
    {
        db.Open();
        Token(0xE3, () => { o.Write((byte)7); o.Write((byte)5); o.Write(Collation); o.Write((byte)0); });
        Token(0xAD, () => { o.Write([1, 0x74, 0, 0, 4]); BVarChar("PostgreSQL"); o.Write(0); });
        Token(0xE3, () => { o.Write((byte)4); BVarChar("4096"); BVarChar("4096"); });
        Done(0xFD, 0, 0, 0);
    }

    void Request(bool rpc)
    {
        p = BitConverter.ToInt32(data, 0);
        if (!rpc)
        {
            Execute(Encoding.Unicode.GetString(data, p, data.Length - p), [], 0xFD);
            return;
        }
        int length = U16();
        string proc = length == 0xFFFF ? (U16() == 10 ? "sp_executesql" : "?") : Text(length * 2, Encoding.Unicode);
        p += 2;
        var ps = new List<Param>();
        while (p < data.Length)
        {
            string name = Text(data[p++] * 2, Encoding.Unicode);
            bool output = (data[p++] & 1) != 0;
            ps.Add(new Param(name, Value(), output));
        }
        if (proc == "sp_executesql")
            Execute((string)ps[0].Value, ps.Skip(2).ToList(), 0xFF);
        else
            Execute("CALL " + proc + "(" + string.Join(", ", ps.Select(x => x.Name.TrimStart('@') + " => " + x.Name)) + ")",
                ps.Select(x => x.Output ? x with { Value = DBNull.Value } : x).ToList(), 0xFF, ps);
        o.Write((byte)0x79);
        o.Write(0);
        Done(0xFE, 0, 0, 0);
    }

    void Execute(string sql, List<Param> ps, byte done, List<Param> outputs = null)
    {
        sql = Regex.Replace(sql, @"\[(\w+)\]", m => "\"" + m.Groups[1].Value.ToLowerInvariant() + "\"");
        try
        {
            using var cmd = new NpgsqlCommand(sql, db);
            foreach (var x in ps)
                cmd.Parameters.Add(new NpgsqlParameter(x.Name.TrimStart('@'), NpgsqlDbType.Unknown) { Value = Untyped(x.Value) });
            using var r = cmd.ExecuteReader();
            do
            {
                if (r.FieldCount == 0) continue;
                var types = Enumerable.Range(0, r.FieldCount).Select(i => Map(r.GetFieldType(i))).ToArray();
                if (outputs != null)
                {
                    if (r.Read())
                        for (int i = 0; i < outputs.Count; i++)
                        {
                            int c = outputs[i].Output ? r.GetOrdinal(outputs[i].Name.TrimStart('@')) : -1;
                            if (c < 0) continue;
                            o.Write((byte)0xAC);
                            o.Write((ushort)i);
                            BVarChar(outputs[i].Name);
                            o.Write([1, 0, 0, 0, 0, 1, 0]);
                            TypeInfo(types[c]);
                            Write(types[c], r.GetValue(c));
                        }
                    continue;
                }
                o.Write((byte)0x81);
                o.Write((ushort)r.FieldCount);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    o.Write([0, 0, 0, 0, 1, 0]);
                    TypeInfo(types[i]);
                    BVarChar(r.GetName(i));
                }
                long rows = 0;
                for (; r.Read(); rows++)
                {
                    o.Write((byte)0xD1);
                    for (int i = 0; i < r.FieldCount; i++) Write(types[i], r.GetValue(i));
                }
                Done(done, 0x11, 0xC1, rows);
            } while (r.NextResult());
            if (r.RecordsAffected >= 0) Done(done, 0x11, 0, r.RecordsAffected);
            if (done == 0xFD) Done(done, 0, 0, 0);
        }
        catch (NpgsqlException e)
        {
            // Each PostgreSQL error goes back as one error token with the same fixed number, state
            // and class and PostgreSQL's message text, whereas SQL Server sends each error's own
            // number.
            Token(0xAA, () =>
            {
                o.Write(50000);
                o.Write([1, 16]);
                o.Write((ushort)e.Message.Length);
                o.Write(Encoding.Unicode.GetBytes(e.Message));
                o.Write([0, 0]);
                o.Write(1);
            });
            Done(done, 2, 0, 0);
        }
    }

    static object Untyped(object v) => v switch
    {
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        bool b => b ? "1" : "0",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v
    };

    static byte Map(Type t) =>
        t == typeof(int) || t == typeof(short) ? (byte)4 : t == typeof(long) ? (byte)8 : t == typeof(decimal) ? (byte)0x6E
        : t == typeof(double) || t == typeof(float) ? (byte)0x6D : t == typeof(bool) ? (byte)0x68 : t == typeof(DateTime) ? (byte)0x6F : (byte)0xE7;

    void TypeInfo(byte t)
    {
        if (t == 0xE7) { o.Write(t); o.Write((ushort)8000); o.Write(Collation); }
        else if (t <= 8) o.Write([0x26, t]);
        else o.Write([t, t == 0x68 ? (byte)1 : (byte)8]);
    }

    void Write(byte t, object v)
    {
        if (t == 0xE7)
        {
            var b = v is DBNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
            o.Write((ushort)(b?.Length ?? 0xFFFF));
            if (b != null) o.Write(b);
            return;
        }
        if (v is DBNull) { o.Write((byte)0); return; }
        o.Write(t <= 8 ? t : t == 0x68 ? (byte)1 : (byte)8);
        switch (t)
        {
            case 4: o.Write(Convert.ToInt32(v)); break;
            case 8: o.Write(Convert.ToInt64(v)); break;
            case 0x6E:
                long m = (long)Math.Round(Convert.ToDecimal(v) * 10000);
                o.Write((int)(m >> 32));
                o.Write((uint)m);
                break;
            case 0x6D: o.Write(Convert.ToDouble(v)); break;
            case 0x68: o.Write((bool)v); break;
            default:
                var d = (DateTime)v;
                o.Write((d.Date - new DateTime(1900, 1, 1)).Days);
                o.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                break;
        }
    }

    object Value()
    {
        byte t = data[p++];
        if (t is 0xE7 or 0xEF or 0xA7 or 0xAF)
        {
            p += 7;
            int n = U16();
            return n == 0xFFFF ? DBNull.Value : Text(n, t > 0xB0 ? Encoding.Unicode : Encoding.Latin1);
        }
        p += t is 0x6A or 0x6C ? 3 : 1;
        int len = data[p++];
        int at = p;
        p += len;
        if (len == 0) return DBNull.Value;
        switch (t)
        {
            case 0x26: return len == 1 ? data[at] : len == 2 ? BitConverter.ToInt16(data, at) : len == 4 ? BitConverter.ToInt32(data, at) : BitConverter.ToInt64(data, at);
            case 0x68: return data[at] != 0;
            case 0x6D: return len == 4 ? BitConverter.ToSingle(data, at) : BitConverter.ToDouble(data, at);
            case 0x6E: return len == 4 ? BitConverter.ToInt32(data, at) / 10000m : ((long)BitConverter.ToInt32(data, at) << 32 | BitConverter.ToUInt32(data, at + 4)) / 10000m;
            case 0x6F:
                return len == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(data, at)).AddMinutes(BitConverter.ToUInt16(data, at + 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, at)).AddMilliseconds(BitConverter.ToUInt32(data, at + 4) / 0.3);
            default:
                var mantissa = new byte[16];
                Array.Copy(data, at + 1, mantissa, 0, len - 1);
                return new decimal(BitConverter.ToInt32(mantissa, 0), BitConverter.ToInt32(mantissa, 4), BitConverter.ToInt32(mantissa, 8),
                    data[at] == 0, data[at - 2]);
        }
    }

    int U16() { p += 2; return BitConverter.ToUInt16(data, p - 2); }

    string Text(int bytes, Encoding e) { p += bytes; return e.GetString(data, p - bytes, bytes); }

    void BVarChar(string s) { o.Write((byte)s.Length); o.Write(Encoding.Unicode.GetBytes(s)); }

    void Done(byte token, ushort status, ushort command, long rows)
    {
        o.Write(token);
        o.Write(status);
        o.Write(command);
        o.Write(rows);
    }

    void Token(byte token, Action body)
    {
        var saved = o;
        var part = new MemoryStream();
        o = new BinaryWriter(part);
        body();
        o = saved;
        o.Write(token);
        o.Write((ushort)part.Length);
        o.Write(part.ToArray());
    }
}
