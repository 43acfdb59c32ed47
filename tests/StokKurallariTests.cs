/*
 * Checks NetsisStok.StokBakiye, NetsisStok.KodBul and the MsSQLDatabase helpers directly against
 * the seeded test database. The balance tests add movements with Hareket and change card fields or
 * static Service1 settings between calls on one NetsisStok instance. Each expected number
 * therefore follows from the rows and settings in place at that call.
 */
using Xunit;

namespace service.netsis.britevan.tests
{
    public class StokKurallariTests : TestTabani
    {
        public StokKurallariTests(Ortam ortam) : base(ortam)
        {
        }

        [Fact]
        public void StokBakiye_GirislerdenCikislariVeTeshirMiktariniDuser()
        {
            StokKarti("K1");
            Hareket("K1", "G", 10);
            Hareket("K1", "C", 3);
            NetsisStok stok = new NetsisStok();
            // 10 in minus 3 out gives 7, and setting RISK_SURESI to 2 lowers the balance to 5.
            Assert.Equal(7, stok.StokBakiye(Baglanti, "K1", 0));

            Sql("UPDATE TBLSTSABIT SET RISK_SURESI = 2 WHERE STOK_KODU = 'K1'");
            Assert.Equal(5, stok.StokBakiye(Baglanti, "K1", 0));
        }

        [Fact]
        public void StokBakiye_AcikSiparisTeslimEdilmemisCikislariDuser()
        {
            StokKarti("K1");
            Hareket("K1", "G", 7);
            Sql("INSERT INTO TBLSIPATRA (STOK_KODU, STHAR_GCKOD, STHAR_GCMIK, FIRMA_DOVTUT, STHAR_HTUR) VALUES ('K1', 'C', 4, 1, 'H')");
            Sql("INSERT INTO TBLSIPATRA (STOK_KODU, STHAR_GCKOD, STHAR_GCMIK, FIRMA_DOVTUT, STHAR_HTUR) VALUES ('K1', 'G', 5, 0, 'H')");
            NetsisStok stok = new NetsisStok();
            Assert.Equal(7, stok.StokBakiye(Baglanti, "K1", 0));

            // With the flag off, order lines are ignored and the balance stays 7. With it on, the
            // expected 4 matches 7 minus the 4 - 1 = 3 left on the outgoing line, while the
            // incoming order line changes nothing.
            Service1.stokBakiyeAcikSiparisHesapla = true;
            Assert.Equal(4, stok.StokBakiye(Baglanti, "K1", 0));
        }

        [Fact]
        public void StokBakiye_SubeDepoVeTumSubeler()
        {
            StokKarti("K1");
            Hareket("K1", "G", 10, sube: 0, depo: 0);
            Hareket("K1", "G", 5, sube: 1, depo: 0);
            Hareket("K1", "G", 4, sube: 0, depo: 3);
            Hareket("K1", "G", 2, sube: 0, depo: 5);
            NetsisStok stok = new NetsisStok();

            // With 0, the sube 0 rows add up to 10 + 4 + 2 = 16. With 3, the expected 14 is 10 +
            // 4, leaving out the depo 5 row. With netsisStokBakiyeSubeKodu at -1, the sube 1 row
            // joins and all four give 21.
            Assert.Equal(16, stok.StokBakiye(Baglanti, "K1", 0));
            Assert.Equal(14, stok.StokBakiye(Baglanti, "K1", 3));

            Service1.netsisStokBakiyeSubeKodu = -1;
            Assert.Equal(21, stok.StokBakiye(Baglanti, "K1", 3));
        }

        [Fact]
        public void KodBul_StokKodundanOncekiKodaVeGeri()
        {
            StokKarti("K1");
            Sql("UPDATE TBLSTSABIT SET ONCEKI_KOD = 'ESKI1' WHERE STOK_KODU = 'K1'");
            NetsisStok stok = new NetsisStok();

            // Mode 1 maps a stock code to its ONCEKI_KOD and mode 2 maps back. An unknown code is
            // not an error: State is true and Data is an empty string.
            Assert.Equal("ESKI1", stok.KodBul(Baglanti, "K1", 1).Data);
            Assert.Equal("K1", stok.KodBul(Baglanti, "ESKI1", 2).Data);
            NetsisResult yok = stok.KodBul(Baglanti, "YOK", 2);
            Assert.True(yok.State);
            Assert.Equal("", yok.Data);
        }

        [Fact]
        public void ClearDB_TumTablolariBosaltir()
        {
            StokKarti("K1");
            Hareket("K1", "G", 3);

            // ClearDB returns true and empties the tables, including both the card table and the
            // movement table checked here.
            Assert.True(new MsSQLDatabase().ClearDB());
            Assert.Equal("0", Deger("SELECT COUNT(*) FROM TBLSTSABIT"));
            Assert.Equal("0", Deger("SELECT COUNT(*) FROM TBLSTHAR"));
        }

        [Fact]
        public void InsertTransaction_HataliIfadedeHepsiniGeriAlir()
        {
            var grup = new MsSQLDatabase.InsertList { TableName = "TBLSTGRUP", Data = new System.Collections.Hashtable { { "@GRUP_KOD", "G1" }, { "@GRUP_ISIM", "Bir" } } };
            var hatali = new MsSQLDatabase.InsertList { TableName = "TBLYOK", Data = new System.Collections.Hashtable { { "@KOD", "X" } } };

            // Because the list includes the TBLYOK item, the call returns 0 and the first item's
            // TBLSTGRUP row is rolled back too. The same call without that item returns 1 and
            // keeps the row.
            Assert.Equal(0, new MsSQLDatabase().InsertTransaction(new System.Collections.Generic.List<MsSQLDatabase.InsertList> { grup, hatali }));
            Assert.Equal("0", Deger("SELECT COUNT(*) FROM TBLSTGRUP"));

            Assert.Equal(1, new MsSQLDatabase().InsertTransaction(new System.Collections.Generic.List<MsSQLDatabase.InsertList> { grup }));
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLSTGRUP"));
        }
    }
}
