// Stand-in for Microsoft SQL Server, written for this project's tests and example.
// It listens for SQL Server's wire protocol (TDS) on 127.0.0.1 and hands every statement to
// PostgreSQL through Npgsql after rewriting the T-SQL forms the project sends. It keeps no data.
// Settings: --port N or TDS_PORT (default 14330); PG_CONNECTION (Npgsql connection string);
// TDS_TRACE=1 logs every statement as rewritten.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    static class Program
    {
        public static bool Trace;

        static int Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("TDS_PORT"), out var p) ? p : 14330;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
            Trace = Environment.GetEnvironmentVariable("TDS_TRACE") == "1";
            var csb = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("PG_CONNECTION")
                ?? "Host=127.0.0.1;Port=5432;Database=logistics;Username=postgres;Password=postgres");
            if (string.IsNullOrEmpty(csb.SearchPath)) csb.SearchPath = "public,dbo";
            csb.Pooling = false; // one PostgreSQL connection per TDS connection, for its whole life
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            using (var conn = new NpgsqlConnection(csb.ConnectionString))
            using (var compat = typeof(Program).Assembly.GetManifestResourceStream("compat.sql"))
            {
                conn.Open();
                using var cmd = new NpgsqlCommand(new StreamReader(compat).ReadToEnd(), conn);
                cmd.ExecuteNonQuery();
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, PostgreSQL database {csb.Database}");
            int spid = 50;
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new TdsSession(client, csb.ConnectionString, Interlocked.Increment(ref spid));
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
