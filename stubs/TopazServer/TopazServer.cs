// Stand-in for the TOPAZ named instance of Microsoft SQL Server that TopazDatabase queries (no registry serves it).
// It answers the SQL Server Browser's instance lookup (UDP 1434) and as much of TDS as SqlClient needs to log in
// and run the SELECT, UPDATE and INSERT statement shapes of TopazDatabase (batches and sp_executesql) against
// tables kept in a tab-separated data file, loaded at start and saved after every change:
//   login <database> <user> <password>                        (one line; the log-in the server accepts)
//   table <Name> <Column>:<type> ...                            (types smallint, int, nvarchar, datetime)
//   <value> ...                                                 (rows of the table above; NULL is NULL)
// Run: mono TopazServer.exe <data file> [address, default 127.0.0.1]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TopazServer
{
    /// <summary>
    /// Unlike SQL Server, it has no transactions, constraints, defaults or identity columns: each
    /// UPDATE or INSERT changes the rows in memory under one lock that every connection shares,
    /// then rewrites the whole data file at once, and an INSERT leaves every column it does not
    /// name NULL.
    /// </summary>
    public class Server : IDisposable
    {
        class Table
        {
            public string Name;
            public string[] Columns, Types;
            public List<object[]> Rows = new List<object[]>();
        }

        class SqlError : Exception
        {
            public int Number;
            public SqlError(int number, string message) : base(message) { Number = number; }
        }

        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        // Version 11.0.3128, encryption not supported, instance ok, no MARS.
        static readonly byte[] PreLoginReply = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 12, 56, 0, 0, 2, 0, 0 };
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        const RegexOptions NoCase = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        readonly string file;
        readonly string[] login;
        readonly List<Table> tables = new List<Table>();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly TcpListener tcp;
        readonly UdpClient browser;

        public int Port { get { return ((IPEndPoint)tcp.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            string address = args.Length > 1 ? args[1] : "127.0.0.1";
            Server s = new Server(args[0], IPAddress.Parse(address));
            Console.WriteLine("TOPAZ stand-in: {0}\\TOPAZ on TCP port {1}, data in {2}", address, s.Port, args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(string file, IPAddress address)
        {
            this.file = file;
            Table t = null;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split('\t');
                if (line.Length == 0 || line[0] == '#')
                    continue;
                if (f[0] == "login")
                    login = f;
                else if (f[0] == "table")
                    tables.Add(t = new Table { Name = f[1], Columns = f.Skip(2).Select(c => c.Split(':')[0]).ToArray(), Types = f.Skip(2).Select(c => c.Split(':')[1]).ToArray() });
                else
                    t.Rows.Add(f.Select((v, i) => v == "NULL" ? null : Coerce(v, t.Types[i])).ToArray());
            }
            tcp = new TcpListener(address, 0);
            tcp.Start();
            browser = new UdpClient(new IPEndPoint(address, 1434));
            Start(Browse);
            Start(Accept);
        }

        public void Dispose()
        {
            tcp.Stop();
            browser.Close();
            lock (clients)
                clients.ForEach(c => c.Close());
        }

        static void Start(ThreadStart run)
        {
            new Thread(() => { try { run(); } catch (SocketException) { } catch (ObjectDisposedException) { } catch (IOException) { } }) { IsBackground = true }.Start();
        }

        // SQL Server Browser: a CLNT_UCAST_INST request (4, instance name) gets SVR_RESP (5, length, "...;tcp;<port>;;").
        void Browse()
        {
            for (;;)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] q = browser.Receive(ref from);
                // Unlike SQL Server Browser, it answers no other request type here, such as the
                // lookups of all instances (types 2 and 3); those and requests for any other
                // instance name get no reply at all.
                if (q.Length < 2 || q[0] != 4 || !Encoding.ASCII.GetString(q, 1, q.Length - 1).TrimEnd('\0').Equals("TOPAZ", StringComparison.OrdinalIgnoreCase))
                    continue;
                byte[] r = Encoding.ASCII.GetBytes("---ServerName;" + Dns.GetHostName() + ";InstanceName;TOPAZ;IsClustered;No;Version;11.0.3128.0;tcp;" + Port + ";;");
                r[0] = 5;
                r[1] = (byte)(r.Length - 3);
                r[2] = (byte)((r.Length - 3) >> 8);
                browser.Send(r, r.Length, from);
            }
        }

        void Accept()
        {
            for (;;)
            {
                TcpClient c = tcp.AcceptTcpClient();
                lock (clients)
                    clients.Add(c);
                Start(() => Serve(c));
            }
        }

        void Serve(TcpClient c)
        {
            using (c)
            {
                NetworkStream s = c.GetStream();
                bool loggedIn = false;
                for (;;)
                {
                    int type;
                    byte[] m = Read(s, out type);
                    MemoryStream o = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(o);
                    // SQL Server acknowledges an attention (cancel) packet and keeps the
                    // connection; here any packet type other than pre-login, login, SQL batch or
                    // RPC closes it without a reply.
                    if (type == 0x12)
                        w.Write(PreLoginReply);
                    else if (type == 0x10)
                        loggedIn = Login(m, w);
                    else if (loggedIn && (type == 1 || type == 3))
                        lock (tables)
                            Request(m, type == 3, w);
                    else
                        return;
                    Send(s, o.ToArray());
                }
            }
        }

        static byte[] Read(Stream s, out int type)
        {
            MemoryStream m = new MemoryStream();
            byte[] h = new byte[8];
            do
            {
                Fill(s, h);
                byte[] b = new byte[(h[2] << 8 | h[3]) - 8];
                Fill(s, b);
                m.Write(b, 0, b.Length);
            } while ((h[1] & 1) == 0);
            type = h[0];
            return m.ToArray();
        }

        static void Fill(Stream s, byte[] b)
        {
            for (int n = 0, r; n < b.Length; n += r)
                if ((r = s.Read(b, n, b.Length - n)) == 0)
                    throw new EndOfStreamException();
        }

        static void Send(Stream s, byte[] d)
        {
            for (int p = 0, id = 1; ; id++)
            {
                int n = Math.Min(4088, d.Length - p);
                byte[] h = { 4, (byte)(p + n == d.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0 };
                s.Write(h, 0, 8);
                s.Write(d, p, n);
                if ((p += n) == d.Length)
                    return;
            }
        }

        static string Text(byte[] m, int at)
        {
            return Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), 2 * BitConverter.ToUInt16(m, at + 2));
        }

        // LOGIN7: user name, password (each byte nibble-swapped and XORed with 0xA5) and database at fixed offsets.
        bool Login(byte[] m, BinaryWriter w)
        {
            string user = Text(m, 40), database = Text(m, 68);
            string password = Encoding.Unicode.GetString(m.Skip(BitConverter.ToUInt16(m, 44)).Take(2 * BitConverter.ToUInt16(m, 46))
                .Select(b => (byte)(((b ^ 0xA5) >> 4) | (((b ^ 0xA5) & 15) << 4))).ToArray());
            // The user name is matched case-sensitively here, while SQL Server under this
            // case-insensitive collation matches login names regardless of case; only the database
            // name is compared ignoring case.
            if (user != login[2] || password != login[3])
                Error(w, 18456, 14, "Login failed for user '" + user + "'.");
            else if (!database.Equals(login[1], StringComparison.OrdinalIgnoreCase))
                Error(w, 4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
            else
            {
                Env(w, 1, login[1], "master");
                w.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
                w.Write(Collation);
                w.Write((byte)0);
                Env(w, 4, "4096", "4096");
                w.Write((byte)0xAD);
                w.Write((ushort)20);
                w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                B(w, "TOPAZ");
                w.Write(new byte[] { 11, 0, 12, 56 });
                Done(w, 0, 0, 0);
                return true;
            }
            return false;
        }

        // A SQL batch is its text; an RPC must be sp_executesql (id 10): statement, declarations, then the parameters.
        void Request(byte[] m, bool rpc, BinaryWriter w)
        {
            int p = BitConverter.ToInt32(m, 0);
            try
            {
                if (!rpc)
                {
                    Execute(Encoding.Unicode.GetString(m, p, m.Length - p), null, null, w);
                    return;
                }
                if (BitConverter.ToUInt32(m, p) != 0x000AFFFF)
                    throw new SqlError(2812, "Could not find stored procedure.");
                List<object> values = new List<object>();
                Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (p += 6; p < m.Length; )
                {
                    string name = Encoding.Unicode.GetString(m, p + 1, 2 * m[p]);
                    p += 1 + 2 * m[p];
                    bool given = (m[p++] & 2) == 0; // not sent as "default"
                    object v = Value(m, ref p);
                    values.Add(v);
                    if (given && values.Count > 2)
                        args[name] = v;
                }
                Execute((string)values[0], args, (string)values[1], w);
            }
            catch (SqlError e)
            {
                Error(w, e.Number, 16, e.Message);
            }
        }

        static object Value(byte[] m, ref int p)
        {
            byte type = m[p++];
            if (type == 0xE7 && BitConverter.ToUInt16(m, p) != 0xFFFF)
            {
                int n = BitConverter.ToUInt16(m, p + 7);
                p += 9 + (n == 0xFFFF ? 0 : n);
                return n == 0xFFFF ? null : Encoding.Unicode.GetString(m, p - n, n);
            }
            if (type != 0x26 && type != 0x6F)
                throw new SqlError(8016, "The incoming RPC has a parameter of a type the TOPAZ stand-in does not take (0x" + type.ToString("X2") + ").");
            int len = m[p + 1];
            p += 2 + len;
            if (len == 0)
                return null;
            if (type == 0x6F)
                return Epoch.AddDays(BitConverter.ToInt32(m, p - 8)).AddMilliseconds((long)(BitConverter.ToUInt32(m, p - 4) / 0.3 + 0.5));
            return len == 1 ? m[p - 1] : len == 2 ? BitConverter.ToInt16(m, p - 2) : len == 4 ? BitConverter.ToInt32(m, p - 4) : (object)BitConverter.ToInt64(m, p - 8);
        }

        static Match Statement(string sql, string pattern)
        {
            return Regex.Match(sql.Trim(), "^" + pattern + "$", NoCase);
        }

        void Execute(string sql, Dictionary<string, object> args, string declared, BinaryWriter w)
        {
            Func<string, object> operand = e => Operand(e.Trim(), args, declared);
            Match q;
            // Only three statement shapes parse, unlike SQL Server: SELECT * with no column list,
            // ORDER BY or join; UPDATE, which must have a WHERE clause (one without falls through
            // to error 102, though SQL Server runs it); and INSERT with a column list and a single
            // VALUES row.
            if ((q = Statement(sql, @"SELECT \* FROM (\S+?)(?:\s+where\s+(.+))?")).Success)
            {
                Table t = Find(q.Groups[1].Value);
                List<object[]> rows = t.Rows.Where(r => Where(t, r, q.Groups[2].Value, operand)).ToList();
                Columns(w, t);
                rows.ForEach(r => Row(w, t, r));
                Done(w, 0x10, 0xC1, rows.Count);
            }
            else if ((q = Statement(sql, @"UPDATE (\S+)\s+SET\s+(.+?)\s+WHERE\s+(.+)")).Success)
            {
                Table t = Find(q.Groups[1].Value);
                var sets = q.Groups[2].Value.Split(',').Select(s => Statement(s, @"\[?(\w+)\]?\s*=\s*(.+)"))
                    .Select(s => new { Column = Column(t, s.Groups[1].Value), Value = operand(s.Groups[2].Value) }).ToList();
                List<object[]> rows = t.Rows.Where(r => Where(t, r, q.Groups[3].Value, operand)).ToList();
                foreach (object[] r in rows)
                    sets.ForEach(s => r[s.Column] = Coerce(s.Value, t.Types[s.Column]));
                Save();
                Done(w, 0x10, 0xC5, rows.Count);
            }
            else if ((q = Statement(sql, @"INSERT INTO (\S+)\s*\((.+)\)\s*VALUES\s*\((.+)\)")).Success)
            {
                Table t = Find(q.Groups[1].Value);
                string[] columns = q.Groups[2].Value.Split(','), values = q.Groups[3].Value.Split(',');
                object[] r = new object[t.Columns.Length];
                for (int i = 0; i < columns.Length; i++)
                    r[Column(t, columns[i])] = Coerce(operand(values[i]), t.Types[Column(t, columns[i])]);
                t.Rows.Add(r);
                Save();
                Done(w, 0x10, 0xC3, 1);
            }
            else
                throw new SqlError(102, "Incorrect syntax near '" + sql.Trim().Split(' ')[0] + "'.");
        }

        static object Operand(string e, Dictionary<string, object> args, string declared)
        {
            object v;
            // Operands are only quoted strings, NULL, whole numbers or parameters; SQL Server also
            // takes expressions, functions and other literal forms, such as N'...' strings or
            // decimals, which are not read that way here.
            if (e.StartsWith("'"))
                return e.Substring(1, e.Length - 2).Replace("''", "'");
            if (!e.StartsWith("@"))
                return e.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? null : (object)int.Parse(e, CultureInfo.InvariantCulture);
            if (args != null && args.TryGetValue(e, out v))
                return v;
            if (declared != null && Regex.IsMatch(declared, e + @"\b", NoCase))
                throw new SqlError(8178, "The parameterized query '(" + declared + ")' expects the parameter '" + e + "', which was not supplied.");
            throw new SqlError(137, "Must declare the scalar variable \"" + e + "\".");
        }

        // Conditions joined by "and", each <column> =|!=|<> <operand>; NULL on either side never matches.
        static bool Where(Table t, object[] r, string condition, Func<string, object> operand)
        {
            foreach (string c in Regex.Split(condition, @"\s+and\s+", NoCase).Where(c => c.Length > 0))
            {
                Match q = Statement(c, @"\[?(\w+)\]?\s*(=|!=|<>)\s*(.+)");
                int i = Column(t, q.Groups[1].Value);
                object a = r[i], b = Coerce(operand(q.Groups[3].Value), t.Types[i]);
                bool equal = a is string ? string.Equals(((string)a).TrimEnd(), ((string)b ?? "").TrimEnd(), StringComparison.OrdinalIgnoreCase) : a != null && a.Equals(b);
                if (a == null || b == null || equal != (q.Groups[2].Value == "="))
                    return false;
            }
            return true;
        }

        Table Find(string name)
        {
            string n = Regex.Replace(name, @"^\[?dbo\]?\.|[\[\]]", "", NoCase);
            Table t = tables.Find(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
            if (t == null)
                throw new SqlError(208, "Invalid object name '" + name + "'.");
            return t;
        }

        static int Column(Table t, string name)
        {
            int i = Array.FindIndex(t.Columns, c => c.Equals(name.Trim().Trim('[', ']'), StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                throw new SqlError(207, "Invalid column name '" + name.Trim() + "'.");
            return i;
        }

        static object Coerce(object v, string type)
        {
            Type clr = type == "smallint" ? typeof(short) : type == "int" ? typeof(int) : type == "datetime" ? typeof(DateTime) : typeof(string);
            try
            {
                return v == null ? null : Convert.ChangeType(v, clr, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new SqlError(245, "Conversion failed when converting the value '" + v + "' to data type " + type + ".");
            }
        }

        void Save()
        {
            List<string> lines = new List<string> { string.Join("\t", login) };
            foreach (Table t in tables)
            {
                lines.Add("table\t" + t.Name + "\t" + string.Join("\t", t.Columns.Select((c, i) => c + ":" + t.Types[i])));
                lines.AddRange(t.Rows.Select(r => string.Join("\t", r.Select(v => v == null ? "NULL"
                    : v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture)))));
            }
            File.WriteAllLines(file, lines);
        }

        static void B(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        static void Env(BinaryWriter w, byte type, string now, string was)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + 2 * (now.Length + was.Length)));
            w.Write(type);
            B(w, now);
            B(w, was);
        }

        static void Done(BinaryWriter w, int status, int command, long count)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)command);
            w.Write(count);
        }

        static void Error(BinaryWriter w, int number, byte severity, string text)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)(24 + 2 * text.Length));
            w.Write(number);
            w.Write((byte)1);
            w.Write(severity);
            w.Write((ushort)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
            B(w, "TOPAZ");
            B(w, "");
            w.Write(1);
            Done(w, 2, 0, 0);
        }

        // Column types: smallint and int as INTN, datetime as DATETIMN (days since 1900, 1/300 s), nvarchar as NVARCHAR.
        static void Columns(BinaryWriter w, Table t)
        {
            w.Write((byte)0x81);
            w.Write((ushort)t.Columns.Length);
            for (int i = 0; i < t.Columns.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)1);
                if (t.Types[i] == "nvarchar")
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                else
                    w.Write(new byte[] { (byte)(t.Types[i] == "datetime" ? 0x6F : 0x26), (byte)Size(t.Types[i]) });
                B(w, t.Columns[i]);
            }
        }

        static int Size(string type)
        {
            return type == "smallint" ? 2 : type == "int" ? 4 : 8;
        }

        static void Row(BinaryWriter w, Table t, object[] r)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < r.Length; i++)
            {
                if (t.Types[i] == "nvarchar")
                {
                    byte[] b = r[i] == null ? null : Encoding.Unicode.GetBytes((string)r[i]);
                    w.Write((ushort)(b == null ? 0xFFFF : b.Length));
                    w.Write(b ?? new byte[0]);
                    continue;
                }
                w.Write((byte)(r[i] == null ? 0 : Size(t.Types[i])));
                if (r[i] is short)
                    w.Write((short)r[i]);
                else if (r[i] is int)
                    w.Write((int)r[i]);
                else if (r[i] is DateTime)
                {
                    DateTime d = (DateTime)r[i];
                    w.Write((d.Date - Epoch).Days);
                    w.Write((int)(d.TimeOfDay.TotalMilliseconds * 0.3 + 0.5));
                }
            }
        }
    }
}
