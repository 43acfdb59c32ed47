/*
 * Reads stock cards, balances, prices and code lists from the company database in one of two ways.
 * The first uses NetOpenX50 record sets and a Stok object built from the shared Service1.kernel
 * and Service1.sirket; the second uses MsSQLDatabase DataTables. Most methods return a
 * NetsisResult that starts as State false and Informational. It becomes Success with JSON Data, or
 * ServerError carrying the exception, which is logged through Log.LogKaydet. Several methods form
 * a change feed over cards whose S_YEDEK1 or S_YEDEK2 is NULL, or over rows flagged in
 * CircleStokMiktar. Those rows are then marked or cleared, so repeat calls see only newer changes.
 */
using System;
using NetOpenX50;
using System.Collections;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using service.netsis.britevan.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ServiceProcess;

namespace service.netsis.britevan
{
    /// <summary>
    /// Keeps no fields. Every public method works either on Service1's shared kernel, company and
    /// settings, or on a new MsSQLDatabase made for the call. The netsisConnection argument matters
    /// only where its SubeKodu is put into a query text. Codes go into SQL through
    /// TurkceKarakterClass.turktoltn and come back through ltntotrk.
    /// </summary>
    public class NetsisStok
    {
        /// <summary>
        /// Returns RISK_SURESI from the card's TBLSTSABIT row as a double. StokBakiye and
        /// StokMiktarListesi subtract this value from the balances they compute. The
        /// netsisConnection argument is not read. The result is 0 when no card matches, when the
        /// column is NULL or not a number, or when the query throws, so in those cases the callers
        /// subtract nothing.
        /// </summary>
        public double TeshirUrunBakiye(NetsisConnection netsisConnection, string stokKodu)
        {
            // Starts at 0. A failed parse also sets it to 0, so every failure path ends with the
            // zero result.
            double StokMiktar = 0;

            try
            {
                // Unlike the NetRS queries in this class, this one goes through MsSQLDatabase with
                // a Hashtable of parameters. The code travels as the @STOK_KODU entry instead of
                // being pasted into the SQL text with TirnakKacir.
                MsSQLDatabase db_teshire_ek_urun_getir = new MsSQLDatabase();
                Hashtable resource_teshire_ek_urun_getir = new Hashtable();
                // The code is passed through turktoltn, the same conversion every query in this
                // class applies before comparing with STOK_KODU.
                resource_teshire_ek_urun_getir["@STOK_KODU"] = TurkceKarakterClass.turktoltn(stokKodu);
                string cmdstr = "SELECT RISK_SURESI FROM TBLSTSABIT WHERE STOK_KODU = @STOK_KODU";
                DataTable raporTeshire = db_teshire_ek_urun_getir.GetDataTable(cmdstr, resource_teshire_ek_urun_getir);
                // Only the first row is read. An empty table leaves the result at 0.
                if (raporTeshire.Rows.Count > 0)
                {
                    // A DBNull column becomes an empty string here, which TryParse rejects,
                    // setting StokMiktar to 0. Convert.ToString and double.TryParse both use the
                    // current culture, so a stored 12.5 becomes "12,5" under a comma culture and
                    // still parses back to 12.5.
                    string miktar = Convert.ToString(raporTeshire.Rows[0]["RISK_SURESI"]);
                    double.TryParse(miktar, out StokMiktar);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers cannot tell a failed lookup
                // from a card whose value is 0.
                Log.LogKaydet(ex.Message, 100, System.Diagnostics.EventLogEntryType.Error);
            }

            return StokMiktar;
        }
        /// <summary>
        /// Returns one card's balance, computed in three parts. First, the STHAR_GCMIK sum of rows
        /// with STHAR_GCKOD 'G' minus rows with 'C' in TBLSTHAR. Second, an optional open-order
        /// term from TBLSIPATRA is added. Third, TeshirUrunBakiye is subtracted. A
        /// Service1.netsisStokBakiyeSubeKodu of -1 covers all branches; any other value uses the
        /// connection's SubeKodu, and a depoKodu above 0 also limits warehouses to 0 and depoKodu.
        /// Example: G 100, C 30, no open-order term and RISK_SURESI 5 give 100 - 30 - 5 = 65.
        /// </summary>
        public double StokBakiye(NetsisConnection netsisConnection, string stokKodu, int depoKodu)
        {
            // Stays 0 if the query fails or yields no row, so a failure returns minus the
            // TeshirUrunBakiye value rather than an error.
            double StokMiktar = 0;
            // This outer catch only sees what escapes the inner block, such as an exception thrown
            // by Kapat in the finally.
            try
            {
                // The record set is created from the shared kernel and company on Service1, and is
                // closed also when Ac or the read throws.
                NetOpenX50.NetRS netRS = null;
                try
                {
                    netRS = Service1.kernel.yeniNetRS(Service1.sirket);

                    // Empty means no open-order term. When set, the text starts with "+ ", so it
                    // is added straight after the movement SUM in the SELECT list, ahead of AS
                    // BAKIYE.
                    string acikSiparisStr = "";
                    if (Service1.stokBakiyeAcikSiparisHesapla)
                    {
                        // Default open-order term for the connection's branch, counting only
                        // STHAR_HTUR 'H' lines. Because it keeps only STHAR_GCKOD = 'C' rows, the
                        // 'G' case is always 0, and the term equals minus the sum of STHAR_GCMIK -
                        // FIRMA_DOVTUT. Example: an order line of 10 with FIRMA_DOVTUT 4 lowers
                        // the balance by 6.
                        acikSiparisStr = @"+ (  SELECT ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)-
                                (CASE WHEN STHAR_GCKOD = 'C' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)),0) AS BAKIYE
                                FROM dbo.TBLSIPATRA WHERE STOK_KODU = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "' AND SUBE_KODU = " + netsisConnection.SubeKodu +
                                    @"
                                AND STHAR_HTUR = 'H' AND STHAR_GCKOD = 'C')";

                        // A setting of -1 drops the branch condition, so open orders from every
                        // branch count.
                        if (Service1.netsisStokBakiyeSubeKodu == -1)
                        {
                            acikSiparisStr = @"+ (SELECT ISNULL(SUM((CASE WHEN STHAR_GCKOD = 'G' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END) -
                            (CASE WHEN STHAR_GCKOD = 'C' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)),0) AS BAKIYE
                                FROM dbo.TBLSIPATRA WHERE STOK_KODU = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + @"'
                                AND STHAR_HTUR = 'H' AND STHAR_GCKOD = 'C')";
                        }
                        else if (depoKodu > 0)
                        {
                            // With a warehouse given, the open-order term is the same
                            // branch-filtered text as the default. In this method TBLSIPATRA is
                            // never filtered by DEPO_KODU.
                            acikSiparisStr = @"+ (  SELECT ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)-
                                (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)),0) AS BAKIYE
                                FROM dbo.TBLSIPATRA WHERE STOK_KODU = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "' AND SUBE_KODU = " + netsisConnection.SubeKodu +
                                    @"
                                AND STHAR_HTUR = 'H' AND STHAR_GCKOD = 'C')";
                        }
                    }
                    // Base query: the G-minus-C movement sum for the card in the connection's
                    // branch, over all warehouses. ISNULL turns the SUM over no rows into 0, so a
                    // card with no movements gives 0 plus the open-order term rather than NULL.
                    string cmdstr = @"SELECT (ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK ELSE 0 END)-
                                (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK ELSE 0 END)),0))" + acikSiparisStr + @" AS BAKIYE
                                FROM TBLSTHAR WHERE STOK_KODU = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "' AND SUBE_KODU = " + netsisConnection.SubeKodu;

                    // The -1 setting wins over depoKodu: all branches and all warehouses are
                    // counted, whatever warehouse was asked for.
                    if (Service1.netsisStokBakiyeSubeKodu == -1)
                    {
                        cmdstr = @"SELECT (ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK ELSE 0 END)-
                                (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK ELSE 0 END)),0)) " + acikSiparisStr + @" AS BAKIYE
                                FROM TBLSTHAR WHERE STOK_KODU = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "'";
                    }
                    else if (depoKodu > 0)
                    {
                        // Example: depoKodu 3 adds DEPO_KODU IN (0, 3), so movements in warehouse
                        // 0 count together with those in warehouse 3. A depoKodu of 0 or below
                        // keeps the base query with no warehouse condition.
                        cmdstr = @"SELECT (ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK ELSE 0 END)-
                                (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK ELSE 0 END)),0))" + acikSiparisStr + @" AS BAKIYE
                                FROM TBLSTHAR WHERE STOK_KODU = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "' AND SUBE_KODU = " + netsisConnection.SubeKodu + " AND DEPO_KODU IN (0, " + depoKodu + ")";
                    }
                    // A syntax or data error raised here lands in the inner catch and leaves
                    // StokMiktar at 0.
                    netRS.Ac(cmdstr);

                    // The query has no GROUP BY, so it yields one row. The loop still reads to EOF
                    // and keeps the last value.
                    while (!netRS.EOF)
                    {
                        StokMiktar = netRS.FieldByName("BAKIYE").AsFloat;
                        // SonrakiK advances the record set; without it the loop would never reach
                        // EOF.
                        netRS.SonrakiK();
                    }
                }
                catch (Exception ex)
                {
                    Log.LogKaydet(ex.Message, 100, System.Diagnostics.EventLogEntryType.Error);
                }
                finally
                {
                    // netRS is still null when yeniNetRS itself throws, and Kapat is then skipped.
                    if (netRS != null)
                        netRS.Kapat();
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 100, System.Diagnostics.EventLogEntryType.Error);
            }
            // TeshirUrunBakiye runs its own query after this record set is closed. It is
            // subtracted on every path, including after a logged failure above.
            return StokMiktar - TeshirUrunBakiye(netsisConnection, stokKodu);
        }
        /// <summary>
        /// Lists cards not yet marked, through the NetOpenX50 Stok object, and marks each one on
        /// the way. It takes cards with S_YEDEK2 NULL in the connection's branch or branch -1,
        /// optionally narrowed by a configured column and value. Each card gets S_YEDEK2 = "A"
        /// through kayitDuzelt before its fields are copied, so on later calls it drops out of this
        /// filter and out of StokKartiListesibyOledb's. The collected StokSabitDTO list goes into
        /// Result.Data as JSON.
        /// </summary>
        public NetsisResult StokKartiListesi(NetsisConnection netsisConnection)
        {

            // This value is returned unchanged only if the outer catch runs, which leaves
            // Description and Data unset.
            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                NetOpenX50.Stok Stok = null;
                NetOpenX50.StokTemelBilgi StokTemelBilgi = null;
                NetOpenX50.StokEkBilgi StokEkBilgi = null;

                try
                {
                    List<StokSabitDTO> data = new List<StokSabitDTO>();

                    // The Stok object comes from the shared kernel and company. TemelBilgi and
                    // EkBilgi are taken once here, and StokTemelBilgi is the handle used below to
                    // write the S_Yedek2 marker on the current record. The DTO copies call
                    // Stok.TemelBilgi() again for each field.
                    Stok = Service1.kernel.yeniStok(Service1.sirket);
                    StokTemelBilgi = Stok.TemelBilgi();
                    StokEkBilgi = Stok.EkBilgi();

                    // Example with SubeKodu 2: "STSABIT.S_YEDEK2 IS NULL AND (STSABIT.SUBE_KODU =
                    // 2 OR STSABIT.SUBE_KODU = -1)" takes cards with SUBE_KODU 2 and cards with
                    // -1.
                    string filtre = "STSABIT.S_YEDEK2 IS NULL AND (STSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR STSABIT.SUBE_KODU = -1)";

                    // When a filter column is configured, its name is inserted after "STSABIT." as
                    // given, and its value goes between quotes through TirnakKacir. Unlike
                    // StokKartiListesibyOledb, neither passes through turktoltn here. Example:
                    // column KOD_1 and value AB add "STSABIT.KOD_1 = 'AB'".
                    if (!string.IsNullOrEmpty(Service1.netsisUrunFiltreGrupKoduKolonu))
                    {
                        filtre = "STSABIT.S_YEDEK2 IS NULL AND " +
                            "STSABIT." +
                            Service1.netsisUrunFiltreGrupKoduKolonu +
                            " = '" +
                            TirnakKacir(Service1.netsisUrunFiltreGrupKoduDegeri) +
                            "' AND (STSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR STSABIT.SUBE_KODU = -1)";
                    }


                    // otAc opens the filtered read. If it returns false, the list stays empty and
                    // the method still reports Success.
                    if (Stok.kayitOku(NetOpenX50.TOkumaTipi.otAc, filtre))
                    {
                        // otIlk moves to the first record, which is handled here on its own. The
                        // loop below starts with otSonraki, so without this block the first card
                        // would never be listed or marked.
                        Stok.kayitOku(NetOpenX50.TOkumaTipi.otIlk);

                        try
                        {
                            // The marker is written before the fields are read. A failing
                            // kayitDuzelt is logged as a warning only, and the card is still added
                            // to the list.
                            try
                            {
                                StokTemelBilgi.S_Yedek2 = "A";
                                Stok.kayitDuzelt();
                            }
                            catch (Exception ex)
                            {
                                Log.LogKaydet(ex.Message, 1988, System.Diagnostics.EventLogEntryType.Warning);
                            }
                            // Flag fields are true only for exactly "E"; NULL, empty or any other
                            // text gives false. AlisKdvOran is filled from Alis_Kdv_Kodu, and
                            // IngilizceAdi is the only field taken from EkBilgi. Unlike the OleDb
                            // listing, codes and texts are not passed through ltntotrk.
                            // TartiliUrun reads S_Yedek1, so the S_Yedek2 marker just written does
                            // not affect it.
                            data.Add(new StokSabitDTO
                            {
                                //Netsis Data Stok Bilgisi
                                StokKodu = Stok.TemelBilgi().Stok_Kodu,
                                StokAdi = Stok.TemelBilgi().Stok_Adi,
                                DepoKodu = Stok.TemelBilgi().DEPO_KODU,
                                OlcuBirim1 = Stok.TemelBilgi().Olcu_Br1,
                                OlcuBirim2 = Stok.TemelBilgi().Olcu_Br2,
                                OlcuBirim3 = Stok.TemelBilgi().Olcu_Br3,
                                Pay1 = (decimal?)Stok.TemelBilgi().Pay_1,
                                Payda1 = (decimal?)Stok.TemelBilgi().Payda_1,
                                Pay2 = (decimal?)Stok.TemelBilgi().Pay2,
                                Payda2 = (decimal?)Stok.TemelBilgi().Payda2,
                                SatisKdvOran = (decimal?)Stok.TemelBilgi().KDV_Orani,
                                AlisKdvOran = (decimal?)Stok.TemelBilgi().Alis_Kdv_Kodu,
                                Barkod1 = Stok.TemelBilgi().Barkod1,
                                Barkod2 = Stok.TemelBilgi().Barkod2,
                                Barkod3 = Stok.TemelBilgi().Barkod3,
                                GrupKodu = Stok.TemelBilgi().Grup_Kodu,
                                Kod1 = Stok.TemelBilgi().Kod_1,
                                Kod2 = Stok.TemelBilgi().Kod_2,
                                Kod3 = Stok.TemelBilgi().Kod_3,
                                Kod4 = Stok.TemelBilgi().Kod_4,
                                Kod5 = Stok.TemelBilgi().Kod_5,
                                SatisFiyat1 = (decimal?)Stok.TemelBilgi().Satis_Fiat1,
                                SatisFiyat2 = (decimal?)Stok.TemelBilgi().Satis_Fiat2,
                                SatisFiyat3 = (decimal?)Stok.TemelBilgi().Satis_Fiat3,
                                SatisFiyat4 = (decimal?)Stok.TemelBilgi().Satis_Fiat4,
                                AlisFiyat1 = (decimal?)Stok.TemelBilgi().Alis_Fiat1,
                                AlisFiyat2 = (decimal?)Stok.TemelBilgi().Alis_Fiat2,
                                AlisFiyat3 = (decimal?)Stok.TemelBilgi().Alis_Fiat3,
                                AlisFiyat4 = (decimal?)Stok.TemelBilgi().Alis_Fiat4,
                                DovizAlisTipi = Stok.TemelBilgi().Alis_Dov_Tip,
                                DovizAlisFiyat = (decimal?)Stok.TemelBilgi().Dov_Alis_Fiat,
                                DovizSatisTipi = Stok.TemelBilgi().Sat_Dov_Tip,
                                DovizSatisFiyat = (decimal?)Stok.TemelBilgi().Dov_Satis_Fiat,
                                GirisSeri = !string.IsNullOrEmpty(Stok.TemelBilgi().Giris_Seri) ? Stok.TemelBilgi().Giris_Seri == "E" : false,
                                CikisSeri = !string.IsNullOrEmpty(Stok.TemelBilgi().Cikis_Seri) ? Stok.TemelBilgi().Cikis_Seri == "E" : false,
                                SeriBakiye = !string.IsNullOrEmpty(Stok.TemelBilgi().Seri_Bak) ? Stok.TemelBilgi().Seri_Bak == "E" : false,
                                MiktarKadarSeri = !string.IsNullOrEmpty(Stok.TemelBilgi().Seri_Mik) ? Stok.TemelBilgi().Seri_Mik == "E" : false,
                                TartiliUrun = !string.IsNullOrEmpty(Stok.TemelBilgi().S_Yedek1) ? Stok.TemelBilgi().S_Yedek1 == "E" : false,
                                OncekiKodu = Stok.TemelBilgi().Onceki_Kod,
                                IngilizceAdi = Stok.EkBilgi().Ingisim,
                                NakliyeTutari = (decimal?)Stok.TemelBilgi().Nakliyet_Tut,
                            });
                        }
                        catch (Exception ex)
                        {
                            // One bad card is logged and left out; the walk goes on with the next
                            // record.
                            Log.LogKaydet(ex.Message, 200, System.Diagnostics.EventLogEntryType.Error);
                        }

                        // otSonraki returns false after the last record, which ends the walk.
                        while (Stok.kayitOku(NetOpenX50.TOkumaTipi.otSonraki))
                        {

                            // Same per-card steps as for the first record: mark S_YEDEK2 with "A",
                            // log a failed kayitDuzelt as a warning, then copy the fields.
                            try
                            {
                                try
                                {
                                    StokTemelBilgi.S_Yedek2 = "A";
                                    Stok.kayitDuzelt();
                                }
                                catch (Exception ex)
                                {
                                    Log.LogKaydet(ex.Message, 1988, System.Diagnostics.EventLogEntryType.Warning);
                                }

                                // This mapping matches the first record's block field for field. A
                                // change to one block needs the same change in the other, or the
                                // first card will differ from the rest.
                                data.Add(new StokSabitDTO
                                {
                                    //Netsis Data Stok Bilgisi
                                    StokKodu = Stok.TemelBilgi().Stok_Kodu,
                                    StokAdi = Stok.TemelBilgi().Stok_Adi,
                                    DepoKodu = Stok.TemelBilgi().DEPO_KODU,
                                    OlcuBirim1 = Stok.TemelBilgi().Olcu_Br1,
                                    OlcuBirim2 = Stok.TemelBilgi().Olcu_Br2,
                                    OlcuBirim3 = Stok.TemelBilgi().Olcu_Br3,
                                    Pay1 = (decimal?)Stok.TemelBilgi().Pay_1,
                                    Payda1 = (decimal?)Stok.TemelBilgi().Payda_1,
                                    Pay2 = (decimal?)Stok.TemelBilgi().Pay2,
                                    Payda2 = (decimal?)Stok.TemelBilgi().Payda2,
                                    SatisKdvOran = (decimal?)Stok.TemelBilgi().KDV_Orani,
                                    AlisKdvOran = (decimal?)Stok.TemelBilgi().Alis_Kdv_Kodu,
                                    Barkod1 = Stok.TemelBilgi().Barkod1,
                                    Barkod2 = Stok.TemelBilgi().Barkod2,
                                    Barkod3 = Stok.TemelBilgi().Barkod3,
                                    GrupKodu = Stok.TemelBilgi().Grup_Kodu,
                                    Kod1 = Stok.TemelBilgi().Kod_1,
                                    Kod2 = Stok.TemelBilgi().Kod_2,
                                    Kod3 = Stok.TemelBilgi().Kod_3,
                                    Kod4 = Stok.TemelBilgi().Kod_4,
                                    Kod5 = Stok.TemelBilgi().Kod_5,
                                    SatisFiyat1 = (decimal?)Stok.TemelBilgi().Satis_Fiat1,
                                    SatisFiyat2 = (decimal?)Stok.TemelBilgi().Satis_Fiat2,
                                    SatisFiyat3 = (decimal?)Stok.TemelBilgi().Satis_Fiat3,
                                    SatisFiyat4 = (decimal?)Stok.TemelBilgi().Satis_Fiat4,
                                    AlisFiyat1 = (decimal?)Stok.TemelBilgi().Alis_Fiat1,
                                    AlisFiyat2 = (decimal?)Stok.TemelBilgi().Alis_Fiat2,
                                    AlisFiyat3 = (decimal?)Stok.TemelBilgi().Alis_Fiat3,
                                    AlisFiyat4 = (decimal?)Stok.TemelBilgi().Alis_Fiat4,
                                    DovizAlisTipi = Stok.TemelBilgi().Alis_Dov_Tip,
                                    DovizAlisFiyat = (decimal?)Stok.TemelBilgi().Dov_Alis_Fiat,
                                    DovizSatisTipi = Stok.TemelBilgi().Sat_Dov_Tip,
                                    DovizSatisFiyat = (decimal?)Stok.TemelBilgi().Dov_Satis_Fiat,
                                    GirisSeri = !string.IsNullOrEmpty(Stok.TemelBilgi().Giris_Seri) ? Stok.TemelBilgi().Giris_Seri == "E" : false,
                                    CikisSeri = !string.IsNullOrEmpty(Stok.TemelBilgi().Cikis_Seri) ? Stok.TemelBilgi().Cikis_Seri == "E" : false,
                                    SeriBakiye = !string.IsNullOrEmpty(Stok.TemelBilgi().Seri_Bak) ? Stok.TemelBilgi().Seri_Bak == "E" : false,
                                    MiktarKadarSeri = !string.IsNullOrEmpty(Stok.TemelBilgi().Seri_Mik) ? Stok.TemelBilgi().Seri_Mik == "E" : false,
                                    TartiliUrun = !string.IsNullOrEmpty(Stok.TemelBilgi().S_Yedek1) ? Stok.TemelBilgi().S_Yedek1 == "E" : false,
                                    OncekiKodu = Stok.TemelBilgi().Onceki_Kod,
                                    IngilizceAdi = Stok.EkBilgi().Ingisim,
                                    NakliyeTutari = (decimal?)Stok.TemelBilgi().Nakliyet_Tut,
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.LogKaydet(ex.Message, 200, System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }

                    // Success is reported even when the per-card catches skipped some cards. Data
                    // can then hold fewer cards than the filter matched, and a skipped card whose
                    // marker was already saved will not be offered again.
                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Stok listesi getirildi.";
                    // Data is the JSON array of StokSabitDTO; an empty list serializes as [] and
                    // is still Success.
                    Result.Data = JsonConvert.SerializeObject(data);
                }
                catch (Exception ex)
                {
                    // If the walk fails partway, the cards marked so far stay marked while the
                    // collected list is dropped in favour of the error result.
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = ex.Message;
                    // Data carries the whole exception serialized by JsonConvert, so the caller
                    // receives the exception's type, message and stack trace text instead of a
                    // card list.
                    Result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
                }

            }
            catch (Exception ex)
            {
                // Reached only by failures outside the inner block. The result then stays State
                // false and Informational, with no Description or Data.
                Log.LogKaydet(ex.Message, 301, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Returns the codes flagged with MiktarDegistiMi = 1 in CircleStokMiktar and clears each
        /// flag as it is read, so each change is handed out once. Bakiye is always 0: the caller
        /// learns only which codes changed, not their balance. netsisConnection and depoKodu are
        /// not used.
        /// </summary>
        public NetsisResult MiktariDegisenStoklar(NetsisConnection netsisConnection, int depoKodu)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                NetOpenX50.NetRS netRS = null;
                NetOpenX50.NetRS updateNetRS = null;

                try
                {
                    List<StokBakiyeDTO> data = new List<StokBakiyeDTO>();

                    netRS = Service1.kernel.yeniNetRS(Service1.sirket);
                    // A second record set runs the UPDATE statements, leaving netRS on its current
                    // row while each flag is cleared.
                    updateNetRS = Service1.kernel.yeniNetRS(Service1.sirket);

                    // dbo.TRK is applied to StokKodu inside SQL, and ltntotrk is applied again in
                    // C# below.
                    string cmdstr =
                               @"SELECT dbo.TRK([dbo].[CircleStokMiktar].[StokKodu]) AS StokKodu    
                           FROM [dbo].[CircleStokMiktar]
                           WHERE MiktarDegistiMi = 1";
                    netRS.Ac(cmdstr);

                    while (!netRS.EOF)
                    {
                        // stokKodu keeps the value as read and is used for the UPDATE key.
                        // trkKodu, after ltntotrk, is what the caller receives.
                        string stokKodu = netRS.FieldByName("StokKodu").AsString;
                        string trkKodu = TurkceKarakterClass.ltntotrk(stokKodu);

                        data.Add(new StokBakiyeDTO
                        {
                            StokKodu = trkKodu,
                            Bakiye = 0,
                        });

                        // Each flag is cleared before the next row is read. If a later row throws,
                        // the flags cleared so far stay cleared while the result carries the
                        // error, so those codes are not delivered.
                        updateNetRS.Calistir("UPDATE [dbo].[CircleStokMiktar] SET MiktarDegistiMi = 0 WHERE StokKodu = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "'");
                        netRS.SonrakiK();
                    }
                    netRS.Kapat();

                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Stok bakiyeleri getirildi.";
                    // Data is a JSON array; with no flagged rows it is [] and Success.
                    Result.Data = JsonConvert.SerializeObject(data);
                }
                catch (Exception ex)
                {
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = ex.Message;
                    Result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 400, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Only logs. The caller gets the initial State false and Informational, with no
                // Description or Data.
                Log.LogKaydet(ex.Message, 401, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Returns the prices and sales KDV rate for codes flagged with FiyatDegistiMi = 1,
        /// clearing each flag as it reads, like MiktariDegisenStoklar. The INNER JOIN with
        /// TBLSTSABIT means a flagged code with no card row is not returned, and its flag stays
        /// set. netsisConnection is not used.
        /// </summary>
        public NetsisResult FiyatiDegisenStoklar(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                NetOpenX50.NetRS netRS = null;
                NetOpenX50.NetRS updateNetRS = null;

                try
                {
                    List<StokFiyatDTO> data = new List<StokFiyatDTO>();

                    netRS = Service1.kernel.yeniNetRS(Service1.sirket);
                    updateNetRS = Service1.kernel.yeniNetRS(Service1.sirket);

                    // ISNULL turns unset prices and rates into 0, so the caller cannot tell an
                    // unset price from a zero one. The join compares the raw StokKodu, while only
                    // the selected value goes through dbo.TRK.
                    string cmdstr =
                               @"SELECT dbo.TRK([dbo].[CircleStokMiktar].[StokKodu]) AS StokKodu,
                                      ISNULL([dbo].[TBLSTSABIT].KDV_ORANI,0) AS KDV_ORANI,
                                      ISNULL([dbo].[TBLSTSABIT].SATIS_FIAT1,0) AS SATIS_FIAT1,
                                      ISNULL([dbo].[TBLSTSABIT].SATIS_FIAT2,0) AS SATIS_FIAT2,
                                      ISNULL([dbo].[TBLSTSABIT].SATIS_FIAT3,0) AS SATIS_FIAT3,
                                      ISNULL([dbo].[TBLSTSABIT].SATIS_FIAT4,0) AS SATIS_FIAT4,
                                      ISNULL([dbo].[TBLSTSABIT].ALIS_FIAT1,0) AS ALIS_FIAT1,
                                      ISNULL([dbo].[TBLSTSABIT].ALIS_FIAT2,0) AS ALIS_FIAT2,
                                      ISNULL([dbo].[TBLSTSABIT].ALIS_FIAT3,0) AS ALIS_FIAT3,
                                      ISNULL([dbo].[TBLSTSABIT].ALIS_FIAT4,0) AS ALIS_FIAT4
                           FROM [dbo].[CircleStokMiktar] INNER JOIN [dbo].[TBLSTSABIT] ON [dbo].[CircleStokMiktar].StokKodu = [dbo].[TBLSTSABIT].STOK_KODU
                           WHERE [dbo].[CircleStokMiktar].FiyatDegistiMi = 1";
                    netRS.Ac(cmdstr);

                    while (!netRS.EOF)
                    {
                        string stokKodu = netRS.FieldByName("StokKodu").AsString;
                        // Every numeric value arrives as a double through AsFloat, so the DTO
                        // receives doubles rather than the decimals used by the card listings.
                        double kdvOran = netRS.FieldByName("KDV_ORANI").AsFloat;
                        string trkKodu = TurkceKarakterClass.ltntotrk(stokKodu);

                        data.Add(new StokFiyatDTO
                        {
                            StokKodu = trkKodu,
                            SatisKdvOrani = kdvOran,
                            SatisFiyat1 = netRS.FieldByName("SATIS_FIAT1").AsFloat,
                            SatisFiyat2 = netRS.FieldByName("SATIS_FIAT2").AsFloat,
                            SatisFiyat3 = netRS.FieldByName("SATIS_FIAT3").AsFloat,
                            SatisFiyat4 = netRS.FieldByName("SATIS_FIAT4").AsFloat,
                            AlisFiyat1 = netRS.FieldByName("ALIS_FIAT1").AsFloat,
                            AlisFiyat2 = netRS.FieldByName("ALIS_FIAT2").AsFloat,
                            AlisFiyat3 = netRS.FieldByName("ALIS_FIAT3").AsFloat,
                            AlisFiyat4 = netRS.FieldByName("ALIS_FIAT4").AsFloat,
                        });

                        // Same per-row clearing as in MiktariDegisenStoklar: a later failure
                        // leaves earlier flags cleared without returning their prices.
                        updateNetRS.Calistir("UPDATE [dbo].[CircleStokMiktar] SET FiyatDegistiMi = 0 WHERE StokKodu = '" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "'");
                        netRS.SonrakiK();
                    }
                    netRS.Kapat();

                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Stok Fiyatları getirildi.";
                    // Data is a JSON array of StokFiyatDTO, or [] when nothing is flagged.
                    Result.Data = JsonConvert.SerializeObject(data);
                }
                catch (Exception ex)
                {
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = ex.Message;
                    Result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 400, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 401, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Returns a balance for every card with movements, from one grouped query over TBLSTHAR
        /// joined to TBLSTSABIT. It then subtracts TeshirUrunBakiye per row with a separate query,
        /// so n cards cost n + 1 queries. Cards with no TBLSTHAR row in the branch do not appear.
        /// Unlike StokBakiye there is no warehouse filter, and Bakiye is an int.
        /// </summary>
        public NetsisResult StokMiktarListesi(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                NetOpenX50.NetRS netRS = null;
                try
                {
                    List<StokBakiyeDTO> data = new List<StokBakiyeDTO>();

                    netRS = Service1.kernel.yeniNetRS(Service1.sirket);
                    string acikSiparisStr = "";
                    if (Service1.stokBakiyeAcikSiparisHesapla)
                    {
                        // Same empty-or-"+ ..." contract as in StokBakiye, but this subquery is
                        // correlated on STSABIT.STOK_KODU and has no STHAR_GCKOD = 'C' condition,
                        // so 'G' lines add and 'C' lines subtract. Example: a 'G' line of 5 with
                        // FIRMA_DOVTUT 0 and a 'C' line of 8 with FIRMA_DOVTUT 3 give 5 - 5 = 0.
                        acikSiparisStr = @"+ 
                                            (SELECT ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)-
                                         (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)),0) AS BAKIYE
                                         FROM dbo.TBLSIPATRA WHERE STOK_KODU = STSABIT.STOK_KODU AND SUBE_KODU = " + netsisConnection.SubeKodu +
                                         @"
                                         AND STHAR_HTUR = 'H')";

                        // -1 drops the branch condition from the open-order subquery.
                        if (Service1.netsisStokBakiyeSubeKodu == -1)
                        {
                            acikSiparisStr = @" + 
                                            (SELECT ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)-
                                         (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK - FIRMA_DOVTUT ELSE 0 END)),0) AS BAKIYE
                                         FROM dbo.TBLSIPATRA WHERE STOK_KODU = STSABIT.STOK_KODU
                                         AND STHAR_HTUR = 'H')";
                        }
                    }
                    // Default grouped query for the connection's branch. The correlated subquery
                    // may follow the aggregate because STSABIT.STOK_KODU is in the GROUP BY.
                    string cmdstr =
                               @"SELECT STSABIT.STOK_KODU, 
                                        (ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK ELSE 0 END)-
                                        (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK ELSE 0 END)),0)) "+ acikSiparisStr +
                                        @" AS BAKIYE
                                        FROM TBLSTHAR STHAR
                                        INNER JOIN dbo.TBLSTSABIT STSABIT ON STHAR.STOK_KODU = STSABIT.STOK_KODU
                                        WHERE STHAR.SUBE_KODU = " + netsisConnection.SubeKodu +
                                        @"
                                        GROUP BY STSABIT.STOK_KODU";

                    // With -1, movements of every branch are summed together per card.
                    if (Service1.netsisStokBakiyeSubeKodu == -1)
                    {
                        cmdstr =
                               @"SELECT STSABIT.STOK_KODU, 
                                        (ISNULL(SUM((CASE WHEN STHAR_GCKOD='G' THEN STHAR_GCMIK ELSE 0 END)-
                                        (CASE WHEN STHAR_GCKOD='C' THEN STHAR_GCMIK ELSE 0 END)),0)) " + acikSiparisStr +
                                        @" AS BAKIYE
                                        FROM TBLSTHAR STHAR
                                        INNER JOIN dbo.TBLSTSABIT STSABIT ON STHAR.STOK_KODU = STSABIT.STOK_KODU
                                        GROUP BY STSABIT.STOK_KODU";
                    }
                    netRS.Ac(cmdstr);

                    while (!netRS.EOF)
                    {
                        // The code is turned by ltntotrk here, and TeshirUrunBakiye turns it back
                        // with turktoltn for its own lookup.
                        string trkKodu = TurkceKarakterClass.ltntotrk(netRS.FieldByName("STOK_KODU").AsString);
                        // Each call opens a new MsSQLDatabase query while netRS is still open on
                        // the grouped result.
                        double teshirUrunBakiye = TeshirUrunBakiye(netsisConnection, trkKodu);

                        // The two parts become ints in different ways. The cast truncates toward
                        // zero, while Convert.ToInt32 rounds to the nearest integer, with halves
                        // going to the even one. Example: BAKIYE 10.7 and a TeshirUrunBakiye of
                        // 2.5 give 10 - 2 = 8.
                        data.Add(new StokBakiyeDTO
                        {
                            StokKodu = trkKodu,
                            Bakiye = (int)netRS.FieldByName("BAKIYE").AsFloat - Convert.ToInt32(teshirUrunBakiye),
                        });

                        netRS.SonrakiK();
                    }
                    netRS.Kapat();

                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Stok bakiyeleri getirildi.";
                    Result.Data = JsonConvert.SerializeObject(data);
                }
                catch (Exception ex)
                {
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = ex.Message;
                    Result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 100, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Only logs; the caller gets State false and Informational with no Description.
                Log.LogKaydet(ex.Message, 101, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Lists the same unmarked cards as StokKartiListesi using plain SQL, but marks nothing;
        /// StokKartiGonderildi sets S_YEDEK2 to "A" per card afterwards. It returns more columns:
        /// group and code descriptions from LEFT JOINs, dimensions, F_YEDEK3 and the KULL fields of
        /// TBLSTSABITEK. The INNER JOIN with TBLSTSABITEK leaves out cards that have no row there.
        /// </summary>
        public NetsisResult StokKartiListesibyOledb(NetsisConnection netsisConnection) {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try {
                List<StokSabitDTO> data = new List<StokSabitDTO>();
                MsSQLDatabase db = new MsSQLDatabase();

                // Same branch condition as StokKartiListesi, written on TBLSTSABIT instead of the
                // STSABIT alias.
                string filtre = "TBLSTSABIT.S_YEDEK2 IS NULL AND (TBLSTSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTSABIT.SUBE_KODU = -1)";
                // Here both the configured column name and its value pass through turktoltn, and
                // the value also through TirnakKacir.
                if (!string.IsNullOrEmpty(Service1.netsisUrunFiltreGrupKoduKolonu)) {
                    filtre = "TBLSTSABIT.S_YEDEK2 IS NULL AND TBLSTSABIT." +
                    TurkceKarakterClass.turktoltn(Service1.netsisUrunFiltreGrupKoduKolonu) +
                    " = '" +
                    TirnakKacir(TurkceKarakterClass.turktoltn(Service1.netsisUrunFiltreGrupKoduDegeri)) +
                    "' AND (TBLSTSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTSABIT.SUBE_KODU = -1)";
                }


                // The LEFT JOINs keep cards whose group or code has no description row; those
                // descriptions come back NULL. If a description table held two rows for one
                // GRUP_KOD, the card would appear twice. These joins carry no branch condition,
                // unlike the code lists further down.
                string cmdstr = @"SELECT  
                                    TBLSTSABIT.STOK_KODU
                                   ,TBLSTSABIT.STOK_ADI
                                   ,TBLSTSABIT.DEPO_KODU
                                   ,TBLSTSABIT.OLCU_BR1
                                   ,TBLSTSABIT.OLCU_BR2
                                   ,TBLSTSABIT.OLCU_BR3
                                   ,TBLSTSABIT.PAY_1
                                   ,TBLSTSABIT.PAYDA_1
                                   ,TBLSTSABIT.PAY2
                                   ,TBLSTSABIT.PAYDA2
                                   ,TBLSTSABIT.KDV_ORANI
                                   ,TBLSTSABIT.ALIS_KDV_KODU
                                   ,TBLSTSABIT.BARKOD1
                                   ,TBLSTSABIT.BARKOD2
                                   ,TBLSTSABIT.BARKOD3
                                   ,TBLSTSABIT.URETICI_KODU
                                   ,TBLSTSABIT.GRUP_KODU
                                   ,TBLSTSABIT.KOD_1
                                   ,TBLSTSABIT.KOD_2
                                   ,TBLSTSABIT.KOD_3
                                   ,TBLSTSABIT.KOD_4
                                   ,TBLSTSABIT.KOD_5
                                   ,TBLSTSABIT.SATIS_FIAT1
                                   ,TBLSTSABIT.SATIS_FIAT2
                                   ,TBLSTSABIT.SATIS_FIAT3
                                   ,TBLSTSABIT.SATIS_FIAT4
                                   ,TBLSTSABIT.ALIS_FIAT1
                                   ,TBLSTSABIT.ALIS_FIAT2
                                   ,TBLSTSABIT.ALIS_FIAT3
                                   ,TBLSTSABIT.ALIS_FIAT4
                                   ,TBLSTSABIT.ALIS_DOV_TIP
                                   ,TBLSTSABIT.DOV_ALIS_FIAT
                                   ,TBLSTSABIT.SAT_DOV_TIP
                                   ,TBLSTSABIT.DOV_SATIS_FIAT
                                   ,TBLSTSABIT.GIRIS_SERI
                                   ,TBLSTSABIT.CIKIS_SERI
                                   ,TBLSTSABIT.SERI_BAK
                                   ,TBLSTSABIT.SERI_MIK
                                   ,TBLSTSABIT.S_YEDEK1
                                   ,TBLSTSABIT.ONCEKI_KOD
                                   ,TBLSTSABIT.NAKLIYET_TUT
                                   ,TBLSTSABIT.F_YEDEK3
                                   ,TBLSTSABITEK.INGISIM
                                   ,TBLSTOKBIL.BILGI
                                   ,TBLSTSABIT.GENISLIK
                                   ,TBLSTSABIT.BOY
                                   ,TBLSTSABIT.EN
                                   ,TBLSTSABIT.BIRIM_AGIRLIK
                                   ,G1.GRUP_ISIM AS GRUP_KODU_ACIKLAMA
                                   ,G2.GRUP_ISIM AS KOD_1_ACIKLAMA
                                   ,G3.GRUP_ISIM AS KOD_2_ACIKLAMA
                                   ,G4.GRUP_ISIM AS KOD_3_ACIKLAMA
                                   ,G5.GRUP_ISIM AS KOD_4_ACIKLAMA
                                   ,G6.GRUP_ISIM AS KOD_5_ACIKLAMA
                                   ,TBLSTSABITEK.KULL1N
                                   ,TBLSTSABITEK.KULL2N
                                   ,TBLSTSABITEK.KULL3N
                                   ,TBLSTSABITEK.KULL4N
                                   ,TBLSTSABITEK.KULL5N
                                   ,TBLSTSABITEK.KULL6N
                                   ,TBLSTSABITEK.KULL7N
                                   ,TBLSTSABITEK.KULL8N
                                   ,TBLSTSABITEK.KULL1S
                                   ,TBLSTSABITEK.KULL2S
                                   ,TBLSTSABITEK.KULL3S
                                   ,TBLSTSABITEK.KULL4S
                                   ,TBLSTSABITEK.KULL5S
                                   ,TBLSTSABITEK.KULL6S
                                   ,TBLSTSABITEK.KULL7S
                                   ,TBLSTSABITEK.KULL8S
                                 FROM TBLSTSABIT 
                                 INNER JOIN TBLSTSABITEK ON TBLSTSABIT.STOK_KODU = TBLSTSABITEK.STOK_KODU
                                 LEFT JOIN TBLSTOKBIL ON TBLSTSABIT.STOK_KODU = TBLSTOKBIL.STOK_KODU
                                 LEFT JOIN TBLSTGRUP G1 ON TBLSTSABIT.GRUP_KODU = G1.GRUP_KOD
                                 LEFT JOIN TBLSTOKKOD1 G2 ON TBLSTSABIT.KOD_1 = G2.GRUP_KOD
                                 LEFT JOIN TBLSTOKKOD2 G3 ON TBLSTSABIT.KOD_2 = G3.GRUP_KOD
                                 LEFT JOIN TBLSTOKKOD3 G4 ON TBLSTSABIT.KOD_3 = G4.GRUP_KOD
                                 LEFT JOIN TBLSTOKKOD4 G5 ON TBLSTSABIT.KOD_4 = G5.GRUP_KOD
                                 LEFT JOIN TBLSTOKKOD5 G6 ON TBLSTSABIT.KOD_5 = G6.GRUP_KOD
                                 WHERE " + filtre;

                // The query text carries no parameters; every value is already in it.
                DataTable raporStokKarti = db.GetDataTable(cmdstr);

                // Field<byte> on ALIS_DOV_TIP and SAT_DOV_TIP throws on a NULL column. One such card
                // fails the whole list into the catch below.
                data = raporStokKarti.AsEnumerable().Select(s => new StokSabitDTO() {
                    StokKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("STOK_KODU")),
                    StokAdi = TurkceKarakterClass.ltntotrk(s.Field<string>("STOK_ADI")),
                    DepoKodu = s.Field<short?>("DEPO_KODU"),
                    OlcuBirim1 = TurkceKarakterClass.ltntotrk(s.Field<string>("OLCU_BR1")),
                    OlcuBirim2 = TurkceKarakterClass.ltntotrk(s.Field<string>("OLCU_BR2")),
                    OlcuBirim3 = TurkceKarakterClass.ltntotrk(s.Field<string>("OLCU_BR3")),
                    Pay1 = s.Field<decimal?>("PAY_1"),
                    Payda1 = s.Field<decimal?>("PAYDA_1"),
                    Pay2 = s.Field<decimal?>("PAY2"),
                    Payda2 = s.Field<decimal?>("PAYDA2"),
                    SatisKdvOran = s.Field<decimal?>("KDV_ORANI"),
                    AlisKdvOran = s.Field<decimal?>("ALIS_KDV_KODU"),
                    Barkod1 = TurkceKarakterClass.ltntotrk(s.Field<string>("BARKOD1")),
                    Barkod2 = TurkceKarakterClass.ltntotrk(s.Field<string>("BARKOD2")),
                    Barkod3 = TurkceKarakterClass.ltntotrk(s.Field<string>("BARKOD3")),
                    UreticiKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("URETICI_KODU")),
                    GrupKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("GRUP_KODU")),
                    Kod1 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_1")),
                    Kod2 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_2")),
                    Kod3 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_3")),
                    Kod4 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_4")),
                    Kod5 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_5")),
                    SatisFiyat1 = s.Field<decimal?>("SATIS_FIAT1"),
                    SatisFiyat2 = s.Field<decimal?>("SATIS_FIAT2"),
                    SatisFiyat3 = s.Field<decimal?>("SATIS_FIAT3"),
                    SatisFiyat4 = s.Field<decimal?>("SATIS_FIAT4"),
                    AlisFiyat1 = s.Field<decimal?>("ALIS_FIAT1"),
                    AlisFiyat2 = s.Field<decimal?>("ALIS_FIAT2"),
                    AlisFiyat3 = s.Field<decimal?>("ALIS_FIAT3"),
                    AlisFiyat4 = s.Field<decimal?>("ALIS_FIAT4"),
                    DovizAlisTipi = s.Field<byte>("ALIS_DOV_TIP"),
                    DovizAlisFiyat = s.Field<decimal?>("DOV_ALIS_FIAT"),
                    DovizSatisTipi = s.Field<byte>("SAT_DOV_TIP"),
                    DovizSatisFiyat = s.Field<decimal?>("DOV_SATIS_FIAT"),
                    GirisSeri = !string.IsNullOrEmpty(s.Field<string>("GIRIS_SERI")) ? s.Field<string>("GIRIS_SERI") == "E" : false,
                    CikisSeri = !string.IsNullOrEmpty(s.Field<string>("CIKIS_SERI")) ? s.Field<string>("CIKIS_SERI") == "E" : false,
                    SeriBakiye = !string.IsNullOrEmpty(s.Field<string>("SERI_BAK")) ? s.Field<string>("SERI_BAK") == "E" : false,
                    MiktarKadarSeri = !string.IsNullOrEmpty(s.Field<string>("SERI_MIK")) ? s.Field<string>("SERI_MIK") == "E" : false,
                    TartiliUrun = !string.IsNullOrEmpty(s.Field<string>("S_YEDEK1")) ? s.Field<string>("S_YEDEK1") == "E" : false,
                    OncekiKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("ONCEKI_KOD")),
                    IngilizceAdi = TurkceKarakterClass.ltntotrk(s.Field<string>("INGISIM")),
                    NakliyeTutari = s.Field<decimal?>("NAKLIYET_TUT"),
                    StokBilgi = s.Field<string>("BILGI"),
                    FYedek3 = s.Field<decimal?>("F_YEDEK3"),
                    Genislik = s.Field<decimal?>("GENISLIK"),
                    Boy = s.Field<decimal?>("BOY"),
                    En = s.Field<decimal?>("EN"),
                    BirimAgirlik = s.Field<decimal?>("BIRIM_AGIRLIK"),
                    GrupKoduAciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("GRUP_KODU_ACIKLAMA")),
                    Kod1Aciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_1_ACIKLAMA")),
                    Kod2Aciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_2_ACIKLAMA")),
                    Kod3Aciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_3_ACIKLAMA")),
                    Kod4Aciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_4_ACIKLAMA")),
                    Kod5Aciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_5_ACIKLAMA")),
                    Kull1N = s.Field<decimal?>("KULL1N"),
                    Kull2N = s.Field<decimal?>("KULL2N"),
                    Kull3N = s.Field<decimal?>("KULL3N"),
                    Kull4N = s.Field<decimal?>("KULL4N"),
                    Kull5N = s.Field<decimal?>("KULL5N"),
                    Kull6N = s.Field<decimal?>("KULL6N"),
                    Kull7N = s.Field<decimal?>("KULL7N"),
                    Kull8N = s.Field<decimal?>("KULL8N"),
                    Kull1S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL1S")),
                    Kull2S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL2S")),
                    Kull3S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL3S")),
                    Kull4S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL4S")),
                    Kull5S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL5S")),
                    Kull6S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL6S")),
                    Kull7S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL7S")),
                    Kull8S = TurkceKarakterClass.ltntotrk(s.Field<string>("KULL8S"))
                }).ToList();

                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Stok listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex) {
                // A failure anywhere in the query or the mapping returns no cards at all; the
                // whole list is replaced by the error.
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same shape as StokKartiListesibyOledb but keyed on S_YEDEK1 instead of S_YEDEK2. It
        /// pairs with UpdateStokKartiGonderildi, which sets S_YEDEK1 to "A". It selects fewer
        /// columns, with no descriptions, dimensions or KULL fields, and logs its start and end as
        /// Information entries.
        /// </summary>
        public NetsisResult UpdateStokKartiListesibyOledb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<StokSabitDTO> data = new List<StokSabitDTO>();
                MsSQLDatabase db = new MsSQLDatabase();

                // Because the filter requires S_YEDEK1 IS NULL, TartiliUrun, which is read from
                // S_YEDEK1, is always false in this list.
                string filtre = "TBLSTSABIT.S_YEDEK1 IS NULL AND (TBLSTSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTSABIT.SUBE_KODU = -1)";
                if (!string.IsNullOrEmpty(Service1.netsisUrunFiltreGrupKoduKolonu))
                {
                    filtre = "TBLSTSABIT.S_YEDEK1 IS NULL AND TBLSTSABIT." +
                    TurkceKarakterClass.turktoltn(Service1.netsisUrunFiltreGrupKoduKolonu) +
                    " = '" +
                    TirnakKacir(TurkceKarakterClass.turktoltn(Service1.netsisUrunFiltreGrupKoduDegeri)) +
                    "' AND (TBLSTSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTSABIT.SUBE_KODU = -1)";
                }


                string cmdstr = @"SELECT  
                                    TBLSTSABIT.STOK_KODU
                                   ,TBLSTSABIT.STOK_ADI
                                   ,TBLSTSABIT.DEPO_KODU
                                   ,TBLSTSABIT.OLCU_BR1
                                   ,TBLSTSABIT.OLCU_BR2
                                   ,TBLSTSABIT.OLCU_BR3
                                   ,TBLSTSABIT.PAY_1
                                   ,TBLSTSABIT.PAYDA_1
                                   ,TBLSTSABIT.PAY2
                                   ,TBLSTSABIT.PAYDA2
                                   ,TBLSTSABIT.KDV_ORANI
                                   ,TBLSTSABIT.ALIS_KDV_KODU
                                   ,TBLSTSABIT.BARKOD1
                                   ,TBLSTSABIT.BARKOD2
                                   ,TBLSTSABIT.BARKOD3
                                   ,TBLSTSABIT.URETICI_KODU
                                   ,TBLSTSABIT.GRUP_KODU
                                   ,TBLSTSABIT.KOD_1
                                   ,TBLSTSABIT.KOD_2
                                   ,TBLSTSABIT.KOD_3
                                   ,TBLSTSABIT.KOD_4
                                   ,TBLSTSABIT.KOD_5
                                   ,TBLSTSABIT.SATIS_FIAT1
                                   ,TBLSTSABIT.SATIS_FIAT2
                                   ,TBLSTSABIT.SATIS_FIAT3
                                   ,TBLSTSABIT.SATIS_FIAT4
                                   ,TBLSTSABIT.ALIS_FIAT1
                                   ,TBLSTSABIT.ALIS_FIAT2
                                   ,TBLSTSABIT.ALIS_FIAT3
                                   ,TBLSTSABIT.ALIS_FIAT4
                                   ,TBLSTSABIT.ALIS_DOV_TIP
                                   ,TBLSTSABIT.DOV_ALIS_FIAT
                                   ,TBLSTSABIT.SAT_DOV_TIP
                                   ,TBLSTSABIT.DOV_SATIS_FIAT
                                   ,TBLSTSABIT.GIRIS_SERI
                                   ,TBLSTSABIT.CIKIS_SERI
                                   ,TBLSTSABIT.SERI_BAK
                                   ,TBLSTSABIT.SERI_MIK
                                   ,TBLSTSABIT.S_YEDEK1
                                   ,TBLSTSABIT.ONCEKI_KOD
                                   ,TBLSTSABIT.NAKLIYET_TUT
                                   ,TBLSTSABITEK.INGISIM
                                   ,TBLSTOKBIL.BILGI
                                 FROM TBLSTSABIT 
                                 INNER JOIN TBLSTSABITEK ON TBLSTSABIT.STOK_KODU = TBLSTSABITEK.STOK_KODU
                                 LEFT JOIN TBLSTOKBIL ON TBLSTSABIT.STOK_KODU = TBLSTOKBIL.STOK_KODU
                                 WHERE " + filtre;
                // An opening entry without the closing one after the mapping shows that the query
                // or mapping threw.
                Log.LogKaydet("Toplu Güncelleme Verisi Çalıştı", 200, System.Diagnostics.EventLogEntryType.Information);
                DataTable raporStokKarti = db.GetDataTable(cmdstr);

                // Field<byte> on ALIS_DOV_TIP and SAT_DOV_TIP behaves as in
                // StokKartiListesibyOledb, so one NULL there sends the whole list to the catch.
                data = raporStokKarti.AsEnumerable().Select(s => new StokSabitDTO()
                {
                    StokKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("STOK_KODU")),
                    StokAdi = TurkceKarakterClass.ltntotrk(s.Field<string>("STOK_ADI")),
                    DepoKodu = s.Field<short?>("DEPO_KODU"),
                    OlcuBirim1 = TurkceKarakterClass.ltntotrk(s.Field<string>("OLCU_BR1")),
                    OlcuBirim2 = TurkceKarakterClass.ltntotrk(s.Field<string>("OLCU_BR2")),
                    OlcuBirim3 = TurkceKarakterClass.ltntotrk(s.Field<string>("OLCU_BR3")),
                    Pay1 = s.Field<decimal?>("PAY_1"),
                    Payda1 = s.Field<decimal?>("PAYDA_1"),
                    Pay2 = s.Field<decimal?>("PAY2"),
                    Payda2 = s.Field<decimal?>("PAYDA2"),
                    SatisKdvOran = s.Field<decimal?>("KDV_ORANI"),
                    AlisKdvOran = s.Field<decimal?>("ALIS_KDV_KODU"),
                    Barkod1 = TurkceKarakterClass.ltntotrk(s.Field<string>("BARKOD1")),
                    Barkod2 = TurkceKarakterClass.ltntotrk(s.Field<string>("BARKOD2")),
                    Barkod3 = TurkceKarakterClass.ltntotrk(s.Field<string>("BARKOD3")),
                    UreticiKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("URETICI_KODU")),
                    GrupKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("GRUP_KODU")),
                    Kod1 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_1")),
                    Kod2 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_2")),
                    Kod3 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_3")),
                    Kod4 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_4")),
                    Kod5 = TurkceKarakterClass.ltntotrk(s.Field<string>("KOD_5")),
                    SatisFiyat1 = s.Field<decimal?>("SATIS_FIAT1"),
                    SatisFiyat2 = s.Field<decimal?>("SATIS_FIAT2"),
                    SatisFiyat3 = s.Field<decimal?>("SATIS_FIAT3"),
                    SatisFiyat4 = s.Field<decimal?>("SATIS_FIAT4"),
                    AlisFiyat1 = s.Field<decimal?>("ALIS_FIAT1"),
                    AlisFiyat2 = s.Field<decimal?>("ALIS_FIAT2"),
                    AlisFiyat3 = s.Field<decimal?>("ALIS_FIAT3"),
                    AlisFiyat4 = s.Field<decimal?>("ALIS_FIAT4"),
                    DovizAlisTipi = s.Field<byte>("ALIS_DOV_TIP"),
                    DovizAlisFiyat = s.Field<decimal?>("DOV_ALIS_FIAT"),
                    DovizSatisTipi = s.Field<byte>("SAT_DOV_TIP"),
                    DovizSatisFiyat = s.Field<decimal?>("DOV_SATIS_FIAT"),
                    GirisSeri = !string.IsNullOrEmpty(s.Field<string>("GIRIS_SERI")) ? s.Field<string>("GIRIS_SERI") == "E" : false,
                    CikisSeri = !string.IsNullOrEmpty(s.Field<string>("CIKIS_SERI")) ? s.Field<string>("CIKIS_SERI") == "E" : false,
                    SeriBakiye = !string.IsNullOrEmpty(s.Field<string>("SERI_BAK")) ? s.Field<string>("SERI_BAK") == "E" : false,
                    MiktarKadarSeri = !string.IsNullOrEmpty(s.Field<string>("SERI_MIK")) ? s.Field<string>("SERI_MIK") == "E" : false,
                    TartiliUrun = !string.IsNullOrEmpty(s.Field<string>("S_YEDEK1")) ? s.Field<string>("S_YEDEK1") == "E" : false,
                    OncekiKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("ONCEKI_KOD")),
                    IngilizceAdi = TurkceKarakterClass.ltntotrk(s.Field<string>("INGISIM")),
                    NakliyeTutari = s.Field<decimal?>("NAKLIYET_TUT"),
                    StokBilgi = s.Field<string>("BILGI")
                }).ToList();
                Log.LogKaydet("Toplu Güncelleme Verisi Bitti", 200, System.Diagnostics.EventLogEntryType.Information);
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Stok listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Sets S_YEDEK2 to "A" on one card in TBLSTSABIT, which drops it from the S_YEDEK2 IS NULL
        /// filter of StokKartiListesi and StokKartiListesibyOledb. A return of 0 or less from
        /// db.Update, as when no card has that code, is reported as ServerError with "Kayıt
        /// yapılamadı.". netsisConnection is not used.
        /// </summary>
        public NetsisResult StokKartiGonderildi(NetsisConnection netsisConnection, string stokKodu)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                MsSQLDatabase db = new MsSQLDatabase();

                Hashtable values = new Hashtable();
                Hashtable condition = new Hashtable();
                // The condition matches STOK_KODU after turktoltn, the same form the listings
                // compare with.
                condition["@STOK_KODU"] = TurkceKarakterClass.turktoltn(stokKodu);
                // Keys carry the @ prefix, as in the parameter Hashtable of TeshirUrunBakiye.
                values["@S_YEDEK2"] = "A";

                // db.Update receives the table name, the SET values and the WHERE condition as
                // separate Hashtables; its int return decides success below.
                int update = db.Update("TBLSTSABIT", values, condition);

                if (update > 0)
                {
                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Güncelleme yapıldı...";
                    // On success, Data echoes the code as given, before turktoltn, as a JSON
                    // string.
                    Result.Data = JsonConvert.SerializeObject(stokKodu);
                }
                else
                {
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = "Kayıt yapılamadı.";
                    // On the no-update path, Data repeats the description as a JSON string rather
                    // than carrying the code.
                    Result.Data = JsonConvert.SerializeObject("Kayıt yapılamadı.");
                }
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same as StokKartiGonderildi but sets S_YEDEK1, the marker UpdateStokKartiListesibyOledb
        /// filters on. The two markers are independent, so a card can be marked for one listing and
        /// still be pending in the other.
        /// </summary>
        public NetsisResult UpdateStokKartiGonderildi(NetsisConnection netsisConnection, string stokKodu)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                MsSQLDatabase db = new MsSQLDatabase();

                Hashtable values = new Hashtable();
                Hashtable condition = new Hashtable();
                condition["@STOK_KODU"] = TurkceKarakterClass.turktoltn(stokKodu);
                values["@S_YEDEK1"] = "A";

                int update = db.Update("TBLSTSABIT", values, condition);

                if (update > 0)
                {
                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Güncelleme yapıldı...";
                    Result.Data = JsonConvert.SerializeObject(stokKodu);
                }
                else
                {
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = "Kayıt yapılamadı.";
                    Result.Data = JsonConvert.SerializeObject("Kayıt yapılamadı.");
                }
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Returns codes flagged SilindiMi = 1 in CircleStokMiktar as StokBakiyeDTO entries with
        /// Bakiye 0 and clears each flag as it reads. netsisConnection is not used.
        /// </summary>
        public NetsisResult SilinenStoklar(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                NetOpenX50.NetRS netRS = null;
                NetOpenX50.NetRS updateNetRS = null;

                try
                {
                    List<StokBakiyeDTO> data = new List<StokBakiyeDTO>();

                    netRS = Service1.kernel.yeniNetRS(Service1.sirket);
                    updateNetRS = Service1.kernel.yeniNetRS(Service1.sirket);

                    // Unlike the other two flag readers, StokKodu is selected without dbo.TRK.
                    string cmdstr =
                               @"SELECT [StokKodu]      
                           FROM [dbo].[CircleStokMiktar]
                           WHERE SilindiMi = 1";
                    netRS.Ac(cmdstr);

                    while (!netRS.EOF)
                    {
                        string trkKodu = TurkceKarakterClass.ltntotrk(netRS.FieldByName("StokKodu").AsString);

                        data.Add(new StokBakiyeDTO
                        {
                            StokKodu = trkKodu,
                            Bakiye = 0,
                        });

                        // The UPDATE key is rebuilt from trkKodu through turktoltn, whereas
                        // MiktariDegisenStoklar and FiyatiDegisenStoklar use the value as read.
                        updateNetRS.Calistir("UPDATE [dbo].[CircleStokMiktar] SET SilindiMi = 0 WHERE StokKodu = '" + TirnakKacir(TurkceKarakterClass.turktoltn(trkKodu)) + "'");
                        netRS.SonrakiK();
                    }
                    netRS.Kapat();

                    Result.State = true;
                    Result.Code = StateCode.Success;
                    Result.Description = "Silinen stoklar getirildi.";
                    Result.Data = JsonConvert.SerializeObject(data);
                }
                catch (Exception ex)
                {
                    Result.State = false;
                    Result.Code = StateCode.ServerError;
                    Result.Description = ex.Message;
                    Result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 400, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 401, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Lists the distinct URETICI_KODU values of cards in the branch or branch -1. No
        /// description table is joined, so GrupKodu and GrupAciklama both carry the same converted
        /// code.
        /// </summary>
        public NetsisResult UreticiKodListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                string cmdstr = @"SELECT DISTINCT URETICI_KODU FROM dbo.TBLSTSABIT WHERE URETICI_KODU IS NOT NULL AND (TBLSTSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTSABIT.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                // Both fields are filled from the one URETICI_KODU column.
                data = raporKod.AsEnumerable().Select(s => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(s.Field<string>("URETICI_KODU")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(s.Field<string>("URETICI_KODU"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Returns the TBLSTGRUP codes with their GRUP_ISIM for the branch or branch -1. The same
        /// table gives GRUP_KODU_ACIKLAMA in StokKartiListesibyOledb. SELECT * is used, but only
        /// GRUP_KOD and GRUP_ISIM are mapped.
        /// </summary>
        public NetsisResult GrupKodListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                // Example with SubeKodu 2: "WHERE (TBLSTGRUP.SUBE_KODU = 2 OR TBLSTGRUP.SUBE_KODU
                // = -1)".
                string cmdstr = @"SELECT * FROM dbo.TBLSTGRUP WHERE (TBLSTGRUP.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTGRUP.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                data = raporKod.AsEnumerable().Select(r => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_KOD")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_ISIM"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same as GrupKodListesiOleDb over TBLSTOKKOD1, the table behind KOD_1_ACIKLAMA in
        /// StokKartiListesibyOledb. The card listing joins it without a branch condition, so a
        /// description can appear there for a code this list leaves out.
        /// </summary>
        public NetsisResult Kod1ListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                string cmdstr = @"SELECT * FROM dbo.TBLSTOKKOD1 WHERE (TBLSTOKKOD1.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTOKKOD1.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                data = raporKod.AsEnumerable().Select(r => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_KOD")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_ISIM"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same as GrupKodListesiOleDb over TBLSTOKKOD2, the table behind KOD_2_ACIKLAMA in the
        /// card listing.
        /// </summary>
        public NetsisResult Kod2ListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                string cmdstr = @"SELECT * FROM dbo.TBLSTOKKOD2 WHERE (TBLSTOKKOD2.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTOKKOD2.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                data = raporKod.AsEnumerable().Select(r => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_KOD")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_ISIM"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same as GrupKodListesiOleDb over TBLSTOKKOD3, the table behind KOD_3_ACIKLAMA in the
        /// card listing.
        /// </summary>
        public NetsisResult Kod3ListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                string cmdstr = @"SELECT * FROM dbo.TBLSTOKKOD3 WHERE (TBLSTOKKOD3.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTOKKOD3.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                data = raporKod.AsEnumerable().Select(r => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_KOD")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_ISIM"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same as GrupKodListesiOleDb over TBLSTOKKOD4, the table behind KOD_4_ACIKLAMA in the
        /// card listing.
        /// </summary>
        public NetsisResult Kod4ListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                string cmdstr = @"SELECT * FROM dbo.TBLSTOKKOD4 WHERE (TBLSTOKKOD4.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTOKKOD4.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                data = raporKod.AsEnumerable().Select(r => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_KOD")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_ISIM"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }
        /// <summary>
        /// Same as GrupKodListesiOleDb over TBLSTOKKOD5, the table behind KOD_5_ACIKLAMA in the
        /// card listing.
        /// </summary>
        public NetsisResult Kod5ListesiOleDb(NetsisConnection netsisConnection)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                List<RaporKodDTO> data = new List<RaporKodDTO>();
                MsSQLDatabase db = new MsSQLDatabase();
                string cmdstr = @"SELECT * FROM dbo.TBLSTOKKOD5 WHERE (TBLSTOKKOD5.SUBE_KODU = " + netsisConnection.SubeKodu + " OR TBLSTOKKOD5.SUBE_KODU = -1)";
                DataTable raporKod = db.GetDataTable(cmdstr);
                data = raporKod.AsEnumerable().Select(r => new RaporKodDTO()
                {
                    GrupKodu = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_KOD")),
                    GrupAciklama = TurkceKarakterClass.ltntotrk(r.Field<string>("GRUP_ISIM"))
                }).ToList();
                Result.State = true;
                Result.Code = StateCode.Success;
                Result.Description = "Rapor Kod listesi getirildi.";
                Result.Data = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return Result;
        }

        /// <summary>
        /// Translates between a card's STOK_KODU and its ONCEKI_KOD within the branch or branch -1.
        /// Tip 1 returns the ONCEKI_KOD of the given stock code; tip 2 returns the STOK_KODU whose
        /// ONCEKI_KOD is the given code. Data holds the plain code, not JSON. Any tip other than 1
        /// or 2 leaves cmdstr empty when Ac runs.
        /// </summary>
        public NetsisResult KodBul(NetsisConnection netsisConnection, string kod, int tip)
        {

            NetsisResult Result = new NetsisResult { State = false, Code = StateCode.Informational };
            string bulunanKod = "";
            NetOpenX50.NetRS netRS = null;
            try
            {
                netRS = Service1.kernel.yeniNetRS(Service1.sirket);
                string cmdstr = "";

                // Example: tip 1 with kod AB reads ONCEKI_KOD from the card whose STOK_KODU is AB;
                // tip 2 with kod AB reads STOK_KODU from the card whose ONCEKI_KOD is AB.
                if (tip == 1)
                {
                    cmdstr = "SELECT STSABIT.ONCEKI_KOD AS KOD FROM TBLSTSABIT STSABIT WHERE STSABIT.STOK_KODU='" + TirnakKacir(TurkceKarakterClass.turktoltn(kod)) + "' AND (STSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR STSABIT.SUBE_KODU = -1)";
                }
                else if (tip == 2)
                {
                    cmdstr = "SELECT STSABIT.STOK_KODU AS KOD FROM TBLSTSABIT STSABIT WHERE STSABIT.ONCEKI_KOD='" + TirnakKacir(TurkceKarakterClass.turktoltn(kod)) + "' AND (STSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR STSABIT.SUBE_KODU = -1)";
                }

                netRS.Ac(cmdstr);

                // If several cards match, the last row read wins. No match leaves bulunanKod empty
                // and still returns Success.
                while (!netRS.EOF)
                {
                    // The value is kept as stored, with no ltntotrk on the way back.
                    bulunanKod = netRS.FieldByName("KOD").AsString;
                    netRS.SonrakiK();
                }

            }
            catch (Exception ex)
            {
                Result.State = false;
                Result.Code = StateCode.ServerError;
                Result.Description = ex.Message;
                Result.Data = JsonConvert.SerializeObject(ex);
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
                // Returning from the catch still runs the finally, so the record set is closed on
                // the error path too.
                return Result;
            }
            finally
            {
                if (netRS != null)
                    netRS.Kapat();
            }

            // Reached only when no exception occurred, including the case where no row matched.
            Result.State = true;
            Result.Code = StateCode.Success;
            Result.Description = "Kod getirildi";
            Result.Data = bulunanKod;

            return Result;
        }
        /// <summary>
        /// True when the code appears as KOLISTOK_KODU in TBLSTOKKOLI. Any exception is logged and
        /// gives false.
        /// </summary>
        public bool KarmaKoliMi(NetsisConnection netsisConnection, string stokKodu)
        {
            bool res = false;

            try
            {
                NetOpenX50.NetRS netRS = Service1.kernel.yeniNetRS(Service1.sirket);
                // TOP 1 limits the answer to one row, since only existence matters.
                string cmdstr = "SELECT TOP 1 KOLISTOK_KODU FROM TBLSTOKKOLI STOKKOLI WHERE STOKKOLI.KOLISTOK_KODU='" + TirnakKacir(TurkceKarakterClass.turktoltn(stokKodu)) + "'";
                string sResult = "";
                netRS.Ac(cmdstr);

                while (!netRS.EOF)
                {
                    // sResult keeps the code found, or stays empty when the query returns no row.
                    sResult = netRS.FieldByName("KOLISTOK_KODU").AsString;
                    netRS.SonrakiK();
                }
                netRS.Kapat();
                // A row whose KOLISTOK_KODU is empty text counts as no match.
                if (!string.IsNullOrEmpty(sResult))
                    res = true;

            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }

            return res;
        }
        /// <summary>
        /// Doubles every single quote, so a value placed between quotes in SQL text stays one
        /// literal: AB'C becomes AB''C, and the query compares with AB'C. Null returns null, and C#
        /// string concatenation turns null into empty text, giving ''.
        /// </summary>
        private static string TirnakKacir(string deger)
        {
            return deger == null ? null : deger.Replace("'", "''");
        }
    }
}
