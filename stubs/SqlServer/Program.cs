// 替身：SQL Server。只说 System.Data.SqlClient 用到的那点 TDS（PRELOGIN、LOGIN7、SQL_BATCH），
// 把每个批处理原样交给 PostgreSQL（Npgsql）执行，再把结果写成 TDS 令牌。
// 登录的数据库（Initial Catalog）即同名的 PostgreSQL 数据库。不做 RPC、事务、T-SQL 翻译。
// 用法：SqlServer [端口]；端口也可由环境变量 JJGZ_SQLPORT 给出（默认 14330），
// PostgreSQL 在 127.0.0.1:JJGZ_PGPORT（默认 55432），用户 postgres。
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("JJGZ_SQLPORT") ?? "14330");
string pgport = Environment.GetEnvironmentVariable("JJGZ_PGPORT") ?? "55432";
var sources = new ConcurrentDictionary<string, NpgsqlDataSource>();
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server 替身：127.0.0.1:{port} -> PostgreSQL 127.0.0.1:{pgport}");
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    client.NoDelay = true;
    _ = Serve(client);
}

async Task Serve(TcpClient client)
{
    using (client)
    using (NetworkStream stream = client.GetStream())
    {
        string db = "";
        try
        {
            while (true)
            {
                (int type, byte[] msg) = await ReadMessage(stream);
                if (msg == null) return;
                var w = new MemoryStream();
                if (type == 0x12) // PRELOGIN：VERSION，ENCRYPTION = 0x02（不支持）
                    w.Write([0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 0x10, 0, 0, 0, 0, 0, 0x02]);
                else if (type == 0x10) // LOGIN7
                {
                    // The login is accepted without checking user name or password, and only the
                    // database name is read; SQL Server authenticates, and also sends ENVCHANGE
                    // tokens this stub omits.
                    db = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 68), BitConverter.ToUInt16(msg, 70) * 2);
                    byte[] name = Encoding.Unicode.GetBytes("SqlServer");
                    w.WriteByte(0xAD);
                    w.Write(BitConverter.GetBytes((ushort)(10 + name.Length)));
                    w.Write([0x01, 0x74, 0x00, 0x00, 0x04, (byte)(name.Length / 2)]);
                    w.Write(name);
                    w.Write([1, 0, 0, 0]);
                    Done(w, 0, 0);
                }
                else if (type == 0x01) // SQL_BATCH：跳过 ALL_HEADERS
                {
                    int skip = BitConverter.ToInt32(msg, 0);
                    await Run(w, db, Encoding.Unicode.GetString(msg, skip, msg.Length - skip));
                }
                else if (type == 0x06) // ATTENTION
                    Done(w, 0x20, 0);
                else return;
                await Send(stream, w.ToArray());
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
    }
}

// 一个消息可能跨多个包：拼到状态含 0x01 为止
async Task<(int, byte[])> ReadMessage(NetworkStream stream)
{
    var msg = new MemoryStream();
    byte[] header = new byte[8];
    while (true)
    {
        try { await stream.ReadExactlyAsync(header); }
        catch (EndOfStreamException) { return (0, null); }
        byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
        await stream.ReadExactlyAsync(body);
        msg.Write(body);
        if ((header[1] & 0x01) != 0) return (header[0], msg.ToArray());
    }
}

// 回答类型 0x04，每包最多 4096 字节
async Task Send(NetworkStream stream, byte[] data)
{
    int pos = 0;
    byte id = 1;
    do
    {
        int n = Math.Min(4096 - 8, data.Length - pos);
        int len = n + 8;
        byte[] packet = new byte[len];
        packet[0] = 0x04;
        packet[1] = (byte)(pos + n == data.Length ? 0x01 : 0x00);
        packet[2] = (byte)(len >> 8);
        packet[3] = (byte)len;
        packet[6] = id++;
        Array.Copy(data, pos, packet, 8, n);
        await stream.WriteAsync(packet);
        pos += n;
    } while (pos < data.Length);
}

// 借一个池中连接执行，读完整个结果、归还连接后再回答
async Task Run(MemoryStream w, string db, string sql)
{
    try
    {
        var columns = new List<(string name, Type type)>();
        var rows = new List<object[]>();
        int affected;
        await using (NpgsqlConnection con = await Source(db).OpenConnectionAsync())
        await using (var cmd = new NpgsqlCommand(sql, con))
        await using (NpgsqlDataReader r = await cmd.ExecuteReaderAsync())
        {
            for (int i = 0; i < r.FieldCount; i++) columns.Add((r.GetName(i), r.GetFieldType(i)));
            while (await r.ReadAsync())
            {
                object[] row = new object[r.FieldCount];
                r.GetValues(row);
                rows.Add(row);
            }
            affected = r.RecordsAffected;
        }
        if (columns.Count == 0)
        {
            Done(w, affected >= 0 ? 0x10 : 0, Math.Max(affected, 0));
            return;
        }
        // COLMETADATA
        byte[] scales = new byte[columns.Count];
        w.WriteByte(0x81);
        w.Write(BitConverter.GetBytes((ushort)columns.Count));
        for (int i = 0; i < columns.Count; i++)
        {
            w.Write([0, 0, 0, 0, 0x01, 0x00]);
            Type t = columns[i].type;
            if (t == typeof(int) || t == typeof(short)) w.Write([0x26, 4]);
            else if (t == typeof(long)) w.Write([0x26, 8]);
            else if (t == typeof(decimal))
            {
                foreach (object[] row in rows)
                    if (row[i] is decimal d) scales[i] = Math.Max(scales[i], d.Scale);
                // Decimal columns always report precision 38 and a scale taken from the largest
                // scale among the returned values, where SQL Server reports the column's declared
                // precision and scale.
                w.Write([0x6A, 0x11, 38, scales[i]]);
            }
            else if (t == typeof(DateTime)) w.Write([0x2A, 0x07]);
            else w.Write([0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34]);
            Name(w, columns[i].name);
        }
        foreach (object[] row in rows)
        {
            w.WriteByte(0xD1);
            for (int i = 0; i < row.Length; i++) Value(w, row[i], columns[i].type, scales[i]);
        }
        Done(w, 0x10, rows.Count);
    }
    catch (NpgsqlException e)
    {
        // ERROR，然后 DONE 状态 0x02
        byte[] text = Encoding.Unicode.GetBytes(e.Message);
        w.WriteByte(0xAA);
        w.Write(BitConverter.GetBytes((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + 2 * "SqlServer".Length + 1 + 4)));
        // Every PostgreSQL error is reported as error number 50000 with state 1 and severity 16,
        // not the specific number SQL Server would give.
        w.Write(BitConverter.GetBytes(50000));
        w.Write([1, 16]);
        w.Write(BitConverter.GetBytes((ushort)(text.Length / 2)));
        w.Write(text);
        Name(w, "SqlServer");
        w.Write([0, 1, 0, 0, 0]);
        Done(w, 0x02, 0);
    }
}

NpgsqlDataSource Source(string db) => sources.GetOrAdd(db, name => NpgsqlDataSource.Create(new NpgsqlConnectionStringBuilder
{
    Host = "127.0.0.1",
    Port = int.Parse(pgport),
    Username = "postgres",
    Database = name,
}.ConnectionString));

void Value(MemoryStream w, object v, Type t, byte scale)
{
    bool isNull = v is DBNull;
    if (t == typeof(int) || t == typeof(short) || t == typeof(long))
    {
        int size = t == typeof(long) ? 8 : 4;
        w.WriteByte((byte)(isNull ? 0 : size));
        if (!isNull) w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, size);
    }
    else if (t == typeof(decimal))
    {
        if (isNull) { w.WriteByte(0); return; }
        decimal d = (decimal)v;
        decimal m = decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, scale));
        int[] bits = decimal.GetBits(m);
        w.Write([0x11, (byte)(d >= 0 ? 1 : 0)]);
        for (int i = 0; i < 3; i++) w.Write(BitConverter.GetBytes(bits[i]));
        w.Write(new byte[4]);
    }
    else if (t == typeof(DateTime))
    {
        if (isNull) { w.WriteByte(0); return; }
        DateTime dt = (DateTime)v;
        w.WriteByte(8);
        w.Write(BitConverter.GetBytes(dt.TimeOfDay.Ticks), 0, 5);
        w.Write(BitConverter.GetBytes((int)(dt.Ticks / TimeSpan.TicksPerDay)), 0, 3);
    }
    else if (isNull) w.Write([0xFF, 0xFF]);
    else
    {
        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v));
        w.Write(BitConverter.GetBytes((ushort)text.Length));
        w.Write(text);
    }
}

// B_VARCHAR：1 字节字符数 + UTF-16LE
void Name(MemoryStream w, string name)
{
    w.WriteByte((byte)name.Length);
    w.Write(Encoding.Unicode.GetBytes(name));
}

// DONE：状态、当前命令、行数
void Done(MemoryStream w, int status, long count)
{
    w.WriteByte(0xFD);
    w.Write(BitConverter.GetBytes((ushort)status));
    w.Write([0, 0]);
    w.Write(BitConverter.GetBytes(count));
}
