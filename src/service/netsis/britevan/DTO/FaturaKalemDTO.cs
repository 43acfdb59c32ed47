/*
 * Describes one invoice line: stock code and name, depot codes, quantity, VAT, net and gross
 * price, six line discount rates, currency data, unit conversion, serial entries, and
 * delivery-note and customs-related text.
 */
using System;

namespace service.netsis.britevan.DTO
{
    public class FaturaKalemDTO
    {
        public string StokKodu { get; set; }
        public int GirisDepoKodu { get; set; }
        public int DepoKodu { get; set; }
        public double Miktar { get; set; }
        public double SatirKdv { get; set; }
        public double NetFiyat { get; set; }
        public double BrutFiyat { get; set; }
        public double SatirIskonto1Oran { get; set; }
        public double SatirIskonto2Oran { get; set; }
        public double SatirIskonto3Oran { get; set; }
        public double SatirIskonto4Oran { get; set; }
        public double SatirIskonto5Oran { get; set; }
        public double SatirIskonto6Oran { get; set; }

        /// <summary>
        /// DovizTipi and DovizFiyati are non-nullable, so an unset pair reads 0 and 0.0.
        /// </summary>
        public int DovizTipi { get; set; }
        public double DovizFiyati { get; set; }
        public string YapilandirmaKodu { get; set; }
        /// <summary>
        /// Null until assigned; each FaturaKalemSeriDTO carries its own Miktar.
        /// </summary>
        public FaturaKalemSeriDTO[] FaturaKalemSeriList { get; set; }
        public string StokAdi { get; set; }
        public int OlcuBirim { get; set; }
        public double BrCevrim2 { get; set; }
        public double BrCevrim3 { get; set; }
        public string OlcuBr1 { get; set; }
        public int Sira { get; set; }
        public string EkAlan { get; set; }
        public string IrsaliyeNo { get; set; }
        /// <summary>
        /// IrsaliyeTarihi is the single DateTime? in this type, while FaturaDTO keeps all its dates
        /// as strings.
        /// </summary>
        public DateTime? IrsaliyeTarihi { get; set; }
        public string GTIP { get; set; }

        public string IstisnaCode { get; set; }
        public string MenseiCode { get; set; }
        public string MenseiAciklama { get; set; }
    }
}
