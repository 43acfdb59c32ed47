// Stand-in for the ERP's NetOpenX50 library: the stock card.
namespace NetOpenX50
{
    /// <summary>
    /// The stock card, kept in TBLSTSABIT (read as STSABIT) and TBLSTSABITEK.
    /// </summary>
    public class Stok : Kayit, IStok
    {
        public Stok() : base("TBLSTSABIT", "STSABIT", "TBLSTSABITEK", "STSABITEK", "STOK_KODU")
        {
        }

        public StokTemelBilgi TemelBilgi()
        {
            return new StokTemelBilgi(temel);
        }

        public StokEkBilgi EkBilgi()
        {
            return new StokEkBilgi(ek);
        }
    }

    public class StokTemelBilgi : Bilgi
    {
        internal StokTemelBilgi(System.Collections.Generic.Dictionary<string, object> alanlar) : base(alanlar)
        {
        }

        public string S_Yedek2 { get { return Al<string>(); } set { Ver(value); } }
        public string Stok_Kodu { get { return Al<string>(); } set { Ver(value); } }
        public string Stok_Adi { get { return Al<string>(); } set { Ver(value); } }
        public int DEPO_KODU { get { return Al<int>(); } set { Ver(value); } }
        public string Olcu_Br1 { get { return Al<string>(); } set { Ver(value); } }
        public string Olcu_Br2 { get { return Al<string>(); } set { Ver(value); } }
        public string Olcu_Br3 { get { return Al<string>(); } set { Ver(value); } }
        public double Pay_1 { get { return Al<double>(); } set { Ver(value); } }
        public double Payda_1 { get { return Al<double>(); } set { Ver(value); } }
        public double Pay2 { get { return Al<double>(); } set { Ver(value); } }
        public double Payda2 { get { return Al<double>(); } set { Ver(value); } }
        public double KDV_Orani { get { return Al<double>(); } set { Ver(value); } }
        public double Alis_Kdv_Kodu { get { return Al<double>(); } set { Ver(value); } }
        public string Barkod1 { get { return Al<string>(); } set { Ver(value); } }
        public string Barkod2 { get { return Al<string>(); } set { Ver(value); } }
        public string Barkod3 { get { return Al<string>(); } set { Ver(value); } }
        public string Grup_Kodu { get { return Al<string>(); } set { Ver(value); } }
        public string Kod_1 { get { return Al<string>(); } set { Ver(value); } }
        public string Kod_2 { get { return Al<string>(); } set { Ver(value); } }
        public string Kod_3 { get { return Al<string>(); } set { Ver(value); } }
        public string Kod_4 { get { return Al<string>(); } set { Ver(value); } }
        public string Kod_5 { get { return Al<string>(); } set { Ver(value); } }
        public double Satis_Fiat1 { get { return Al<double>(); } set { Ver(value); } }
        public double Satis_Fiat2 { get { return Al<double>(); } set { Ver(value); } }
        public double Satis_Fiat3 { get { return Al<double>(); } set { Ver(value); } }
        public double Satis_Fiat4 { get { return Al<double>(); } set { Ver(value); } }
        public double Alis_Fiat1 { get { return Al<double>(); } set { Ver(value); } }
        public double Alis_Fiat2 { get { return Al<double>(); } set { Ver(value); } }
        public double Alis_Fiat3 { get { return Al<double>(); } set { Ver(value); } }
        public double Alis_Fiat4 { get { return Al<double>(); } set { Ver(value); } }
        public int Alis_Dov_Tip { get { return Al<int>(); } set { Ver(value); } }
        public double Dov_Alis_Fiat { get { return Al<double>(); } set { Ver(value); } }
        public int Sat_Dov_Tip { get { return Al<int>(); } set { Ver(value); } }
        public double Dov_Satis_Fiat { get { return Al<double>(); } set { Ver(value); } }
        public string Giris_Seri { get { return Al<string>(); } set { Ver(value); } }
        public string Cikis_Seri { get { return Al<string>(); } set { Ver(value); } }
        public string Seri_Bak { get { return Al<string>(); } set { Ver(value); } }
        public string Seri_Mik { get { return Al<string>(); } set { Ver(value); } }
        public string S_Yedek1 { get { return Al<string>(); } set { Ver(value); } }
        public string Onceki_Kod { get { return Al<string>(); } set { Ver(value); } }
        public double Nakliyet_Tut { get { return Al<double>(); } set { Ver(value); } }
    }

    public class StokEkBilgi : Bilgi
    {
        internal StokEkBilgi(System.Collections.Generic.Dictionary<string, object> alanlar) : base(alanlar)
        {
        }

        public string Ingisim { get { return Al<string>(); } set { Ver(value); } }
    }
}
