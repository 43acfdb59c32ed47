/*
 * Saves customer orders and purchase invoices into Netsis through the NetOpenX50 kernel, turning a
 * FaturaDTO into a document header and its lines. Both methods first try to read a document with
 * the same number and customer, and build a new one only when that read yields no header. To build
 * it they copy the header fields, add each line, run the kernel's calculations and save. The
 * kernel, the target company and several switches come from static members of Service1, so the
 * class holds no state of its own. The order path can also book a quick card collection after the
 * save and, under one configuration, mark the saved order through a raw SQL update. Exceptions are
 * caught, logged and reported through a NetsisResult instead of being rethrown.
 */
using System;
using NetOpenX50;
using service.netsis.britevan.DTO;
using Newtonsoft.Json;

namespace service.netsis.britevan
{
    /// <summary>
    /// Stateless wrapper; both methods depend on Service1.kernel and Service1.sirket being set up
    /// before they are called.
    /// </summary>
    public class NetsisSiparis
    {
        /// <summary>
        /// Creates a customer order (ftSSip) unless one with the same FaturaNo and CariKodu already
        /// exists, and returns Success, ClientError for a duplicate, or ServerError with the
        /// exception message. netsisConnection is used here only to ask NetsisStok whether each
        /// line's stock is a mixed parcel.
        /// </summary>
        public NetsisResult MusteriSiparisiKaydet(NetsisConnection netsisConnection, FaturaDTO faturaDto)
        {
            // Starting value; it is returned unchanged only if an exception escapes to the
            // outermost catch.
            NetsisResult netsisResult = new NetsisResult()
            {
                State = false,
                Code = StateCode.Informational
            };

            try
            {
                Fatura fatura = null;
                FatUst fatUst = null;
                FatKalem fatKalem = null;

                // Created once and reused for every line's mixed-parcel check below.
                NetsisStok netsisStok = new NetsisStok();

                try
                {
                    // When netsisSiparislerFarkliSirketMi is set, orders go to
                    // Service1.sirketSiparis instead of Service1.sirket; the same choice is
                    // repeated for the new document, the quick collection and the NetRS update, so
                    // all of them land in one company.
                    fatura = Service1.netsisSiparislerFarkliSirketMi ? Service1.kernel.yeniFatura(Service1.sirketSiparis, TFaturaTip.ftSSip) : Service1.kernel.yeniFatura(Service1.sirket, TFaturaTip.ftSSip);

                    try
                    {
                        // The existence check: any exception from OkuUst or Ust is swallowed and
                        // leaves fatUst null, so a failed read is treated the same as "no such
                        // document" and the method goes on to create one.
                        fatura.OkuUst(faturaDto.FaturaNo, faturaDto.CariKodu);

                        fatUst = fatura.Ust();
                    }
                    catch (Exception)
                    {
                    }

                    // A non-null header means a document with this number and customer was found,
                    // and the method takes the "Belge zaten var" branch without writing anything.
                    if (fatUst == null)
                    {
                        // A fresh Fatura replaces the one used for the read attempt, so nothing
                        // left over from OkuUst reaches the new document.
                        fatura = Service1.netsisSiparislerFarkliSirketMi ? Service1.kernel.yeniFatura(Service1.sirketSiparis, TFaturaTip.ftSSip) : Service1.kernel.yeniFatura(Service1.sirket, TFaturaTip.ftSSip);
                        fatUst = fatura.Ust();

                        // With netsisSiparisNosuNetsisSiradakinoyagoreGitsin set, the saved number
                        // comes from the kernel's YeniNumara for the series passed, so it can
                        // differ from faturaDto.FaturaNo, the number the existence check used.
                        fatUst.FATIRS_NO = Service1.netsisSiparisNosuNetsisSiradakinoyagoreGitsin ? fatura.YeniNumara("C") : faturaDto.FaturaNo;

                        fatUst.CariKod = faturaDto.CariKodu;

                        // CARI_KOD2 is written only for a non-empty value, so the kernel's default
                        // stays in place otherwise.
                        if (!string.IsNullOrEmpty(faturaDto.CariKodu2))
                        {
                            fatUst.CARI_KOD2 = faturaDto.CariKodu2;
                        }

                        // Convert.ToDateTime turns a null value into DateTime.MinValue and throws
                        // FormatException on text it cannot parse; that exception ends in the
                        // ServerError result below.
                        fatUst.Tarih = Convert.ToDateTime(faturaDto.Tarih);
                        fatUst.ENTEGRE_TRH = Convert.ToDateTime(faturaDto.EntegreTarihi);
                        fatUst.FiiliTarih = Convert.ToDateTime(faturaDto.FiiliTarih);

                        //Siparis teslim tarihi yada istenen tarih kısmı burası
                        fatUst.SIPARIS_TEST = Convert.ToDateTime(faturaDto.Tarih);

                        // Maps the lowercase type text to the kernel enum; a null, differently
                        // cased or unknown value such as "Acik" falls to the default and becomes
                        // ft_Acik.
                        switch (faturaDto.FaturaTipi)
                        {
                            case "acik":
                                fatUst.TIPI = TFaturaTipi.ft_Acik;
                                break;

                            case "bos":
                                fatUst.TIPI = TFaturaTipi.ft_Bos;
                                break;

                            case "iade":
                                fatUst.TIPI = TFaturaTipi.ft_Iade;
                                break;

                            case "ihracat":
                                fatUst.TIPI = TFaturaTipi.ft_Ihracat;
                                break;

                            case "kapali":
                                fatUst.TIPI = TFaturaTipi.ft_Kapali;
                                break;

                            case "muhtelif":
                                fatUst.TIPI = TFaturaTipi.ft_Muhtelif;
                                break;

                            case "yurtdisi":
                                fatUst.TIPI = TFaturaTipi.ft_YurtDisi;
                                break;

                            case "yurtici":
                                fatUst.TIPI = TFaturaTipi.ft_YurtIci;
                                break;

                            case "ziade":
                                fatUst.TIPI = TFaturaTipi.ft_ZIade;
                                break;

                            default:
                                fatUst.TIPI = TFaturaTipi.ft_Acik;
                                break;
                        }

                        //*******Hizli Tahsilat Ekleme Başlangıç*********//

                        NetOpenX50.HizliTahsilat hizliTahsilatHareket = null;
                        // Both stay null unless the condition below holds; a null hizliTahsilat
                        // after the save is what skips the collection step.
                        HizliTahsilatAna hizliTahsilat = null;
                        try
                        {
                            // The quick collection is booked only when the feature is enabled and
                            // EkAciklama6 matches this exact card-payment text. It is prepared here
                            // and saved only after the order, for the order's total; a collection
                            // that cannot be prepared or saved fails the whole call.
                            if (Service1.hizliTahsilat && faturaDto.EkAciklama6 == "KREDIKARTI/BANKAKARTI")
                            {
                                // The collection goes to the same company as the order and its
                                // customer.
                                hizliTahsilat = Service1.netsisSiparislerFarkliSirketMi ? Service1.kernel.YeniHizliTahsilatAna(Service1.sirketSiparis) : Service1.kernel.YeniHizliTahsilatAna(Service1.sirket);
                                hizliTahsilat.IslemTarihi = Convert.ToDateTime(faturaDto.Tarih);
                                hizliTahsilat.KasaKod = Service1.hizliTahsilatKasaKodu;
                                hizliTahsilat.BelgeNo = faturaDto.FaturaNo;
                                hizliTahsilat.CariKod =  faturaDto.CariKodu;
                                // tahsilatYeni adds the movement under this header; its amount is
                                // left unset here because the order total is not known until
                                // HesaplamalariYap has run.
                                hizliTahsilatHareket = hizliTahsilat.tahsilatYeni();

                                hizliTahsilatHareket.Aciklama = "INTERNET";
                                hizliTahsilatHareket.KartNo = "";
                                // Each of these two codes comes from configuration when it is
                                // non-empty and is an empty string otherwise.
                                hizliTahsilatHareket.PLA_KODU = fatUst.PLA_KODU = !string.IsNullOrEmpty(Service1.hizliTahsilatPlasiyerKodu) ? Service1.hizliTahsilatPlasiyerKodu : "";
                                hizliTahsilatHareket.Proje_Kodu = fatUst.Proje_Kodu = !string.IsNullOrEmpty(Service1.hizliTahsilatProjeKodu) ? Service1.hizliTahsilatProjeKodu : "";

                                hizliTahsilatHareket.SozKodu = Service1.hizliTahsilatSozlesmeKodu;
                                hizliTahsilatHareket.TaksitSay = 0;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The prefix separates a collection-preparation failure from an order
                            // error in the logged message; the original exception is kept as
                            // InnerException, while the returned Data serializes this wrapper.
                            throw new Exception("Hızlı tahsilat hazırlanamadı: " + ex.Message, ex);
                        }

                        //*******Hizli Tahsilat Ekleme Bitiş*********//

                        fatUst.PLA_KODU = !string.IsNullOrEmpty(Service1.siparisPlasiyerKodu) ? Service1.siparisPlasiyerKodu : faturaDto.PlasiyerKodu;
                        fatUst.Proje_Kodu = faturaDto.ProjeKodu;
                        fatUst.KDV_DAHILMI = faturaDto.KdvDahilMi;

                        // Header discounts are passed as both rates and amounts, and the kernel
                        // combines them in HesaplamalariYap.
                        fatUst.GEN_ISK1O = faturaDto.GenelIskonto1Oran;
                        fatUst.GEN_ISK2O = faturaDto.GenelIskonto2Oran;
                        fatUst.GEN_ISK3O = faturaDto.GenelIskonto3Oran;

                        fatUst.GEN_ISK1T = faturaDto.GenelIskonto1Tutar;
                        fatUst.GEN_ISK2T = faturaDto.GenelIskonto2Tutar;
                        fatUst.GEN_ISK3T = faturaDto.GenelIskonto3Tutar;

                        fatUst.Aciklama = faturaDto.Aciklama;
                        fatUst.EKACK1 = faturaDto.EkAciklama1;
                        fatUst.EKACK2 = faturaDto.EkAciklama2;
                        fatUst.EKACK3 = faturaDto.EkAciklama3;
                        fatUst.EKACK4 = faturaDto.EkAciklama4;
                        fatUst.EKACK5 = faturaDto.EkAciklama5;
                        fatUst.EKACK6 = faturaDto.EkAciklama6;
                        fatUst.EKACK7 = faturaDto.EkAciklama7;
                        fatUst.EKACK8 = faturaDto.EkAciklama8;
                        fatUst.EKACK9 = faturaDto.EkAciklama9;
                        fatUst.EKACK10 = faturaDto.EkAciklama10;
                        fatUst.EKACK11 = faturaDto.EkAciklama11;
                        fatUst.EKACK12 = faturaDto.EkAciklama12;
                        fatUst.EKACK13 = faturaDto.EkAciklama13;
                        fatUst.EKACK14 = faturaDto.EkAciklama14;
                        fatUst.EKACK15 = faturaDto.EkAciklama15;
                        fatUst.EKACK16 = faturaDto.EkAciklama16;

                        fatUst.FIYATTARIHI = Convert.ToDateTime(faturaDto.FiyatTarihi);
                        fatUst.KS_KODU = faturaDto.KasaKodu;

                        fatUst.ODEMETARIHI = Convert.ToDateTime(faturaDto.VadeTarihi);

                        // A null FaturaKalemList throws here and yields ServerError; an empty list
                        // is not rejected by this method and goes on to HesaplamalariYap and
                        // kayitYeni.
                        foreach (var aktarilacakKalem in faturaDto.FaturaKalemList)
                        {
                            // fatKalem is reused, so after the loop it refers only to the last
                            // line added.
                            fatKalem = fatura.kalemYeni(aktarilacakKalem.StokKodu);
                            fatKalem.DEPO_KODU = aktarilacakKalem.DepoKodu;
                            fatKalem.STra_GCMIK = aktarilacakKalem.Miktar;
                            fatKalem.STra_NF = aktarilacakKalem.NetFiyat;
                            fatKalem.STra_BF = aktarilacakKalem.BrutFiyat;
                            fatKalem.STra_SatIsk = aktarilacakKalem.SatirIskonto1Oran;
                            fatKalem.STra_SatIsk2 = aktarilacakKalem.SatirIskonto2Oran;
                            fatKalem.STra_SatIsk3 = aktarilacakKalem.SatirIskonto3Oran;
                            fatKalem.STra_SatIsk4 = aktarilacakKalem.SatirIskonto4Oran;
                            fatKalem.STra_SatIsk5 = aktarilacakKalem.SatirIskonto5Oran;
                            fatKalem.STra_SatIsk6 = aktarilacakKalem.SatirIskonto6Oran;
                            fatKalem.STra_DOVTIP = aktarilacakKalem.DovizTipi;
                            fatKalem.STra_DOVFIAT = aktarilacakKalem.DovizFiyati;

                            // The configuration code is set only when the DTO carries one, which
                            // leaves the kernel's default on other lines.
                            if (!string.IsNullOrEmpty(aktarilacakKalem.YapilandirmaKodu))
                                fatKalem.YapKod = aktarilacakKalem.YapilandirmaKodu;

                            // Asks NetsisStok, through netsisConnection, whether this stock code
                            // is a mixed parcel; this runs once per line.
                            bool karmaKoli = netsisStok.KarmaKoliMi(netsisConnection, aktarilacakKalem.StokKodu);

                            if (karmaKoli)
                            {
                                // For a mixed parcel the quantity moves to the second quantity
                                // field before KarmaKoliIsle runs. For example, Miktar 5 gives
                                // STra_GCMIK2 = 5 and STra_GCMIK = 0.
                                fatKalem.STra_GCMIK2 = aktarilacakKalem.Miktar;
                                fatKalem.STra_GCMIK = 0;
                                fatKalem.KarmaKoliIsle();
                            }
                        }

                        // Must run before kayitYeni so the saved record carries computed totals;
                        // GENELTOPLAM, read for the collection below, is filled by this call.
                        fatura.HesaplamalariYap();
                        fatura.kayitYeni();

                        // The collection is saved once the order is, for the total the order
                        // charges (discounts and VAT included). If it fails, the outer catch
                        // reports the call as failed.
                        if (hizliTahsilat != null)
                        {
                            hizliTahsilatHareket.Tutar = fatUst.GENELTOPLAM;

                            // Writes the collection's header and movement fields to the event log,
                            // with id 500 at Error level, just before it is saved.
                            string hataAyiklama = string.Format("TahsilAna: \n IslemTarihi: {0} \n KasaKod: {1}, \n BelgeNo: {2}, \n CariKod: {3} \n \n HizliTahsil: \n Plasiyer Kodu: {4}, \n ProjeKodu: {5}, \n SozlesmeKodu: {6}, Tutar: {7}", hizliTahsilat.IslemTarihi.ToString(), hizliTahsilat.KasaKod, hizliTahsilat.BelgeNo, hizliTahsilat.CariKod, hizliTahsilatHareket.PLA_KODU, hizliTahsilatHareket.Proje_Kodu, hizliTahsilatHareket.SozKodu, hizliTahsilatHareket.Tutar.ToString());
                            Log.LogKaydet(hataAyiklama, 500, System.Diagnostics.EventLogEntryType.Error);

                            hizliTahsilat.kayitYeni();
                        }

                        // Success is set before the optional approval update, so if that update
                        // throws, the catch below replaces this result with ServerError even
                        // though the order is already saved.
                        netsisResult.State = true;
                        netsisResult.Code = StateCode.Success;
                        netsisResult.Description = "Kayıt Başarılı";
                        // Data echoes the incoming DTO as JSON; a number drawn by YeniNumara
                        // appears only in fatUst, not in this payload.
                        netsisResult.Data = JsonConvert.SerializeObject(faturaDto);

                        // Runs only when the configured program is "Entegre" and the order
                        // approval system is on. It sets TIPI to '3' on the TBLSIPAMAS row with
                        // the saved FATIRS_NO, in the same company as the order.
                        if (Service1.netsisProgram == "Entegre" && Service1.netsisSiparisOnaySistemi)
                        {
                            NetRS netRS = Service1.netsisSiparislerFarkliSirketMi ? Service1.kernel.yeniNetRS(Service1.sirketSiparis) : Service1.kernel.yeniNetRS(Service1.sirket);
                            // Each single quote in the number is doubled so it stays inside the
                            // SQL literal, for example O'K becomes O''K; a null number gives an
                            // empty literal.
                            string guncelleQuery = "UPDATE TBLSIPAMAS SET TIPI = '3' WHERE FATIRS_NO = '" + (fatUst.FATIRS_NO ?? "").Replace("'", "''") + "'";
                            netRS.Calistir(guncelleQuery);
                        }
                    }
                    else
                    {
                        // Duplicate case: nothing is written, and the caller gets ClientError with
                        // empty Data.
                        netsisResult.State = false;
                        netsisResult.Code = StateCode.ClientError;
                        netsisResult.Description = "Belge zaten var";
                        netsisResult.Data = "";
                    }

                  
                }
                catch (Exception ex)
                {
                    // Any failure after the existence check lands here, including date conversion,
                    // line entry, save, collection and the approval update; Data carries the
                    // serialized exception.
                    netsisResult.State = false;
                    netsisResult.Code = StateCode.ServerError;
                    netsisResult.Description = ex.Message;
                    netsisResult.Data = JsonConvert.SerializeObject(ex);

                    Log.LogKaydet(ex.Message, 500, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Reached only if the inner catch itself throws; the result keeps whatever values
                // it held at that moment, and the log id 501 tells this case apart from 500.
                Log.LogKaydet(ex.Message, 501, System.Diagnostics.EventLogEntryType.Error);
            }

            return netsisResult;
        }

        /// <summary>
        /// Creates a purchase invoice (ftAFat) in Service1.sirket with the same read-then-create
        /// flow as the order method. Compared with it, this path has no company switch, no
        /// kernel-drawn number, no quick collection, no mixed-parcel handling and no SQL update. It
        /// also sets GIB_FATIRS_NO and each line's VAT rate from the DTO.
        /// </summary>
        public NetsisResult AlisFaturasiKaydet(NetsisConnection netsisConnection,FaturaDTO faturaDto)
        {
            NetsisResult netsisResult = new NetsisResult()
            {
                State = false,
                Code = StateCode.Informational
            };

            try
            {
                Fatura fatura = null;
                FatUst fatUst = null;
                FatKalem fatKalem = null;

                try
                {
                    fatura = Service1.kernel.yeniFatura(Service1.sirket, TFaturaTip.ftAFat);
                    try
                    {
                        // As in the order path, an exception from the read is swallowed and leaves
                        // fatUst null, so the document is then created.
                        fatura.OkuUst(faturaDto.FaturaNo,faturaDto.CariKodu);
                       
                        fatUst = fatura.Ust();
                    }
                    catch (Exception)
                    {
                       
                    }

                    if (fatUst == null)
                    {
                        

                        // A fresh Fatura replaces the one used for the read attempt, so nothing
                        // from OkuUst carries over.
                        fatura = Service1.kernel.yeniFatura(Service1.sirket, TFaturaTip.ftAFat);
                        fatUst = fatura.Ust();

                        // The invoice number is always taken from the DTO, the same value the
                        // existence check used.
                        fatUst.FATIRS_NO = faturaDto.FaturaNo;
                        fatUst.GIB_FATIRS_NO = faturaDto.GibFaturaNo;
                        fatUst.CariKod = faturaDto.CariKodu;

                        if (!string.IsNullOrEmpty(faturaDto.CariKodu2))
                        {
                            fatUst.CARI_KOD2 = faturaDto.CariKodu2;
                        }

                        // Null dates become DateTime.MinValue; text that cannot be parsed throws
                        // and ends as ServerError.
                        fatUst.Tarih = Convert.ToDateTime(faturaDto.Tarih);
                        fatUst.ENTEGRE_TRH = Convert.ToDateTime(faturaDto.EntegreTarihi);
                        fatUst.FiiliTarih = Convert.ToDateTime(faturaDto.FiiliTarih);

                        //Siparis teslim tarihi yada istenen tarih kısmı burası
                        fatUst.SIPARIS_TEST = Convert.ToDateTime(faturaDto.Tarih);

                        // Unknown or null type text falls to the default, ft_Acik, as in the order
                        // path.
                        switch (faturaDto.FaturaTipi)
                        {
                            case "acik":
                                fatUst.TIPI = TFaturaTipi.ft_Acik;
                                break;

                            case "bos":
                                fatUst.TIPI = TFaturaTipi.ft_Bos;
                                break;

                            case "iade":
                                fatUst.TIPI = TFaturaTipi.ft_Iade;
                                break;

                            case "ihracat":
                                fatUst.TIPI = TFaturaTipi.ft_Ihracat;
                                break;

                            case "kapali":
                                fatUst.TIPI = TFaturaTipi.ft_Kapali;
                                break;

                            case "muhtelif":
                                fatUst.TIPI = TFaturaTipi.ft_Muhtelif;
                                break;

                            case "yurtdisi":
                                fatUst.TIPI = TFaturaTipi.ft_YurtDisi;
                                break;

                            case "yurtici":
                                fatUst.TIPI = TFaturaTipi.ft_YurtIci;
                                break;

                            case "ziade":
                                fatUst.TIPI = TFaturaTipi.ft_ZIade;
                                break;

                            default:
                                fatUst.TIPI = TFaturaTipi.ft_Acik;
                                break;
                        }

                        // Salesperson and project codes come straight from the DTO, with no
                        // configuration override.
                        fatUst.PLA_KODU = faturaDto.PlasiyerKodu;
                        fatUst.Proje_Kodu = faturaDto.ProjeKodu;
                        fatUst.KDV_DAHILMI = faturaDto.KdvDahilMi;

                        fatUst.GEN_ISK1O = faturaDto.GenelIskonto1Oran;
                        fatUst.GEN_ISK2O = faturaDto.GenelIskonto2Oran;
                        fatUst.GEN_ISK3O = faturaDto.GenelIskonto3Oran;

                        fatUst.GEN_ISK1T = faturaDto.GenelIskonto1Tutar;
                        fatUst.GEN_ISK2T = faturaDto.GenelIskonto2Tutar;
                        fatUst.GEN_ISK3T = faturaDto.GenelIskonto3Tutar;
                        
                        fatUst.Aciklama = faturaDto.Aciklama;
                        fatUst.EKACK1 = faturaDto.EkAciklama1;
                        fatUst.EKACK2 = faturaDto.EkAciklama2;
                        fatUst.EKACK3 = faturaDto.EkAciklama3;
                        fatUst.EKACK4 = faturaDto.EkAciklama4;
                        fatUst.EKACK5 = faturaDto.EkAciklama5;
                        fatUst.EKACK6 = faturaDto.EkAciklama6;
                        fatUst.EKACK7 = faturaDto.EkAciklama7;
                        fatUst.EKACK8 = faturaDto.EkAciklama8;
                        fatUst.EKACK9 = faturaDto.EkAciklama9;
                        fatUst.EKACK10 = faturaDto.EkAciklama10;
                        fatUst.EKACK11 = faturaDto.EkAciklama11;
                        fatUst.EKACK12 = faturaDto.EkAciklama12;
                        fatUst.EKACK13 = faturaDto.EkAciklama13;
                        fatUst.EKACK14 = faturaDto.EkAciklama14;
                        fatUst.EKACK15 = faturaDto.EkAciklama15;
                        fatUst.EKACK16 = faturaDto.EkAciklama16;
                        
                        fatUst.FIYATTARIHI = Convert.ToDateTime(faturaDto.FiyatTarihi);
                        fatUst.KS_KODU = faturaDto.KasaKodu;
                        
                        fatUst.ODEMETARIHI = Convert.ToDateTime(faturaDto.VadeTarihi);
                        

                        // A null line list throws and yields ServerError; an empty list is not
                        // rejected here.
                        foreach (var aktarilacakKalem in faturaDto.FaturaKalemList)
                        {
                            fatKalem = fatura.kalemYeni(aktarilacakKalem.StokKodu);
                            fatKalem.DEPO_KODU = aktarilacakKalem.DepoKodu;
                            fatKalem.STra_GCMIK = aktarilacakKalem.Miktar;
                            fatKalem.STra_NF = aktarilacakKalem.NetFiyat;
                            fatKalem.STra_BF = aktarilacakKalem.BrutFiyat;
                            fatKalem.STra_SatIsk = aktarilacakKalem.SatirIskonto1Oran;
                            fatKalem.STra_SatIsk2 = aktarilacakKalem.SatirIskonto2Oran;
                            fatKalem.STra_SatIsk3 = aktarilacakKalem.SatirIskonto3Oran;
                            fatKalem.STra_SatIsk4 = aktarilacakKalem.SatirIskonto4Oran;
                            fatKalem.STra_SatIsk5 = aktarilacakKalem.SatirIskonto5Oran;
                            fatKalem.STra_SatIsk6 = aktarilacakKalem.SatirIskonto6Oran;
                            fatKalem.STra_DOVTIP = aktarilacakKalem.DovizTipi;
                            fatKalem.STra_DOVFIAT = aktarilacakKalem.DovizFiyati;
                            // Unlike the order path, the line VAT rate is set from the DTO instead
                            // of being left to the kernel.
                            fatKalem.STra_KDV = aktarilacakKalem.SatirKdv;

                            if (!string.IsNullOrEmpty(aktarilacakKalem.YapilandirmaKodu))
                                fatKalem.YapKod = aktarilacakKalem.YapilandirmaKodu;
                        }

                        // Totals are computed before the save so the stored invoice carries them.
                        fatura.HesaplamalariYap();
                        fatura.kayitYeni();

                        netsisResult.State = true;
                        netsisResult.Code = StateCode.Success;
                        netsisResult.Description = "Kayıt Başarılı";
                        netsisResult.Data = JsonConvert.SerializeObject(faturaDto);
                    }
                    else
                    {
                        // Duplicate invoice for this number and customer: nothing is written, and
                        // the caller gets ClientError.
                        netsisResult.State = false;
                        netsisResult.Code = StateCode.ClientError;
                        netsisResult.Description = "Belge zaten var";
                        netsisResult.Data = "";
                    }
                }
                catch (Exception ex)
                {
                    // Failures from date conversion, line entry or the save land here and are
                    // returned as ServerError with the serialized exception in Data.
                    netsisResult.State = false;
                    netsisResult.Code = StateCode.ServerError;
                    netsisResult.Description = ex.Message;
                    netsisResult.Data = JsonConvert.SerializeObject(ex);

                    Log.LogKaydet(ex.Message, 500, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Reached only if the inner catch itself throws; the result keeps whatever values
                // it held at that point.
                Log.LogKaydet(ex.Message, 501, System.Diagnostics.EventLogEntryType.Error);
            }

            return netsisResult;
        }
    }
}
