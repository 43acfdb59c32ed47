/*
 * Reads product feeds: a text file named xml_links.txt beside the running assembly lists feed
 * links, and GetXmlProducts turns the Product elements of one feed into ProductDTO objects. The
 * three file methods share that file and each catch their own errors, logging the message under
 * event id 0 instead of throwing. When the list is down to one line, GetXmlLinks calls
 * XmlTxtSatirEkle, which overwrites the file with a single link for the next page, while
 * XmlTxtSatirSil drops a line but never the last one. GetXmlProducts catches nothing, and the
 * static Service1.stokBakiyeXML_ERP switch decides whether quantities come from the feed or from a
 * NetsisStok balance lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace service.netsis.britevan
{
    public class XmlStok
    {
        /// <summary>
        /// Returns every line of xml_links.txt, or null when the first read fails; an empty file
        /// gives an empty array. With exactly one line the file is rolled to the next page and read
        /// again, so a last line ending in sayfa=4 comes back as one line ending in sayfa=5; if
        /// that rewrite fails, the same line comes back.
        /// </summary>
        public string[] GetXmlLinks()
        {

            string[] xmlLinks = null;
            
            try
            {
                string dosyaYolu = System.Reflection.Assembly.GetExecutingAssembly().Location;
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(dosyaYolu);
                string dosyaDizin = fileInfo.DirectoryName;
                // The path comes from the executing assembly's directory, so the file is found
                // next to the program whatever the working directory is.
                string dosyaAdi = $@"{dosyaDizin}\xml_links.txt";

                xmlLinks = System.IO.File.ReadAllLines(dosyaAdi);
                
                if (xmlLinks.Length == 1) {

                    XmlTxtSatirEkle();
                    xmlLinks = System.IO.File.ReadAllLines(dosyaAdi);

                }

            }
            catch (Exception hata)
            {
                Log.LogKaydet(hata.Message, 0, System.Diagnostics.EventLogEntryType.Error);
            }

            return xmlLinks;

        }
        /// <summary>
        /// Removes the line at zero-based index satirNo, but only when the file has more than one
        /// line, so the last link is never deleted. The file is rewritten even when nothing was
        /// removed. An index outside the list throws before the write, is logged, and leaves the
        /// file as it was.
        /// </summary>
        public void XmlTxtSatirSil(int satirNo)
        {
            try
            {
                string dosyaYolu = System.Reflection.Assembly.GetExecutingAssembly().Location;
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(dosyaYolu);
                string dosyaDizin = fileInfo.DirectoryName;
                string dosyaAdi = $@"{dosyaDizin}\xml_links.txt";

                List<string> lines = new List<string>(System.IO.File.ReadAllLines(dosyaAdi));

                if (lines.Count > 1)
                {
                    lines.RemoveAt(satirNo);
                }

                System.IO.File.WriteAllLines(dosyaAdi, lines.ToArray(), Encoding.Default);
            }
            catch (Exception hata)
            {
                Log.LogKaydet(hata.Message, 0, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Overwrites xml_links.txt with one line: the fixed feed link whose last query value is
        /// the page number of the current last line plus one.
        /// </summary>
        public void XmlTxtSatirEkle()
        {
            try
            {
                string dosyaYolu = System.Reflection.Assembly.GetExecutingAssembly().Location;
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(dosyaYolu);
                string dosyaDizin = fileInfo.DirectoryName;
                string dosyaAdi = $@"{dosyaDizin}\xml_links.txt";

                string[] xmlLinks = System.IO.File.ReadAllLines(dosyaAdi);

                // The number is whatever follows the last '=' of the last line: for sayfa=12,
                // Substring yields 12 and the new page is 13. With no '=', LastIndexOf gives -1,
                // the whole line is parsed and Convert.ToInt32 throws; an empty file throws on
                // index -1. Either way the error is logged and the file is unchanged.
                string sonSatir = xmlLinks[xmlLinks.Length-1];
                int sonSatirRakamStart = sonSatir.LastIndexOf('=') + 1;
                int sonSatirSayfaNo = Convert.ToInt32(sonSatir.Substring(sonSatirRakamStart, sonSatir.Length - sonSatirRakamStart)) + 1;

                string[] lines = {
                     $@"http://www.shop.example/servisler/sahibinden.aspx?code=YOUR_ACCESS_CODE&sayfa={sonSatirSayfaNo}"
                };

                // WriteAllLines replaces the whole file, so any other links still listed are
                // dropped, not appended to.
                System.IO.File.WriteAllLines(dosyaAdi, lines, Encoding.Default);
            }
            catch (Exception hata)
            {
                Log.LogKaydet(hata.Message, 0, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// One NetsisStok per XmlStok instance, reused for every ERP balance lookup in
        /// GetXmlProducts.
        /// </summary>
        NetsisStok _netsisStok = new NetsisStok();
        /// <summary>
        /// Streams the feed node by node: a start-tag switch fills the current product and its
        /// single stock item, and an end-tag check files them. Each Product start tag replaces both
        /// objects, and its end tag adds the stock item to the product and the product to the
        /// result, so output order follows the feed. Child values come from ReadString, which gives
        /// an empty string for an empty element. Errors, including failed numeric parses, leave the
        /// method.
        /// </summary>
        public api.item.dto.ProductDTO[] GetXmlProducts(string apiFirmaKey, string xmlLink)
        {

            List<api.item.dto.ProductDTO> products = new List<api.item.dto.ProductDTO>();

            api.item.dto.ProductDTO productDTO = null; api.item.dto.StockItem stockItem = null;

            // The reader and the stream under it are closed also when the feed throws partway.
            using (var reader = new XmlTextReader(xmlLink))
            {
                // With XmlResolver null, the reader does not fetch external resources such as a
                // DTD named in the feed.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        switch (reader.Name)
                        {
                            case "Product":
                                productDTO.stockItem.Add(stockItem);
                                products.Add(productDTO);
                                break;
                        }
                    }

                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "Product":
                                // The numeric ids and status values below are fixed defaults set
                                // on every product; saleStartDate is now and saleEndDate twenty
                                // years ahead.
                                productDTO = new api.item.dto.ProductDTO();
                                productDTO.FirmaGuid = apiFirmaKey;
                                productDTO.currencyTypeId = 1;
                                productDTO.approvalStatusId = "1";
                                productDTO.saleStatusId = 2;
                                productDTO.productConditionId = 1;
                                productDTO.saleEndDate = DateTime.Now.AddYears(20);
                                productDTO.saleStartDate = DateTime.Now;

                                productDTO.discount = new api.item.dto.Discount();
                                productDTO.discount.type = 1;

                                // The lists are created here so the later cases can Add without
                                // null checks.
                                productDTO.category = new List<api.item.dto.Category>();
                                productDTO.image = new List<api.item.dto.Image>();
                                productDTO.stockItem = new List<api.item.dto.StockItem>();
                                productDTO.productAttribute = new List<api.item.dto.ProductAttribute>();

                                stockItem = new api.item.dto.StockItem();
                                stockItem.ItemGuid = Guid.NewGuid().ToString();
                                stockItem.oldOptionPrice = "0";
                                stockItem.version = 1;
                                stockItem.stockItemAttribute = new List<api.item.dto.StockItemAttribute>();

                           

                                // The four channel-code objects start empty so the UrunID,
                                // StokKodu and MuhasebeStokKodu cases can set their members
                                // directly.
                                stockItem.n11StokKod = new api.item.dto.N11StokKodDTO();
                                stockItem.hepsiburadaStokKod = new api.item.dto.HepsiburadaStokKod();
                                stockItem.erpStokKod = new api.item.dto.ErpStokKodDTO();
                                stockItem.opencartStokKod = new api.item.dto.OpencartStokKodDTO();
                                break;
                            // Child elements assume an open Product: one before the first Product
                            // start, like a Product end tag with no start, meets null productDTO
                            // or stockItem and throws.
                            case "UrunID":
                                var urunID = reader.ReadString();
                                // The same value fills both seller-code fields of this channel
                                // object.
                                stockItem.n11StokKod.productSellerCode = urunID;
                                stockItem.n11StokKod.sellerStockCode = urunID;
                                break;
                            case "UrunAdi":
                                productDTO.title = reader.ReadString(); // urun adı
                                break;
                            case "Barcode":
                                stockItem.barcode = reader.ReadString(); // barkod
                                break;
                            case "KargoZamani":
                                // Convert.ToInt32 throws on empty or non-integer text such as 2.5,
                                // which ends the whole parse.
                                productDTO.preparingDay = Convert.ToInt32(reader.ReadString()); //Hazırlık Süresi
                                break;
                            case "UrunTipi":
                                // The subtitle is trimmed, but the emptiness test runs on the raw
                                // text, so a value of only spaces still adds a category with empty
                                // names.
                                string urunTipi = reader.ReadString();
                                productDTO.subtitle = urunTipi.Trim(); // alt başlık
                                if (!String.IsNullOrEmpty(urunTipi))
                                    productDTO.category.Add(new api.item.dto.Category() { name = urunTipi.Trim(), fullName = urunTipi.Trim() }); // kategori
                                break;
                            // Price, Kur, KDV and Desi are matched but not read; their text nodes
                            // pass through the loop and match no case.
                            case "Price":
                                break;
                            case "Kur":
                                break;
                            case "KDV":
                                break;
                            case "TaxPrice":
                                double priceDouble = Convert.ToDouble(reader.ReadString(), CultureInfo.InvariantCulture);
                                productDTO.currencyAmount = priceDouble;
                                productDTO.displayPrice = priceDouble;
                                productDTO.price = priceDouble;
                                stockItem.currencyAmount = priceDouble;
                                stockItem.displayPrice = priceDouble;
                                stockItem.optionPrice = priceDouble; // stok fiyatı
                                break;
                            case "Stock":
                                // In XML mode the feed's Stock value is the quantity; in any other
                                // mode the element is skipped unread.
                                if(Service1.stokBakiyeXML_ERP == "XML")
                                    stockItem.quantity = Convert.ToInt32(reader.ReadString()); // stok
                                break;
                            case "Desi":
                                break;
                            case "MARKA":
                                string marka = reader.ReadString();
                                if (!String.IsNullOrEmpty(marka))
                                {
                                    productDTO.productAttribute.Add(new api.item.dto.ProductAttribute()
                                    {
                                        name = "MARKA",
                                        value = marka
                                    });
                                }
                                break;
                            case "StokKodu":
                                var stokKodu = reader.ReadString();
                                // StokKodu becomes the product seller code, the stock item seller
                                // code and the MerchantSku of another channel object.
                                productDTO.productSellerCode = stokKodu;
                                stockItem.sellerStockCode = stokKodu;
                                stockItem.hepsiburadaStokKod.MerchantSku = stokKodu; // model kodu stok kodu

                                break;
                            case "MuhasebeStokKodu":
                                var muhasebeStokKodu = reader.ReadString();
                                // The ERP code is kept in every mode; ERP mode also uses it to
                                // look up a balance.
                                stockItem.erpStokKod.ErpKod = muhasebeStokKodu;

                                if (Service1.stokBakiyeXML_ERP == "ERP")
                                {
                                    int stokBakiye = 0;

                                    // A new NetsisConnection is made for each lookup against
                                    // Service1.netsisDepo. The result goes through
                                    // Convert.ToString and int.TryParse, so a fractional part, an
                                    // empty string or any other text TryParse rejects leaves
                                    // quantity at 0.
                                    int.TryParse(Convert.ToString( _netsisStok.StokBakiye(new NetsisConnection(), muhasebeStokKodu, Service1.netsisDepo)), out stokBakiye);
                                    stockItem.quantity = stokBakiye;
                                }

                                break;
                            // ImageName1 and Image2 to Image9 are added in the order they appear,
                            // skipping empty values; other image tag names are ignored.
                            case "ImageName1":
                                var image1 = reader.ReadString();
                                if(!String.IsNullOrEmpty(image1))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image1  }); // resim url
                                break;
                            case "Image2":
                                var image2 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image2))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image2 }); // resim url
                                break;
                            case "Image3":
                                var image3 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image3))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image3 }); // resim url
                                break;
                            case "Image4":
                                var image4 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image4))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image4 }); // resim url
                                break;
                            case "Image5":
                                var image5 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image5))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image5 }); // resim url
                                break;
                            case "Image6":
                                var image6 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image6))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image6 }); // resim url
                                break;
                            case "Image7":
                                var image7 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image7))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image7 }); // resim url
                                break;
                            case "Image8":
                                var image8 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image8))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image8 }); // resim url
                                break;
                            case "Image9":
                                var image9 = reader.ReadString();
                                if (!String.IsNullOrEmpty(image9))
                                    productDTO.image.Add(new api.item.dto.Image() { url = image9 }); // resim url
                                break;
                            case "Description":
                                // Description keeps the raw element text, untrimmed.
                                productDTO.description = reader.ReadString(); 

                                break;
                        }
                    }
                }
            }

            return products.ToArray();
        }
    }
}
