// Stand-in for Microsoft SQL Server, which can't be had here: listens on 127.0.0.1 and speaks as much
// TDS 7.4 as System.Data.SqlClient needs (PRELOGIN without encryption, LOGIN7, RPC) to run the
// module's four procedures of 01.00.00.SqlDataProvider on the CopySafePdf_Files rows it keeps in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        const byte IntN = 0x26, BitN = 0x68, DateTimeN = 0x6F, NVarChar = 0xE7;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        // The columns of CopySafePdf_Files: name, type, maximum length in bytes.
        static readonly Tuple<string, byte, int>[] Columns =
        {
            Tuple.Create("Id", IntN, 4), Tuple.Create("FileName", NVarChar, 510), Tuple.Create("Size", NVarChar, 100),
            Tuple.Create("CreateDate", DateTimeN, 8), Tuple.Create("CustomWidth", IntN, 4), Tuple.Create("CustomHeight", IntN, 4),
            Tuple.Create("BackgroundColor", NVarChar, 40), Tuple.Create("PrintsAllowed", IntN, 4),
            Tuple.Create("PrintAnywhere", BitN, 1), Tuple.Create("AllowCapture", BitN, 1), Tuple.Create("AllowRemote", BitN, 1),
        };

        /// <summary>
        /// Rows live only in this process's memory and start empty on each run, unlike SQL Server,
        /// which keeps the table in its database. Every connection's thread shares them under the
        /// lock in Execute, and lastId numbers new rows from 1.
        /// </summary>
        static readonly List<object[]> Files = new List<object[]>();
        static int lastId;

        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 1433);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on " + listener.LocalEndpoint);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                        Send(stream, Answer(type, message));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        static byte[] Answer(byte type, byte[] message)
        {
            var output = new MemoryStream();
            var writer = new BinaryWriter(output, Encoding.Unicode);
            if (type == 0x12)
            {
                // PRELOGIN: VERSION, ENCRYPTION (2: not supported), terminator.
                writer.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 });
            }
            else if (type == 0x10)
            {
                // LOGIN7: the default collation (ENVCHANGE), LOGINACK for TDS 7.4, then DONE.
                writer.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
                // Nothing in the login message is read, so any user, password and database are
                // accepted, whereas SQL Server checks them and answers a failed login with an
                // error.
                writer.Write(Collation);
                writer.Write((byte)0);
                var name = Encoding.Unicode.GetBytes("SqlServer");
                writer.Write((byte)0xAD);
                writer.Write((ushort)(10 + name.Length));
                writer.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte)(name.Length / 2) });
                writer.Write(name);
                writer.Write(new byte[] { 15, 0, 0, 0 });
                WriteDone(writer, 0, 0);
            }
            else if (type == 0x03)
                Execute(new BinaryReader(new MemoryStream(message), Encoding.Unicode), writer);
            else
                WriteError(writer, "Only procedure calls are supported.");
            return output.ToArray();
        }

        /// <summary>
        /// No SQL is run here: the procedure name only picks one of four fixed operations on Files.
        /// Parameter names are skipped, so values count by position, whereas SQL Server runs the
        /// procedure's own body and binds named parameters by name.
        /// </summary>
        static void Execute(BinaryReader reader, BinaryWriter writer)
        {
            reader.ReadBytes(reader.ReadInt32() - 4);
            var nameLength = reader.ReadUInt16();
            // A name length of 0xFFFF marks one of SQL Server's built-in procedures given by
            // number, such as sp_executesql. Here it only becomes a name such as #10 and ends in
            // the not-found error, whereas SQL Server would run it.
            var name = nameLength == 0xFFFF ? "#" + reader.ReadUInt16() : new string(reader.ReadChars(nameLength));
            reader.ReadUInt16();
            var values = new List<object>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                reader.ReadChars(reader.ReadByte());
                reader.ReadByte();
                values.Add(ReadValue(reader));
            }
            // The procedure's own name follows the owner, the qualifier and the module's prefix.
            var prefix = name.IndexOf("CopySafePdf_", StringComparison.OrdinalIgnoreCase);
            var procedure = prefix < 0 ? "" : name.Substring(prefix + "CopySafePdf_".Length);
            lock (Files)
            {
                Func<object[], bool> named = row => values.Count > 0 && string.Equals((string)row[1], values[0] as string, StringComparison.OrdinalIgnoreCase);
                switch (procedure.ToLowerInvariant())
                {
                    case "getfiles":
                        WriteRows(writer, Files);
                        break;
                    case "getfile":
                        WriteRows(writer, Files.Where(named).ToList());
                        break;
                    case "deletefile":
                        WriteDone(writer, 0x10, Files.RemoveAll(row => named(row)));
                        break;
                    case "addorupdate":
                        var index = Files.FindIndex(row => named(row));
                        var file = new[] { index < 0 ? ++lastId : Files[index][0] }.Concat(values).Take(Columns.Length).ToArray();
                        if (index < 0)
                            Files.Add(file);
                        else
                            Files[index] = file;
                        WriteDone(writer, 0x10, 1);
                        break;
                    default:
                        WriteError(writer, "Could not find stored procedure '" + name + "'.");
                        break;
                }
            }
        }

        static object ReadValue(BinaryReader reader)
        {
            var type = reader.ReadByte();
            if (type == NVarChar)
            {
                var maxLength = reader.ReadUInt16();
                reader.ReadBytes(Collation.Length);
                if (maxLength != 0xFFFF)
                {
                    var length = reader.ReadUInt16();
                    return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
                }
                // PLP: total length, then chunks up to a zero-length one.
                if (reader.ReadUInt64() == ulong.MaxValue)
                    return null;
                var text = new MemoryStream();
                for (int chunk; (chunk = reader.ReadInt32()) > 0;)
                    text.Write(reader.ReadBytes(chunk), 0, chunk);
                return Encoding.Unicode.GetString(text.ToArray());
            }
            // Any other parameter type, such as bigint, decimal or varbinary, throws here. Serve
            // catches the exception and closes the connection with no answer, whereas SQL Server
            // accepts these types.
            if (type != IntN && type != BitN && type != DateTimeN)
                throw new InvalidDataException("Unsupported parameter type " + type);
            reader.ReadByte();
            var bytes = reader.ReadBytes(reader.ReadByte());
            if (bytes.Length == 0)
                return null;
            if (type == IntN)
                return BitConverter.ToInt32(bytes, 0);
            if (type == BitN)
                return bytes[0] != 0;
            return bytes;
        }

        static void WriteRows(BinaryWriter writer, List<object[]> rows)
        {
            writer.Write((byte)0x81);
            writer.Write((ushort)Columns.Length);
            foreach (var column in Columns)
            {
                writer.Write(0);
                // Flags: nullable and updateable, so that every column goes as a typed value with a length.
                writer.Write((ushort)0x09);
                writer.Write(column.Item2);
                if (column.Item2 == NVarChar)
                {
                    writer.Write((ushort)column.Item3);
                    writer.Write(Collation);
                }
                else
                    writer.Write((byte)column.Item3);
                writer.Write((byte)column.Item1.Length);
                writer.Write(column.Item1.ToCharArray());
            }
            foreach (var row in rows)
            {
                writer.Write((byte)0xD1);
                for (var i = 0; i < Columns.Length; i++)
                {
                    var value = row[i];
                    if (Columns[i].Item2 == NVarChar)
                    {
                        var text = value == null ? null : Encoding.Unicode.GetBytes((string)value);
                        writer.Write((ushort)(text == null ? 0xFFFF : text.Length));
                        writer.Write(text ?? new byte[0]);
                    }
                    else if (value == null)
                        writer.Write((byte)0);
                    else if (value is int)
                    {
                        writer.Write((byte)4);
                        writer.Write((int)value);
                    }
                    else if (value is bool)
                    {
                        writer.Write((byte)1);
                        writer.Write((bool)value);
                    }
                    else
                    {
                        writer.Write((byte)8);
                        writer.Write((byte[])value);
                    }
                }
            }
            WriteDone(writer, 0x10, rows.Count);
        }

        static void WriteError(BinaryWriter writer, string text)
        {
            var server = Encoding.Unicode.GetBytes("SqlServer");
            writer.Write((byte)0xAA);
            writer.Write((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length + 1 + 4));
            writer.Write(2812);
            writer.Write(new byte[] { 1, 16 });
            writer.Write((ushort)text.Length);
            writer.Write(text.ToCharArray());
            writer.Write((byte)(server.Length / 2));
            writer.Write(server);
            writer.Write((byte)0);
            writer.Write(1);
            WriteDone(writer, 0x02, 0);
        }

        static void WriteDone(BinaryWriter writer, ushort status, long count)
        {
            writer.Write((byte)0xFD);
            writer.Write(status);
            writer.Write((ushort)0);
            writer.Write(count);
        }

        /// <summary>Reads one message (packets up to end-of-message); null when the client has gone.</summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header))
                    return null;
                type = header[0];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, body))
                    return null;
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 1) == 0);
            return message.ToArray();
        }

        static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (int read = 0, count; read < buffer.Length; read += count)
                if ((count = stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return false;
            return true;
        }

        static void Send(Stream stream, byte[] payload)
        {
            var offset = 0;
            do
            {
                var length = Math.Min(payload.Length - offset, 4088);
                var last = offset + length == payload.Length;
                var packet = new byte[] { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, 1, 0 };
                stream.Write(packet, 0, packet.Length);
                stream.Write(payload, offset, length);
                offset += length;
            }
            while (offset < payload.Length);
        }
    }
}
