/*
 * Holds a set of orders together with a Result and a PagingData object: each OrdersDTO carries
 * order-level values plus arrays of billing, buyer, item-line and shipping DTOs and single
 * PlatformDataDTO and ShipmentCompanyInfoDTO objects. OrderPlatformApiDTO and OrderStatusUpdateDTO
 * carry a list of id/status pairs under one platformId and apiId. All of these only store values;
 * arrays and nested objects are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace service.netsis.britevan.api.order.dto
{
    public class OrderResult
    {
        /// <summary>
        /// result and pagingData are single objects, null until assigned.
        /// </summary>
        public Result result { get; set; }
        /// <summary>
        /// An array, null until assigned; a result with no orders may hold null or a zero-length
        /// array, so check both before reading orders[0].
        /// </summary>
        public OrdersDTO[] orders { get; set; }
        public PagingData pagingData { get; set; }
    }
    /// <summary>
    /// Order as carried in a result. It mirrors OrderRequest's scalars but uses int for paymentType
    /// and status (byte there) and arrays of DTO types where OrderRequest uses List&lt;Req...&gt;
    /// types, so conversion means casting the ints and building new lists element by element.
    /// </summary>
    public class OrdersDTO
    {


        private long idField;

        /// <summary>
        /// Non-nullable Guid here and in OrderRequest, so FirmaGuid copies directly; ProductDTO's
        /// string FirmaGuid needs Guid.Parse.
        /// </summary>
        private Guid firmaGuidField;

        private string citizenshipIdField;

        private string orderNumberField;

        /// <summary>
        /// int, while OrderRequest.paymentType is byte; an unchecked (byte)300 wraps to 44 and a
        /// checked cast throws OverflowException.
        /// </summary>
        private int paymentTypeField;

        private int statusField;

        private decimal totalAmountField;

        private decimal totalDiscountAmountField;

        private string paymentMethodField;

        /// <summary>
        /// Non-nullable DateTime, so an order without a creation time reads DateTime.MinValue.
        /// </summary>
        private System.DateTime createDateField;

        private string orjOrderIdField;

        private int apiIDField;

        private int platformIDField;

        /// <summary>
        /// Backing fields of the array properties start with an upper-case letter, the same as
        /// their properties; only the trailing Field suffix tells them apart.
        /// </summary>
        private BillingAddressDTO[] BillingAddressField;

        private BillingTemplateDTO[] BillingTemplateField;

        private BuyerDTO[] BuyerField;

        private ItemListDTO[] ItemListField;

        private ShippingAddressDTO[] ShippingAddressField;

        /// <summary>
        /// shipping_total and taksit_total are decimal, matching OrderRequest, so they copy without
        /// conversion.
        /// </summary>
        private decimal shipping_totalField;

        private decimal taksit_totalField;

        /// <summary>
        /// PlatformData holds its own platformId and apiId, separate from this order's platformID
        /// and apiID; nothing here keeps the two pairs equal.
        /// </summary>
        private PlatformDataDTO PlatformDataField;

        private ShipmentCompanyInfoDTO ShipmentCompanyInfoField;
        public long id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public Guid FirmaGuid
        {
            get
            {
                return this.firmaGuidField;
            }
            set
            {
                this.firmaGuidField = value;
            }
        }

        public string citizenshipId
        {
            get
            {
                return this.citizenshipIdField;
            }
            set
            {
                this.citizenshipIdField = value;
            }
        }

        public string orderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
            }
        }

        public int paymentType
        {
            get
            {
                return this.paymentTypeField;
            }
            set
            {
                this.paymentTypeField = value;
            }
        }

        public int status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        public decimal totalAmount
        {
            get
            {
                return this.totalAmountField;
            }
            set
            {
                this.totalAmountField = value;
            }
        }

        public decimal totalDiscountAmount
        {
            get
            {
                return this.totalDiscountAmountField;
            }
            set
            {
                this.totalDiscountAmountField = value;
            }
        }

        public string paymentMethod
        {
            get
            {
                return this.paymentMethodField;
            }
            set
            {
                this.paymentMethodField = value;
            }
        }

        public System.DateTime createDate
        {
            get
            {
                return this.createDateField;
            }
            set
            {
                this.createDateField = value;
            }
        }

        public string orjOrderId
        {
            get
            {
                return this.orjOrderIdField;
            }
            set
            {
                this.orjOrderIdField = value;
            }
        }

        public int apiID
        {
            get
            {
                return this.apiIDField;
            }
            set
            {
                this.apiIDField = value;
            }
        }

        public int platformID
        {
            get
            {
                return this.platformIDField;
            }
            set
            {
                this.platformIDField = value;
            }
        }
        public BillingAddressDTO[] BillingAddress
        {
            get
            {
                return this.BillingAddressField;
            }
            set
            {
                this.BillingAddressField = value;
            }
        }
        public BillingTemplateDTO[] BillingTemplate
        {
            get
            {
                return this.BillingTemplateField;
            }
            set
            {
                this.BillingTemplateField = value;
            }
        }
        public BuyerDTO[] Buyer
        {
            get
            {
                return this.BuyerField;
            }
            set
            {
                this.BuyerField = value;
            }
        }
        public ItemListDTO[] ItemList
        {
            get
            {
                return this.ItemListField;
            }
            set
            {
                this.ItemListField = value;
            }
        }
        public ShippingAddressDTO[] ShippingAddress
        {
            get
            {
                return this.ShippingAddressField;
            }
            set
            {
                this.ShippingAddressField = value;
            }
        }

        public decimal shipping_total
        {
            get
            {
                return this.shipping_totalField;
            }
            set
            {
                this.shipping_totalField = value;
            }
        }

        public decimal taksit_total
        {
            get
            {
                return this.taksit_totalField;
            }
            set
            {
                this.taksit_totalField = value;
            }
        }
        public PlatformDataDTO PlatformData
        {
            get
            {
                return this.PlatformDataField;
            }
            set
            {
                this.PlatformDataField = value;
            }
        }
        public ShipmentCompanyInfoDTO ShipmentCompanyInfo
        {
            get
            {
                return this.ShipmentCompanyInfoField;
            }
            set
            {
                this.ShipmentCompanyInfoField = value;
            }
        }
    }
    /// <summary>
    /// Plain auto-property record; webSite is a string stored without URL checks.
    /// </summary>
    public class PlatformDataDTO
    {
        public int platformId { get; set; }
        public int apiId { get; set; }
        public string webSite { get; set; }
    }
    /// <summary>
    /// Groups status updates under one platformId and apiId; OrderStatusUpdates is a List that
    /// starts null, so Add throws NullReferenceException until a list is assigned.
    /// </summary>
    public class OrderPlatformApiDTO
    {
        public int platformId { get; set; }
        public int apiId { get; set; }
        public List<OrderStatusUpdateDTO> OrderStatusUpdates { get; set; }
    }
    /// <summary>
    /// siparisId is long and siparisDurumu int, the same types as OrdersDTO.id and status, so
    /// values copy without a cast.
    /// </summary>
    public class OrderStatusUpdateDTO
    {
        public long siparisId { get; set; }
        public int siparisDurumu { get; set; }
    }
}
