// Stand-in for the ERP's NetOpenX50 library: the kernel and the company session. A sign-in
// stand-in: the user name and password are not checked, only that the company database answers.
namespace NetOpenX50
{
    public class Kernel
    {
        public Sirket yeniSirket(TVTTipi vtTipi, string sirketAdi, string vtKullaniciAdi, string vtSifre, string kullaniciAdi, string sifre, int subeKodu)
        {
            using (var cnn = Veritabani.Baglanti())
                cnn.Open();
            return new Sirket { SubeKodu = subeKodu };
        }

        public NetRS yeniNetRS(Sirket sirket)
        {
            return new NetRS();
        }

        public Stok yeniStok(Sirket sirket)
        {
            return new Stok();
        }

        public Cari yeniCari(Sirket sirket)
        {
            return new Cari();
        }

        public MuPlan YeniMuPlan(Sirket sirket)
        {
            return new MuPlan();
        }

        public Fatura yeniFatura(Sirket sirket, TFaturaTip tip)
        {
            return new Fatura(sirket, tip);
        }

        public HizliTahsilatAna YeniHizliTahsilatAna(Sirket sirket)
        {
            return new HizliTahsilatAna(sirket);
        }

        public void FreeNetsisLibrary()
        {
        }
    }

    public class Sirket
    {
        public int SubeKodu { get; internal set; }

        /// <summary>
        /// Each call opens and closes its own database connection, so there is no session to end.
        /// </summary>
        public void LogOff()
        {
        }
    }
}
