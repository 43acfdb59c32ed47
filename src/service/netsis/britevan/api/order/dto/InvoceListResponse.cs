using System.Collections.Generic;

namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Paged invoice list response.
    /// </summary>
    public class InvoceListResponse
    {
        public Result result { get; set; }
        public List<GetInvoice> invoices { get; set; }
        public PagingData pagingData { get; set; }

        /// <summary>
        /// Structs, so a missing object in the JSON leaves default values rather than null.
        /// </summary>
        public struct Result
        {
            public string status { get; set; }
        }

        /// <summary>
        /// Example: skip 20 with take 10 returns the third page of ten.
        /// </summary>
        public struct PagingData
        {
            public int skip { get; set; }
            public int take { get; set; }
            public int totalCount { get; set; }
            public int pageCount { get; set; }
            public int currentPage { get; set; }
        }
    }
}
