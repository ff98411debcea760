// Stand-in for Microsoft SQL Server, for this project's tests and example only (SQL Server can't be
// had here). It speaks TDS 7.4 on loopback to System.Data.SqlClient and hands every call on to
// MariaDB through MySqlConnector: an RPC of procedure X runs MariaDB procedure X with the
// parameters bound by name, and the result sets, output parameters and return status (the
// procedure's last parameter, OUT ReturnValue) go back as SQL Server would send them. It also
// answers the system procedures the project's code calls (the one behind
// SqlCommandBuilder.DeriveParameters, sp_databases, sp_executesql) and, as the SQL Server Browser
// would, a browse request on UDP. A SQL login opens MariaDB with that login; a Windows (SSPI) login,
// whose Kerberos ticket comes from the local realm of stubs/krb5-realm.sh, is accepted as it is
// and uses the Windows-login account. No encryption, no transactions, no T-SQL.
// Settings (environment): SQLSERVER_PORT (1433), SQLBROWSER_PORT (1434), MARIADB_PORT (3306),
// MARIADB_WINDOWS_USER and MARIADB_WINDOWS_PASSWORD.
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

static class Program
{
    public static int Port;
    public static string MariaDbPort, WindowsUser, WindowsPassword;

    static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

    static void Main()
    {
        Port = int.Parse(Setting("SQLSERVER_PORT", "1433"));
        MariaDbPort = Setting("MARIADB_PORT", "3306");
        WindowsUser = Setting("MARIADB_WINDOWS_USER", "windows");
        WindowsPassword = Setting("MARIADB_WINDOWS_PASSWORD", "");
        new Thread(() => Browser(int.Parse(Setting("SQLBROWSER_PORT", "1434")))) { IsBackground = true }.Start();

        var listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{Port}");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    // SQL Server Browser: CLNT_BCAST_EX (2) and CLNT_UCAST_EX (3) get this one default instance.
    static void Browser(int port)
    {
        using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        byte[] text = Encoding.ASCII.GetBytes($"ServerName;localhost;InstanceName;MSSQLSERVER;IsClustered;No;Version;11.0.0.0;tcp;{Port};;");
        byte[] reply = [0x05, (byte)text.Length, (byte)(text.Length >> 8), .. text];
        while (true)
        {
            IPEndPoint from = null;
            byte[] request = udp.Receive(ref from);
            // Only requests 2 and 3 get a reply here. A CLNT_UCAST_INST (4) or DAC request is
            // ignored, unlike the SQL Server Browser, which answers those too.
            if (request.Length > 0 && (request[0] == 2 || request[0] == 3))
                udp.Send(reply, reply.Length, from);
        }
    }
}

// One client connection: its TDS messages and the MariaDB connection behind it.
class Session(TcpClient client)
{
    const byte TYPE_BATCH = 0x01, TYPE_RPC = 0x03, TYPE_ATTENTION = 0x06, TYPE_LOGIN = 0x10, TYPE_PRELOGIN = 0x12;
    const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTENTION = 0x20;

    readonly NetworkStream stream = client.GetStream();
    MySqlConnection db;
    int packetSize = 4096;
    byte packetId;

    public void Run()
    {
        try
        {
            for (var (type, data) = ReadMessage(); data != null; (type, data) = ReadMessage())
            {
                var response = new TokenWriter();
                switch (type)
                {
                    case TYPE_PRELOGIN: Send(PreloginResponse()); continue;
                    case TYPE_LOGIN: if (!Login(data, response)) { Send(response); return; } break;
                    case TYPE_RPC: Rpc(new TdsReader(data), response); break;
                    case TYPE_BATCH:
                        var batch = new TdsReader(data);
                        batch.SkipAllHeaders();
                        Execute(response, () => RunText(response, batch.Chars((data.Length - batch.Position) / 2), []), 0xFD);
                        break;
                    case TYPE_ATTENTION: response.Done(0xFD, DONE_ATTENTION, 0); break;
                    default: response.Error(50000, 16, $"The SQL Server stand-in does not take TDS messages of type {type}."); response.Done(0xFD, DONE_ERROR, 0); break;
                }
                Send(response);
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.WriteLine(e); }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    (byte, byte[]) ReadMessage()
    {
        var message = new MemoryStream();
        byte type = 0;
        byte[] header = new byte[8];
        do
        {
            if (stream.ReadAtLeast(header, 8, false) < 8)
                return (0, null);
            type = header[0];
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 0x01) == 0);
        return (type, message.ToArray());
    }

    void Send(TokenWriter tokens) => Send(tokens.ToArray());

    void Send(byte[] payload)
    {
        int size = packetSize - 8, offset = 0;
        do
        {
            int length = Math.Min(size, payload.Length - offset);
            bool last = offset + length == payload.Length;
            byte[] packet = [0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0, .. payload.AsSpan(offset, length)];
            stream.Write(packet);
            offset += length;
        } while (offset < payload.Length);
    }

    // PRELOGIN: version 11.0, encryption not supported, no instance, no MARS.
    static byte[] PreloginResponse()
    {
        (byte token, byte[] value)[] options = [(0, [11, 0, 0, 0, 0, 0]), (1, [2]), (2, [0]), (3, []), (4, [0])];
        var w = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, value) in options)
        {
            w.Write([token, (byte)(offset >> 8), (byte)offset, 0, (byte)value.Length]);
            offset += value.Length;
        }
        w.WriteByte(0xFF);
        foreach (var (_, value) in options)
            w.Write(value);
        return w.ToArray();
    }

    bool Login(byte[] data, TokenWriter response)
    {
        string Field(int at) => Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, at), BitConverter.ToUInt16(data, at + 2) * 2);
        // The client's packet size is taken as sent, with no check, unlike SQL Server, which keeps
        // it between 512 and 32767.
        packetSize = BitConverter.ToInt32(data, 8);
        bool integrated = (data[25] & 0x80) != 0;
        string user = Field(40), database = Field(68);
        // The password is sent with each byte's nibbles swapped and XORed with 0xA5.
        string password = Encoding.Unicode.GetString(data.AsSpan(BitConverter.ToUInt16(data, 44), BitConverter.ToUInt16(data, 46) * 2)
            .ToArray().Select(b => (byte)((b ^ 0xA5) >> 4 | ((b ^ 0xA5) & 0x0F) << 4)).ToArray());
        var builder = new MySqlConnectionStringBuilder
        {
            Server = "127.0.0.1",
            Port = uint.Parse(Program.MariaDbPort),
            UserID = integrated ? Program.WindowsUser : user,
            Password = integrated ? Program.WindowsPassword : password,
            Database = database,
            AllowUserVariables = true,
        };
        try
        {
            db = new MySqlConnection(builder.ConnectionString);
            db.Open();
        }
        catch (MySqlException e)
        {
            // The MariaDB reason is appended to the message here, unlike SQL Server, whose login
            // failure message to the client leaves the reason out.
            response.Error(18456, 14, $"Login failed for user '{(integrated ? "(Windows)" : user)}'. {e.Message}");
            response.Done(0xFD, DONE_ERROR, 0);
            return false;
        }
        response.EnvChange(1, database, "master");
        response.EnvChange(7, [(byte)TokenWriter.Collation.Length, .. TokenWriter.Collation], [0]);
        response.EnvChange(4, packetSize.ToString(), "4096");
        byte[] program = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        response.Byte(0xAD);
        response.UShort((ushort)(10 + program.Length));
        response.Bytes([1, 0x74, 0x00, 0x00, 0x04, (byte)(program.Length / 2), .. program, 11, 0, 0, 0]);
        response.Done(0xFD, 0, 0);
        return true;
    }

    record Parameter(string Name, bool Output, object Value, int Ordinal);

    void Rpc(TdsReader r, TokenWriter response)
    {
        r.SkipAllHeaders();
        ushort nameLength = r.UShort();
        // Only procedure id 10 is recognized. Any other id, such as sp_prepare or sp_execute,
        // becomes a call to a procedure named "unknown procedure id" and fails, whereas SQL Server
        // runs them.
        string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "unknown procedure id") : r.Chars(nameLength);
        r.UShort();   // option flags
        var parameters = new List<Parameter>();
        while (!r.End)
        {
            string name = r.Chars(r.Byte());
            bool output = (r.Byte() & 0x01) != 0;
            parameters.Add(new Parameter(name, output, r.Value(), parameters.Count));
        }
        // "[db].[sys].[sp_x]", "dbo.x" and "x" all name procedure x.
        procedure = procedure.Split('.')[^1].Trim('[', ']');
        object Get(string name) => parameters.Find(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
        Execute(response, procedure.ToLowerInvariant() switch
        {
            "sp_procedure_params_100_managed" => () => ProcedureParameters(response, (string)Get("@procedure_name")),
            "sp_databases" => () => RunText(response, "SELECT SCHEMA_NAME AS DATABASE_NAME, NULL AS DATABASE_SIZE, NULL AS REMARKS FROM information_schema.SCHEMATA " +
                                                      "WHERE SCHEMA_NAME NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys') ORDER BY SCHEMA_NAME", []),
            "sp_executesql" => () => RunText(response, (string)parameters[0].Value, parameters.Skip(2)),   // statement, declarations, values
            _ => () => CallProcedure(response, procedure, parameters),
        }, 0xFE);
    }

    // Runs one request; a MariaDB error (SIGNAL included) goes back as an error the client raises.
    static void Execute(TokenWriter response, Action run, byte doneToken)
    {
        ushort status = 0;
        try
        {
            run();
        }
        catch (Exception e)
        {
            // Every error goes back as number 50000, severity 16, so SqlException.Number is always
            // 50000 here. SQL Server gives each error its own number, for example 2627 for a
            // duplicate key.
            response.Error(50000, 16, e.Message);
            status = DONE_ERROR;
        }
        response.Done(doneToken, status, 0);
    }

    void CallProcedure(TokenWriter response, string procedure, List<Parameter> sent)
    {
        var command = new MySqlCommand(procedure, db) { CommandType = CommandType.StoredProcedure };
        foreach (var (name, mode, _, _) in ProcedureParameterList(procedure))
        {
            var value = sent.Find(p => p.Name.TrimStart('@').Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
            command.Parameters.Add(new MySqlParameter(name, value ?? DBNull.Value)
            {
                Direction = mode == "IN" ? ParameterDirection.Input : mode == "OUT" ? ParameterDirection.Output : ParameterDirection.InputOutput,
            });
        }
        using (var reader = command.ExecuteReader())
            WriteResults(response, reader, 0xFF);

        // OUT ReturnValue is the return status; every other output goes back to the caller's Output parameter.
        var returnValue = command.Parameters.Cast<MySqlParameter>().FirstOrDefault(p => p.ParameterName == "ReturnValue" && p.Direction != ParameterDirection.Input);
        // A return status is sent only when the procedure has a non-null OUT ReturnValue. SQL
        // Server sends one after every procedure run by RPC.
        if (returnValue != null && returnValue.Value is not DBNull)
        {
            response.Byte(0x79);
            response.Int(Convert.ToInt32(returnValue.Value));
        }
        foreach (var p in sent.Where(p => p.Output))
        {
            var value = command.Parameters.Cast<MySqlParameter>().FirstOrDefault(m => m.ParameterName.Equals(p.Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase))?.Value ?? DBNull.Value;
            // The type sent comes from the value, not from the caller's declared type. A string
            // output is always nvarchar(max) and a decimal becomes float, whereas SQL Server
            // returns the declared type.
            var type = TokenWriter.WireType(value is DBNull ? p.Value?.GetType() ?? typeof(string) : value.GetType());
            response.Byte(0xAC);
            response.UShort((ushort)p.Ordinal);
            response.BVarChar(p.Name);
            response.Bytes([0x01, 0, 0, 0, 0, 0x01, 0]);   // output parameter, user type 0, nullable
            response.TypeInfo(type);
            response.Value(type, value);
        }
    }

    List<(string Name, string Mode, string DataType, long? Length)> ProcedureParameterList(string procedure)
    {
        var command = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH FROM information_schema.PARAMETERS " +
                                       "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @procedure AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", db);
        command.Parameters.AddWithValue("@procedure", procedure);
        var list = new List<(string, string, string, long?)>();
        using var reader = command.ExecuteReader();
        while (reader.Read())
            list.Add((reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.IsDBNull(3) ? null : reader.GetInt64(3)));
        return list;
    }

    // What SqlCommandBuilder.DeriveParameters reads: the return value, then each parameter in order,
    // its direction (1 in, 2 in/out, 3 out, 4 return) and its SqlDbType.
    void ProcedureParameters(TokenWriter response, string procedure)
    {
        var columns = new[] { ("PARAMETER_NAME", typeof(string)), ("PARAMETER_TYPE", typeof(short)), ("MANAGED_DATA_TYPE", typeof(short)),
                              ("CHARACTER_MAXIMUM_LENGTH", typeof(int)), ("NUMERIC_PRECISION", typeof(short)), ("NUMERIC_SCALE", typeof(short)) };
        // Precision and scale are 0 for every parameter, and a decimal is reported as Float. SQL
        // Server reports each parameter's declared type, precision and scale.
        var rows = new List<object[]> { new object[] { "@RETURN_VALUE", (short)4, (short)SqlDbType.Int, null, (short)10, (short)0 } };
        foreach (var (name, mode, dataType, length) in ProcedureParameterList(procedure))
        {
            var type = dataType switch
            {
                "char" when length == 36 => SqlDbType.UniqueIdentifier,
                "int" or "mediumint" => SqlDbType.Int,
                "bigint" => SqlDbType.BigInt,
                "smallint" => SqlDbType.SmallInt,
                "tinyint" or "bit" => SqlDbType.Bit,
                "datetime" or "timestamp" or "date" => SqlDbType.DateTime,
                "double" or "float" or "decimal" => SqlDbType.Float,
                "binary" or "varbinary" or "tinyblob" or "blob" or "mediumblob" or "longblob" => SqlDbType.VarBinary,
                _ => SqlDbType.NVarChar,
            };
            object size = length == null ? null : length > 4000 ? -1 : (int)length;
            rows.Add([(object)("@" + name), (short)(mode == "IN" ? 1 : mode == "INOUT" ? 2 : 3), (short)type, size, (short)0, (short)0]);
        }
        response.Rows(columns, rows);
        response.Done(0xFF, DONE_MORE | DONE_COUNT, rows.Count);
    }

    // T-SQL can't be run here: a batch or sp_executesql statement is MariaDB SQL, with @name parameters.
    void RunText(TokenWriter response, string text, IEnumerable<Parameter> parameters)
    {
        var command = new MySqlCommand(text, db);
        foreach (var p in parameters)
            command.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
        using var reader = command.ExecuteReader();
        WriteResults(response, reader, 0xFF);
    }

    static void WriteResults(TokenWriter response, MySqlDataReader reader, byte doneToken)
    {
        do
        {
            if (reader.FieldCount == 0)
                continue;
            var columns = Enumerable.Range(0, reader.FieldCount).Select(i => (reader.GetName(i), reader.GetFieldType(i))).ToArray();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            response.Rows(columns, rows);
            response.Done(doneToken, DONE_MORE | DONE_COUNT, rows.Count);
        } while (reader.NextResult());
    }
}

// Reads a TDS request: little-endian numbers, UTF-16 text and typed parameter values.
class TdsReader(byte[] data)
{
    public int Position;
    public bool End => Position >= data.Length;
    public byte Byte() => data[Position++];
    public ushort UShort() { Position += 2; return BitConverter.ToUInt16(data, Position - 2); }
    public byte[] Take(int count) { Position += count; return data[(Position - count)..Position]; }
    public string Chars(int count) => Encoding.Unicode.GetString(Take(count * 2));
    public void SkipAllHeaders() => Position += BitConverter.ToInt32(data, Position);

    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6F: case 0x6D: case 0x24:   // INTN BITN DATETIMN FLTN GUIDN
                Byte();
                byte[] v = Take(Byte());
                return v.Length == 0 ? null : type switch
                {
                    0x26 => v.Length switch { 1 => v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => (object)BitConverter.ToInt64(v) },
                    0x68 => v[0] != 0,
                    0x6F => v.Length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2))
                                          : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3)),
                    0x6D => v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v),
                    _ => new Guid(v),
                };
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:   // NVARCHAR NCHAR VARCHAR CHAR, with a collation
            case 0xA5: case 0xAD:                         // VARBINARY BINARY
                bool max = UShort() == 0xFFFF;
                if (type != 0xA5 && type != 0xAD)
                    Take(5);
                byte[] bytes = max ? PartiallyLengthPrefixed() : UShort() is var length && length == 0xFFFF ? null : Take(length);
                return bytes == null ? null : type switch { 0xE7 or 0xEF => Encoding.Unicode.GetString(bytes), 0xA7 or 0xAF => Encoding.Latin1.GetString(bytes), _ => bytes };
            default:
                // DECIMALN, MONEYN, DATE, DATETIME2 and the other types not listed above are
                // refused here, though SQL Server takes them.
                throw new NotSupportedException($"The SQL Server stand-in does not take parameters of TDS type 0x{type:X2}.");
        }
    }

    // A (max) value: total length (all ones for NULL), then chunks, each with its length, ending with 0.
    byte[] PartiallyLengthPrefixed()
    {
        if (BitConverter.ToUInt64(Take(8)) == ulong.MaxValue)
            return null;
        var value = new MemoryStream();
        for (int chunk = BitConverter.ToInt32(Take(4)); chunk > 0; chunk = BitConverter.ToInt32(Take(4)))
            value.Write(Take(chunk));
        return value.ToArray();
    }
}

// Writes the TDS tokens of a response.
class TokenWriter
{
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];   // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream buffer = new();
    public byte[] ToArray() => buffer.ToArray();
    public void Byte(byte value) => buffer.WriteByte(value);
    public void Bytes(byte[] value) => buffer.Write(value);
    public void UShort(ushort value) => Bytes(BitConverter.GetBytes(value));
    public void Int(int value) => Bytes(BitConverter.GetBytes(value));
    public void BVarChar(string text) { Byte((byte)text.Length); Bytes(Encoding.Unicode.GetBytes(text)); }

    public void Done(byte token, ushort status, long count)
    {
        Byte(token);
        UShort(status);
        UShort(0);
        Bytes(BitConverter.GetBytes(count));
    }

    public void Error(int number, byte severity, string message)
    {
        byte[] text = Encoding.Unicode.GetBytes(message), server = Encoding.Unicode.GetBytes("localhost");
        Byte(0xAA);
        UShort((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
        Int(number);
        Bytes([1, severity, (byte)message.Length, (byte)(message.Length >> 8), .. text, (byte)(server.Length / 2), .. server, 0]);
        // The state, class and line are always 1, and the procedure name is always empty. SQL
        // Server fills in the procedure and line where the error arose.
        Int(1);
    }

    public void EnvChange(byte type, string newValue, string oldValue) =>
        EnvChange(type, [(byte)newValue.Length, .. Encoding.Unicode.GetBytes(newValue)], [(byte)oldValue.Length, .. Encoding.Unicode.GetBytes(oldValue)]);

    // The values come with their length prefixes.
    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(0xE3);
        UShort((ushort)(1 + newValue.Length + oldValue.Length));
        Bytes([type, .. newValue, .. oldValue]);
    }

    // The types values travel as: the .NET type of a MariaDB value mapped to one SQL Server type.
    public static Type WireType(Type type) => type switch
    {
        _ when type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(bool) || type == typeof(DateTime)
            || type == typeof(Guid) || type == typeof(byte[]) || type == typeof(string) || type == typeof(double) => type,
        _ when type == typeof(sbyte) || type == typeof(byte) || type == typeof(ushort) => typeof(short),
        _ when type == typeof(uint) => typeof(long),
        _ when type == typeof(float) || type == typeof(decimal) || type == typeof(ulong) => typeof(double),
        _ => typeof(string),
    };

    public void TypeInfo(Type type)
    {
        if (type == typeof(string)) Bytes([0xE7, 0xFF, 0xFF, .. Collation]);                   // nvarchar(max)
        else if (type == typeof(byte[])) Bytes([0xA5, 0xFF, 0xFF]);                          // varbinary(max)
        else if (type == typeof(bool)) Bytes([0x68, 1]);
        else if (type == typeof(DateTime)) Bytes([0x6F, 8]);
        else if (type == typeof(Guid)) Bytes([0x24, 16]);
        else if (type == typeof(double)) Bytes([0x6D, 8]);
        else Bytes([0x26, (byte)(type == typeof(long) ? 8 : type == typeof(short) ? 2 : 4)]);   // int, bigint, smallint
    }

    public void Value(Type type, object value)
    {
        bool isNull = value == null || value is DBNull;
        if (type == typeof(string) || type == typeof(byte[]))
        {
            if (isNull) { Bytes(BitConverter.GetBytes(ulong.MaxValue)); return; }
            byte[] bytes = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value));
            Bytes(BitConverter.GetBytes((ulong)bytes.Length));
            if (bytes.Length > 0) { Int(bytes.Length); Bytes(bytes); }
            Int(0);
            return;
        }
        if (isNull) { Byte(0); return; }
        byte[] data = value switch
        {
            _ when type == typeof(bool) => [Convert.ToBoolean(value) ? (byte)1 : (byte)0],
            DateTime d => [.. BitConverter.GetBytes((d.Date - new DateTime(1900, 1, 1)).Days), .. BitConverter.GetBytes((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3))],
            Guid g => g.ToByteArray(),
            _ when type == typeof(double) => BitConverter.GetBytes(Convert.ToDouble(value)),
            _ when type == typeof(long) => BitConverter.GetBytes(Convert.ToInt64(value)),
            _ when type == typeof(short) => BitConverter.GetBytes(Convert.ToInt16(value)),
            _ => BitConverter.GetBytes(Convert.ToInt32(value)),
        };
        Byte((byte)data.Length);
        Bytes(data);
    }

    // COLMETADATA, then a ROW per row.
    public void Rows((string Name, Type Type)[] columns, List<object[]> rows)
    {
        var types = columns.Select(c => WireType(c.Type)).ToArray();
        Byte(0x81);
        UShort((ushort)columns.Length);
        for (int i = 0; i < columns.Length; i++)
        {
            // Every column is flagged nullable, and text and binary columns go out as (max) types,
            // so no column size reaches the client. SQL Server sends each column's declared type
            // and length.
            Bytes([0, 0, 0, 0, 0x01, 0]);   // user type 0, nullable
            TypeInfo(types[i]);
            BVarChar(columns[i].Name);
        }
        foreach (var row in rows)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Length; i++)
                Value(types[i], row[i]);
        }
    }
}
