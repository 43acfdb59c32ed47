/*
 * Holds one name and value string pair, tied to a stock item through stockItemId.
 */
using System;

namespace service.netsis.britevan.api.item.dto
{
    public class StockItemAttribute
    {
        public Int32 id { get; set; }
        public Int32 stockItemId { get; set; }
        public String name { get; set; }
        public String value { get; set; }
    }
}
