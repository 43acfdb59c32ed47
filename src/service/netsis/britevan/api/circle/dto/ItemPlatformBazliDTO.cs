/*
 * Holds one item's per-platform record as plain auto-properties with no logic. It carries the item
 * Guid with platform and API numbers, then prices, discount, stock and listing flags, then
 * identifier fields grouped by prefix.
 */
using System;

namespace service.netsis.britevan.api.circle.dto
{
    public class ItemPlatformBazliDTO
    {
        public Int64 PlatformBazliID { get; set; }
        public Guid itemGuid { get; set; }
        public int platformID { get; set; }
        public int apiID { get; set; }
        /// <summary>
        /// Nullable prices, discounts and stock stay null when unset, so a missing value can be
        /// told apart from zero.
        /// </summary>
        public Decimal? fiyat { get; set; }
        public Decimal? gorunenFiyat { get; set; }
        public Decimal? indirimTutar { get; set; }
        public Int32? indirimYuzde { get; set; }
        public Int32? stokMiktar { get; set; }
        public Int32? stokMiktarYuzde { get; set; }
        /// <summary>
        /// These bool flags default to false when not assigned.
        /// </summary>
        public bool yayinlanabilir { get; set; }
        public bool yayindan_kaldirildi { get; set; }
        public string format { get; set; }
        public Int32? listingDays { get; set; }
        public bool affiliateOption { get; set; }
        public bool boldOption { get; set; }
        public bool catalogOption { get; set; }
        public bool vitrineOption { get; set; }

        /// <summary>
        /// Identifier fields, all nullable or reference types, so each stays null unless filled.
        /// </summary>
        public Int64? productID { get; set; }
        public String productSellerCode { get; set; }
        public Int64? stockItemID { get; set; }
        public String sellerStockCode { get; set; }
        public String UniqueIdentifier { get; set; }
        public String HepsiburadaSku { get; set; }
        public String MerchantSku { get; set; }
        public Int32? product_option_value_id { get; set; }
        public String seller_stock_code { get; set; }
        public Int32? product_id { get; set; }
        public String model { get; set; }

        /// <summary>
        /// Each prefixed group pairs numeric ids with string codes.
        /// </summary>
        public Int64? woocommerce_id { get; set; }
        public String woocommerce_sku { get; set; }
        public Int64? woocommerce_Variationid { get; set; }
        public String woocommerce_VariationSku { get; set; }

        public Int64? im_productID { get; set; }
        public String im_productSku { get; set; }
        public Int64? im_varyasyonID { get; set; }
        public String im_varyasyonSku { get; set; }



        /// <summary>
        /// This group has two fields: a numeric product id and a string item id.
        /// </summary>
        public Int64? gg_productId { get; set; }
        public String gg_itemId { get; set; }

    }
}
