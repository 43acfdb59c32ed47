/*
 * Drives the invoice steps of Service1 against the database and a per-test API replacement. Sales
 * invoices go out to order/invoice, and e-invoices listed by the platform come in as purchase
 * invoices with a status reported back. Steps are run twice where it matters, to show that a
 * handled document is not processed again. The constructor creates stock cards K1 and K2 with
 * units AD and KL, which the invoice lines refer to.
 */
using Newtonsoft.Json.Linq;
using System;
using Xunit;

namespace service.netsis.britevan.tests
{
    public class FaturaAdimlariTests : TestTabani
    {
        public FaturaAdimlariTests(Ortam ortam) : base(ortam)
        {
            StokKarti("K1");
            StokKarti("K2");
        }

        [Fact]
        public void SatisFaturalari_BirimAdlariylaGiderVeIsaretlenir()
        {
            Sql("INSERT INTO TBLCASABIT (CARI_KOD, CARI_ISIM, CARI_IL, EMAIL) VALUES ('C1', 'AYSE KAYA', 'IZMIR', 'ayse@ornek.com')");
            // This is a sales invoice (FTIRSIP 1) with two lines: 2 × 40 + 1 × 20 = 100, and 18
            // percent VAT gives the GENELTOPLAM of 118.
            Sql("INSERT INTO TBLFATUIRS (FTIRSIP, FATIRS_NO, CARI_KODU, TARIH, KOD2, FATKALEM_ADEDI, GENELTOPLAM) VALUES ('1', 'F1', 'C1', '2026-12-01 10:00:00', 'E', 2, 118)");
            Sql("INSERT INTO TBLSTHAR (STOK_KODU, FISNO, STHAR_FTIRSIP, STHAR_CARIKOD, STHAR_GCKOD, STHAR_GCMIK, STHAR_NF, STHAR_BF, STHAR_KDV, OLCUBR) VALUES ('K1', 'F1', '1', 'C1', 'C', 2, 40, 40, 18, 1)");
            Sql("INSERT INTO TBLSTHAR (STOK_KODU, FISNO, STHAR_FTIRSIP, STHAR_CARIKOD, STHAR_GCKOD, STHAR_GCMIK, STHAR_NF, STHAR_BF, STHAR_KDV, OLCUBR) VALUES ('K2', 'F1', '1', 'C1', 'C', 1, 20, 20, 18, 2)");

            Service1.SatisFaturalariniGonder();
            // The second run finds F1 already marked and sends nothing, so only one body reaches
            // the API.
            Service1.SatisFaturalariniGonder();

            JArray gonderilen = Alinan("order/invoice");
            Assert.Single(gonderilen);
            // Each received body is an array of invoices, so [0][0] is the first invoice of the
            // first body.
            JToken fatura = gonderilen[0][0];
            Assert.Equal("F1", (string)fatura["orderNumber"]);
            Assert.Equal(118m, (decimal)fatura["totalAmount"]);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), (DateTime)fatura["createDate"]);
            Assert.Equal("AYSE KAYA", (string)fatura["Buyer"][0]["fullName"]);
            Assert.Equal("IZMIR", (string)fatura["BillingAddress"][0]["city"]);
            Assert.Equal("K1", (string)fatura["ItemList"][0]["sellerStockCode"]);
            // OLCUBR 1 and 2 on the lines map to the stock card's OLCU_BR1 and OLCU_BR2, which are
            // AD and KL.
            Assert.Equal("AD", (string)fatura["ItemList"][0]["olcuBirimi"]);
            Assert.Equal("KL", (string)fatura["ItemList"][1]["olcuBirimi"]);
            Assert.Equal(2m, (decimal)fatura["ItemList"][0]["erpQuantity"]);
            // S_YEDEK2 set to A is what the second run sees, and it keeps F1 from being sent
            // again.
            Assert.Equal("A", Deger("SELECT S_YEDEK2 FROM TBLFATUIRS WHERE FATIRS_NO = 'F1'"));
        }

        /// <summary>
        /// Places one e-invoice on the platform: a list entry flagged for the ERP and not yet sent,
        /// plus its XML detail under the UUID. The detail has one line of 3 units at 20 with 18
        /// percent tax for the given stock code. The sender's tax number, e-mail and phone end up
        /// on the supplier card.
        /// </summary>
        private static void EFaturaKoy(string uuid, string stokKodu)
        {
            Koy("order/efatura/list", new[] { new { UUID = uuid, InvoiceId = "ABC" + uuid, ErpGonder = true, ErpGonderildi = false } });
            Koy("order/efatura/xml?uuid=" + uuid, new
            {
                invoiceField = new
                {
                    senderInfoField = new
                    {
                        identificationsField = new[] { new { attributeField = "VKN", valueField = "9876543210" } },
                        partyNameField = "Tedarik AS",
                        addressField = new { cityNameField = "Ankara", citySubdivisionNameField = "Cankaya", streetNameField = "Ana cad. 5" },
                        communicationChannelsField = new { telephoneField = "3124445566", electronicMailField = "fatura@tedarik.com" },
                        partyTaxSchemeField = new { nameField = "Cankaya" },
                    },
                    invoiceInfoField = new { invoiceIDField = "ABC" + uuid, issueDateField = new DateTime(2026, 12, 2) },
                    invoiceLinesField = new[]
                    {
                        new { erpCodeField = stokKodu, invoicedQuantityField = new { quantityField = 3 }, priceField = new { amountField = 20 }, taxTotalField = new { taxSubTotalsField = new { percentField = 18 } } },
                    },
                },
            });
        }

        [Fact]
        public void EFaturalar_AlisFaturasiOlurVeDurumBildirilir()
        {
            EFaturaKoy("U1", "K1");

            Service1.EFaturalariAl();
            // A second run must not add another invoice or status, as the counts below show.
            Service1.EFaturalariAl();

            // The import writes a purchase invoice (FTIRSIP 2) whose number and GIB number are
            // both the platform InvoiceId, with an incoming G line of 3.
            Assert.Equal("2", Deger("SELECT FTIRSIP FROM TBLFATUIRS WHERE FATIRS_NO = 'ABCU1' AND GIB_FATIRS_NO = 'ABCU1'"));
            Assert.Equal("3", Deger("SELECT CAST(STHAR_GCMIK AS INT) FROM TBLSTHAR WHERE FISNO = 'ABCU1' AND STOK_KODU = 'K1' AND STHAR_GCKOD = 'G'"));
            Assert.Equal("TEDARIK AS", Deger("SELECT CARI_ISIM FROM TBLCASABIT WHERE VERGI_NUMARASI = '9876543210'"));
            // There is exactly one status post, with KayitYapilamadi false meaning the save
            // succeeded.
            JArray durumlar = Alinan("order/efatura/durum?uuid=U1");
            Assert.Single(durumlar);
            Assert.False((bool)durumlar[0]["KayitYapilamadi"]);
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLFATUIRS"));
        }

        [Fact]
        public void EFaturalar_AyniGonderenAyniCariyeYazilir()
        {
            EFaturaKoy("U1", "K1");
            Service1.EFaturalariAl();
            // This is a second invoice from the same sender under a new UUID.
            EFaturaKoy("U3", "K2");
            Service1.EFaturalariAl();

            // The sender is matched on the second import, so one card carries both purchase
            // invoices.
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLCASABIT"));
            string cariKodu = Deger("SELECT CARI_KOD FROM TBLCASABIT WHERE EMAIL = 'fatura@tedarik.com' AND CARI_TEL = '3124445566'");
            Assert.Equal("2", Deger("SELECT COUNT(*) FROM TBLFATUIRS WHERE FTIRSIP = '2' AND CARI_KODU = '" + cariKodu + "'"));
        }

        [Fact]
        public void EFaturalar_ErpdeOlmayanStokKoduKaydedilmez()
        {
            // YOK1 has no stock card, so the whole invoice is refused.
            EFaturaKoy("U2", "YOK1");

            Service1.EFaturalariAl();

            Assert.Equal("0", Deger("SELECT COUNT(*) FROM TBLFATUIRS"));
            JToken durum = Alinan("order/efatura/durum?uuid=U2")[0];
            Assert.True((bool)durum["KayitYapilamadi"]);
            // The status reports the failure and names the missing code in ErpMesaj.
            Assert.Contains("YOK1", (string)durum["ErpMesaj"]);
        }
    }
}
