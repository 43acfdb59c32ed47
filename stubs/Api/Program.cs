// Replacement for the platform API: starts the HTTP listener.
// Usage: mono Api.exe [prefix]   (default http://127.0.0.1:5080/)
using System;
using System.Threading;

namespace ApiStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string onEk = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            new ApiSunucu(onEk).Baslat();
            Console.WriteLine("Platform API replacement: " + onEk);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
