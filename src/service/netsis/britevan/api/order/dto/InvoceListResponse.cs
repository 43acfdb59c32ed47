/*
 * Holds a list of GetInvoice records alongside a Result and a PagingData object.
 */
using System.Collections.Generic;

namespace service.netsis.britevan.api.order.dto
{
    public class InvoceListResponse
    {
        public Result result { get; set; }
        public List<GetInvoice> invoices { get; set; }
        public PagingData pagingData { get; set; }
    }
}
