/*
 * Holds two Int64 ids and two strings per stock entry, stored exactly as assigned.
 */
using System;

namespace service.netsis.britevan.api.item.dto
{
    public class OpencartStokKodDTO
    {
        public Int64 product_option_value_id { get; set; }
        public string seller_stock_code { get; set; }
        public Int64 product_id { get; set; }
        public string model { get; set; }
    }
}
