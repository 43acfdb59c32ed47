/*
 * One invoice entry as carried in InvoceListResponse.invoices: ids, service and envelope status,
 * type and profile, sender and receiver tax ids and post boxes, amounts, dates, payment data,
 * direction, and flags for whether it was seen and sent on to the ERP.
 */
using System;

namespace service.netsis.britevan.api.order.dto
{
    public class GetInvoice
    {
        /// <summary>
        /// id is a long and firmaGuid a Guid, which reads Guid.Empty when unset.
        /// </summary>
        public long id { get; set; }
        public Guid firmaGuid { get; set; }
        public string UUID { get; set; }
        public string InvoiceId { get; set; }

        public int ServiceResult { get; set; }
        public string ServiceResultDescription { get; set; }

        // Zarfın durumu (Taslak; Onay bekliyor; Başarılı; Başarısız; Ret; İptal; Dogrulama bekliyor; Timeout vb.)
        public string StatusDescription { get; set; }
        // Zarfın durum numarası
        public int? StatusCode { get; set; }
        // Zarf GİB gönderimiyle ilgili hata kodu.
        public int? ErrorCode { get; set; }

        public string Invoicetypecode { get; set; }

        public string Sendertaxid { get; set; }
        public string Receivertaxid { get; set; }
        public string Profileid { get; set; }

        /// <summary>
        /// Amounts and dates are nullable, so a missing value is null rather than 0 or
        /// DateTime.MinValue; Issuedate and Issuetime are separate fields.
        /// </summary>
        public decimal? Payableamount { get; set; }
        public DateTime? Issuedate { get; set; }
        public DateTime? Issuetime { get; set; }

        public string Partyname { get; set; }

        public string ReceiverPostBoxName { get; set; }
        public string SenderPostBoxName { get; set; }

        public string DocumentCurrency { get; set; }
        public decimal? AllowanceTotalAmount { get; set; }
        public decimal? ChargeTotalAmount { get; set; }
        public decimal? TaxTotalAmount { get; set; }

        public DateTime? PaymentDueDate { get; set; }
        public string OrderReferenceNo { get; set; }
        public int? SendingType { get; set; }
        public int? PaymentMeans { get; set; }
        
        public DateTime? Createdate { get; set; }

        /// <summary>
        /// 1 giden, 2 gelen
        /// </summary>
        public int? Direction { get; set; }
        /// <summary>
        /// These flags default to false, and ErpHata to null.
        /// </summary>
        public bool Goruldu { get; set; }

        public bool ErpGonder { get; set; }
        public bool ErpGonderildi { get; set; }
        public string ErpHata { get; set; }
    }
}
