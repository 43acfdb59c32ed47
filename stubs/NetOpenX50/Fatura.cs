// Stand-in for the ERP's NetOpenX50 library: invoices and orders. ftSSip documents go to
// TBLSIPAMAS and TBLSIPATRA, every other type to TBLFATUIRS and TBLSTHAR; the extra
// descriptions of both go to TBLFATUEK.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace NetOpenX50
{
    public class Fatura
    {
        private readonly Sirket sirket;
        private readonly TFaturaTip tip;
        private readonly List<FatKalem> kalemler = new List<FatKalem>();
        private FatUst ust;
        private double kdvToplam;

        internal Fatura(Sirket sirket, TFaturaTip tip)
        {
            this.sirket = sirket;
            this.tip = tip;
        }

        private string UstTablo { get { return tip == TFaturaTip.ftSSip ? "TBLSIPAMAS" : "TBLFATUIRS"; } }
        private string KalemTablo { get { return tip == TFaturaTip.ftSSip ? "TBLSIPATRA" : "TBLSTHAR"; } }

        /// <summary>
        /// Document kind as stored in FTIRSIP: 1 sales invoice, 2 purchase invoice, 6 customer
        /// order, 7 supplier order.
        /// </summary>
        private string Ftirsip
        {
            get
            {
                switch (tip)
                {
                    case TFaturaTip.ftSSip: return "6";
                    case TFaturaTip.ftASip: return "7";
                    default: return ((int)tip + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Goods leave on sales documents ('C') and come in on purchase documents ('G').
        /// </summary>
        private string GcKod
        {
            get { return tip == TFaturaTip.ftSFat || tip == TFaturaTip.ftSIrs || tip == TFaturaTip.ftSSip ? "C" : "G"; }
        }

        /// <summary>
        /// Reads the header of an existing document; throws when there is none.
        /// </summary>
        public void OkuUst(string belgeNo, string cariKod)
        {
            DataTable dt = Veritabani.Oku("SELECT * FROM " + UstTablo + " WHERE FATIRS_NO = @p0 AND CARI_KODU = @p1 AND FTIRSIP = @p2",
                global::TurkceKarakterClass.turktoltn(belgeNo), global::TurkceKarakterClass.turktoltn(cariKod), Ftirsip);
            if (dt.Rows.Count == 0)
                throw new Exception(string.Format("{0} numaralı belge bulunamadı.", belgeNo));
            ust = new FatUst { FATIRS_NO = belgeNo, CariKod = cariKod };
        }

        public FatUst Ust()
        {
            return ust ?? (ust = new FatUst());
        }

        /// <summary>
        /// The next number of the series: the highest number of this kind that starts with it,
        /// plus one, padded to 15 characters.
        /// </summary>
        public string YeniNumara(string seri)
        {
            DataTable dt = Veritabani.Oku("SELECT FATIRS_NO FROM " + UstTablo + " WHERE FTIRSIP = @p0 AND FATIRS_NO LIKE @p1", Ftirsip, seri + "%");
            long son = 0, no;
            foreach (DataRow r in dt.Rows)
                if (long.TryParse(Convert.ToString(r[0]).Substring(seri.Length), out no) && no > son)
                    son = no;
            return seri + (son + 1).ToString().PadLeft(15 - seri.Length, '0');
        }

        /// <summary>
        /// A new line for a stock card; throws when the card does not exist. The line's VAT rate
        /// starts from the card's.
        /// </summary>
        public FatKalem kalemYeni(string stokKodu)
        {
            DataTable kart = Veritabani.Oku("SELECT KDV_ORANI FROM TBLSTSABIT WHERE STOK_KODU = @p0", global::TurkceKarakterClass.turktoltn(stokKodu));
            if (kart.Rows.Count == 0)
                throw new Exception(string.Format("{0} kodlu stok kartı bulunamadı.", stokKodu));
            FatKalem kalem = new FatKalem(this, stokKodu) { STra_KDV = kart.Rows[0][0] is DBNull ? 0 : Convert.ToDouble(kart.Rows[0][0]) };
            kalemler.Add(kalem);
            return kalem;
        }

        /// <summary>
        /// VAT and grand total from the lines: quantity times net price, plus VAT unless prices
        /// already include it; the grand total goes on the header.
        /// </summary>
        public void HesaplamalariYap()
        {
            double tutar = kalemler.Sum(k => k.STra_GCMIK * k.STra_NF);
            kdvToplam = kalemler.Sum(k => k.STra_GCMIK * k.STra_NF * k.STra_KDV / 100);
            Ust().GENELTOPLAM = Ust().KDV_DAHILMI ? tutar : tutar + kdvToplam;
        }

        /// <summary>
        /// Saves header, extra descriptions and lines in one transaction.
        /// </summary>
        public void kayitYeni()
        {
            FatUst u = Ust();
            Func<string, string> latin = global::TurkceKarakterClass.turktoltn;
            using (SqlConnection cnn = Veritabani.Baglanti())
            {
                cnn.Open();
                using (SqlTransaction tr = cnn.BeginTransaction())
                {
                    Veritabani.Ekle(cnn, tr, UstTablo, new Dictionary<string, object>
                    {
                        { "SUBE_KODU", sirket.SubeKodu }, { "FTIRSIP", Ftirsip }, { "FATIRS_NO", latin(u.FATIRS_NO) },
                        { "CARI_KODU", latin(u.CariKod) }, { "CARI_KOD2", latin(u.CARI_KOD2) }, { "GIB_FATIRS_NO", u.GIB_FATIRS_NO },
                        { "TARIH", u.Tarih }, { "ENTEGRE_TRH", u.ENTEGRE_TRH }, { "FIILI_TARIH", u.FiiliTarih },
                        { "SIPARIS_TEST", u.SIPARIS_TEST }, { "FIYATTARIHI", u.FIYATTARIHI }, { "ODEMETARIHI", u.ODEMETARIHI },
                        { "TIPI", (int)u.TIPI }, { "PLA_KODU", latin(u.PLA_KODU) }, { "PROJE_KODU", latin(u.Proje_Kodu) },
                        { "KDV_DAHILMI", u.KDV_DAHILMI ? "E" : "H" }, { "ACIKLAMA", latin(u.Aciklama) }, { "KS_KODU", latin(u.KS_KODU) },
                        { "GEN_ISK1O", u.GEN_ISK1O }, { "GEN_ISK2O", u.GEN_ISK2O }, { "GEN_ISK3O", u.GEN_ISK3O },
                        { "GEN_ISK1T", u.GEN_ISK1T }, { "GEN_ISK2T", u.GEN_ISK2T }, { "GEN_ISK3T", u.GEN_ISK3T },
                        { "KDV", kdvToplam }, { "GENELTOPLAM", u.GENELTOPLAM }, { "FATKALEM_ADEDI", kalemler.Count },
                    });
                    Dictionary<string, object> ek = new Dictionary<string, object>
                    {
                        { "SUBE_KODU", sirket.SubeKodu }, { "FKOD", Ftirsip }, { "FATIRSNO", latin(u.FATIRS_NO) }, { "CKOD", latin(u.CariKod) },
                    };
                    string[] aciklamalar = { u.EKACK1, u.EKACK2, u.EKACK3, u.EKACK4, u.EKACK5, u.EKACK6, u.EKACK7, u.EKACK8,
                        u.EKACK9, u.EKACK10, u.EKACK11, u.EKACK12, u.EKACK13, u.EKACK14, u.EKACK15, u.EKACK16 };
                    for (int i = 0; i < aciklamalar.Length; i++)
                        ek["ACIK" + (i + 1)] = latin(aciklamalar[i]);
                    Veritabani.Ekle(cnn, tr, "TBLFATUEK", ek);
                    foreach (FatKalem k in kalemler)
                    {
                        Veritabani.Ekle(cnn, tr, KalemTablo, new Dictionary<string, object>
                        {
                            { "SUBE_KODU", sirket.SubeKodu }, { "STHAR_FTIRSIP", Ftirsip }, { "FISNO", latin(u.FATIRS_NO) },
                            { "STHAR_CARIKOD", latin(u.CariKod) }, { "STOK_KODU", latin(k.StokKodu) }, { "STHAR_TARIH", u.Tarih },
                            { "STHAR_GCKOD", GcKod }, { "STHAR_HTUR", "H" }, { "DEPO_KODU", k.DEPO_KODU },
                            { "STHAR_GCMIK", k.STra_GCMIK }, { "STHAR_GCMIK2", k.STra_GCMIK2 }, { "STHAR_NF", k.STra_NF },
                            { "STHAR_BF", k.STra_BF }, { "STHAR_KDV", k.STra_KDV }, { "STHAR_SATISK", k.STra_SatIsk },
                            { "STHAR_SATISK2", k.STra_SatIsk2 }, { "STRA_SATISK3", k.STra_SatIsk3 }, { "STRA_SATISK4", k.STra_SatIsk4 },
                            { "STRA_SATISK5", k.STra_SatIsk5 }, { "STRA_SATISK6", k.STra_SatIsk6 }, { "STHAR_DOVTIP", k.STra_DOVTIP },
                            { "STHAR_DOVFIAT", k.STra_DOVFIAT }, { "YAPKOD", latin(k.YapKod) }, { "FIRMA_DOVTUT", 0 },
                        });
                    }
                    tr.Commit();
                }
            }
        }
    }

    public class FatUst
    {
        public string FATIRS_NO { get; set; }
        public string GIB_FATIRS_NO { get; set; }
        public string CariKod { get; set; }
        public string CARI_KOD2 { get; set; }
        public DateTime Tarih { get; set; }
        public DateTime ENTEGRE_TRH { get; set; }
        public DateTime FiiliTarih { get; set; }
        public DateTime SIPARIS_TEST { get; set; }
        public DateTime FIYATTARIHI { get; set; }
        public DateTime ODEMETARIHI { get; set; }
        public TFaturaTipi TIPI { get; set; }
        public string PLA_KODU { get; set; }
        public string Proje_Kodu { get; set; }
        public bool KDV_DAHILMI { get; set; }
        public double GEN_ISK1O { get; set; }
        public double GEN_ISK2O { get; set; }
        public double GEN_ISK3O { get; set; }
        public double GEN_ISK1T { get; set; }
        public double GEN_ISK2T { get; set; }
        public double GEN_ISK3T { get; set; }
        public double GENELTOPLAM { get; set; }
        public string Aciklama { get; set; }
        public string KS_KODU { get; set; }
        public string EKACK1 { get; set; }
        public string EKACK2 { get; set; }
        public string EKACK3 { get; set; }
        public string EKACK4 { get; set; }
        public string EKACK5 { get; set; }
        public string EKACK6 { get; set; }
        public string EKACK7 { get; set; }
        public string EKACK8 { get; set; }
        public string EKACK9 { get; set; }
        public string EKACK10 { get; set; }
        public string EKACK11 { get; set; }
        public string EKACK12 { get; set; }
        public string EKACK13 { get; set; }
        public string EKACK14 { get; set; }
        public string EKACK15 { get; set; }
        public string EKACK16 { get; set; }
    }

    public class FatKalem
    {
        private readonly Fatura fatura;

        internal FatKalem(Fatura fatura, string stokKodu)
        {
            this.fatura = fatura;
            StokKodu = stokKodu;
        }

        internal string StokKodu { get; private set; }
        public int DEPO_KODU { get; set; }
        public double STra_GCMIK { get; set; }
        public double STra_GCMIK2 { get; set; }
        public double STra_NF { get; set; }
        public double STra_BF { get; set; }
        public double STra_SatIsk { get; set; }
        public double STra_SatIsk2 { get; set; }
        public double STra_SatIsk3 { get; set; }
        public double STra_SatIsk4 { get; set; }
        public double STra_SatIsk5 { get; set; }
        public double STra_SatIsk6 { get; set; }
        public int STra_DOVTIP { get; set; }
        public double STra_DOVFIAT { get; set; }
        public double STra_KDV { get; set; }
        public string YapKod { get; set; }

        /// <summary>
        /// A mixed package leaves as its contents: one line per component in TBLSTOKKOLI, its
        /// quantity the package count (STra_GCMIK2) times the component's MIKTAR.
        /// </summary>
        public void KarmaKoliIsle()
        {
            DataTable icerik = Veritabani.Oku("SELECT STOK_KODU, MIKTAR FROM TBLSTOKKOLI WHERE KOLISTOK_KODU = @p0", global::TurkceKarakterClass.turktoltn(StokKodu));
            foreach (DataRow r in icerik.Rows)
            {
                FatKalem parca = fatura.kalemYeni(global::TurkceKarakterClass.ltntotrk(Convert.ToString(r["STOK_KODU"])));
                parca.DEPO_KODU = DEPO_KODU;
                parca.STra_GCMIK = STra_GCMIK2 * Convert.ToDouble(r["MIKTAR"]);
            }
        }
    }
}
