// Replacement for the platform API the service talks to: HTTP on 127.0.0.1. It keeps what it is
// sent and answers from what it holds. Orders and incoming e-invoices are put in by POSTs of their
// own (order/list, order/efatura/list, order/efatura/xml?uuid=U); order/list lists the orders with
// no status yet, order/efatura/list the invoices not yet answered. Every other POST body is kept
// and read back, in arrival order, by a GET of the same path and query.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ApiStub
{
    public class ApiSunucu
    {
        private readonly HttpListener dinleyici = new HttpListener();
        private readonly object kilit = new object();
        private readonly Dictionary<string, List<JToken>> alinanlar = new Dictionary<string, List<JToken>>();
        private readonly List<JObject> siparisler = new List<JObject>();
        private readonly HashSet<long> durumuGelenler = new HashSet<long>();
        private readonly List<JObject> efaturalar = new List<JObject>();
        private readonly Dictionary<string, JToken> efaturaXmller = new Dictionary<string, JToken>();
        private readonly HashSet<string> cevaplananlar = new HashSet<string>();

        public ApiSunucu(string onEk)
        {
            dinleyici.Prefixes.Add(onEk);
        }

        public void Baslat()
        {
            dinleyici.Start();
            new Thread(() =>
            {
                while (dinleyici.IsListening)
                {
                    HttpListenerContext istek;
                    try
                    {
                        istek = dinleyici.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Karsila(istek));
                }
            }) { IsBackground = true }.Start();
        }

        public void Durdur()
        {
            dinleyici.Stop();
        }

        private void Karsila(HttpListenerContext baglam)
        {
            int kod = 200;
            object cevap;
            try
            {
                string yol = baglam.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                string uuid = baglam.Request.QueryString["uuid"];
                string anahtar = yol + baglam.Request.Url.Query;
                lock (kilit)
                {
                    if (baglam.Request.HttpMethod == "POST")
                    {
                        string metin = new StreamReader(baglam.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        cevap = Al(yol, anahtar, uuid, JToken.Parse(metin));
                    }
                    else
                        cevap = Ver(yol, anahtar, uuid, ref kod);
                }
            }
            catch (Exception ex)
            {
                kod = 400;
                cevap = new { result = new { status = "error" }, message = ex.Message };
            }
            byte[] govde = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(cevap));
            baglam.Response.StatusCode = kod;
            baglam.Response.ContentType = "application/json; charset=utf-8";
            baglam.Response.ContentLength64 = govde.Length;
            baglam.Response.OutputStream.Write(govde, 0, govde.Length);
            baglam.Response.Close();
        }

        private static IEnumerable<JObject> Nesneler(JToken govde)
        {
            return govde is JArray ? govde.Children<JObject>().ToList() : new List<JObject> { (JObject)govde };
        }

        private object Al(string yol, string anahtar, string uuid, JToken govde)
        {
            switch (yol)
            {
                case "order/list":
                    siparisler.AddRange(Nesneler(govde));
                    break;
                case "order/efatura/list":
                    efaturalar.AddRange(Nesneler(govde));
                    break;
                case "order/efatura/xml":
                    efaturaXmller[uuid] = govde;
                    break;
                default:
                    if (yol == "order/status")
                        foreach (JObject grup in Nesneler(govde))
                            foreach (JToken durum in grup["OrderStatusUpdates"] ?? new JArray())
                                durumuGelenler.Add((long)durum["siparisId"]);
                    if (yol == "order/efatura/durum")
                        cevaplananlar.Add(uuid);
                    if (!alinanlar.ContainsKey(anahtar))
                        alinanlar[anahtar] = new List<JToken>();
                    alinanlar[anahtar].Add(govde);
                    break;
            }
            return new { result = new { status = "success" } };
        }

        private object Ver(string yol, string anahtar, string uuid, ref int kod)
        {
            switch (yol)
            {
                case "order/list":
                    var acik = siparisler.Where(s => !durumuGelenler.Contains((long)s["id"])).ToList();
                    return new { result = new { status = "success" }, orders = acik, pagingData = Sayfa(acik.Count) };
                case "order/efatura/list":
                    var bekleyen = efaturalar.Where(f => !cevaplananlar.Contains((string)f["UUID"])).ToList();
                    return new { result = new { status = "success" }, invoices = bekleyen, pagingData = Sayfa(bekleyen.Count) };
                case "order/efatura/xml":
                    JToken xml;
                    if (efaturaXmller.TryGetValue(uuid ?? "", out xml))
                        return new { result = true, invoice = xml };
                    kod = 404;
                    return new { result = false };
                default:
                    List<JToken> liste;
                    return alinanlar.TryGetValue(anahtar, out liste) ? liste : new List<JToken>();
            }
        }

        private static object Sayfa(int adet)
        {
            return new { skip = 0, take = adet, totalCount = adet, pageCount = 1, currentPage = 1 };
        }
    }
}
