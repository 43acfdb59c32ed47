/*
 * Runs Service1's background steps end to end: stock quantities, report codes, ERP status, new and
 * changed stock cards, changed quantities and prices, and XML product feeds. Each test seeds rows
 * with StokKarti, Hareket and Sql, calls static Service1 steps, and then reads what reached the
 * API through Alinan. Alinan's results are indexed first by request and then by item. The tests
 * also check the marker columns each step writes back. One test points the API address at a local
 * listener that fails every call, and the XML tests write feed and link files and choose the
 * quantity source with stokBakiyeXML_ERP.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace service.netsis.britevan.tests
{
    public class StokAdimlariTests : TestTabani
    {
        public StokAdimlariTests(Ortam ortam) : base(ortam)
        {
        }

        [Fact]
        public void BaslangicAdimlari_TumBakiyelerRaporKodlariVeErpDurumu()
        {
            StokKarti("K1");
            Sql("UPDATE TBLSTSABIT SET URETICI_KODU = 'ACME' WHERE STOK_KODU = 'K1'");
            Hareket("K1", "G", 7);
            Sql("INSERT INTO TBLSTGRUP (GRUP_KOD, GRUP_ISIM) VALUES ('G1', 'Grup bir'); INSERT INTO TBLSTOKKOD3 (GRUP_KOD, GRUP_ISIM) VALUES ('R3', 'Kod uc')");

            // Each step posts to its own path. The expected payloads hold quantity 7 from the
            // movement, the group name, the kod3 code and the URETICI_KODU value, and kod1, which
            // has no rows, still gets a request with an empty list.
            Service1.TumStokMiktarlariniGonder();
            Service1.RaporKodlariniGonder();
            Service1.ErpDurumGonder();

            JToken miktar = Alinan("item/quantity")[0][0];
            Assert.Equal("K1", (string)miktar["ErpKod"]);
            Assert.Equal(7, (int)miktar["quantity"]);
            Assert.Equal("Grup bir", (string)Alinan("item/raporkod/grup")[0][0]["RaporAciklama"]);
            Assert.Equal("R3", (string)Alinan("item/raporkod/kod3")[0][0]["RaporKodu"]);
            Assert.Equal("ACME", (string)Alinan("item/raporkod/uretici")[0][0]["RaporKodu"]);
            Assert.Empty(Alinan("item/raporkod/kod1")[0]);
            // The status request carries the company key from Service1.apiFirmaKey and the ERP
            // name Netsis.
            JToken durum = Alinan("manager/erpdurum")[0];
            Assert.Equal(Service1.apiFirmaKey, (string)durum["firmaGuid"]);
            Assert.Equal("Netsis", (string)durum["erpName"]);
        }

        [Fact]
        public void YeniStokKartlari_GonderilipIsaretlenir()
        {
            // The card has no freight amount (NAKLIYET_TUT is NULL).
            StokKarti("K1", "Mavi Kalem", 12.5m);
            Hareket("K1", "G", 7);

            // Two calls produce a single request, because the first send sets S_YEDEK2 to 'A' and
            // the second call then sends no add request.
            Service1.YeniStokKartlariniGonder();
            Service1.YeniStokKartlariniGonder();

            JArray gonderilen = Alinan("item/product/add");
            Assert.Single(gonderilen);
            JToken urun = gonderilen[0][0];
            Assert.Equal("K1", (string)urun["productSellerCode"]);
            Assert.Equal("Mavi Kalem", (string)urun["title"]);
            // The price is the card's 12.5 and saleStatusId is "2". The stock item holds the
            // movement's 7, keyed by the stock code.
            Assert.Equal(12.5, (double)urun["price"]);
            Assert.Equal("2", (string)urun["saleStatusId"]);
            Assert.Equal(7, (int)urun["stockItem"][0]["quantity"]);
            Assert.Equal("K1", (string)urun["stockItem"][0]["erpStokKod"]["ErpKod"]);
            Assert.Equal("A", Deger("SELECT S_YEDEK2 FROM TBLSTSABIT WHERE STOK_KODU = 'K1'"));
        }

        [Fact]
        public void DegisenStokKartlari_GuncellemeYolundanGiderVeIsaretlenir()
        {
            StokKarti("K1");
            // A card whose S_YEDEK2 is already 'A' is posted to the update path instead of add,
            // and afterwards S_YEDEK1 is set to 'A'.
            Sql("UPDATE TBLSTSABIT SET S_YEDEK2 = 'A' WHERE STOK_KODU = 'K1'");

            Service1.DegisenStokKartlariniGonder();

            Assert.Equal("K1", (string)Alinan("item/product/update")[0][0]["productSellerCode"]);
            Assert.Equal("A", Deger("SELECT S_YEDEK1 FROM TBLSTSABIT WHERE STOK_KODU = 'K1'"));
        }

        [Fact]
        public void StokKartlari_ApiHataVerinceIsaretlenmez()
        {
            StokKarti("K1");
            // This listener replaces Service1.apiAdres for the test and answers every request with
            // status 500.
            HttpListener hatali = new HttpListener();
            Service1.apiAdres = "http://127.0.0.1:5099/";
            hatali.Prefixes.Add(Service1.apiAdres);
            hatali.Start();
            // The loop ends when Stop makes GetContext throw, which the empty catch absorbs. As a
            // background thread it does not keep the process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext istek = hatali.GetContext();
                        istek.Response.StatusCode = 500;
                        istek.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            try
            {
                Service1.YeniStokKartlariniGonder();
                Service1.DegisenStokKartlariniGonder();
            }
            finally
            {
                hatali.Stop();
            }

            // After the 500 responses, neither marker column has been set.
            Assert.Equal("", Deger("SELECT S_YEDEK2 FROM TBLSTSABIT WHERE STOK_KODU = 'K1'"));
            Assert.Equal("", Deger("SELECT S_YEDEK1 FROM TBLSTSABIT WHERE STOK_KODU = 'K1'"));
        }

        [Fact]
        public void DegisenMiktarlar_BakiyeylevSilinenlerSifirla()
        {
            StokKarti("K1");
            StokKarti("K2");
            Hareket("K1", "G", 5);
            Hareket("K2", "G", 9);
            Sql("INSERT INTO CircleStokMiktar (StokKodu, MiktarDegistiMi) VALUES ('K1', 1); INSERT INTO CircleStokMiktar (StokKodu, SilindiMi) VALUES ('K2', 1)");

            // K1 is flagged as changed and is sent with its balance of 5. K2 is flagged as deleted
            // and is sent as 0, even though its movements give 9. Both flags are cleared
            // afterwards.
            Service1.DegisenMiktarlariGonder();

            JToken miktarlar = Alinan("item/quantity")[0];
            Assert.Equal("K1", (string)miktarlar[0]["ErpKod"]);
            Assert.Equal(5, (int)miktarlar[0]["quantity"]);
            Assert.Equal("K2", (string)miktarlar[1]["ErpKod"]);
            Assert.Equal(0, (int)miktarlar[1]["quantity"]);
            Assert.Equal("0", Deger("SELECT COUNT(*) FROM CircleStokMiktar WHERE MiktarDegistiMi = 1 OR SilindiMi = 1"));
        }

        [Fact]
        public void DegisenFiyatlar_NormalVeIndirimliFiyatGider()
        {
            // fiyat1 is sent as NormalFiyat and fiyat2 as IndirimliFiyat, and the FiyatDegistiMi
            // flag is cleared after sending.
            StokKarti("K1", fiyat1: 12.5m, fiyat2: 11);
            Sql("INSERT INTO CircleStokMiktar (StokKodu, FiyatDegistiMi) VALUES ('K1', 1)");

            Service1.DegisenFiyatlariGonder();

            JToken fiyat = Alinan("item/price")[0][0];
            Assert.Equal("K1", (string)fiyat["ErpKod"]);
            Assert.Equal(12.5m, (decimal)fiyat["NormalFiyat"]);
            Assert.Equal(11m, (decimal)fiyat["IndirimliFiyat"]);
            Assert.Equal("0", Deger("SELECT COUNT(*) FROM CircleStokMiktar WHERE FiyatDegistiMi = 1"));
        }

        /// <summary>
        /// Writes a one-product feed to a temp file with a GUID in its name, so files never clash
        /// between tests. Only the Stock value varies, and MuhasebeStokKodu K1 links the product to
        /// the stock card.
        /// </summary>
        private static string Besleme(int stok)
        {
            string dosya = Path.Combine(Path.GetTempPath(), "besleme-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(dosya, "<Products><Product><UrunID>42</UrunID><UrunAdi>Mavi Kalem</UrunAdi><TaxPrice>15.5</TaxPrice>"
                + "<Stock>" + stok + "</Stock><StokKodu>MK-1</StokKodu><MuhasebeStokKodu>K1</MuhasebeStokKodu></Product></Products>");
            return dosya;
        }

        [Fact]
        public void XmlBesleme_MiktarXmlKipindeBeslemedenErpKipindeBakiyeden()
        {
            StokKarti("K1");
            Hareket("K1", "G", 7);
            string besleme = Besleme(4);

            // In XML mode the quantity comes from the feed's Stock (4), not from the ERP balance
            // (7).
            Service1.stokBakiyeXML_ERP = "XML";
            // The feed's price has a dot, also where the culture's decimal separator is a comma.
            CultureInfo kultur = Thread.CurrentThread.CurrentCulture;
            // The old culture is put back in finally, so later code runs under it even if reading
            // the feed throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            api.item.dto.ProductDTO urun;
            try
            {
                urun = new XmlStok().GetXmlProducts(Service1.apiFirmaKey, besleme)[0];
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultur;
            }
            Assert.Equal(4, urun.stockItem[0].quantity);
            Assert.Equal("Mavi Kalem", urun.title);
            Assert.Equal(15.5, urun.price);
            Assert.Equal("K1", urun.stockItem[0].erpStokKod.ErpKod);
            // The feed is closed once read.
            using (new FileStream(besleme, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
            }

            // The same feed in ERP mode gives the card's balance of 7 as the quantity.
            Service1.stokBakiyeXML_ERP = "ERP";
            Assert.Equal(7, new XmlStok().GetXmlProducts(Service1.apiFirmaKey, besleme)[0].stockItem[0].quantity);
        }

        [Fact]
        public void XmlBesleme_GonderilenSayfaSilinirSonSayfadanSonrakineGecer()
        {
            // The links file is written next to the XmlStok assembly, which is where GetXmlLinks
            // reads it. Its first line is a local feed and its second a paged link on page 7.
            string linkler = Path.Combine(Path.GetDirectoryName(typeof(XmlStok).Assembly.Location), "xml_links.txt");
            File.WriteAllLines(linkler, new[] { Besleme(3), "http://www.shop.example/servisler/sahibinden.aspx?code=X&sayfa=7" });
            Service1.stokBakiyeXML_ERP = "XML";
            try
            {
                // The product's StokKodu MK-1 arrives as productSellerCode, and the sent feed line
                // is dropped, leaving one line. That remaining link is moved on from sayfa=7 to
                // sayfa=8.
                Service1.XmlStoklariGonder();

                Assert.Equal("MK-1", (string)Alinan("item/product/add")[0][0]["productSellerCode"]);
                Assert.Single(File.ReadAllLines(linkler));
                string[] sonraki = new XmlStok().GetXmlLinks();
                Assert.Single(sonraki);
                Assert.EndsWith("sayfa=8", sonraki[0]);
            }
            finally
            {
                // Deleting the links file in finally keeps it out of later tests, even when an
                // assertion fails.
                File.Delete(linkler);
            }
        }
    }
}
