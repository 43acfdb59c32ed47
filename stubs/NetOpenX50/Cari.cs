// Stand-in for the ERP's NetOpenX50 library: the customer card.
namespace NetOpenX50
{
    /// <summary>
    /// The customer card, kept in TBLCASABIT (read as CASABIT) and TBLCASABITEK.
    /// </summary>
    public class Cari : Kayit, ICari
    {
        public Cari() : base("TBLCASABIT", "CASABIT", "TBLCASABITEK", "CASABITEK", "CARI_KOD")
        {
        }

        public CariTemelBilgi TemelBilgi()
        {
            return new CariTemelBilgi(temel);
        }

        public CariEkBilgi EkBilgi()
        {
            return new CariEkBilgi(ek);
        }
    }

    public class CariTemelBilgi : Bilgi
    {
        internal CariTemelBilgi(System.Collections.Generic.Dictionary<string, object> alanlar) : base(alanlar)
        {
        }

        public string CARI_KOD { get { return Al<string>(); } set { Ver(value); } }
        public string CARI_ISIM { get { return Al<string>(); } set { Ver(value); } }
        public string CARI_TEL { get { return Al<string>(); } set { Ver(value); } }
        public string CARI_IL { get { return Al<string>(); } set { Ver(value); } }
        public string CARI_ILCE { get { return Al<string>(); } set { Ver(value); } }
        public string ULKE_KODU { get { return Al<string>(); } set { Ver(value); } }
        public string CARI_TIP { get { return Al<string>(); } set { Ver(value); } }
        public string Grup_Kodu { get { return Al<string>(); } set { Ver(value); } }
        public string RAPOR_KODU1 { get { return Al<string>(); } set { Ver(value); } }
        public string Rapor_Kodu2 { get { return Al<string>(); } set { Ver(value); } }
        public string RAPOR_KODU3 { get { return Al<string>(); } set { Ver(value); } }
        public string RAPOR_KODU4 { get { return Al<string>(); } set { Ver(value); } }
        public string RAPOR_KODU5 { get { return Al<string>(); } set { Ver(value); } }
        public string CARI_ADRES { get { return Al<string>(); } set { Ver(value); } }
        public string VERGI_DAIRESI { get { return Al<string>(); } set { Ver(value); } }
        public string VERGI_NUMARASI { get { return Al<string>(); } set { Ver(value); } }
        public string FAX { get { return Al<string>(); } set { Ver(value); } }
        public string ACIK1 { get { return Al<string>(); } set { Ver(value); } }
        public string ACIK2 { get { return Al<string>(); } set { Ver(value); } }
        public string ACIK3 { get { return Al<string>(); } set { Ver(value); } }
        public string WEB { get { return Al<string>(); } set { Ver(value); } }
        public string EMAIL { get { return Al<string>(); } set { Ver(value); } }
        public string C_Yedek1 { get { return Al<string>(); } set { Ver(value); } }
        public string Plasiyer_Kodu { get { return Al<string>(); } set { Ver(value); } }
        public string M_KOD { get { return Al<string>(); } set { Ver(value); } }
    }

    public class CariEkBilgi : Bilgi
    {
        internal CariEkBilgi(System.Collections.Generic.Dictionary<string, object> alanlar) : base(alanlar)
        {
        }

        public string CARI_KOD { get { return Al<string>(); } set { Ver(value); } }
        public string TcKimlikNo { get { return Al<string>(); } set { Ver(value); } }
        public string Kull1S { get { return Al<string>(); } set { Ver(value); } }
        public string Kull2S { get { return Al<string>(); } set { Ver(value); } }
    }
}
