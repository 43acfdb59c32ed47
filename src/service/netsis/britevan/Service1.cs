/*
 * Keeps an ERP company and a platform HTTP API in step as a Windows service. OnStart reads
 * appSettings into static fields and logs in through the NetOpenX50 Kernel. It then pushes all
 * stock balances and report-code lists once and starts a timer whose ticks call Senkronize. ERP
 * data comes from the Netsis helper classes as NetsisResult objects whose Data is JSON, read by
 * Veri; platform calls go through ApiPost and ApiGet against apiAdres. The static fields are the
 * shared state: the settings, the open Kernel and Sirket objects, and an interlocked flag that
 * stops passes from overlapping.
 */
using NetOpenX50;
using Newtonsoft.Json;
using service.netsis.britevan.api.item.dto;
using service.netsis.britevan.api.manager.dto;
using service.netsis.britevan.api.order.dto;
using service.netsis.britevan.DTO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Text;
using System.Threading;

namespace service.netsis.britevan
{
    /// <summary>
    /// The service: logs in to the ERP, sends the full balances and report codes once, then every
    /// senkronSaniye runs one pass that moves cards, balances, prices, orders and invoices between
    /// the ERP and the platform API. Every step logs its own failure and lets the next one run.
    /// </summary>
    public class Service1 : ServiceBase
    {
        /// <summary>
        /// Created by Baglan and freed last in OnStop, after both companies have logged off.
        /// </summary>
        public static Kernel kernel;
        /// <summary>
        /// The company opened by Baglan with netsisSirket; OnStop logs it off when it is not null.
        /// </summary>
        public static Sirket sirket;
        /// <summary>
        /// Stays null unless netsisSiparislerFarkliSirketMi is true when Baglan runs.
        /// </summary>
        public static Sirket sirketSiparis;

        // Settings read by the ERP classes (App.config appSettings, key = field name).
        public static string netsisCariKoduOnDegeri;
        public static bool netsisSiparislerFarkliSirketMi;
        public static string netsisUrunFiltreGrupKoduKolonu;
        public static string netsisUrunFiltreGrupKoduDegeri;
        /// <summary>
        /// 0 when the key is missing or is not an integer.
        /// </summary>
        public static int netsisStokBakiyeSubeKodu;
        public static string stokBakiyeXML_ERP;
        public static bool stokBakiyeAcikSiparisHesapla;
        public static string siparisPlasiyerKodu;
        public static bool netsisGenelMuhasebeVarMi;
        public static bool netsisGenelMuhasebeTekKodMu;
        public static string netsisGenelMuhasebeKodlari;
        public static bool hizliTahsilat;
        public static string hizliTahsilatProjeKodu;
        public static string hizliTahsilatPlasiyerKodu;
        public static string hizliTahsilatSozlesmeKodu;
        public static string hizliTahsilatKasaKodu;
        public static string efaturaKodu;
        /// <summary>
        /// Defaults to 6 when the key is missing or is not an integer.
        /// </summary>
        public static int cariKoduUzunlugu;
        public static bool netsisSiparisOnaySistemi;
        public static bool netsisSiparisNosuNetsisSiradakinoyagoreGitsin;
        public static string netsisProgram;
        /// <summary>
        /// Warehouse for the per-card balance lookups and the DepoKodu of order and purchase
        /// invoice lines; 0 when the setting is missing or is not a number.
        /// </summary>
        public static int netsisDepo;
        public static int cariKontrol;

        // Settings the service itself needs to log in and to reach the platform API.
        public static string netsisSirket;
        public static string netsisSiparisSirket;
        public static string netsisKullaniciAdi;
        public static string netsisSifre;
        public static int netsisSubeKodu;
        /// <summary>
        /// After AyarlariOku it always ends with a slash, so paths such as "item/quantity" are
        /// appended to it directly.
        /// </summary>
        public static string apiAdres;
        /// <summary>
        /// Must hold a Guid in text form, because FirmaGuid parses it on every read and throws
        /// otherwise. It is also sent as plain text in query strings and in ProductDTO.
        /// </summary>
        public static string apiFirmaKey;
        /// <summary>
        /// Handed to every WebClientEx as its Timeout; 30000 when the key is missing or is not an
        /// integer.
        /// </summary>
        public static int apiZamanAsimi;
        /// <summary>
        /// Multiplied by 1000 for the timer interval in milliseconds, so 60 gives 60000. A value of
        /// 0 or less makes the Timer constructor throw in OnStart.
        /// </summary>
        public static int senkronSaniye;

        /// <summary>
        /// Order status sent back for orders that are in the ERP.
        /// </summary>
        public const int SiparisErpyeAktarildi = 1;

        /// <summary>
        /// Raises Elapsed on thread-pool threads, so a tick can arrive while the previous pass is
        /// still running; calisiyor guards against this.
        /// </summary>
        private System.Timers.Timer zamanlayici;
        /// <summary>
        /// 1 while a pass runs and 0 otherwise; it changes only through Interlocked.Exchange in
        /// Senkronize.
        /// </summary>
        private static int calisiyor;

        public Service1()
        {
            ServiceName = "Service.Netsis.Britevan";
        }

        /// <summary>
        /// Builds a new NetsisConnection from the current settings on every read, so each ERP call
        /// gets its own object.
        /// </summary>
        public static NetsisConnection Baglanti
        {
            get { return new NetsisConnection { Sirket = netsisSirket, SubeKodu = netsisSubeKodu, KullaniciAdi = netsisKullaniciAdi, Sifre = netsisSifre }; }
        }

        protected override void OnStart(string[] args)
        {
            // A failure to read settings or to log in is only logged. The one-time pushes and the
            // timer still start afterwards.
            try
            {
                AyarlariOku();
                Baglan();
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 700, EventLogEntryType.Error);
            }
            // Runs on the start thread before the timer exists, so no pass can overlap it, and
            // OnStart returns only after both pushes finish.
            TumStokMiktarlariniGonder();
            RaporKodlariniGonder();

            // AutoReset is left at its default, so the timer keeps firing every interval until
            // OnStop.
            zamanlayici = new System.Timers.Timer(senkronSaniye * 1000);
            zamanlayici.Elapsed += (s, e) => Senkronize();
            zamanlayici.Start();
        }

        protected override void OnStop()
        {
            try
            {
                // Stopping the timer prevents new ticks, but Stop does not wait for a pass that is
                // already running.
                if (zamanlayici != null)
                    zamanlayici.Stop();
                // The null checks cover a Baglan that failed partway. The companies log off before
                // the kernel frees the library they were opened from.
                if (sirket != null)
                    sirket.LogOff();
                if (sirketSiparis != null)
                    sirketSiparis.LogOff();
                if (kernel != null)
                    kernel.FreeNetsisLibrary();
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 701, EventLogEntryType.Error);
            }
        }

        public static void AyarlariOku()
        {
            var ayarlar = ConfigurationManager.AppSettings;
            // Only the text "true", in any letter case, gives true; a missing key, an empty value
            // or any other text gives false.
            Func<string, bool> mantik = ad => string.Equals(ayarlar[ad], "true", StringComparison.OrdinalIgnoreCase);
            // Returns the parsed integer, or the given default when the key is missing or is not
            // an integer; for example "abc" for cariKoduUzunlugu gives 6.
            Func<string, int, int> sayi = (ad, varsayilan) => { int deger; return int.TryParse(ayarlar[ad], out deger) ? deger : varsayilan; };

            netsisCariKoduOnDegeri = ayarlar["netsisCariKoduOnDegeri"];
            netsisSiparislerFarkliSirketMi = mantik("netsisSiparislerFarkliSirketMi");
            netsisUrunFiltreGrupKoduKolonu = ayarlar["netsisUrunFiltreGrupKoduKolonu"];
            netsisUrunFiltreGrupKoduDegeri = ayarlar["netsisUrunFiltreGrupKoduDegeri"];
            netsisStokBakiyeSubeKodu = sayi("netsisStokBakiyeSubeKodu", 0);
            stokBakiyeXML_ERP = ayarlar["stokBakiyeXML_ERP"];
            stokBakiyeAcikSiparisHesapla = mantik("stokBakiyeAcikSiparisHesapla");
            siparisPlasiyerKodu = ayarlar["siparisPlasiyerKodu"];
            netsisGenelMuhasebeVarMi = mantik("netsisGenelMuhasebeVarMi");
            netsisGenelMuhasebeTekKodMu = mantik("netsisGenelMuhasebeTekKodMu");
            netsisGenelMuhasebeKodlari = ayarlar["netsisGenelMuhasebeKodlari"];
            hizliTahsilat = mantik("hizliTahsilat");
            hizliTahsilatProjeKodu = ayarlar["hizliTahsilatProjeKodu"];
            hizliTahsilatPlasiyerKodu = ayarlar["hizliTahsilatPlasiyerKodu"];
            hizliTahsilatSozlesmeKodu = ayarlar["hizliTahsilatSozlesmeKodu"];
            hizliTahsilatKasaKodu = ayarlar["hizliTahsilatKasaKodu"];
            efaturaKodu = ayarlar["efaturaKodu"];
            cariKoduUzunlugu = sayi("cariKoduUzunlugu", 6);
            netsisSiparisOnaySistemi = mantik("netsisSiparisOnaySistemi");
            netsisSiparisNosuNetsisSiradakinoyagoreGitsin = mantik("netsisSiparisNosuNetsisSiradakinoyagoreGitsin");
            netsisProgram = ayarlar["netsisProgram"];
            netsisDepo = sayi("netsisDepo", 0);
            cariKontrol = sayi("cariKontrol", 0);

            netsisSirket = ayarlar["netsisSirket"];
            netsisSiparisSirket = ayarlar["netsisSiparisSirket"];
            netsisKullaniciAdi = ayarlar["netsisKullaniciAdi"];
            netsisSifre = ayarlar["netsisSifre"];
            netsisSubeKodu = sayi("netsisSubeKodu", 0);
            // The fallback applies only when the key is absent. An empty value stays empty and
            // then becomes "/".
            apiAdres = ayarlar["apiAdres"] ?? "http://127.0.0.1:5080/";
            // Without this, apiAdres + "item/price" would join the host and the path with no
            // separator.
            if (!apiAdres.EndsWith("/"))
                apiAdres += "/";
            apiFirmaKey = ayarlar["apiFirmaKey"];
            apiZamanAsimi = sayi("apiZamanAsimi", 30000);
            senkronSaniye = sayi("senkronSaniye", 60);
        }

        /// <summary>
        /// Opens the company, and the order company when orders go to another one.
        /// </summary>
        public static void Baglan()
        {
            // A new Kernel on each call. Both yeniSirket calls use the same user, password and
            // branch code and differ only in the company name.
            kernel = new Kernel();
            sirket = kernel.yeniSirket(TVTTipi.vtMSSQL, netsisSirket, "TEMELSET", "", netsisKullaniciAdi, netsisSifre, netsisSubeKodu);
            if (netsisSiparislerFarkliSirketMi)
                sirketSiparis = kernel.yeniSirket(TVTTipi.vtMSSQL, netsisSiparisSirket, "TEMELSET", "", netsisKullaniciAdi, netsisSifre, netsisSubeKodu);
        }

        /// <summary>
        /// One pass of every step; a tick that comes while a pass is still running is skipped.
        /// </summary>
        public static void Senkronize()
        {
            // Sets the flag and returns the old value in one atomic step. When the old value is
            // already 1, a pass is running, so this tick returns at once and leaves the flag
            // alone.
            if (Interlocked.Exchange(ref calisiyor, 1) == 1)
                return;
            try
            {
                // The steps run one after another on the tick's thread. An exception that escapes
                // a step ends the pass, and the remaining steps wait for the next tick.
                ErpDurumGonder();
                YeniStokKartlariniGonder();
                DegisenStokKartlariniGonder();
                DegisenMiktarlariGonder();
                DegisenFiyatlariGonder();
                SiparisleriAl();
                SatisFaturalariniGonder();
                EFaturalariAl();
                // The product feed step runs only when stokBakiyeXML_ERP has a non-empty value.
                if (!string.IsNullOrEmpty(stokBakiyeXML_ERP))
                    XmlStoklariGonder();
            }
            finally
            {
                // Runs even when a step throws, so the flag can never stay at 1 and block every
                // later pass.
                Interlocked.Exchange(ref calisiyor, 0);
            }
        }

        /// <summary>
        /// A new client for each request, with a JSON content type and UTF-8 text. Headers never
        /// carry over between calls, and the caller's using disposes the client.
        /// </summary>
        private static WebClientEx Istemci()
        {
            WebClientEx istemci = new WebClientEx { Timeout = apiZamanAsimi, Encoding = Encoding.UTF8 };
            istemci.Headers[HttpRequestHeader.ContentType] = "application/json";
            return istemci;
        }

        /// <summary>
        /// Posts the body as JSON; an answer other than 2xx throws a WebException.
        /// </summary>
        public static string ApiPost(string yol, object govde)
        {
            // Serializes the body with Json.NET and returns the response body as text; all callers
            // here ignore that text.
            using (WebClientEx istemci = Istemci())
                return istemci.UploadString(apiAdres + yol, "POST", JsonConvert.SerializeObject(govde));
        }

        /// <summary>
        /// Downloads the response as UTF-8 text and deserializes it into T; a non-2xx answer throws
        /// a WebException here too.
        /// </summary>
        public static T ApiGet<T>(string yol)
        {
            using (WebClientEx istemci = Istemci())
                return JsonConvert.DeserializeObject<T>(istemci.DownloadString(apiAdres + yol));
        }

        /// <summary>
        /// ERP results carry their payload as a JSON string in Data. Veri&lt;string&gt; reads the
        /// customer code returned by CariKartiKaydet the same way.
        /// </summary>
        private static T Veri<T>(NetsisResult sonuc)
        {
            return JsonConvert.DeserializeObject<T>((string)sonuc.Data);
        }

        /// <summary>
        /// Parsed again on every read, so a bad apiFirmaKey makes each step that uses it throw and
        /// log its own error.
        /// </summary>
        private static Guid FirmaGuid
        {
            get { return new Guid(apiFirmaKey); }
        }

        public static void TumStokMiktarlariniGonder()
        {
            try
            {
                NetsisResult sonuc = new NetsisStok().StokMiktarListesi(Baglanti);
                // A failed ERP result ends the step quietly, with nothing logged and nothing
                // posted.
                if (!sonuc.State)
                    return;
                // Maps StokKodu to ErpKod and Bakiye to quantity for every row, and sends the
                // whole list in one request.
                ApiPost("item/quantity", Veri<List<StokBakiyeDTO>>(sonuc).Select(b => new QuantityUpdate { ErpKod = b.StokKodu, quantity = b.Bakiye }).ToArray());
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 710, EventLogEntryType.Error);
            }
        }

        public static void RaporKodlariniGonder()
        {
            NetsisStok stok = new NetsisStok();
            // The key becomes the last path segment; for example "kod3" posts the rows from
            // Kod3ListesiOleDb to item/raporkod/kod3.
            var listeler = new Dictionary<string, Func<NetsisConnection, NetsisResult>>
            {
                { "uretici", stok.UreticiKodListesiOleDb }, { "grup", stok.GrupKodListesiOleDb },
                { "kod1", stok.Kod1ListesiOleDb }, { "kod2", stok.Kod2ListesiOleDb }, { "kod3", stok.Kod3ListesiOleDb },
                { "kod4", stok.Kod4ListesiOleDb }, { "kod5", stok.Kod5ListesiOleDb },
            };
            foreach (var liste in listeler)
            {
                // Each list has its own try, so one failing list is logged with 720 and the
                // remaining lists are still sent.
                try
                {
                    NetsisResult sonuc = liste.Value(Baglanti);
                    if (!sonuc.State)
                        continue;
                    // GrupKodu and GrupAciklama hold the code and its text for every list type,
                    // not only for groups.
                    ApiPost("item/raporkod/" + liste.Key, Veri<List<RaporKodDTO>>(sonuc)
                        .Select(k => new ProductRaporKodDTO { FirmaGuid = FirmaGuid, RaporKodu = k.GrupKodu, RaporAciklama = k.GrupAciklama }).ToArray());
                }
                catch (Exception ex)
                {
                    Log.LogKaydet(ex.Message, 720, EventLogEntryType.Error);
                }
            }
        }

        public static void ErpDurumGonder()
        {
            try
            {
                // Sent at the start of every pass with the local time, whether or not the ERP
                // calls later in the pass succeed.
                ApiPost("manager/erpdurum", new FirmaErpDurumDTO { firmaGuid = FirmaGuid, erpName = "Netsis", sonBaglantiZaman = DateTime.Now });
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 730, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A stock card as a platform product with one stock item; the status values are the ones
        /// XmlStok gives a new product.
        /// </summary>
        public static ProductDTO UrunOlustur(StokSabitDTO kart, int miktar)
        {
            // A missing SatisFiyat1 gives a price of 0. The same price fills currencyAmount,
            // displayPrice and price on the product and on its single stock item.
            double fiyat = (double)(kart.SatisFiyat1 ?? 0);
            return new ProductDTO
            {
                FirmaGuid = apiFirmaKey,
                currencyTypeId = 1,
                approvalStatusId = "1",
                saleStatusId = 2,
                productConditionId = 1,
                saleStartDate = DateTime.Now,
                saleEndDate = DateTime.Now.AddYears(20),
                title = kart.StokAdi,
                description = kart.StokBilgi,
                productSellerCode = kart.StokKodu,
                currencyAmount = fiyat,
                displayPrice = fiyat,
                price = fiyat,
                Aktif = kart.Aktif,
                ureticiKodu = kart.UreticiKodu,
                grupKodu = kart.GrupKodu,
                kod1 = kart.Kod1,
                kod2 = kart.Kod2,
                kod3 = kart.Kod3,
                kod4 = kart.Kod4,
                kod5 = kart.Kod5,
                satisKdvOrani = kart.SatisKdvOran ?? 0,
                alisKdvOrani = kart.AlisKdvOran ?? 0,
                olcuBirimi1 = kart.OlcuBirim1,
                olcuBirimi2 = kart.OlcuBirim2,
                olcuBirimi3 = kart.OlcuBirim3,
                pay1 = kart.Pay1 ?? 0,
                payda1 = kart.Payda1 ?? 0,
                pay2 = kart.Pay2 ?? 0,
                payda2 = kart.Payda2 ?? 0,
                discount = new Discount { type = 1 },
                category = new List<Category>(),
                image = new List<Image>(),
                productAttribute = new List<ProductAttribute>(),
                stockItem = new List<StockItem>
                {
                    new StockItem
                    {
                        // A new ItemGuid on every call, so sending the same card twice produces
                        // two different stock item ids.
                        ItemGuid = Guid.NewGuid().ToString(),
                        sellerStockCode = kart.StokKodu,
                        barcode = kart.Barkod1,
                        currencyAmount = fiyat,
                        displayPrice = fiyat,
                        optionPrice = fiyat,
                        oldOptionPrice = "0",
                        quantity = miktar,
                        version = 1,
                        agirlik = kart.BirimAgirlik ?? 0,
                        genislik = kart.Genislik ?? 0,
                        uzunluk = kart.Boy ?? 0,
                        stockItemAttribute = new List<StockItemAttribute>(),
                        erpStokKod = new ErpStokKodDTO { ErpKod = kart.StokKodu },
                        hepsiburadaStokKod = new HepsiburadaStokKod(),
                        n11StokKod = new N11StokKodDTO(),
                        opencartStokKod = new OpencartStokKodDTO(),
                    }
                },
            };
        }

        /// <summary>
        /// Sends the cards of one list to the path and marks each sent only after a 2xx answer.
        /// </summary>
        private static void StokKartlariniGonder(NetsisResult sonuc, string yol, Func<NetsisConnection, string, NetsisResult> gonderildi, int hataId)
        {
            try
            {
                // A failed result or an empty list ends the step with no request and no marking.
                if (!sonuc.State)
                    return;
                List<StokSabitDTO> kartlar = Veri<List<StokSabitDTO>>(sonuc);
                if (kartlar.Count == 0)
                    return;
                NetsisStok stok = new NetsisStok();
                // One balance lookup per card in netsisDepo. The int cast drops the fraction, so a
                // balance of 12.7 is sent as 12. All products go in one POST.
                ApiPost(yol, kartlar.Select(k => UrunOlustur(k, (int)stok.StokBakiye(Baglanti, k.StokKodu, netsisDepo))).ToArray());
                // Cards are marked only after ApiPost returns. If the post throws, no card is
                // marked; if a marker call throws, the cards after it stay unmarked.
                foreach (StokSabitDTO kart in kartlar)
                    gonderildi(Baglanti, kart.StokKodu);
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, hataId, EventLogEntryType.Error);
            }
        }

        public static void YeniStokKartlariniGonder()
        {
            NetsisStok stok = new NetsisStok();
            // Shares the helper with the changed-card step; only the list query, path, marker and
            // log id differ.
            StokKartlariniGonder(stok.StokKartiListesibyOledb(Baglanti), "item/product/add", stok.StokKartiGonderildi, 740);
        }

        public static void DegisenStokKartlariniGonder()
        {
            NetsisStok stok = new NetsisStok();
            // Changed cards are sent again as full products from UrunOlustur, each with a new
            // ItemGuid and a freshly read balance.
            StokKartlariniGonder(stok.UpdateStokKartiListesibyOledb(Baglanti), "item/product/update", stok.UpdateStokKartiGonderildi, 750);
        }

        /// <summary>
        /// Flagged codes with their balance in netsisDepo, and deleted codes with 0.
        /// </summary>
        public static void DegisenMiktarlariGonder()
        {
            try
            {
                NetsisStok stok = new NetsisStok();
                List<QuantityUpdate> miktarlar = new List<QuantityUpdate>();
                // The balance in the listed row is not used; StokBakiye is queried again in
                // netsisDepo for each changed code and cut to int.
                NetsisResult degisen = stok.MiktariDegisenStoklar(Baglanti, netsisDepo);
                if (degisen.State)
                    miktarlar.AddRange(Veri<List<StokBakiyeDTO>>(degisen).Select(b => new QuantityUpdate { ErpKod = b.StokKodu, quantity = (int)stok.StokBakiye(Baglanti, b.StokKodu, netsisDepo) }));
                // Deleted codes are sent with quantity 0. A code found in both lists appears twice
                // in the post, the changed entry first.
                NetsisResult silinen = stok.SilinenStoklar(Baglanti);
                if (silinen.State)
                    miktarlar.AddRange(Veri<List<StokBakiyeDTO>>(silinen).Select(b => new QuantityUpdate { ErpKod = b.StokKodu, quantity = 0 }));
                // Both lists go in one request; nothing is posted when both are empty or both
                // results failed.
                if (miktarlar.Count > 0)
                    ApiPost("item/quantity", miktarlar);
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 760, EventLogEntryType.Error);
            }
        }

        public static void DegisenFiyatlariGonder()
        {
            try
            {
                NetsisResult sonuc = new NetsisStok().FiyatiDegisenStoklar(Baglanti);
                if (!sonuc.State)
                    return;
                // SatisFiyat1 becomes NormalFiyat and SatisFiyat2 becomes IndirimliFiyat, and all
                // changed prices go in one request.
                List<PricesUpdate> fiyatlar = Veri<List<StokFiyatDTO>>(sonuc)
                    .Select(f => new PricesUpdate { ErpKod = f.StokKodu, NormalFiyat = (decimal)f.SatisFiyat1, IndirimliFiyat = (decimal)f.SatisFiyat2 }).ToList();
                if (fiyatlar.Count > 0)
                    ApiPost("item/price", fiyatlar);
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 770, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Each platform order becomes a customer and a customer order; the orders saved or
        /// already present are reported back in one status call, grouped by platform and api.
        /// </summary>
        public static void SiparisleriAl()
        {
            try
            {
                // Lists the orders for this firm key; a null orders array is treated as empty.
                OrderResult cevap = ApiGet<OrderResult>("order/list?firmaGuid=" + apiFirmaKey);
                List<OrdersDTO> aktarilan = new List<OrdersDTO>();
                foreach (OrdersDTO siparis in cevap.orders ?? new OrdersDTO[0])
                {
                    // Each order has its own try. A failing order is logged with 781 and left out
                    // of the status report, and the loop goes on.
                    try
                    {
                        // Only the first buyer and the first billing address are used. Missing
                        // arrays or entries become empty objects, so the field reads below see
                        // nulls instead of throwing.
                        BuyerDTO alici = (siparis.Buyer ?? new BuyerDTO[0]).FirstOrDefault() ?? new BuyerDTO();
                        BillingAddressDTO adres = (siparis.BillingAddress ?? new BillingAddressDTO[0]).FirstOrDefault() ?? new BillingAddressDTO();
                        // The name comes from the billing address and falls back to the buyer's
                        // full name. A successful result carries the customer code used on the
                        // order.
                        NetsisResult cari = new NetsisCari().CariKartiKaydet(Baglanti, new CariSabitDTO
                        {
                            CariIsim = adres.fullName ?? alici.fullName,
                            CariTelefon = adres.gsm,
                            CariAdres = adres.address,
                            CariIl = adres.city,
                            CariIlce = adres.district,
                            Email = alici.email,
                            VergiNumarasi = alici.taxId,
                            VergiDairesi = alici.taxOffice,
                            TcKimlikNo = alici.tcId,
                            KVKK = alici.KVKK,
                            ETKK = alici.ETKK,
                        });
                        // When the customer cannot be saved, the order is skipped without a log
                        // entry and is not reported back.
                        if (!cari.State)
                            continue;

                        // All five date fields get the order date as text in the current culture
                        // of the service account.
                        string tarih = siparis.createDate.ToString(CultureInfo.CurrentCulture);
                        // Every line takes its stock code, quantity and price from the order item,
                        // with gross and net price equal, and books to netsisDepo; a null ItemList
                        // gives an order with no lines.
                        NetsisResult sonuc = new NetsisSiparis().MusteriSiparisiKaydet(Baglanti, new FaturaDTO
                        {
                            FaturaNo = siparis.orderNumber,
                            CariKodu = Veri<string>(cari),
                            Tarih = tarih,
                            EntegreTarihi = tarih,
                            FiiliTarih = tarih,
                            FiyatTarihi = tarih,
                            VadeTarihi = tarih,
                            KdvDahilMi = true,
                            EkAciklama6 = siparis.paymentMethod,
                            FaturaKalemList = (siparis.ItemList ?? new ItemListDTO[0]).Select(k => new FaturaKalemDTO
                            {
                                StokKodu = k.sellerStockCode,
                                Miktar = (double)k.quantity,
                                BrutFiyat = (double)k.price,
                                NetFiyat = (double)k.price,
                                DepoKodu = netsisDepo,
                            }).ToArray(),
                        });
                        // A ClientError result counts like a success, so such an order still gets
                        // status SiparisErpyeAktarildi.
                        if (sonuc.State || sonuc.Code == StateCode.ClientError)
                            aktarilan.Add(siparis);
                    }
                    catch (Exception ex)
                    {
                        Log.LogKaydet(ex.Message, 781, EventLogEntryType.Error);
                    }
                }

                if (aktarilan.Count > 0)
                {
                    // One entry per platformID and apiID pair. For example, three orders on pair
                    // (2,5) and one on (3,1) give two entries, holding three updates and one
                    // update.
                    ApiPost("order/status", aktarilan.GroupBy(s => new { s.platformID, s.apiID }).Select(g => new OrderPlatformApiDTO
                    {
                        platformId = g.Key.platformID,
                        apiId = g.Key.apiID,
                        OrderStatusUpdates = g.Select(s => new OrderStatusUpdateDTO { siparisId = s.id, siparisDurumu = SiparisErpyeAktarildi }).ToList(),
                    }).ToList());
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 780, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Unsent sales invoices go to the platform, and are marked sent after a 2xx answer.
        /// </summary>
        public static void SatisFaturalariniGonder()
        {
            try
            {
                NetsisFatura netsisFatura = new NetsisFatura();
                NetsisResult sonuc = netsisFatura.SatisFaturaListesi(Baglanti);
                if (!sonuc.State)
                    return;
                List<FaturaDTO> faturalar = Veri<List<FaturaDTO>>(sonuc);
                if (faturalar.Count == 0)
                    return;

                // Tarih must match dd.MM.yyyy HH:mm:ss. A single invoice that does not parse
                // throws before the post, so nothing is sent and no invoice in the list is marked.
                ApiPost("order/invoice", faturalar.Select(f =>
                {
                    // An invoice with no customer data sends empty buyer and address fields. Null
                    // lines are dropped, and the gross price goes out as the line price.
                    CariSabitDTO cari = f.CariSabitDTO ?? new CariSabitDTO();
                    return new OrderRequest
                    {
                        FirmaGuid = FirmaGuid,
                        orderNumber = f.FaturaNo,
                        createDate = DateTime.ParseExact(f.Tarih, "dd.MM.yyyy HH:mm:ss", CultureInfo.CurrentCulture),
                        totalAmount = (decimal)f.GenelToplam,
                        GenelIskonto1Oran = (decimal)f.GenelIskonto1Oran,
                        GenelIskonto2Oran = (decimal)f.GenelIskonto2Oran,
                        GenelIskonto3Oran = (decimal)f.GenelIskonto3Oran,
                        Buyer = new List<ReqBuyer> { new ReqBuyer { email = cari.Email, fullName = cari.CariIsim, taxId = cari.VergiNumarasi, taxOffice = cari.VergiDairesi, tcId = cari.TcKimlikNo } },
                        BillingAddress = new List<ReqBillingAddress> { new ReqBillingAddress { address = cari.CariAdres, city = cari.CariIl, district = cari.CariIlce, fullName = cari.CariIsim, gsm = cari.CariTelefon } },
                        ItemList = (f.FaturaKalemList ?? new FaturaKalemDTO[0]).Where(k => k != null).Select(k => new ReqItemList
                        {
                            sellerStockCode = k.StokKodu,
                            productName = k.StokAdi,
                            erpQuantity = (decimal)k.Miktar,
                            price = (decimal)k.BrutFiyat,
                            kdvOran = (decimal)k.SatirKdv,
                            olcuBirimi = k.OlcuBr1,
                            Iskonto1 = (decimal)k.SatirIskonto1Oran,
                            Iskonto2 = (decimal)k.SatirIskonto2Oran,
                            Iskonto3 = (decimal)k.SatirIskonto3Oran,
                            Iskonto4 = (decimal)k.SatirIskonto4Oran,
                            Iskonto5 = (decimal)k.SatirIskonto5Oran,
                            Iskonto6 = (decimal)k.SatirIskonto6Oran,
                            IrsaliyeNo = k.IrsaliyeNo,
                            IrsaliyeTarih = k.IrsaliyeTarihi,
                            GTIP = k.GTIP,
                            IstisnaCode = k.IstisnaCode,
                            MenseiCode = k.MenseiCode,
                            MenseiAciklama = k.MenseiAciklama,
                        }).ToList(),
                    };
                }).ToArray());

                // Marks by FaturaNo together with CariKodu, and only after the post has returned a
                // 2xx answer.
                foreach (FaturaDTO f in faturalar)
                    netsisFatura.FaturaGonderildi(Baglanti, f.FaturaNo, f.CariKodu);
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 790, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Incoming e-invoices marked for the ERP become a supplier card and a purchase invoice;
        /// the outcome of each goes back to the platform.
        /// </summary>
        public static void EFaturalariAl()
        {
            try
            {
                InvoceListResponse liste = ApiGet<InvoceListResponse>("order/efatura/list?firmaGuid=" + apiFirmaKey);
                foreach (GetInvoice efatura in liste.invoices ?? new List<GetInvoice>())
                {
                    // Skips invoices that are not flagged for the ERP and invoices already sent to
                    // it.
                    if (!efatura.ErpGonder || efatura.ErpGonderildi)
                        continue;
                    try
                    {
                        // Fetches the invoice XML by UUID and posts the outcome, success or
                        // failure, back to the same UUID. If anything throws, nothing is posted
                        // and the error is logged with 801.
                        EFaturaDurumDTO durum = EFaturaKaydet(ApiGet<EFaturaXMLResponse>("order/efatura/xml?uuid=" + efatura.UUID).invoice.invoiceField);
                        ApiPost("order/efatura/durum?uuid=" + efatura.UUID, durum);
                    }
                    catch (Exception ex)
                    {
                        Log.LogKaydet(ex.Message, 801, EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 800, EventLogEntryType.Error);
            }
        }

        private static EFaturaDurumDTO EFaturaKaydet(api.order.dto.EFaturaXML.Invoicefield fatura)
        {
            var gonderen = fatura.senderInfoField;
            var kimlikler = gonderen.identificationsField ?? new api.order.dto.EFaturaXML.Identificationsfield1[0];
            // Prefers an identification whose attribute is VKN or TCKN, then the first one, and
            // gives a null tax number when there are none.
            var vergiKimligi = kimlikler.FirstOrDefault(k => k.attributeField == "VKN" || k.attributeField == "TCKN") ?? kimlikler.FirstOrDefault();
            var adres = gonderen.addressField ?? new api.order.dto.EFaturaXML.Addressfield1();
            var iletisim = gonderen.communicationChannelsField ?? new api.order.dto.EFaturaXML.Communicationchannelsfield1();
            NetsisResult cari = new NetsisCari().CariKartiKaydet(Baglanti, new CariSabitDTO
            {
                CariIsim = gonderen.partyNameField,
                VergiNumarasi = vergiKimligi == null ? null : vergiKimligi.valueField,
                VergiDairesi = gonderen.partyTaxSchemeField == null ? null : gonderen.partyTaxSchemeField.nameField,
                CariAdres = adres.streetNameField,
                CariIl = adres.cityNameField,
                CariIlce = adres.citySubdivisionNameField,
                CariTelefon = iletisim.telephoneField,
                Email = iletisim.electronicMailField,
            });
            // A failed supplier save comes back as a failure status carrying the ERP description,
            // so EFaturalariAl still reports it instead of logging an exception.
            if (!cari.State)
                return new EFaturaDurumDTO { KayitYapilamadi = true, ErpMesaj = "Cari kaydedilemedi: " + cari.Description };

            // All five date fields get the issue date as text in the current culture.
            string tarih = fatura.invoiceInfoField.issueDateField.ToString(CultureInfo.CurrentCulture);
            // FaturaNo and GibFaturaNo both take the e-invoice ID. The line VAT is 0 when a line
            // has no tax total or no subtotals.
            NetsisResult sonuc = new NetsisSiparis().AlisFaturasiKaydet(Baglanti, new FaturaDTO
            {
                FaturaNo = fatura.invoiceInfoField.invoiceIDField,
                GibFaturaNo = fatura.invoiceInfoField.invoiceIDField,
                CariKodu = Veri<string>(cari),
                Tarih = tarih,
                EntegreTarihi = tarih,
                FiiliTarih = tarih,
                FiyatTarihi = tarih,
                VadeTarihi = tarih,
                FaturaKalemList = (fatura.invoiceLinesField ?? new api.order.dto.EFaturaXML.Invoicelinesfield[0]).Select(s => new FaturaKalemDTO
                {
                    StokKodu = s.erpCodeField,
                    Miktar = s.invoicedQuantityField.quantityField,
                    BrutFiyat = s.priceField.amountField,
                    NetFiyat = s.priceField.amountField,
                    SatirKdv = s.taxTotalField == null || s.taxTotalField.taxSubTotalsField == null ? 0 : s.taxTotalField.taxSubTotalsField.percentField,
                    DepoKodu = netsisDepo,
                }).ToArray(),
            });
            // KayitYapilamadi is the reverse of the ERP result, and the message is the result's
            // description whether the save succeeded or failed.
            return new EFaturaDurumDTO { KayitYapilamadi = !sonuc.State, ErpMesaj = sonuc.Description };
        }

        /// <summary>
        /// One page of the product feed: the products of the first link go to the platform, then
        /// that link is removed.
        /// </summary>
        public static void XmlStoklariGonder()
        {
            try
            {
                XmlStok xmlStok = new XmlStok();
                // Only the first link is handled per pass, so a list of n links takes n passes to
                // send.
                string[] linkler = xmlStok.GetXmlLinks();
                if (linkler == null || linkler.Length == 0)
                    return;
                ApiPost("item/product/add", xmlStok.GetXmlProducts(apiFirmaKey, linkler[0]));
                // The first entry is removed only after the post returns; if the post fails, the
                // same link is tried again on the next pass.
                xmlStok.XmlTxtSatirSil(0);
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 810, EventLogEntryType.Error);
            }
        }
    }
}
