/*
 * Sets up the environment for all tests. Ortam starts a SQL Server protocol server backed by a
 * temporary SQLite file and connects the service, once per run. TestTabani gives each test an
 * emptied database, reloaded settings and its own API replacement. Every test class is in the
 * Ortam collection, so xUnit runs them one at a time, which the shared static Service1 fields rely
 * on. The helpers wrap MsSQLDatabase calls and the service's HTTP helpers.
 */
using ApiStub;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace service.netsis.britevan.tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a fresh SQLite file (port of the tests' App.config) and
    /// logs the service in, once for all tests.
    /// </summary>
    public class Ortam : IDisposable
    {
        public static string Veritabani;
        private readonly TdsSunucu sunucu;

        public Ortam()
        {
            // A GUID in the file name puts each run on a new database file.
            Veritabani = Path.Combine(Path.GetTempPath(), "netsis-test-" + Guid.NewGuid().ToString("N") + ".db");
            sunucu = SqlServerStub.Program.Baslat(14331, Veritabani);
            // The settings are loaded before Baglan is called, and the resulting Service1.Baglanti
            // is what tests save through.
            Service1.AyarlariOku();
            Service1.Baglan();
        }

        public void Dispose()
        {
            // Stops the server once every test in the collection is done.
            sunucu.Durdur();
        }
    }

    [CollectionDefinition("Ortam")]
    public class OrtamKoleksiyonu : ICollectionFixture<Ortam>
    {
    }

    /// <summary>
    /// Each test starts from an empty company database, the settings of App.config and a platform
    /// API replacement of its own.
    /// </summary>
    [Collection("Ortam")]
    public abstract class TestTabani : IDisposable
    {
        /// <summary>
        /// This field is shared by all tests. Interlocked.Increment hands out 5101, 5102 and so on,
        /// so each test's API listens on a port not used before in this run.
        /// </summary>
        private static int port = 5100;
        protected readonly ApiSunucu Api;

        protected TestTabani(Ortam ortam)
        {
            // Clearing the database and reloading the settings undo what the previous test wrote
            // or changed in Service1.
            new MsSQLDatabase().ClearDB();
            Service1.AyarlariOku();
            Service1.apiAdres = string.Format("http://127.0.0.1:{0}/", Interlocked.Increment(ref port));
            Api = new ApiSunucu(Service1.apiAdres);
            Api.Baslat();
        }

        public void Dispose()
        {
            Api.Durdur();
        }

        protected static void Sql(string sql)
        {
            new MsSQLDatabase().ExecuteNonQuery(sql);
        }

        protected static DataTable Tablo(string sql)
        {
            return new MsSQLDatabase().GetDataTable(sql);
        }

        protected static string Deger(string sql)
        {
            return new MsSQLDatabase().ExecuteScalar(sql);
        }

        /// <summary>
        /// Every body the API replacement received on this path, in order.
        /// </summary>
        protected static JArray Alinan(string yol)
        {
            using (WebClient istemci = new WebClient { Encoding = Encoding.UTF8 })
                return JArray.Parse(istemci.DownloadString(Service1.apiAdres + yol));
        }

        /// <summary>
        /// Sends the body through the service's own POST helper. The tests use this to place on a
        /// path what the service later fetches from it.
        /// </summary>
        protected static void Koy(string yol, object govde)
        {
            Service1.ApiPost(yol, govde);
        }

        protected static NetsisConnection Baglanti
        {
            get { return Service1.Baglanti; }
        }

        protected static void StokKarti(string kod, string ad = "Kalem", decimal fiyat1 = 10, decimal fiyat2 = 9, decimal kdv = 18)
        {
            // InvariantCulture keeps prices and the VAT rate written with a dot whatever the
            // machine culture. Placeholders {2} to {4} take fiyat1, fiyat2 and kdv, and the
            // matching TBLSTSABITEK row is added in the same batch.
            Sql(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "INSERT INTO TBLSTSABIT (STOK_KODU, STOK_ADI, OLCU_BR1, OLCU_BR2, KDV_ORANI, SATIS_FIAT1, SATIS_FIAT2) VALUES ('{0}', '{1}', 'AD', 'KL', {4}, {2}, {3}); INSERT INTO TBLSTSABITEK (STOK_KODU) VALUES ('{0}')",
                kod, ad, fiyat1, fiyat2, kdv));
        }

        protected static void Hareket(string kod, string gc, decimal miktar, int sube = 0, int depo = 0)
        {
            // Writes one TBLSTHAR row with the code, STHAR_GCKOD, quantity, SUBE_KODU and
            // DEPO_KODU, formatted with the invariant culture as in StokKarti.
            Sql(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "INSERT INTO TBLSTHAR (STOK_KODU, STHAR_GCKOD, STHAR_GCMIK, SUBE_KODU, DEPO_KODU) VALUES ('{0}', '{1}', {2}, {3}, {4})", kod, gc, miktar, sube, depo));
        }
    }
}
