/*
 * Full stock-card record: code, names, depot, three unit names with two Pay/Payda pairs, VAT
 * rates, barcodes, group and Kod fields, four sales and four purchase prices, currency prices,
 * serial flags, dimensions and weight, then description texts for the group and Kod fields and
 * sixteen Kull fields. Every member is an auto-property; most numbers are nullable decimals, so
 * null can stand for a value not given, while the int and bool members fall back to 0 and false.
 */
namespace service.netsis.britevan.DTO
{
    public class StokSabitDTO
    {
        public string StokKodu { get; set; }
        public string StokAdi { get; set; }
        /// <summary>
        /// DepoKodu is int? here, unlike FaturaKalemDTO.DepoKodu, which is int.
        /// </summary>
        public int? DepoKodu { get; set; }
        public string OlcuBirim1 { get; set; }
        public string OlcuBirim2 { get; set; }
        public string OlcuBirim3 { get; set; }
        /// <summary>
        /// Pay1/Payda1 and Pay2/Payda2 are stored as separate values; nothing here combines them or
        /// checks for a null or zero Payda.
        /// </summary>
        public decimal? Pay1 { get; set; }
        public decimal? Payda1 { get; set; }
        public decimal? Pay2 { get; set; }
        public decimal? Payda2 { get; set; }
        public decimal? SatisKdvOran { get; set; }
        public decimal? AlisKdvOran { get; set; }
        public string Barkod1 { get; set; }
        public string Barkod2 { get; set; }
        public string Barkod3 { get; set; }
        public string UreticiKodu { get; set; }
        public string GrupKodu { get; set; }
        public string Kod1 { get; set; }
        public string Kod2 { get; set; }
        public string Kod3 { get; set; }
        public string Kod4 { get; set; }
        public string Kod5 { get; set; }
        public decimal? SatisFiyat1 { get; set; }
        public decimal? SatisFiyat2 { get; set; }
        public decimal? SatisFiyat3 { get; set; }
        public decimal? SatisFiyat4 { get; set; }
        public decimal? AlisFiyat1 { get; set; }
        public decimal? AlisFiyat2 { get; set; }
        public decimal? AlisFiyat3 { get; set; }
        public decimal? AlisFiyat4 { get; set; }
        /// <summary>
        /// DovizAlisTipi and DovizSatisTipi are plain ints, so unlike their nullable prices they
        /// read 0 when unset.
        /// </summary>
        public int DovizAlisTipi { get; set; }
        public decimal? DovizAlisFiyat { get; set; }
        public int DovizSatisTipi { get; set; }
        public decimal? DovizSatisFiyat { get; set; }
        /// <summary>
        /// These five flags default to false.
        /// </summary>
        public bool GirisSeri { get; set; }
        public bool CikisSeri { get; set; }
        public bool SeriBakiye { get; set; }
        public bool MiktarKadarSeri { get; set; }
        public bool TartiliUrun { get; set; }
        public string OncekiKodu { get; set; }
        public string IngilizceAdi { get; set; }
        public decimal? NakliyeTutari { get; set; }
        public bool Aktif { get; set; }
        public string StokBilgi { get; set; }
        public decimal? FYedek3 { get; set; }
        public decimal? Genislik { get; set; }
        public decimal? Boy { get; set; }
        public decimal? En { get; set; }
        public decimal? BirimAgirlik { get; set; }
        //------KRİTİK Alanlar---///
        public string GrupKoduAciklama { get; set; }
        /// <summary>
        /// GrupKoduAciklama, just above, and the five KodNAciklama strings carry text for GrupKodu
        /// and Kod1 to Kod5; nothing here keeps them in step with those codes.
        /// </summary>
        public string Kod1Aciklama { get; set; }
        public string Kod2Aciklama { get; set; }
        public string Kod3Aciklama { get; set; }
        public string Kod4Aciklama { get; set; }
        public string Kod5Aciklama { get; set; }
        /// <summary>
        /// Kull1N to Kull8N are nullable decimals, and Kull1S to Kull8S below are strings.
        /// </summary>
        public decimal? Kull1N { get; set; }
        public decimal? Kull2N { get; set; }
        public decimal? Kull3N { get; set; }
        public decimal? Kull4N { get; set; }
        public decimal? Kull5N { get; set; }
        public decimal? Kull6N { get; set; }
        public decimal? Kull7N { get; set; }
        public decimal? Kull8N { get; set; }
        public string Kull1S { get; set; }
        public string Kull2S { get; set; }
        public string Kull3S { get; set; }
        public string Kull4S { get; set; }
        public string Kull5S { get; set; }
        public string Kull6S { get; set; }
        public string Kull7S { get; set; }
        public string Kull8S { get; set; }
    }
}
