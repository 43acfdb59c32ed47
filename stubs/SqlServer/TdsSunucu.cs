// Stand-in for SQL Server: a TDS 7.4 listener on 127.0.0.1, enough for System.Data.SqlClient under
// Mono (prelogin without encryption, login, SQL batches, sp_executesql with parameters,
// begin/commit/rollback, row counts, errors as SqlException). Each client gets its own connection
// to the SQLite file.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStub
{
    public class TdsSunucu
    {
        private readonly TcpListener dinleyici;
        private readonly string baglantiMetni;
        private long islemNo;

        public TdsSunucu(int port, string veritabaniDosyasi)
        {
            baglantiMetni = "Data Source=" + veritabaniDosyasi + ";Version=3;Journal Mode=WAL;";
            dinleyici = new TcpListener(IPAddress.Loopback, port);
            SqliteFunction.RegisterFunction(typeof(TrkFonksiyonu));
        }

        public SqliteConnection YeniBaglanti()
        {
            SqliteConnection baglanti = new SqliteConnection(baglantiMetni);
            baglanti.Open();
            // A writer waits up to 30 seconds for the lock on the whole file and then fails,
            // whereas SQL Server locks rows and pages and by default waits without limit.
            using (SqliteCommand komut = new SqliteCommand("PRAGMA busy_timeout = 30000;", baglanti))
                komut.ExecuteNonQuery();
            return baglanti;
        }

        /// <summary>
        /// Runs each statement of the schema files; a table that already exists is left as it is.
        /// </summary>
        public void SemaKur(params string[] dosyalar)
        {
            using (SqliteConnection baglanti = YeniBaglanti())
            {
                foreach (string dosya in dosyalar)
                    foreach (string ifade in Sorgu.Bol(File.ReadAllText(dosya)))
                    {
                        try
                        {
                            Sorgu.Calistir(baglanti, ifade, null);
                        }
                        catch (SqliteException ex)
                        {
                            if (!ex.Message.Contains("already exists"))
                                throw;
                        }
                    }
            }
        }

        public void Baslat()
        {
            dinleyici.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient istemci;
                    try
                    {
                        istemci = dinleyici.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    new Thread(() => Oturum(istemci)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Durdur()
        {
            dinleyici.Stop();
        }

        private void Oturum(TcpClient istemci)
        {
            try
            {
                OturumSur(istemci);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }

        private void OturumSur(TcpClient istemci)
        {
            using (istemci)
            using (NetworkStream akis = istemci.GetStream())
            using (SqliteConnection baglanti = YeniBaglanti())
            {
                Oturum oturum = new Oturum { Akis = akis, Baglanti = baglanti };
                try
                {
                    byte tip, durum;
                    byte[] mesaj;
                    while ((mesaj = MesajOku(akis, out tip, out durum)) != null)
                    {
                        // A reset request only rolls back the open transaction; SQL Server's reset
                        // also clears session state such as SET options and temporary tables.
                        if ((durum & 0x08) != 0 && oturum.Islem != 0)
                            oturum.IslemBitir("ROLLBACK", 10);
                        switch (tip)
                        {
                            case 0x12: oturum.Gonder(PreloginCevabi()); break;
                            // Any login name and password are accepted and the requested database
                            // is ignored; SQL Server checks the credentials and opens that
                            // database.
                            case 0x10: oturum.Gonder(GirisCevabi()); break;
                            case 0x01: oturum.Batch(Encoding.Unicode.GetString(mesaj, BasliklariAtla(mesaj), mesaj.Length - BasliklariAtla(mesaj))); break;
                            case 0x03: oturum.Rpc(new Okuyucu(mesaj, BasliklariAtla(mesaj))); break;
                            case 0x0E: oturum.IslemIstegi(new Okuyucu(mesaj, BasliklariAtla(mesaj)), () => Interlocked.Increment(ref islemNo)); break;
                            // Attention is only acknowledged: requests are served one at a time,
                            // so the earlier reply has already gone out whole and nothing is
                            // cancelled.
                            case 0x06: oturum.Gonder(Yazici.Done(0xFD, 0x20, 0, 0)); break;
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                if (oturum.Islem != 0)
                    oturum.IslemBitir("ROLLBACK", 10);
            }
        }

        private static int BasliklariAtla(byte[] mesaj)
        {
            return mesaj.Length >= 4 ? BitConverter.ToInt32(mesaj, 0) : 0;
        }

        /// <summary>
        /// Reads packets up to the end of one message; null when the client has gone.
        /// </summary>
        private static byte[] MesajOku(Stream akis, out byte tip, out byte durum)
        {
            MemoryStream mesaj = new MemoryStream();
            byte[] baslik = new byte[8];
            tip = durum = 0;
            do
            {
                if (!TamOku(akis, baslik, 8))
                    return null;
                tip = baslik[0];
                durum |= baslik[1];
                int uzunluk = (baslik[2] << 8) | baslik[3];
                byte[] veri = new byte[uzunluk - 8];
                if (!TamOku(akis, veri, veri.Length))
                    return null;
                mesaj.Write(veri, 0, veri.Length);
            } while ((baslik[1] & 0x01) == 0);
            return mesaj.ToArray();
        }

        private static bool TamOku(Stream akis, byte[] tampon, int adet)
        {
            int okunan = 0;
            while (okunan < adet)
            {
                int n = akis.Read(tampon, okunan, adet - okunan);
                if (n <= 0)
                    return false;
                okunan += n;
            }
            return true;
        }

        private static byte[] PreloginCevabi()
        {
            Yazici y = new Yazici();
            byte[] secenekler = { 0x00, 0x01, 0x02, 0x04 };
            int[] uzunluklar = { 6, 1, 1, 1 };
            int konum = secenekler.Length * 5 + 1;
            for (int i = 0; i < secenekler.Length; i++)
            {
                y.Byte(secenekler[i]);
                y.UShortBE(konum);
                y.UShortBE(uzunluklar[i]);
                konum += uzunluklar[i];
            }
            y.Byte(0xFF);
            y.Bytes(new byte[] { 15, 0, 0x07, 0xD0, 0, 0 });
            y.Byte(0x02); // encryption not supported
            y.Byte(0x00);
            y.Byte(0x00);
            return y.ToArray();
        }

        private static byte[] GirisCevabi()
        {
            Yazici y = new Yazici();
            y.EnvChange(1, Yazici.BVarchar("SIRKET"), Yazici.BVarchar("master"));
            y.EnvChange(7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
            y.EnvChange(4, Yazici.BVarchar("4096"), Yazici.BVarchar("4096"));
            Yazici ack = new Yazici();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.Bytes(Yazici.BVarchar("SQLite TDS"));
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            y.Byte(0xAD);
            y.UShort(ack.Length);
            y.Bytes(ack.ToArray());
            y.Bytes(Yazici.Done(0xFD, 0, 0, 0));
            return y.ToArray();
        }
    }

    /// <summary>
    /// One client connection: its SQLite connection and open transaction.
    /// </summary>
    internal class Oturum
    {
        public Stream Akis;
        public SqliteConnection Baglanti;
        public long Islem;

        public void Gonder(byte[] veri)
        {
            int konum = 0;
            byte paket = 1;
            do
            {
                int parca = Math.Min(4096 - 8, veri.Length - konum);
                bool son = konum + parca >= veri.Length;
                byte[] baslik = { 0x04, (byte)(son ? 1 : 0), (byte)((parca + 8) >> 8), (byte)(parca + 8), 0, 0, paket++, 0 };
                Akis.Write(baslik, 0, 8);
                Akis.Write(veri, konum, parca);
                konum += parca;
            } while (konum < veri.Length);
            Akis.Flush();
        }

        public void Batch(string sql)
        {
            Gonder(Calistir(sql, null, false));
        }

        /// <summary>
        /// sp_executesql (id 10 or by name): the statement, the parameter list, then the values.
        /// </summary>
        public void Rpc(Okuyucu o)
        {
            int adUzunlugu = o.UShort();
            string yordam = adUzunlugu == 0xFFFF ? o.UShort().ToString() : o.Metin(adUzunlugu);
            o.UShort();
            List<KeyValuePair<string, object>> parametreler = new List<KeyValuePair<string, object>>();
            while (!o.Bitti && o.Bak() != 0x80 && o.Bak() != 0xFF)
            {
                string ad = o.Metin(o.Byte());
                // The parameter's status byte is ignored, so output parameters get no value back,
                // unlike on SQL Server.
                o.Byte();
                parametreler.Add(new KeyValuePair<string, object>(ad, o.Deger()));
            }
            // Any procedure other than sp_executesql gets an error here; SQL Server runs it.
            if (yordam != "10" && !yordam.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Gonder(Yazici.HataVeBitis("Bu sunucuda yalnızca sp_executesql çalışır: " + yordam, true));
                return;
            }
            Dictionary<string, object> degerler = new Dictionary<string, object>();
            for (int i = 2; i < parametreler.Count; i++)
                degerler[parametreler[i].Key] = parametreler[i].Value;
            Gonder(Calistir(Convert.ToString(parametreler[0].Value), degerler, true));
        }

        private byte[] Calistir(string sql, Dictionary<string, object> degerler, bool rpc)
        {
            Yazici y = new Yazici();
            List<string> ifadeler = Sorgu.Bol(sql);
            byte bitis = rpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                for (int i = 0; i < ifadeler.Count; i++)
                {
                    Sonuc sonuc = Sorgu.Calistir(Baglanti, ifadeler[i], degerler);
                    bool devam = rpc || i < ifadeler.Count - 1;
                    if (sonuc.SorguMu)
                    {
                        y.KolonBilgisi(sonuc.Kolonlar);
                        foreach (object[] satir in sonuc.Satirlar)
                            y.Satir(sonuc.Kolonlar, satir);
                        y.Bytes(Yazici.Done(bitis, (ushort)(0x10 | (devam ? 1 : 0)), 0xC1, sonuc.Satirlar.Count));
                    }
                    else
                        y.Bytes(Yazici.Done(bitis, (ushort)(0x10 | (devam ? 1 : 0)), 0xC5, sonuc.Etkilenen));
                }
                if (ifadeler.Count == 0 && !rpc)
                    y.Bytes(Yazici.Done(0xFD, 0, 0, 0));
                if (rpc)
                {
                    y.Byte(0x79);
                    y.Int(0);
                    y.Bytes(Yazici.Done(0xFE, 0, 0, 0));
                }
                return y.ToArray();
            }
            catch (Exception ex)
            {
                // The first failing statement ends the batch here; on SQL Server most statement
                // errors let the rest of the batch run.
                y.Bytes(Yazici.HataVeBitis(ex.Message, rpc));
                return y.ToArray();
            }
        }

        /// <summary>
        /// Transaction manager requests: 5 begin, 7 commit, 8 rollback.
        /// </summary>
        public void IslemIstegi(Okuyucu o, Func<long> yeniNo)
        {
            // Savepoint requests get only DONE, and a rollback naming a savepoint rolls back the
            // whole transaction, unlike SQL Server.
            int istek = o.UShort();
            Yazici y = new Yazici();
            if (istek == 5)
            {
                // BEGIN IMMEDIATE holds the write lock of the whole file until commit or rollback,
                // so other clients' writes wait; the requested isolation level is ignored.
                new SqliteCommand("BEGIN IMMEDIATE;", Baglanti).ExecuteNonQuery();
                Islem = yeniNo();
                y.EnvChange(8, Yazici.BVarbyte(BitConverter.GetBytes(Islem)), new byte[] { 0 });
            }
            else if (istek == 7 || istek == 8)
                y.Bytes(IslemBitir(istek == 7 ? "COMMIT" : "ROLLBACK", istek == 7 ? (byte)9 : (byte)10));
            y.Bytes(Yazici.Done(0xFD, 0, 0, 0));
            Gonder(y.ToArray());
        }

        public byte[] IslemBitir(string komut, byte degisiklik)
        {
            Yazici y = new Yazici();
            if (Islem != 0)
            {
                new SqliteCommand(komut + ";", Baglanti).ExecuteNonQuery();
                y.EnvChange(degisiklik, new byte[] { 0 }, Yazici.BVarbyte(BitConverter.GetBytes(Islem)));
                Islem = 0;
            }
            return y.ToArray();
        }
    }

    /// <summary>
    /// Reads a request payload: little-endian numbers, UCS-2 text and typed parameter values.
    /// </summary>
    internal class Okuyucu
    {
        private readonly byte[] veri;
        private int konum;

        public Okuyucu(byte[] veri, int konum)
        {
            this.veri = veri;
            this.konum = konum;
        }

        public bool Bitti { get { return konum >= veri.Length; } }
        public byte Bak() { return veri[konum]; }
        public byte Byte() { return veri[konum++]; }
        public int UShort() { konum += 2; return BitConverter.ToUInt16(veri, konum - 2); }
        public int Int() { konum += 4; return BitConverter.ToInt32(veri, konum - 4); }
        public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(veri, konum, b, 0, n); konum += n; return b; }
        public string Metin(int karakter) { konum += karakter * 2; return Encoding.Unicode.GetString(veri, konum - karakter * 2, karakter * 2); }

        /// <summary>
        /// TYPE_INFO followed by the value, for the types SqlClient sends as parameters.
        /// </summary>
        public object Deger()
        {
            byte tip = Byte();
            switch (tip)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                    {
                        Byte();
                        int n = Byte();
                        return n == 0 ? null : Sabit(tip, Bytes(n));
                    }
                case 0x30: return Sabit(0x26, Bytes(1));
                case 0x34: return Sabit(0x26, Bytes(2));
                case 0x38: return Sabit(0x26, Bytes(4));
                case 0x7F: return Sabit(0x26, Bytes(8));
                case 0x32: return Sabit(0x68, Bytes(1));
                case 0x3E: return Sabit(0x6D, Bytes(8));
                case 0x3D: return Sabit(0x6F, Bytes(8));
                case 0x6A: case 0x6C:
                    {
                        Byte(); Byte();
                        byte olcek = Byte();
                        int n = Byte();
                        if (n == 0)
                            return null;
                        bool pozitif = Byte() == 1;
                        byte[] b = new byte[16];
                        Array.Copy(Bytes(n - 1), b, n - 1);
                        return new decimal(BitConverter.ToInt32(b, 0), BitConverter.ToInt32(b, 4), BitConverter.ToInt32(b, 8), !pozitif, olcek);
                    }
                case 0x28:
                    {
                        int n = Byte();
                        return n == 0 ? (object)null : new DateTime(1, 1, 1).AddDays(Gun(Bytes(3)));
                    }
                case 0x2A:
                    {
                        byte olcek = Byte();
                        int n = Byte();
                        if (n == 0)
                            return null;
                        byte[] b = Bytes(n);
                        byte[] zaman = new byte[8];
                        Array.Copy(b, zaman, n - 3);
                        long tik = BitConverter.ToInt64(zaman, 0) * (long)Math.Pow(10, 7 - olcek);
                        return new DateTime(1, 1, 1).AddDays(Gun(new[] { b[n - 3], b[n - 2], b[n - 1] })).AddTicks(tik);
                    }
                case 0xE7: case 0xA7: case 0xAF: case 0xEF: case 0xA5: case 0xAD:
                    {
                        int enFazla = UShort();
                        if (tip != 0xA5 && tip != 0xAD)
                            Bytes(5);
                        byte[] b = enFazla == 0xFFFF ? Plp() : UzunlukluOku(UShort(), 0xFFFF);
                        // Non-Unicode text is decoded as Latin-1 whatever collation the client
                        // sent, those bytes being skipped above; SQL Server decodes by that
                        // collation.
                        return b == null ? null : tip == 0xE7 || tip == 0xEF ? Encoding.Unicode.GetString(b) : tip == 0xA7 || tip == 0xAF ? (object)Encoding.GetEncoding(28591).GetString(b) : b;
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        Int();
                        if (tip != 0x22)
                            Bytes(5);
                        byte[] b = UzunlukluOku(Int(), -1);
                        return b == null ? null : tip == 0x63 ? Encoding.Unicode.GetString(b) : tip == 0x23 ? (object)Encoding.GetEncoding(28591).GetString(b) : b;
                    }
                default:
                    // A time, datetimeoffset, xml or table-valued parameter lands here, and the
                    // exception ends the client's session, while SQL Server accepts these types.
                    throw new NotSupportedException("Desteklenmeyen parametre tipi: 0x" + tip.ToString("X2"));
            }
        }

        private byte[] UzunlukluOku(int uzunluk, int bos)
        {
            return uzunluk == bos ? null : Bytes(uzunluk);
        }

        private byte[] Plp()
        {
            ulong toplam = BitConverter.ToUInt64(Bytes(8), 0);
            if (toplam == ulong.MaxValue)
                return null;
            MemoryStream m = new MemoryStream();
            int parca;
            while ((parca = Int()) != 0)
                m.Write(Bytes(parca), 0, parca);
            return m.ToArray();
        }

        private static int Gun(byte[] b)
        {
            return b[0] | (b[1] << 8) | (b[2] << 16);
        }

        private static object Sabit(byte tip, byte[] b)
        {
            switch (tip)
            {
                case 0x26: return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b, 0) : b.Length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                case 0x68: return b[0] != 0;
                case 0x6D: return b.Length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x24: return new Guid(b);
                case 0x6E: return b.Length == 4 ? BitConverter.ToInt32(b, 0) / 10000m : (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
                default:
                    if (b.Length == 4)
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
            }
        }
    }

    /// <summary>
    /// Builds response tokens.
    /// </summary>
    internal class Yazici
    {
        private static readonly byte[] harmanlama = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly MemoryStream m = new MemoryStream();

        public int Length { get { return (int)m.Length; } }
        public byte[] ToArray() { return m.ToArray(); }
        public void Byte(byte b) { m.WriteByte(b); }
        public void Bytes(byte[] b) { m.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void UShortBE(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }

        public static byte[] BVarchar(string s)
        {
            Yazici y = new Yazici();
            y.Byte((byte)s.Length);
            y.Bytes(Encoding.Unicode.GetBytes(s));
            return y.ToArray();
        }

        public static byte[] BVarbyte(byte[] b)
        {
            Yazici y = new Yazici();
            y.Byte((byte)b.Length);
            y.Bytes(b);
            return y.ToArray();
        }

        public void EnvChange(byte tip, byte[] yeni, byte[] eski)
        {
            Byte(0xE3);
            UShort(1 + yeni.Length + eski.Length);
            Byte(tip);
            Bytes(yeni);
            Bytes(eski);
        }

        public static byte[] Done(byte token, ushort durum, ushort komut, long satir)
        {
            Yazici y = new Yazici();
            y.Byte(token);
            y.UShort(durum);
            y.UShort(komut);
            y.Bytes(BitConverter.GetBytes(satir));
            return y.ToArray();
        }

        /// <summary>
        /// An ERROR token of severity 16 (a SqlException on the client) and the closing DONE.
        /// </summary>
        public static byte[] HataVeBitis(string mesaj, bool rpc)
        {
            Yazici hata = new Yazici();
            hata.Int(50000);
            hata.Byte(1);
            hata.Byte(16);
            hata.UShort(mesaj.Length);
            hata.Bytes(Encoding.Unicode.GetBytes(mesaj));
            hata.Bytes(BVarchar("SQLite TDS"));
            hata.Bytes(BVarchar(""));
            hata.Int(1);
            Yazici y = new Yazici();
            y.Byte(0xAA);
            y.UShort(hata.Length);
            y.Bytes(hata.ToArray());
            if (rpc)
            {
                y.Byte(0x79);
                y.Int(1);
            }
            y.Bytes(Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0));
            return y.ToArray();
        }

        public void KolonBilgisi(List<Kolon> kolonlar)
        {
            Byte(0x81);
            UShort(kolonlar.Count);
            foreach (Kolon k in kolonlar)
            {
                Int(0);
                // Every column is reported nullable, unlike SQL Server, which reports each
                // column's real nullability.
                UShort(0x0001);
                switch (k.Tip)
                {
                    // Text of any declared type goes out as nvarchar(max) with one fixed
                    // collation, so its reported type and size differ from SQL Server's.
                    case KolonTipi.Metin: Byte(0xE7); UShort(0xFFFF); Bytes(harmanlama); break;
                    case KolonTipi.Tamsayi8: Byte(0x26); Byte(1); break;
                    case KolonTipi.Tamsayi16: Byte(0x26); Byte(2); break;
                    case KolonTipi.Tamsayi32: Byte(0x26); Byte(4); break;
                    case KolonTipi.Tamsayi64: Byte(0x26); Byte(8); break;
                    case KolonTipi.Bit: Byte(0x68); Byte(1); break;
                    case KolonTipi.Kayan: Byte(0x6D); Byte(8); break;
                    // Every date or time column goes out as datetime, losing the precision below
                    // about 3 ms that a datetime2 column keeps on SQL Server.
                    case KolonTipi.Tarih: Byte(0x6F); Byte(8); break;
                    // Precision is always 38 here; SQL Server sends the column's declared
                    // precision.
                    case KolonTipi.Ondalik: Byte(0x6A); Byte(17); Byte(38); Byte(k.Olcek); break;
                }
                Bytes(BVarchar(k.Ad));
            }
        }

        public void Satir(List<Kolon> kolonlar, object[] satir)
        {
            Byte(0xD1);
            for (int i = 0; i < kolonlar.Count; i++)
            {
                object d = satir[i];
                Kolon k = kolonlar[i];
                if (k.Tip == KolonTipi.Metin)
                {
                    if (d == null)
                    {
                        Bytes(BitConverter.GetBytes(ulong.MaxValue));
                        continue;
                    }
                    byte[] b = Encoding.Unicode.GetBytes((string)d);
                    Bytes(BitConverter.GetBytes((ulong)b.Length));
                    if (b.Length > 0)
                    {
                        Int(b.Length);
                        Bytes(b);
                    }
                    Int(0);
                    continue;
                }
                if (d == null)
                {
                    Byte(0);
                    continue;
                }
                switch (k.Tip)
                {
                    case KolonTipi.Tamsayi8: Byte(1); Byte((byte)d); break;
                    case KolonTipi.Tamsayi16: Byte(2); Bytes(BitConverter.GetBytes((short)d)); break;
                    case KolonTipi.Tamsayi32: Byte(4); Int((int)d); break;
                    case KolonTipi.Tamsayi64: Byte(8); Bytes(BitConverter.GetBytes((long)d)); break;
                    case KolonTipi.Bit: Byte(1); Byte((bool)d ? (byte)1 : (byte)0); break;
                    case KolonTipi.Kayan: Byte(8); Bytes(BitConverter.GetBytes((double)d)); break;
                    case KolonTipi.Tarih:
                        {
                            DateTime t = (DateTime)d;
                            Byte(8);
                            Int((t.Date - new DateTime(1900, 1, 1)).Days);
                            Bytes(BitConverter.GetBytes((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3)));
                            break;
                        }
                    case KolonTipi.Ondalik:
                        {
                            decimal v = (decimal)d;
                            // Math.Round takes a midpoint to even, so 2.345 at scale 2 gives 2.34,
                            // where SQL Server's conversion to decimal rounds half away from zero.
                            decimal olcekli = decimal.Truncate(Math.Round(Math.Abs(v), k.Olcek) * (decimal)Math.Pow(10, k.Olcek));
                            int[] bitler = decimal.GetBits(olcekli);
                            Byte(17);
                            Byte(v < 0 ? (byte)0 : (byte)1);
                            Int(bitler[0]);
                            Int(bitler[1]);
                            Int(bitler[2]);
                            Int(0);
                            break;
                        }
                }
            }
        }
    }
}
