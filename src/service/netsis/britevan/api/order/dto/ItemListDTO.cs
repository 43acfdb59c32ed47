/*
 * Describes one item line as held in OrdersDTO.ItemList: most properties read and write their own
 * private field with no conversion, and ErpKod at the end is an auto-property. Several member
 * types differ from the matching ones in ReqItemList, so mapping between the two needs explicit
 * conversions or parsing, as noted at the fields below.
 */
using System;

namespace service.netsis.britevan.api.order.dto
{
    public class ItemListDTO
    {

        /// <summary>
        /// long ids, so values above int.MaxValue fit; ShipmentInfoDTO uses Nullable&lt;int&gt;
        /// ids, so a long id of 3000000000 does not fit there.
        /// </summary>
        private long idField;

        private long orderIdField;

        private long productIdField;

        /// <summary>
        /// Nullable, so null marks a missing date; shippingDate below follows the same rule.
        /// </summary>
        private System.Nullable<System.DateTime> approvedDateField;

        /// <summary>
        /// Money-like members in this class are decimal, which keeps base-10 fractions exact: 0.1m
        /// + 0.2m equals 0.3m, unlike the float amounts in the invoice classes.
        /// </summary>
        private decimal commissionField;

        /// <summary>
        /// int here but byte in ReqItemList, so copying needs a cast; an unchecked (byte)300 wraps
        /// to 44, a checked one throws OverflowException.
        /// </summary>
        private int deliveryFeeTypeField;

        private decimal dueAmountField;

        /// <summary>
        /// A string here but decimal in ReqItemList, so copying needs decimal.Parse or TryParse;
        /// both read the current culture by default, so "12,50" and "12.50" can parse to different
        /// values depending on it.
        /// </summary>
        private string installmentChargeWithVATField;

        private decimal mallDiscountField;

        private decimal priceField;

        private string productNameField;

        private string productSellerCodeField;

        /// <summary>
        /// decimal here but int in ReqItemList.quantity; (int)2.5m gives 2, so a fractional
        /// quantity keeps its fraction only in a decimal member such as ReqItemList.erpQuantity.
        /// </summary>
        private decimal quantityField;

        /// <summary>
        /// Typed object, while ReqItemList uses string; calling ToString on a null reason throws
        /// NullReferenceException, so check for null before converting.
        /// </summary>
        private object rejectReasonField;

        private decimal sellerCouponDiscountField;

        private decimal sellerDiscountField;

        private decimal sellerInvoiceAmountField;

        /// <summary>
        /// sellerStockCode and productSellerCode are two separate strings; nothing here derives one
        /// from the other.
        /// </summary>
        private string sellerStockCodeField;

        private string shipmenCompanyCampaignNumberField;

        private System.Nullable<System.DateTime> shippingDateField;

        /// <summary>
        /// int here but short in ReqItemList; an unchecked (short)40000 wraps to -25536.
        /// </summary>
        private int statusField;

        private decimal totalMallDiscountPriceField;

        /// <summary>
        /// int widens to ReqItemList's long version implicitly, so this direction needs no cast.
        /// </summary>
        private int versionField;

        /// <summary>
        /// An array of ShipmentInfoDTO, while ReqItemList holds a List&lt;ReqShipmentInfo&gt;;
        /// conversion means building a new list and mapping each element, whose member types also
        /// differ.
        /// </summary>
        private ShipmentInfoDTO[] ShipmentInfoField;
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

        public long orderId
        {
            get
            {
                return this.orderIdField;
            }
            set
            {
                this.orderIdField = value;
            }
        }

        public long productId
        {
            get
            {
                return this.productIdField;
            }
            set
            {
                this.productIdField = value;
            }
        }

        public System.Nullable<System.DateTime> approvedDate
        {
            get
            {
                return this.approvedDateField;
            }
            set
            {
                this.approvedDateField = value;
            }
        }

        public decimal commission
        {
            get
            {
                return this.commissionField;
            }
            set
            {
                this.commissionField = value;
            }
        }

        public int deliveryFeeType
        {
            get
            {
                return this.deliveryFeeTypeField;
            }
            set
            {
                this.deliveryFeeTypeField = value;
            }
        }

        public decimal dueAmount
        {
            get
            {
                return this.dueAmountField;
            }
            set
            {
                this.dueAmountField = value;
            }
        }

        public string installmentChargeWithVAT
        {
            get
            {
                return this.installmentChargeWithVATField;
            }
            set
            {
                this.installmentChargeWithVATField = value;
            }
        }

        public decimal mallDiscount
        {
            get
            {
                return this.mallDiscountField;
            }
            set
            {
                this.mallDiscountField = value;
            }
        }

        public decimal price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        public string productName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                this.productNameField = value;
            }
        }

        public string productSellerCode
        {
            get
            {
                return this.productSellerCodeField;
            }
            set
            {
                this.productSellerCodeField = value;
            }
        }

        public decimal quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        public object rejectReason
        {
            get
            {
                return this.rejectReasonField;
            }
            set
            {
                this.rejectReasonField = value;
            }
        }

        public decimal sellerCouponDiscount
        {
            get
            {
                return this.sellerCouponDiscountField;
            }
            set
            {
                this.sellerCouponDiscountField = value;
            }
        }

        public decimal sellerDiscount
        {
            get
            {
                return this.sellerDiscountField;
            }
            set
            {
                this.sellerDiscountField = value;
            }
        }

        public decimal sellerInvoiceAmount
        {
            get
            {
                return this.sellerInvoiceAmountField;
            }
            set
            {
                this.sellerInvoiceAmountField = value;
            }
        }

        public string sellerStockCode
        {
            get
            {
                return this.sellerStockCodeField;
            }
            set
            {
                this.sellerStockCodeField = value;
            }
        }

        public string shipmenCompanyCampaignNumber
        {
            get
            {
                return this.shipmenCompanyCampaignNumberField;
            }
            set
            {
                this.shipmenCompanyCampaignNumberField = value;
            }
        }

        public System.Nullable<System.DateTime> shippingDate
        {
            get
            {
                return this.shippingDateField;
            }
            set
            {
                this.shippingDateField = value;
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

        public decimal totalMallDiscountPrice
        {
            get
            {
                return this.totalMallDiscountPriceField;
            }
            set
            {
                this.totalMallDiscountPriceField = value;
            }
        }

        public int version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public ShipmentInfoDTO[] ShipmentInfo
        {
            get
            {
                return this.ShipmentInfoField;
            }
            set
            {
                this.ShipmentInfoField = value;
            }
        }
        /// <summary>
        /// Auto-property, null until assigned; no other member of the class sets or reads it.
        /// </summary>
        public string ErpKod { get; set; }
    }
}
