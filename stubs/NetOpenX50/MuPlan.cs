// Stand-in for the ERP's NetOpenX50 library: the ledger account.
namespace NetOpenX50
{
    /// <summary>
    /// The ledger account, kept in TBLMUPLAN (read as MUPLAN) and TBLMUPLANEK.
    /// </summary>
    public class MuPlan : Kayit, IMuPlan
    {
        public MuPlan() : base("TBLMUPLAN", "MUPLAN", "TBLMUPLANEK", "MUPLANEK", "HESAP_KODU")
        {
        }

        public MuplanTemelBilgi TemelBilgi()
        {
            return new MuplanTemelBilgi(temel);
        }

        public MuplanEkBilgi EkBilgi()
        {
            return new MuplanEkBilgi(ek);
        }
    }

    public class MuplanTemelBilgi : Bilgi
    {
        internal MuplanTemelBilgi(System.Collections.Generic.Dictionary<string, object> alanlar) : base(alanlar)
        {
        }

        public string Hesap_Kodu { get { return Al<string>(); } set { Ver(value); } }
        public string Hs_Adi { get { return Al<string>(); } set { Ver(value); } }
        public string Agm { get { return Al<string>(); } set { Ver(value); } }
        public string Hs_Blkz { get { return Al<string>(); } set { Ver(value); } }
    }

    public class MuplanEkBilgi : Bilgi
    {
        internal MuplanEkBilgi(System.Collections.Generic.Dictionary<string, object> alanlar) : base(alanlar)
        {
        }

        public string Kod { get { return Al<string>(); } set { Ver(value); } }
    }
}
