/*
 * Carries one invoice as a tree: header fields, the Cari record in CariSabitDTO, an array of
 * FaturaKalemDTO lines with their serial entries, an array of HizliTahsilatDTO payments, in and
 * out branch codes, and three general discount rates and amounts with a grand total. Every member
 * is an auto-property, so nothing here checks that the totals agree with the lines.
 */
namespace service.netsis.britevan.DTO
{
    public class FaturaDTO
    {
        public string FatSeriNo { get; set; }
        public bool ZBelgesiMi { get; set; }
        public int ZId { get; set; }
        public string FaturaNo { get; set; }
        public string GibFaturaNo { get; set; }
        public string CariKodu { get; set; }
        public string CariKodu2 { get; set; }
        /// <summary>
        /// Tarih, EntegreTarihi, FiiliTarih, FiyatTarihi and VadeTarihi are strings, so their
        /// format is whatever the producer writes and nothing here parses them.
        /// </summary>
        public string Tarih { get; set; }
        public string EntegreTarihi { get; set; }
        public string FiiliTarih { get; set; }
        public string FaturaTipi { get; set; }
        public string PlasiyerKodu { get; set; }
        public string ProjeKodu { get; set; }
        public bool KdvDahilMi { get; set; }
        public string Aciklama { get; set; }
        public string EkAciklama1 { get; set; }
        public string EkAciklama2 { get; set; }
        public string EkAciklama3 { get; set; }
        public string EkAciklama4 { get; set; }
        public string EkAciklama5 { get; set; }
        public string EkAciklama6 { get; set; }
        public string EkAciklama7 { get; set; }
        public string EkAciklama8 { get; set; }
        public string EkAciklama9 { get; set; }
        public string EkAciklama10 { get; set; }
        public string EkAciklama11 { get; set; }
        public string EkAciklama12 { get; set; }
        public string EkAciklama13 { get; set; }
        public string EkAciklama14 { get; set; }
        public string EkAciklama15 { get; set; }
        public string EkAciklama16 { get; set; }
        public string FiyatTarihi { get; set; }
        public string KasaKodu { get; set; }
        public string VadeTarihi { get; set; }
        public bool TahsilatKayitKullan { get; set; }
        public CariSabitDTO CariSabitDTO { get; set; }
        /// <summary>
        /// Both arrays are null until assigned, so code that walks FaturaKalemList or
        /// HizliTahsilatList must allow for null as well as empty.
        /// </summary>
        public FaturaKalemDTO[] FaturaKalemList { get; set; }
        public HizliTahsilatDTO[] HizliTahsilatList { get; set; }
        public int DepoGirisSubeKodu { get; set; }
        public int DepoCikisSubeKodu { get; set; }

        /// <summary>
        /// Discount rates, amounts and GenelToplam are doubles, unlike CariSabitDTO.IskontoOrani,
        /// which is a decimal.
        /// </summary>
        public double GenelIskonto1Oran { get; set; }
        public double GenelIskonto2Oran { get; set; }
        public double GenelIskonto3Oran { get; set; }
        public double GenelIskonto1Tutar { get; set; }
        public double GenelIskonto2Tutar { get; set; }
        public double GenelIskonto3Tutar { get; set; }
        public double GenelToplam { get; set; }
    }
}
