/*
 * Pairs an ERP code string with two decimal amounts, both defaulting to zero.
 */
using System;

namespace service.netsis.britevan.api.item.dto
{
    public class PricesUpdate
    {
        public string ErpKod { get; set; }
        public Decimal NormalFiyat { get; set; }
        public Decimal IndirimliFiyat { get; set; }
    }
}
