// Stand-in for Microsoft SQL Server, which cannot run here. It listens on 127.0.0.1:1433 and
// speaks the part of TDS 7.4 (MS-TDS) that System.Data.SqlClient uses for these callers:
// PRELOGIN (no encryption), LOGIN7, SQL batch and RPC (by procedure name, and sp_executesql), and
// answers with COLMETADATA, ROW, DONE tokens, RETURNSTATUS, RETURNVALUE and ERROR. The SQL itself
// is handed to SQLite (Database.cs). Usage: SqlServer [folder with databases.txt, schema.sql and
// procedimientos/]
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

Database.Folder = args.Length > 0 ? args[0] : AppContext.BaseDirectory;
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client).Run());
}

class Session
{
    const byte Batch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login = 0x10, Prelogin = 0x12;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly TcpClient client;
    readonly NetworkStream stream;
    Database database;

    public Session(TcpClient client)
    {
        this.client = client;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (Receive(out byte type, out byte[] data))
            {
                var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                try
                {
                    switch (type)
                    {
                        case Prelogin: WritePrelogin(w); break;
                        case Login: DoLogin(data, w); break;
                        case Batch: Results(w, database.Execute(Encoding.Unicode.GetString(data, Headers(data), data.Length - Headers(data)), new List<Param>()), 0xFD); break;
                        case Rpc: DoRpc(data, w); break;
                        case Attention: Done(w, 0xFD, DoneAttention, 0, 0); break;
                        // Transaction manager requests, which SqlClient sends for
                        // BeginTransaction, end here as an error. Client-side transactions
                        // therefore fail, unlike on SQL Server.
                        default: throw new SqlError(50000, $"Packet type {type} is not supported");
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                    Error(w, (e as SqlError)?.Number ?? 50000, e.Message);
                    Done(w, type == Rpc ? (byte)0xFE : (byte)0xFD, DoneError, 0, 0);
                }
                Send(((MemoryStream)w.BaseStream).ToArray());
            }
        }
        catch (IOException) { }
        finally { client.Dispose(); }
    }

    bool Receive(out byte type, out byte[] data)
    {
        var message = new MemoryStream();
        type = 0;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) { data = null; return false; }
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(body)) { data = null; return false; }
            message.Write(body);
            if ((header[1] & 0x01) != 0) break;
        }
        data = message.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buffer)
    {
        try { stream.ReadExactly(buffer); return true; }
        catch (EndOfStreamException) { return false; }
    }

    void Send(byte[] payload)
    {
        const int size = 4096 - 8;
        byte packet = 1;
        for (int at = 0; at < payload.Length || at == 0; at += size)
        {
            int length = Math.Min(size, payload.Length - at);
            bool last = at + size >= payload.Length;
            stream.Write(new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 });
            stream.Write(payload, at, length);
            if (last) break;
        }
    }

    static int Headers(byte[] data) => BitConverter.ToInt32(data, 0);

    static void WritePrelogin(BinaryWriter w)
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, MARS; then their data.
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            w.Write(tokens[i]);
            w.Write(BigEndian((ushort)offset));
            w.Write(BigEndian((ushort)options[i].Length));
            offset += options[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var o in options) w.Write(o);
    }

    static byte[] BigEndian(ushort v) => new[] { (byte)(v >> 8), (byte)v };

    void DoLogin(byte[] data, BinaryWriter w)
    {
        // Only the database name is read from LOGIN7: the user name and password are ignored, so
        // any login succeeds, unlike SQL Server, which authenticates them. An empty name is looked
        // up like any other instead of falling back to a default database.
        string name = Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, 68), BitConverter.ToUInt16(data, 70) * 2);
        database = Database.Open(name);
        EnvChange(w, 1, Encoding.Unicode.GetBytes(name), true);
        EnvChange(w, 7, Collation, false);
        EnvChange(w, 4, Encoding.Unicode.GetBytes("4096"), true);
        var ack = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        ack.Write((byte)1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar(ack, "SQL Server stand-in");
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Token(w, 0xAD, ack);
        Done(w, 0xFD, 0, 0, 0);
    }

    static void EnvChange(BinaryWriter w, byte type, byte[] value, bool chars)
    {
        var body = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        body.Write(type);
        body.Write((byte)(chars ? value.Length / 2 : value.Length));
        body.Write(value);
        body.Write((byte)0);
        Token(w, 0xE3, body);
    }

    static void Token(BinaryWriter w, byte token, BinaryWriter body)
    {
        var bytes = ((MemoryStream)body.BaseStream).ToArray();
        w.Write(token);
        w.Write((ushort)bytes.Length);
        w.Write(bytes);
    }

    static void BVarChar(BinaryWriter w, string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }

    static void Error(BinaryWriter w, int number, string message)
    {
        var body = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        body.Write(number);
        // Class is always 16, state always 1, the line number below always 1 and the procedure
        // name empty, whereas SQL Server reports the actual class, state, line and procedure of
        // the error.
        body.Write((byte)1);
        body.Write((byte)16);
        body.Write((ushort)message.Length);
        body.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(body, "127.0.0.1");
        BVarChar(body, "");
        body.Write(1);
        Token(w, 0xAA, body);
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    void DoRpc(byte[] data, BinaryWriter w)
    {
        var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
        r.ReadBytes(Headers(data));
        ushort nameLength = r.ReadUInt16();
        string procedure = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : new string(r.ReadChars(nameLength));
        r.ReadUInt16();
        var ps = new List<Param>();
        while (r.BaseStream.Position < r.BaseStream.Length) ps.Add(ReadParam(r));
        Outcome outcome;
        // Procedure ID 10 (sp_executesql) is the only ID recognised. Any other ID, such as the one
        // for sp_prepexec, is looked up as a procedure file named "#" plus the number, so it fails
        // where SQL Server would run it.
        if (procedure == "#10" || procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            outcome = database.Execute((string)ps[0].Value, ps.Skip(2).ToList());
        else
            outcome = database.Call(procedure, ps);
        Results(w, outcome, 0xFF);
        w.Write((byte)0x79);
        // The return status is always 0, whereas SQL Server sends the value that the procedure's
        // RETURN gives.
        w.Write(0);
        for (int i = 0; i < ps.Count; i++)
            if (ps[i].Output) ReturnValue(w, (ushort)i, ps[i], outcome.Outputs.TryGetValue(Database.Key(ps[i].Name), out var v) ? v : ps[i].Value);
        Done(w, 0xFE, 0, 0xE0, 0);
    }

    static Param ReadParam(BinaryReader r)
    {
        var p = new Param { Name = new string(r.ReadChars(r.ReadByte())) };
        p.Output = (r.ReadByte() & 0x01) != 0;
        p.Type = r.ReadByte();
        long start = r.BaseStream.Position;
        switch (p.Type)
        {
            case 0x26: case 0x68: case 0x6F: p.MaxLen = r.ReadByte(); break;
            case 0x6A: case 0x6C: p.MaxLen = r.ReadByte(); r.ReadByte(); p.Scale = r.ReadByte(); break;
            case 0x28: break;
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: p.MaxLen = r.ReadUInt16(); r.ReadBytes(5); break;
            // Float, datetime2, binary, uniqueidentifier and any other type not listed are refused
            // with an error, whereas SQL Server accepts them.
            default: throw new SqlError(50000, $"Parameter type 0x{p.Type:X2} of {p.Name} is not supported");
        }
        long end = r.BaseStream.Position;
        r.BaseStream.Position = start;
        p.TypeInfo = r.ReadBytes((int)(end - start));
        p.Value = ReadValue(r, p);
        return p;
    }

    static object ReadValue(BinaryReader r, Param p)
    {
        bool text = p.Type == 0xE7 || p.Type == 0xEF || p.Type == 0xA7 || p.Type == 0xAF;
        // Varchar and char values are decoded as Latin-1 regardless of the collation sent with the
        // parameter, whereas SQL Server uses the collation's code page.
        Encoding encoding = p.Type == 0xE7 || p.Type == 0xEF ? Encoding.Unicode : Encoding.Latin1;
        if (text && p.MaxLen == 0xFFFF)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
            var bytes = new MemoryStream();
            for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32()) bytes.Write(r.ReadBytes((int)chunk));
            return encoding.GetString(bytes.ToArray());
        }
        if (text)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? DBNull.Value : encoding.GetString(r.ReadBytes(length));
        }
        int size = r.ReadByte();
        if (size == 0) return DBNull.Value;
        byte[] b = r.ReadBytes(size);
        switch (p.Type)
        {
            case 0x26: return size == 1 ? b[0] : size == 2 ? BitConverter.ToInt16(b) : size == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
            case 0x68: return b[0] != 0 ? 1L : 0L;
            case 0x6A: case 0x6C:
                var magnitude = new BigInteger(b.AsSpan(1), isUnsigned: true);
                // Decimal and numeric values become double, so digits beyond double precision are
                // lost, unlike SQL Server, which keeps them exact.
                return (double)((decimal)magnitude / (decimal)Math.Pow(10, p.Scale)) * (b[0] == 1 ? 1 : -1);
            case 0x6F:
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss.fff");
            default:
                return new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16).ToString("yyyy-MM-dd");
        }
    }

    static void ReturnValue(BinaryWriter w, ushort ordinal, Param p, object value)
    {
        w.Write((byte)0xAC);
        w.Write(ordinal);
        BVarChar(w, p.Name);
        w.Write((byte)0x01);
        w.Write(0);
        w.Write((ushort)0x0001);
        w.Write(p.Type);
        w.Write(p.TypeInfo);
        WriteValue(w, p, value);
    }

    static void WriteValue(BinaryWriter w, Param p, object value)
    {
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        bool isNull = value == null || value == DBNull.Value;
        switch (p.Type)
        {
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                bool wide = p.Type == 0xE7 || p.Type == 0xEF;
                string s = isNull ? null : Convert.ToString(value, inv);
                if (s != null && p.MaxLen != 0xFFFF)
                {
                    int chars = wide ? p.MaxLen / 2 : p.MaxLen;
                    s = s.Length > chars ? s.Substring(0, chars) : p.Type == 0xEF || p.Type == 0xAF ? s.PadRight(chars) : s;
                }
                Text(w, s, p.MaxLen == 0xFFFF, wide ? Encoding.Unicode : Encoding.Latin1);
                break;
            case 0x26:
                if (isNull) { w.Write((byte)0); break; }
                w.Write((byte)p.MaxLen);
                w.Write(BitConverter.GetBytes(Convert.ToInt64(value, inv)), 0, p.MaxLen);
                break;
            case 0x68:
                if (isNull) { w.Write((byte)0); break; }
                w.Write((byte)1);
                w.Write((byte)(Convert.ToBoolean(value is string t ? (object)(t != "0" && t != "") : value, inv) ? 1 : 0));
                break;
            case 0x6A: case 0x6C:
                Decimal(w, isNull ? null : Convert.ToDecimal(value, inv), p.Scale);
                break;
            case 0x6F:
                if (isNull) { w.Write((byte)0); break; }
                var dt = Convert.ToDateTime(value, inv);
                w.Write((byte)8);
                w.Write((int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays);
                w.Write((uint)Math.Round((dt - dt.Date).TotalMilliseconds * 3 / 10));
                break;
            default:
                if (isNull) { w.Write((byte)0); break; }
                int days = (int)(Convert.ToDateTime(value, inv).Date - new DateTime(1, 1, 1)).TotalDays;
                w.Write(new byte[] { 3, (byte)days, (byte)(days >> 8), (byte)(days >> 16) });
                break;
        }
    }

    static void Text(BinaryWriter w, string s, bool plp, Encoding encoding)
    {
        byte[] bytes = s == null ? null : encoding.GetBytes(s);
        if (plp)
        {
            if (bytes == null) { w.Write(ulong.MaxValue); return; }
            w.Write((ulong)bytes.Length);
            if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
            w.Write(0);
            return;
        }
        if (bytes == null) { w.Write((ushort)0xFFFF); return; }
        w.Write((ushort)bytes.Length);
        w.Write(bytes);
    }

    static void Decimal(BinaryWriter w, decimal? value, int scale)
    {
        if (value == null) { w.Write((byte)0); return; }
        decimal scaled = Math.Round(Math.Abs(value.Value) * (decimal)Math.Pow(10, scale));
        var magnitude = BigInteger.Parse(scaled.ToString("F0", System.Globalization.CultureInfo.InvariantCulture));
        var bytes = new byte[16];
        magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
        w.Write((byte)17);
        w.Write((byte)(value.Value < 0 ? 0 : 1));
        w.Write(bytes);
    }

    /// <summary>Writes each result set, then a DONE token (DONEINPROC inside a procedure) for the changes.</summary>
    static void Results(BinaryWriter w, Outcome outcome, byte doneToken)
    {
        foreach (var set in outcome.Sets)
        {
            w.Write((byte)0x81);
            w.Write((ushort)set.Columns.Length);
            var asParams = new Param[set.Columns.Length];
            for (int i = 0; i < set.Columns.Length; i++)
            {
                var c = set.Columns[i];
                bool max = c.Kind == 's' && set.Rows.Any(row => row[i] is string s && s.Length > 4000);
                asParams[i] = c.Kind switch
                {
                    'i' => new Param { Type = 0x26, TypeInfo = new byte[] { 4 }, MaxLen = 4 },
                    'l' => new Param { Type = 0x26, TypeInfo = new byte[] { 8 }, MaxLen = 8 },
                    'd' => new Param { Type = 0x6A, TypeInfo = new byte[] { 17, 38, (byte)c.Scale }, Scale = (byte)c.Scale },
                    _ => new Param { Type = 0xE7, TypeInfo = (max ? new byte[] { 0xFF, 0xFF } : new byte[] { 0x40, 0x1F }).Concat(Collation).ToArray(), MaxLen = max ? 0xFFFF : 8000 },
                };
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write(asParams[i].Type);
                w.Write(asParams[i].TypeInfo);
                BVarChar(w, c.Name);
            }
            foreach (var row in set.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++) WriteValue(w, asParams[i], row[i]);
            }
            Done(w, doneToken, DoneMore | DoneCount, 0xC1, set.Rows.Count);
        }
        if (doneToken == 0xFD)
            Done(w, doneToken, outcome.Changes > 0 ? DoneCount : (ushort)0, 0xC3, outcome.Changes);
        else if (outcome.Changes > 0)
            Done(w, doneToken, DoneMore | DoneCount, 0xC3, outcome.Changes);
    }
}
