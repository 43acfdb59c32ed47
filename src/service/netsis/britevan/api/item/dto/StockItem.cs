/*
 * Holds one stock line of a product as plain auto-properties: codes, prices, quantity, version,
 * dimensions, an attribute list and nested per-platform code objects.
 */
using System;
using System.Collections.Generic;

namespace service.netsis.britevan.api.item.dto
{
    public class StockItem
    {
        
        public int id { get; set; }
        public int productId { get; set; }
        public string ItemGuid { get; set; }
        /// <summary>
        /// Typed as object, so a value of any type can be assigned here.
        /// </summary>
        public object sellerStockCode { get; set; }
        public string barcode { get; set; }
        public string gtin { get; set; }
        public string mpn { get; set; }
        public string oem { get; set; }
        /// <summary>
        /// Only currencyAmount is nullable; the other numbers default to 0 when unset.
        /// </summary>
        public Nullable<double> currencyAmount { get; set; }
        public Double displayPrice { get; set; }
        public String oldOptionPrice { get; set; }
        public Double optionPrice { get; set; }
        public Int32 quantity { get; set; }
        public Int32 version { get; set; }

        public decimal agirlik { get; set; }
        public decimal uzunluk { get; set; }
        public decimal genislik { get; set; }
        public decimal yukseklik { get; set; }

        /// <summary>
        /// The list and the nested objects stay null until assigned.
        /// </summary>
        public IList<StockItemAttribute> stockItemAttribute { get; set; }
        public ErpStokKodDTO erpStokKod { get; set; }
        public HepsiburadaStokKod hepsiburadaStokKod { get; set; }
        public N11StokKodDTO n11StokKod { get; set; }
        public OpencartStokKodDTO opencartStokKod { get; set; }

    
    }
}
