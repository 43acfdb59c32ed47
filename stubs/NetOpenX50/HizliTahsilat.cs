// Stand-in for the ERP's NetOpenX50 library: quick collections, booked to the cash table TBLKASA.
using System;
using System.Collections.Generic;

namespace NetOpenX50
{
    public class HizliTahsilatAna
    {
        private readonly Sirket sirket;
        private readonly List<HizliTahsilat> hareketler = new List<HizliTahsilat>();

        internal HizliTahsilatAna(Sirket sirket)
        {
            this.sirket = sirket;
        }

        public DateTime IslemTarihi { get; set; }
        public string KasaKod { get; set; }
        public string BelgeNo { get; set; }
        public string CariKod { get; set; }

        public HizliTahsilat tahsilatYeni()
        {
            HizliTahsilat hareket = new HizliTahsilat();
            hareketler.Add(hareket);
            return hareket;
        }

        /// <summary>
        /// One cash row per collection entry; a collection needs a cash register code.
        /// </summary>
        public void kayitYeni()
        {
            if (string.IsNullOrEmpty(KasaKod))
                throw new Exception("Kasa kodu boş olamaz.");
            Func<string, string> latin = global::TurkceKarakterClass.turktoltn;
            foreach (HizliTahsilat h in hareketler)
            {
                Veritabani.Ekle("TBLKASA", new Dictionary<string, object>
                {
                    { "SUBE_KODU", sirket.SubeKodu }, { "KSMAS_KOD", latin(KasaKod) }, { "FISNO", latin(BelgeNo) },
                    { "CARI_KOD", latin(CariKod) }, { "TARIH", IslemTarihi }, { "ACIKLAMA", latin(h.Aciklama) },
                    { "KART_NO", h.KartNo }, { "PLA_KODU", latin(h.PLA_KODU) }, { "PROJE_KODU", latin(h.Proje_Kodu) },
                    { "SOZ_KODU", latin(h.SozKodu) }, { "TAKSIT_SAY", h.TaksitSay }, { "TUTAR", h.Tutar },
                });
            }
        }
    }

    public class HizliTahsilat
    {
        public string Aciklama { get; set; }
        public string KartNo { get; set; }
        public string PLA_KODU { get; set; }
        public string Proje_Kodu { get; set; }
        public string SozKodu { get; set; }
        public int TaksitSay { get; set; }
        public double Tutar { get; set; }
    }
}
