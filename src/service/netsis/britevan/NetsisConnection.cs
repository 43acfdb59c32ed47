/*
 * Holds the company name, branch code and login used to open a separate Netsis company session.
 */
namespace service.netsis.britevan
{
    public class NetsisConnection
    {
        public string Sirket { get; set; }
        public int SubeKodu { get; set; }
        public string KullaniciAdi { get; set; }
        public string Sifre { get; set; }
    }
}
