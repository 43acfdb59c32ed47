// Stand-in for SQL Server: starts the TDS listener on 127.0.0.1 over a SQLite file.
// Usage: mono SqlServer.exe [port] [database file]   (defaults: 14330, sirket.db)
using System;
using System.IO;
using System.Threading;

namespace SqlServerStub
{
    public static class Program
    {
        /// <summary>
        /// Creates the ERP tables (sema.sql) and the service's own table (CircleStokMiktar.sql),
        /// both beside the program, then listens until the process is stopped.
        /// </summary>
        public static TdsSunucu Baslat(int port, string veritabani)
        {
            string dizin = AppDomain.CurrentDomain.BaseDirectory;
            TdsSunucu sunucu = new TdsSunucu(port, veritabani);
            sunucu.SemaKur(Path.Combine(dizin, "sema.sql"), Path.Combine(dizin, "CircleStokMiktar.sql"));
            sunucu.Baslat();
            return sunucu;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string veritabani = Path.GetFullPath(args.Length > 1 ? args[1] : "sirket.db");
            Baslat(port, veritabani);
            Console.WriteLine("SQL Server stand-in: 127.0.0.1,{0} -> {1}", port, veritabani);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
