/*
 * Holds two Int64 ids and two code strings for one stock entry, with no validation.
 */
using System;

namespace service.netsis.britevan.api.item.dto
{
    public class N11StokKodDTO
    {
        public Int64 productID { get; set; }
        public string productSellerCode { get; set; }
        public Int64 stockItemID { get; set; }
        public string sellerStockCode { get; set; }
    }
}
