/*
 * Holds a status flag and an array of Customerinfolist entries, each with a tax or personal id,
 * alias, type, name and three timestamps.
 */
using System;

namespace service.netsis.britevan.api.order.dto
{
    public class EFaturaMukellefResponse
    {
        public bool status { get; set; }
        public Customerinfolist[] CustomerInfoList { get; set; }
    }

    public class Customerinfolist
    {
        public string TaxIdOrPersonalId { get; set; }
        public string Alias { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// These DateTime fields are non-nullable, so a missing value reads DateTime.MinValue.
        /// </summary>
        public DateTime RegisterTime { get; set; }
        public bool IsExist { get; set; }
        public DateTime AliasCreateDate { get; set; }
        public DateTime FirstCreationTime { get; set; }
    }

}
