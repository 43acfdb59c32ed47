namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Paging of a list response. Example: skip 20 with take 10 returns the third page of ten.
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
