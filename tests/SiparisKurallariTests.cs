/*
 * Exercises NetsisSiparis against the test database by saving customer orders and purchase
 * invoices with MusteriSiparisiKaydet and AlisFaturasiKaydet, then reading the header, line,
 * extra-info, cash and invoice tables back through Deger queries. Each document is built by Belge
 * and Kalem for customer C1 from the constructor's K1 and K2 stock cards. Some tests change static
 * Service1 settings before saving to show how quick collection and the approval flag change what
 * is written.
 */
using service.netsis.britevan.DTO;
using System;
using System.Globalization;
using Xunit;

namespace service.netsis.britevan.tests
{
    public class SiparisKurallariTests : TestTabani
    {
        /// <summary>
        /// Creates the K1 and K2 stock cards that the test lines point at, with K2 given VAT 8. A
        /// line naming any other code needs its own card, as the packed-item test makes for KOLI.
        /// </summary>
        public SiparisKurallariTests(Ortam ortam) : base(ortam)
        {
            StokKarti("K1");
            StokKarti("K2", kdv: 8);
        }

        /// <summary>
        /// Builds an order or invoice for customer C1, putting one date string into all five date
        /// fields. The payment type goes into EkAciklama6, and the first test finds it again in
        /// TBLFATUEK.ACIK6.
        /// </summary>
        private static FaturaDTO Belge(string no, string odeme, params FaturaKalemDTO[] kalemler)
        {
            // The date is turned into text with the current culture, so its form follows the
            // thread's culture at run time.
            string tarih = new DateTime(2026, 12, 1, 10, 30, 0).ToString(CultureInfo.CurrentCulture);
            return new FaturaDTO
            {
                FaturaNo = no, CariKodu = "C1", Tarih = tarih, EntegreTarihi = tarih, FiiliTarih = tarih, FiyatTarihi = tarih, VadeTarihi = tarih,
                EkAciklama6 = odeme, FaturaKalemList = kalemler,
            };
        }

        /// <summary>
        /// The price fills both BrutFiyat and NetFiyat, so a line carries no discount. SatirKdv
        /// stays 0 unless it is given, which only the purchase invoice test does.
        /// </summary>
        private static FaturaKalemDTO Kalem(string kod, double miktar, double fiyat, double kdv = 0)
        {
            return new FaturaKalemDTO { StokKodu = kod, Miktar = miktar, BrutFiyat = fiyat, NetFiyat = fiyat, SatirKdv = kdv };
        }

        [Fact]
        public void MusteriSiparisiKaydet_YeniSiparisVeAyniNumaraTekrar()
        {
            NetsisSiparis siparis = new NetsisSiparis();
            NetsisResult sonuc = siparis.MusteriSiparisiKaydet(Baglanti, Belge("S1", "HAVALE", Kalem("K1", 2, 100), Kalem("K2", 1, 50)));
            Assert.True(sonuc.State, sonuc.Description);

            // After one save, the header must hold FTIRSIP 6 and a line count of 2, and the K1
            // line is stored as outgoing ('C') with quantity 2.
            Assert.Equal("6", Deger("SELECT FTIRSIP FROM TBLSIPAMAS WHERE FATIRS_NO = 'S1' AND CARI_KODU = 'C1'"));
            Assert.Equal("2", Deger("SELECT FATKALEM_ADEDI FROM TBLSIPAMAS WHERE FATIRS_NO = 'S1'"));
            Assert.Equal("2", Deger("SELECT CAST(STHAR_GCMIK AS INT) FROM TBLSIPATRA WHERE FISNO = 'S1' AND STOK_KODU = 'K1' AND STHAR_GCKOD = 'C'"));
            Assert.Equal("HAVALE", Deger("SELECT ACIK6 FROM TBLFATUEK WHERE FATIRSNO = 'S1'"));

            // Saving the same number again, even with different lines, is refused as a client
            // error and adds nothing. The counts stay at one header and the first save's two
            // lines.
            NetsisResult tekrar = siparis.MusteriSiparisiKaydet(Baglanti, Belge("S1", "HAVALE", Kalem("K1", 2, 100)));
            Assert.False(tekrar.State);
            Assert.Equal(StateCode.ClientError, tekrar.Code);
            Assert.Equal("Belge zaten var", tekrar.Description);
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLSIPAMAS"));
            Assert.Equal("2", Deger("SELECT COUNT(*) FROM TBLSIPATRA"));
        }

        [Fact]
        public void MusteriSiparisiKaydet_KrediKartiOdemesindeHizliTahsilat()
        {
            // With quick collection on and cash code K01, a card-paid order also writes a TBLKASA
            // row for that order number and customer.
            Service1.hizliTahsilat = true;
            Service1.hizliTahsilatKasaKodu = "K01";
            NetsisSiparis siparis = new NetsisSiparis();

            // The collection is what the order charges: 3 x 10 and 2 x 5, with 18% and 8% VAT on top.
            Assert.True(siparis.MusteriSiparisiKaydet(Baglanti, Belge("S2", "KREDIKARTI/BANKAKARTI", Kalem("K1", 3, 10), Kalem("K2", 2, 5))).State);
            // Traced: 3 x 10 = 30, plus 18% is 35.4. Then 2 x 5 = 10, plus 8% is 10.8. Together
            // 35.4 + 10.8 = 46.2.
            Assert.Equal(46.2m, decimal.Parse(Deger("SELECT TUTAR FROM TBLKASA WHERE FISNO = 'S2' AND CARI_KOD = 'C1' AND KSMAS_KOD = 'K01'"), CultureInfo.InvariantCulture));

            // A HAVALE order writes no cash row, so the count stays at the single row from S2.
            Assert.True(siparis.MusteriSiparisiKaydet(Baglanti, Belge("S3", "HAVALE", Kalem("K1", 1, 10))).State);
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLKASA"));

            // An order that cannot be saved leaves no collection behind.
            Assert.False(siparis.MusteriSiparisiKaydet(Baglanti, Belge("S4", "KREDIKARTI/BANKAKARTI", Kalem("YOK", 1, 10))).State);
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLKASA"));

            // A collection that cannot be saved is not reported as success.
            Service1.hizliTahsilatKasaKodu = "";
            // Emptying the cash code is what makes the collection fail here, since the order line
            // itself is valid.
            Assert.False(siparis.MusteriSiparisiKaydet(Baglanti, Belge("S5", "KREDIKARTI/BANKAKARTI", Kalem("K1", 1, 10))).State);
        }

        [Fact]
        public void MusteriSiparisiKaydet_KarmaKoliIcerigiyleCikar()
        {
            // KOLI is given TBLSTOKKOLI rows holding 2 of K1 and 1 of K2 per unit.
            StokKarti("KOLI");
            Sql("INSERT INTO TBLSTOKKOLI (KOLISTOK_KODU, STOK_KODU, MIKTAR) VALUES ('KOLI', 'K1', 2); INSERT INTO TBLSTOKKOLI (KOLISTOK_KODU, STOK_KODU, MIKTAR) VALUES ('KOLI', 'K2', 1)");

            Assert.True(new NetsisSiparis().MusteriSiparisiKaydet(Baglanti, Belge("S4", "HAVALE", Kalem("KOLI", 3, 70))).State);

            // Ordering 3 KOLI writes the KOLI line with 0 in STHAR_GCMIK and 3 in STHAR_GCMIK2. It
            // also writes one line per content item: 3 x 2 = 6 of K1 and 3 x 1 = 3 of K2.
            Assert.Equal("0|3", Deger("SELECT CAST(STHAR_GCMIK AS INT) || '|' || CAST(STHAR_GCMIK2 AS INT) FROM TBLSIPATRA WHERE STOK_KODU = 'KOLI'"));
            Assert.Equal("6", Deger("SELECT CAST(STHAR_GCMIK AS INT) FROM TBLSIPATRA WHERE STOK_KODU = 'K1'"));
            Assert.Equal("3", Deger("SELECT CAST(STHAR_GCMIK AS INT) FROM TBLSIPATRA WHERE STOK_KODU = 'K2'"));
        }

        [Fact]
        public void MusteriSiparisiKaydet_OnaySistemiTipiGunceller()
        {
            NetsisSiparis siparis = new NetsisSiparis();
            Assert.True(siparis.MusteriSiparisiKaydet(Baglanti, Belge("S5", "HAVALE", Kalem("K1", 1, 10))).State);
            // Without the approval setting, the saved header's TIPI is 2. Once
            // netsisSiparisOnaySistemi is set, the next order gets 3.
            Assert.Equal("2", Deger("SELECT TIPI FROM TBLSIPAMAS WHERE FATIRS_NO = 'S5'"));

            Service1.netsisSiparisOnaySistemi = true;
            Assert.True(siparis.MusteriSiparisiKaydet(Baglanti, Belge("S6", "HAVALE", Kalem("K1", 1, 10))).State);
            Assert.Equal("3", Deger("SELECT TIPI FROM TBLSIPAMAS WHERE FATIRS_NO = 'S6'"));
        }

        [Fact]
        public void AlisFaturasiKaydet_SatirKdvsiyleGirisYapar()
        {
            // The purchase invoice carries line VAT of 18 and 8, has no payment type, and uses a
            // GibFaturaNo equal to its own number.
            FaturaDTO fatura = Belge("ABC2026000000001", null, Kalem("K1", 2, 100, 18), Kalem("K2", 1, 50, 8));
            fatura.GibFaturaNo = "ABC2026000000001";

            NetsisResult sonuc = new NetsisSiparis().AlisFaturasiKaydet(Baglanti, fatura);
            Assert.True(sonuc.State, sonuc.Description);

            // The total is 2 x 100 = 200 plus 18%, which is 236, and 50 plus 8%, which is 54,
            // giving 290. The lines are stored as incoming ('G') with their own VAT, so K1's
            // balance becomes the 2 received.
            Assert.Equal(290m, decimal.Parse(Deger("SELECT GENELTOPLAM FROM TBLFATUIRS WHERE FTIRSIP = '2' AND GIB_FATIRS_NO = 'ABC2026000000001'"), CultureInfo.InvariantCulture));
            Assert.Equal(18m, decimal.Parse(Deger("SELECT STHAR_KDV FROM TBLSTHAR WHERE STOK_KODU = 'K1' AND STHAR_GCKOD = 'G'"), CultureInfo.InvariantCulture));
            Assert.Equal(8m, decimal.Parse(Deger("SELECT STHAR_KDV FROM TBLSTHAR WHERE STOK_KODU = 'K2'"), CultureInfo.InvariantCulture));
            Assert.Equal(2, new NetsisStok().StokBakiye(Baglanti, "K1", 0));
        }
    }
}
