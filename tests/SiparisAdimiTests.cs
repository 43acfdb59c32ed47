/*
 * Checks SiparisleriAl, which reads orders from order/list on the API replacement, saves a
 * customer card and an order for each, and posts the result to order/status. Siparis builds one
 * order with two lines for the stock cards the constructor creates, with the buyer e-mail derived
 * from the order number.
 */
using Newtonsoft.Json.Linq;
using System;
using Xunit;

namespace service.netsis.britevan.tests
{
    public class SiparisAdimiTests : TestTabani
    {
        public SiparisAdimiTests(Ortam ortam) : base(ortam)
        {
            StokKarti("K1");
            StokKarti("K2");
        }

        private static object Siparis(long id, string no, string adSoyad)
        {
            return new
            {
                id = id, orderNumber = no, platformID = 3, apiID = 7, createDate = new DateTime(2026, 12, 1, 9, 0, 0), paymentMethod = "HAVALE",
                Buyer = new[] { new { fullName = adSoyad, email = no + "@ornek.com", tcId = "11111111111", KVKK = true } },
                BillingAddress = new[] { new { fullName = adSoyad, gsm = "5551112233", address = "Cicek sok. 1", city = "Izmir", district = "Bornova" } },
                ItemList = new[] { new { sellerStockCode = "K1", quantity = 2, price = 50 }, new { sellerStockCode = "K2", quantity = 1, price = 30 } },
            };
        }

        [Fact]
        public void Siparisler_CariVeSiparisOlurDurumBildirilir()
        {
            Koy("order/list", new[] { Siparis(501, "WEB1", "Ayse Kaya") });

            Service1.SiparisleriAl();
            // The second run must not duplicate the customer, the order or the status, as the
            // counts below show.
            Service1.SiparisleriAl();

            Assert.Equal("AYSE KAYA", Deger("SELECT CARI_ISIM FROM TBLCASABIT WHERE CARI_KOD = 'M-000001' AND EMAIL = 'WEB1@ornek.com'"));
            Assert.Equal("M-000001", Deger("SELECT CARI_KODU FROM TBLSIPAMAS WHERE FATIRS_NO = 'WEB1'"));
            Assert.Equal("2", Deger("SELECT COUNT(*) FROM TBLSIPATRA WHERE FISNO = 'WEB1'"));
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLSIPAMAS"));
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLCASABIT"));

            JArray durumlar = Alinan("order/status");
            Assert.Single(durumlar);
            // Statuses are grouped by the order's platformId 3 and apiId 7, with the order id 501
            // as siparisId.
            JToken grup = durumlar[0][0];
            Assert.Equal(3, (int)grup["platformId"]);
            Assert.Equal(7, (int)grup["apiId"]);
            Assert.Equal(501, (long)grup["OrderStatusUpdates"][0]["siparisId"]);
        }

        [Fact]
        public void Siparisler_CarisiKaydedilemeyenSiparisAtlanir()
        {
            // A null name makes the customer save fail.
            Koy("order/list", new[] { Siparis(502, "WEB2", null) });

            Service1.SiparisleriAl();

            Assert.Equal("0", Deger("SELECT COUNT(*) FROM TBLSIPAMAS"));
            Assert.Empty(Alinan("order/status"));
            // The platform still lists the order, since no status was posted for it.
            Assert.Single(Service1.ApiGet<api.order.dto.OrderResult>("order/list?firmaGuid=" + Service1.apiFirmaKey).orders);
        }
    }
}
