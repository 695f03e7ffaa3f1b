// Stand-in for Microsoft SQL Server, for the project's tests and example only.
// Listens for TDS on the address given as its first argument, port 1188, and answers what
// System.Data.SqlClient sends: PRELOGIN (no encryption), LOGIN7, SQL batches and sp_executesql RPC calls.
// Each statement is handed on to MariaDB (second argument: a MySqlConnector connection string, whose
// user, password and database each login replaces with its own), after rewriting the T-SQL that the
// project uses: getdate(), CONVERT(varchar(n), x, 112), '+' joining strings, and in the files named
// after it (the schema, sample rows) the types nvarchar, bit, float and IDENTITY(1,1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

class Program
{
    static void Main(string[] args)
    {
        using (var db = new MySqlConnection(args[1]))
        {
            db.Open();
            foreach (string file in args.Skip(2))
                new MySqlCommand(TSql.Schema(TSql.ToMySql(File.ReadAllText(file))), db).ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Parse(args[0]), 1188);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on " + args[0] + ",1188");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, args[1]).Run()) { IsBackground = true }.Start();
        }
    }
}

static class TSql
{
    const string Operand = @"'(?:[^']|'')*'|[\w.@]+\s*\((?:[^()']|'(?:[^']|'')*'|\([^()]*\))*\)|[\w.@]+";
    static readonly Regex Concat = new Regex("(?:" + Operand + @")(?:\s*\+\s*(?:" + Operand + "))+|'(?:[^']|'')*'");
    static readonly Regex Operands = new Regex(Operand);

    public static string ToMySql(string sql)
    {
        sql = Regex.Replace(sql, @"\bgetdate\s*\(\s*\)", "NOW()", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bCONVERT\s*\(\s*n?varchar\s*\(\s*\d+\s*\)\s*,\s*(.+?)\s*,\s*112\s*\)", "DATE_FORMAT($1,'%Y%m%d')", RegexOptions.IgnoreCase);
        return Concat.Replace(sql, m =>
        {
            // Unlike SQL Server, '+' becomes CONCAT only when a quoted literal is among the
            // operands. Two columns joined by '+' are left as they are, and MariaDB adds them as
            // numbers rather than joining them.
            if (!m.Value.Contains('+')) return m.Value;
            var parts = Operands.Matches(m.Value).Select(p => p.Value).ToList();
            return parts.Any(p => p.StartsWith("'")) ? "CONCAT(" + string.Join(",", parts) + ")" : m.Value;
        });
    }

    public static string Schema(string sql)
    {
        sql = Regex.Replace(sql, @"\bnvarchar\b", "varchar", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bbit\b", "tinyint(1)", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bfloat\b", "double", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\bIDENTITY\s*\(\s*1\s*,\s*1\s*\)", "AUTO_INCREMENT", RegexOptions.IgnoreCase);
    }
}

class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string mariaDb;
    readonly MemoryStream reply = new MemoryStream();
    MySqlConnection db;
    int packetSize = 4096;

    public Session(TcpClient client, string mariaDb)
    {
        this.client = client;
        this.mariaDb = mariaDb;
        net = client.GetStream();
    }

    public void Run()
    {
        try
        {
            byte type;
            byte[] data;
            while ((data = Receive(out type)) != null)
            {
                bool rpc = type == 0x03;
                try
                {
                    if (type == 0x12) PreLogin();
                    else if (type == 0x10) Login(data);
                    else if (type == 0x01) Execute(Encoding.Unicode.GetString(data, AllHeaders(data), data.Length - AllHeaders(data)), null, false);
                    else if (rpc) Rpc(data);
                }
                catch (Exception e) when (!(e is IOException))
                {
                    reply.SetLength(0);
                    // Error numbers are MariaDB's own when MariaDB raised the error and 50000
                    // otherwise, so SqlException.Number does not follow SQL Server's numbering.
                    Error(e is MySqlException my ? my.Number : 50000, 16, e.Message);
                    Done(rpc ? 0xFE : 0xFD, 0x02, 0, 0);
                }
                Send();
            }
        }
        catch (IOException) { }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    byte[] Receive(out byte type)
    {
        var message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        do
        {
            if (!ReadFully(header)) return null;
            type = header[0];
            byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadFully(body)) return null;
            message.Write(body, 0, body.Length);
        } while ((header[1] & 0x01) == 0);
        return message.ToArray();
    }

    bool ReadFully(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = net.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Send()
    {
        byte[] all = reply.ToArray();
        reply.SetLength(0);
        int offset = 0;
        do
        {
            int length = Math.Min(packetSize - 8, all.Length - offset);
            bool last = offset + length == all.Length;
            byte[] header = { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, 1, 0 };
            net.Write(header, 0, 8);
            net.Write(all, offset, length);
            offset += length;
        } while (offset < all.Length);
    }

    // ---- writing tokens ----
    void Byte(int b) => reply.WriteByte((byte)b);
    void UShort(int v) { Byte(v); Byte(v >> 8); }
    void Bytes(byte[] b) => reply.Write(b, 0, b.Length);
    void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    void Token(int token, Action body)
    {
        var outer = reply.ToArray();
        reply.SetLength(0);
        body();
        var inner = reply.ToArray();
        reply.SetLength(0);
        Bytes(outer);
        Byte(token);
        UShort(inner.Length);
        Bytes(inner);
    }

    void EnvChange(int type, string newValue, string oldValue) =>
        Token(0xE3, () => { Byte(type); BVarChar(newValue); BVarChar(oldValue); });

    void Done(int token, int status, int curCmd, long count)
    {
        Byte(token);
        UShort(status);
        UShort(curCmd);
        Bytes(BitConverter.GetBytes(count));
    }

    void Error(int number, int severity, string message) => Token(0xAA, () =>
    {
        Bytes(BitConverter.GetBytes(number));
        Byte(1);
        Byte(severity);
        UShort(message.Length);
        Bytes(Encoding.Unicode.GetBytes(message));
        BVarChar("SQL Server stand-in");
        BVarChar("");
        Bytes(BitConverter.GetBytes(1));
    });

    // ---- login ----
    void PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
        byte[] options = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
        Bytes(options);
        Bytes(new byte[] { 11, 0, 0x0C, 0x38, 0, 0 });
        Bytes(new byte[] { 2, 0, 0 });
    }

    void Login(byte[] data)
    {
        byte[] Field(int at) => data.Skip(BitConverter.ToUInt16(data, at)).Take(BitConverter.ToUInt16(data, at + 2) * 2).ToArray();
        string user = Encoding.Unicode.GetString(Field(40)), database = Encoding.Unicode.GetString(Field(68));
        // LOGIN7 carries the password with each byte's halves swapped and then XORed with 0xA5.
        string password = Encoding.Unicode.GetString(Field(44).Select(b => (byte)((b ^ 0xA5) << 4 | (b ^ 0xA5) >> 4)).ToArray());
        packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(data, 8)));
        var builder = new MySqlConnectionStringBuilder(mariaDb) { UserID = user, Password = password, Database = database };
        try
        {
            db = new MySqlConnection(builder.ConnectionString);
            db.Open();
        }
        catch (MySqlException e)
        {
            Error(18456, 14, "Login failed for user '" + user + "'. " + e.Message);
            Done(0xFD, 0x02, 0, 0);
            return;
        }
        EnvChange(1, database, "master");
        Token(0xE3, () => { Byte(7); Byte(Collation.Length); Bytes(Collation); Byte(0); });
        Token(0xAD, () =>
        {
            Byte(1);
            Bytes(new byte[] { 0x74, 0, 0, 0x04 });
            BVarChar("Microsoft SQL Server");
            Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
        });
        EnvChange(4, packetSize.ToString(), packetSize.ToString());
        Done(0xFD, 0, 0, 0);
    }

    static int AllHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    // ---- RPC: sp_executesql @stmt, @params, @name = value ... ----
    void Rpc(byte[] data)
    {
        int at = AllHeaders(data);
        int nameLength = BitConverter.ToUInt16(data, at);
        at += 2;
        // SQL Server runs any procedure named here, but this stub takes only sp_executesql and
        // answers anything else with error 50000.
        if (nameLength != 0xFFFF || BitConverter.ToUInt16(data, at) != 10)
            throw new NotSupportedException("Only sp_executesql is supported.");
        at += 4;
        var values = new List<KeyValuePair<string, object>>();
        while (at < data.Length)
        {
            string name = Encoding.Unicode.GetString(data, at + 1, data[at] * 2);
            at += 1 + data[at] * 2;
            // A parameter whose value is null comes with the default flag, which sp_executesql refuses.
            if ((data[at++] & 0x02) != 0)
                throw new ArgumentException("The parameterized query expects the parameter '" + name + "', which was not supplied.");
            values.Add(new KeyValuePair<string, object>(name, ReadValue(data, ref at)));
        }
        var parameters = values.Skip(2).Select(v => new MySqlParameter(v.Key, v.Value ?? DBNull.Value)).ToArray();
        Execute((string)values[0].Value, parameters, true);
    }

    // The types that SqlClient sends for the DAL's values: nvarchar (ntext for a statement over 4000
    // characters), int and float.
    static object ReadValue(byte[] d, ref int at)
    {
        byte type = d[at++];
        if (type == 0xE7)
        {
            at += 7;
            int length = BitConverter.ToUInt16(d, at);
            at += 2 + (length == 0xFFFF ? 0 : length);
            return length == 0xFFFF ? null : Encoding.Unicode.GetString(d, at - length, length);
        }
        if (type == 0x63)
        {
            at += 9;
            int length = BitConverter.ToInt32(d, at);
            at += 4 + Math.Max(length, 0);
            return length == -1 ? null : Encoding.Unicode.GetString(d, at - length, length);
        }
        // Parameters of other types, such as datetime, bit, decimal or varbinary, are refused
        // here, while SQL Server accepts them.
        if (type != 0x26 && type != 0x6D)
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        int size = d[++at];
        at += 1 + size;
        if (size == 0) return null;
        if (type == 0x6D) return size == 8 ? BitConverter.ToDouble(d, at - size) : BitConverter.ToSingle(d, at - size);
        return size == 8 ? BitConverter.ToInt64(d, at - size) : size == 4 ? BitConverter.ToInt32(d, at - size) : size == 2 ? BitConverter.ToInt16(d, at - size) : d[at - size];
    }

    // ---- running a statement on MariaDB and answering its results ----
    void Execute(string sql, MySqlParameter[] parameters, bool rpc)
    {
        var command = new MySqlCommand(TSql.ToMySql(sql), db);
        if (parameters != null) command.Parameters.AddRange(parameters);
        using (var reader = command.ExecuteReader())
        {
            do
            {
                if (reader.FieldCount == 0) continue;
                var columns = reader.GetColumnSchema();
                Byte(0x81);
                UShort(columns.Count);
                foreach (var column in columns)
                {
                    Bytes(new byte[] { 0, 0, 0, 0, 1, 0 });
                    ColumnType(column.DataType, column.NumericScale ?? 0);
                    BVarChar(column.ColumnName);
                }
                long rows = 0;
                while (reader.Read())
                {
                    Byte(0xD1);
                    for (int i = 0; i < columns.Count; i++)
                        ColumnValue(columns[i].DataType, columns[i].NumericScale ?? 0, reader.GetValue(i));
                    rows++;
                }
                Done(rpc ? 0xFF : 0xFD, 0x11, 0xC1, rows);
            } while (reader.NextResult());
            reader.Close();
            if (reader.RecordsAffected >= 0) Done(rpc ? 0xFF : 0xFD, 0x11, 0xC3, reader.RecordsAffected);
        }
        Done(rpc ? 0xFE : 0xFD, 0, 0, 0);
    }

    void ColumnType(Type type, int scale)
    {
        // Every integer column, 64-bit ones included, is described as a 4-byte int. Every string
        // is described as nvarchar(8000) with one fixed collation, and every decimal with
        // precision 38. SQL Server instead describes each column by its declared type, length and
        // precision.
        if (type == typeof(bool)) Bytes(new byte[] { 0x68, 1 });
        else if (type.IsPrimitive && type != typeof(double) && type != typeof(float)) Bytes(new byte[] { 0x26, 4 });
        else if (type == typeof(double) || type == typeof(float)) Bytes(new byte[] { 0x6D, 8 });
        else if (type == typeof(DateTime)) Bytes(new byte[] { 0x6F, 8 });
        else if (type == typeof(decimal)) Bytes(new byte[] { 0x6A, 17, 38, (byte)scale });
        else { Byte(0xE7); UShort(8000); Bytes(Collation); }
    }

    void ColumnValue(Type type, int scale, object value)
    {
        bool isNull = value is DBNull;
        if (type == typeof(bool)) { Byte(isNull ? 0 : 1); if (!isNull) Byte(Convert.ToBoolean(value) ? 1 : 0); }
        else if (type.IsPrimitive && type != typeof(double) && type != typeof(float)) { Byte(isNull ? 0 : 4); if (!isNull) Bytes(BitConverter.GetBytes(Convert.ToInt32(value))); }
        else if (type == typeof(double) || type == typeof(float)) { Byte(isNull ? 0 : 8); if (!isNull) Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); }
        else if (type == typeof(DateTime))
        {
            Byte(isNull ? 0 : 8);
            if (isNull) return;
            var t = (DateTime)value;
            Bytes(BitConverter.GetBytes((t.Date - new DateTime(1900, 1, 1)).Days));
            Bytes(BitConverter.GetBytes((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3)));
        }
        else if (type == typeof(decimal))
        {
            Byte(isNull ? 0 : 17);
            if (isNull) return;
            decimal d = (decimal)value;
            var unscaled = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, scale));
            Byte(d < 0 ? 0 : 1);
            byte[] magnitude = new byte[16];
            unscaled.ToByteArray().Take(16).ToArray().CopyTo(magnitude, 0);
            Bytes(magnitude);
        }
        else if (isNull) UShort(0xFFFF);
        else
        {
            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value));
            UShort(text.Length);
            Bytes(text);
        }
    }
}
