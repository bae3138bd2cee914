// A stand-in for SQL Server, for machines that have none. It speaks just enough TDS 7.4 on
// the loopback for System.Data.SqlClient to call the stored procedures of the project's script
// BrariVio/WelberelMessage.sql, and runs their bodies on one in-memory SQLite database.
// No SQL batches, no TLS, no login checks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Start turns the script's CREATE PROCEDURE batches into SQLite command texts and runs its
    /// other batches once, then serves each client on its own background thread. All clients share
    /// one in-memory SQLite database, so every row is lost when the process ends, unlike a SQL
    /// Server database.
    /// </summary>
    public class SqlServerStandIn
    {
        /// <summary>
        /// Chinese_PRC_CI_AS: the client encodes varchar values with code page 936.
        /// </summary>
        private static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        private static Encoding varchar;
        private static SqliteConnection db;
        private static Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        private class Procedure
        {
            public List<string> Parameters = new List<string>();
            public string Body;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string script = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "WelberelMessage.sql");
            Start(port, script);
            Console.WriteLine("SQL Server stand-in listening on port " + port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Loads the script, starts listening on the loopback and returns.
        /// </summary>
        public static void Start(int port, string scriptPath)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            varchar = Encoding.GetEncoding(936);
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            Execute("ATTACH DATABASE ':memory:' AS dbo");

            string script = File.ReadAllText(scriptPath);
            script = Regex.Replace(script, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            script = Regex.Replace(script, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match create = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w.]+)(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (create.Success)
                {
                    Procedure procedure = new Procedure();
                    foreach (Match parameter in Regex.Matches(create.Groups[2].Value, @"@\w+"))
                    {
                        procedure.Parameters.Add(parameter.Value);
                    }
                    procedure.Body = create.Groups[3].Value.Trim();
                    procedures[create.Groups[1].Value] = procedure;
                }
                else if (batch.Trim().Length > 0)
                {
                    Execute(batch);
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread accept = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread serve = new Thread(() => Serve(client));
                    serve.IsBackground = true;
                    serve.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        private static void Execute(string sql)
        {
            SqliteCommand cmd = db.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        int type;
                        byte[] message = ReadMessage(stream, out type);
                        if (type == 0x12)
                        {
                            // VERSION (6 bytes at 11) and ENCRYPTION (1 byte at 17): 0x02, not supported
                            WriteMessage(stream, new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02 });
                        }
                        else if (type == 0x10)
                        {
                            WriteMessage(stream, Login());
                        }
                        else if (type == 0x03)
                        {
                            WriteMessage(stream, Rpc(message));
                        }
                        else
                        {
                            // Any other packet type, such as an attention sent to cancel a
                            // request, closes the connection here, where SQL Server would answer
                            // it.
                            return;
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static byte[] ReadMessage(Stream stream, out int type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            type = header[0];
            return message.ToArray();
        }

        private static void WriteMessage(Stream stream, byte[] payload)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int size = Math.Min(4088, payload.Length - offset);
                byte[] packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + size == payload.Length ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = id++;
                Array.Copy(payload, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < payload.Length);
        }

        private static byte[] Login()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // ENVCHANGE: SQL collation
            w.Write((byte)0xE3);
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(Collation);
            w.Write((byte)0);
            // LOGINACK: T-SQL, TDS 7.4, program name and version
            byte[] name = Encoding.Unicode.GetBytes("SqlServerStandIn");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write((byte)(name.Length / 2));
            w.Write(name);
            w.Write(new byte[] { 16, 0, 0, 0 });
            Done(w, 0xFD, 0, 0, 0);
            return ms.ToArray();
        }

        private static byte[] Rpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
            r.ReadUInt16(); // option flags
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string parameter = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status
                values[parameter] = ReadValue(r);
            }

            Procedure procedure;
            if (!procedures.TryGetValue(name, out procedure))
            {
                // SQL Server reports this case as error number 2812, but this stub sends every
                // error as number 50000, severity 16.
                return Error("Could not find stored procedure '" + name + "'.");
            }
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            try
            {
                lock (db)
                {
                    SqliteCommand cmd = db.CreateCommand();
                    cmd.CommandText = procedure.Body;
                    foreach (string parameter in procedure.Parameters)
                    {
                        object value;
                        values.TryGetValue(parameter, out value);
                        // A parameter that the request leaves out is bound as NULL, whereas SQL
                        // Server rejects a call that omits a parameter without a default.
                        cmd.Parameters.AddWithValue(parameter, value ?? DBNull.Value);
                    }
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        long count = reader.RecordsAffected;
                        if (reader.FieldCount > 0)
                        {
                            WriteRows(w, reader, rows);
                            count = rows.Count;
                        }
                        Done(w, 0xFF, 0x10, Command(procedure.Body), count);
                    }
                }
            }
            catch (SqliteException e)
            {
                return Error(e.Message);
            }
            // No RETURNSTATUS token goes before this DONEPROC, so a procedure's return value,
            // which SQL Server sends, never reaches the client.
            Done(w, 0xFE, 0, 0, 0);
            return ms.ToArray();
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            if (type == 0x26)
            {
                r.ReadByte();
                return r.ReadByte() == 0 ? null : (object)r.ReadInt32();
            }
            if (type != 0xA7)
            {
                // Only INTN and BIGVARCHAR parameters are read. Any other type throws here and
                // Serve then drops the connection, while SQL Server accepts every parameter type.
                throw new IOException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
            ushort max = r.ReadUInt16();
            r.ReadBytes(5);
            if (max != 0xFFFF)
            {
                ushort length = r.ReadUInt16();
                return length == 0xFFFF ? null : varchar.GetString(r.ReadBytes(length));
            }
            if (r.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream bytes = new MemoryStream();
            for (int chunk = r.ReadInt32(); chunk != 0; chunk = r.ReadInt32())
            {
                bytes.Write(r.ReadBytes(chunk), 0, chunk);
            }
            return varchar.GetString(bytes.ToArray());
        }

        /// <summary>
        /// COLMETADATA and a ROW a row: integers as INTN(4), the rest as NVARCHAR(max).
        /// </summary>
        private static void WriteRows(BinaryWriter w, SqliteDataReader reader, List<object[]> rows)
        {
            bool[] integer = new bool[reader.FieldCount];
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // A column counts as integer only when the first row holds an integer there. An
                // empty result or a NULL in the first row therefore makes it NVARCHAR(max),
                // whereas SQL Server sends each column's declared type.
                integer[i] = rows.Count > 0 && rows[0][i] is long;
                w.Write(0);
                w.Write((ushort)0x0001);
                if (integer[i])
                {
                    w.Write((byte)0x26);
                    w.Write((byte)4);
                }
                else
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)0xFFFF);
                    w.Write(Collation);
                }
                byte[] name = Encoding.Unicode.GetBytes(reader.GetName(i));
                w.Write((byte)(name.Length / 2));
                w.Write(name);
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (row[i] is DBNull)
                    {
                        if (integer[i])
                        {
                            w.Write((byte)0);
                        }
                        else
                        {
                            w.Write(ulong.MaxValue);
                        }
                    }
                    else if (integer[i])
                    {
                        w.Write((byte)4);
                        w.Write((int)(long)row[i]);
                    }
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i]));
                        w.Write((ulong)text.Length);
                        if (text.Length > 0)
                        {
                            w.Write(text.Length);
                            w.Write(text);
                        }
                        w.Write(0);
                    }
                }
            }
        }

        private static int Command(string body)
        {
            switch (body.Split(null, 2)[0].ToUpperInvariant())
            {
                case "INSERT": return 0xC3;
                case "DELETE": return 0xC4;
                case "UPDATE": return 0xC5;
                default: return 0xC1;
            }
        }

        private static void Done(BinaryWriter w, int token, int status, int command, long count)
        {
            w.Write((byte)token);
            w.Write((ushort)status);
            w.Write((ushort)command);
            w.Write(count);
        }

        private static byte[] Error(string text)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            byte[] message = Encoding.Unicode.GetBytes(text);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length + 1 + 1 + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)(message.Length / 2));
            w.Write(message);
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write(0);
            Done(w, 0xFE, 0x02, 0, 0);
            return ms.ToArray();
        }
    }
}
