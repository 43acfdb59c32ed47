/*
 * Describes one order as a tree: OrderRequest is the root, holding order-level values plus lists
 * of billing addresses, billing templates, buyers, item lines and shipping addresses, and each
 * ReqItemList line holds its own lists of ReqShipmentInfo and ReqAttribute. Every property in
 * these six classes reads and writes its own private field with no validation and no derived
 * value. The shapes parallel OrdersDTO, ItemListDTO and ShipmentInfoDTO, but several members use
 * narrower or different types (byte, short, int, string, List instead of array), so mapping from
 * those needs explicit casts, parsing and new lists. All list fields start null.
 */
using System;
using System.Collections.Generic;

namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Only dueAmount is a plain decimal; the other six amounts are Nullable&lt;decimal&gt;, so an
    /// unset dueAmount reads 0 while an unset total reads null, and arithmetic on two nullables
    /// yields null if either is null: 5m + null gives null.
    /// </summary>
    public class ReqBillingTemplate
    {

        private long idField;

        /// <summary>
        /// orderId is a plain long here and on ReqBuyer and ReqItemList; nothing in these classes
        /// copies OrderRequest.id into it, so it stays 0 unless the builder sets it.
        /// </summary>
        private long orderIdField;

        /// <summary>
        /// dueAmount is also decimal on ItemListDTO and ReqItemList, so those values copy without
        /// conversion, unlike the nullable totals here, which need a fallback when read into a
        /// plain decimal.
        /// </summary>
        private decimal dueAmountField;

        /// <summary>
        /// Use GetValueOrDefault() or ?? 0m where a number is required; reading .Value on a null
        /// total throws InvalidOperationException.
        /// </summary>
        private Nullable<decimal> installmentChargeWithVatField;

        private Nullable<decimal> originalPriceField;

        private Nullable<decimal> sellerInvoiceAmountField;

        private Nullable<decimal> totalMallDiscountPriceField;

        private Nullable<decimal> totalSellerDiscountField;

        private Nullable<decimal> totalServiceItemOriginalPriceField;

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

        public Nullable<decimal> installmentChargeWithVat
        {
            get
            {
                return this.installmentChargeWithVatField;
            }
            set
            {
                this.installmentChargeWithVatField = value;
            }
        }

        public Nullable<decimal> originalPrice
        {
            get
            {
                return this.originalPriceField;
            }
            set
            {
                this.originalPriceField = value;
            }
        }

        public Nullable<decimal> sellerInvoiceAmount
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

        public Nullable<decimal> totalMallDiscountPrice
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

        public Nullable<decimal> totalSellerDiscount
        {
            get
            {
                return this.totalSellerDiscountField;
            }
            set
            {
                this.totalSellerDiscountField = value;
            }
        }

        public Nullable<decimal> totalServiceItemOriginalPrice
        {
            get
            {
                return this.totalServiceItemOriginalPriceField;
            }
            set
            {
                this.totalServiceItemOriginalPriceField = value;
            }
        }
    }

    /// <summary>
    /// Buyer record with three independent identifiers: a non-nullable long id, a
    /// Nullable&lt;Guid&gt; customerId and a Nullable&lt;long&gt; buyer_id; nothing here keeps them
    /// consistent, and either nullable one may be absent while the others are set.
    /// </summary>
    public class ReqBuyer
    {

        private long idField;

        /// <summary>
        /// HasValue tells a missing customer id apart from a set one, unlike
        /// OrderRequest.FirmaGuid, which is non-nullable and so always holds some Guid.
        /// </summary>
        private Nullable<System.Guid> customerIdField;

        private Nullable<long> buyer_idField;

        private long orderIdField;

        /// <summary>
        /// email and fullName are stored as given, without trimming or format checks.
        /// </summary>
        private string emailField;

        private string fullNameField;

        /// <summary>
        /// taxId, taxOffice and tcId are strings, so leading zeros survive: "0123" stays "0123",
        /// where a numeric type would store 123. No length or digit check happens here.
        /// </summary>
        private string taxIdField;

        private string taxOfficeField;

        private string tcIdField;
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

        public Nullable<System.Guid> customerId
        {
            get
            {
                return this.customerIdField;
            }
            set
            {
                this.customerIdField = value;
            }
        }

        public Nullable<long> buyer_id
        {
            get
            {
                return this.buyer_idField;
            }
            set
            {
                this.buyer_idField = value;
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

        public string email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        public string fullName
        {
            get
            {
                return this.fullNameField;
            }
            set
            {
                this.fullNameField = value;
            }
        }

        public string taxId
        {
            get
            {
                return this.taxIdField;
            }
            set
            {
                this.taxIdField = value;
            }
        }

        public string taxOffice
        {
            get
            {
                return this.taxOfficeField;
            }
            set
            {
                this.taxOfficeField = value;
            }
        }

        public string tcId
        {
            get
            {
                return this.tcIdField;
            }
            set
            {
                this.tcIdField = value;
            }
        }
    }

    /// <summary>
    /// Shipment record for one item line. Compared with ShipmentInfoDTO, ids here are non-nullable
    /// long where that type has Nullable&lt;int&gt;, and campaignNumberStatus and shipmentMethod
    /// are byte where it has strings, so copying from it needs null handling and parsing.
    /// </summary>
    public class ReqShipmentInfo
    {

        private long idField;

        /// <summary>
        /// itemId is a plain long; nothing here links it to the ReqItemList that holds this record,
        /// so it reads 0 unless set.
        /// </summary>
        private long itemIdField;

        private string campaignNumberField;

        /// <summary>
        /// byte holds 0 to 255; byte.Parse("300") throws OverflowException and byte.Parse("abc")
        /// FormatException, so TryParse is the non-throwing way to convert ShipmentInfoDTO's
        /// string.
        /// </summary>
        private byte campaignNumberStatusField;

        private string shipmentCodeField;

        /// <summary>
        /// Non-nullable long, so a null ShipmentInfoDTO.shipmentCompanyId has to be turned into a
        /// value, for example with ?? 0, before assignment.
        /// </summary>
        private long shipmentCompanyIdField;

        /// <summary>
        /// byte as well, so a method carried as text in ShipmentInfoDTO must be parsed into 0 to
        /// 255 before it fits.
        /// </summary>
        private byte shipmentMethodField;

        private string trackingNumberField;

        /// <summary>
        /// trackingNumberStatus stays a string while campaignNumberStatus above is a byte, so the
        /// two status members are not handled alike.
        /// </summary>
        private string trackingNumberStatusField;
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

        public long itemId
        {
            get
            {
                return this.itemIdField;
            }
            set
            {
                this.itemIdField = value;
            }
        }

        public string campaignNumber
        {
            get
            {
                return this.campaignNumberField;
            }
            set
            {
                this.campaignNumberField = value;
            }
        }

        public byte campaignNumberStatus
        {
            get
            {
                return this.campaignNumberStatusField;
            }
            set
            {
                this.campaignNumberStatusField = value;
            }
        }

        public string shipmentCode
        {
            get
            {
                return this.shipmentCodeField;
            }
            set
            {
                this.shipmentCodeField = value;
            }
        }

        public long shipmentCompanyId
        {
            get
            {
                return this.shipmentCompanyIdField;
            }
            set
            {
                this.shipmentCompanyIdField = value;
            }
        }

        public byte shipmentMethod
        {
            get
            {
                return this.shipmentMethodField;
            }
            set
            {
                this.shipmentMethodField = value;
            }
        }

        public string trackingNumber
        {
            get
            {
                return this.trackingNumberField;
            }
            set
            {
                this.trackingNumberField = value;
            }
        }

        public string trackingNumberStatus
        {
            get
            {
                return this.trackingNumberStatusField;
            }
            set
            {
                this.trackingNumberStatusField = value;
            }
        }
    }

    /// <summary>
    /// Name/value string pair attached to a line through ReqItemList.attributes; that member is a
    /// plain List, so two entries with the same name are both kept and insertion order is
    /// preserved.
    /// </summary>
    public class ReqAttribute
    {

        private string nameField;

        private string valueField;
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }



    /// <summary>
    /// Item line for the request. It carries the members of ItemListDTO, some with different types,
    /// plus extra decimal, string and date members and its own shipment and attribute lists;
    /// defaults are 0 for numbers and null for strings, nullables and lists.
    /// </summary>
    public class ReqItemList
    {

        private long idField;

        /// <summary>
        /// orjItemID is a string beside the long id, so the two are independent; nothing here
        /// converts one into the other.
        /// </summary>
        private string orjItemIDField;

        private long orderIdField;

        private long productIdField;

        /// <summary>
        /// approvedDate and shippingDate are Nullable&lt;DateTime&gt; as in ItemListDTO, so null
        /// carries across unchanged.
        /// </summary>
        private Nullable<System.DateTime> approvedDateField;

        /// <summary>
        /// commission, dueAmount, mallDiscount, price and the seller amounts are decimal here and
        /// in ItemListDTO, so they copy directly without rounding.
        /// </summary>
        private decimal commissionField;

        /// <summary>
        /// byte, while ItemListDTO uses int; values above 255 do not fit.
        /// </summary>
        private byte deliveryFeeTypeField;

        private decimal dueAmountField;

        /// <summary>
        /// decimal here, string in ItemListDTO; an empty or malformed string has to be handled
        /// before it can be assigned, since decimal.Parse("") throws FormatException.
        /// </summary>
        private decimal installmentChargeWithVATField;

        private decimal mallDiscountField;

        private decimal priceField;

        private string productNameField;

        private string productSellerCodeField;

        /// <summary>
        /// int, while erpQuantity below and ItemListDTO.quantity are decimal; (int)1.5m gives 1, so
        /// only a decimal member keeps a fractional amount.
        /// </summary>
        private int quantityField;

        /// <summary>
        /// string, while ItemListDTO.rejectReason is object; converting with ToString throws on
        /// null, so check first.
        /// </summary>
        private string rejectReasonField;

        private decimal sellerCouponDiscountField;

        private decimal sellerDiscountField;

        private decimal sellerInvoiceAmountField;

        private string sellerStockCodeField;

        private string shipmenCompanyCampaignNumberField;

        private Nullable<System.DateTime> shippingDateField;

        /// <summary>
        /// short holds -32768 to 32767; ItemListDTO.status is int, and an unchecked (short)40000
        /// wraps to -25536, while a checked cast throws OverflowException.
        /// </summary>
        private short statusField;

        private decimal totalMallDiscountPriceField;

        /// <summary>
        /// long here, int in ItemListDTO; int widens implicitly, but a long above int.MaxValue
        /// cannot go back without overflow.
        /// </summary>
        private long versionField;

        /// <summary>
        /// Nullable&lt;Guid&gt;, exposed as ItemGuid with an upper-case I; HasValue distinguishes
        /// an unset line guid.
        /// </summary>
        private Nullable<System.Guid> itemGuidField;

        /// <summary>
        /// Decimal beside the int quantity; the two are not kept in step here, so setting one
        /// leaves the other as it was.
        /// </summary>
        private decimal erpQuantityField;

        /// <summary>
        /// Nullable&lt;decimal&gt;, so an unknown rate can stay null instead of 0; ProductDTO's
        /// rate members are plain decimals, which convert here implicitly.
        /// </summary>
        private Nullable<decimal> kdvOranField;

        private string olcuBirimiField;

        /// <summary>
        /// Six independent decimal slots exposed as Iskonto1 to Iskonto6, each 0 when unset; no
        /// member here combines them or relates them to price or dueAmount, so any formula that
        /// does lives with the consumer.
        /// </summary>
        private decimal iskonto1Field;

        private decimal iskonto2Field;

        private decimal iskonto3Field;

        private decimal iskonto4Field;

        private decimal iskonto5Field;

        private decimal iskonto6Field;

        /// <summary>
        /// IrsaliyeNo is a string and IrsaliyeTarih a Nullable&lt;DateTime&gt;; they are
        /// independent, so either may be set without the other.
        /// </summary>
        private string irsaliyeNoField;

        private Nullable<System.DateTime> irsaliyeTarihField;

        /// <summary>
        /// GTIP, IstisnaCode, MenseiCode and MenseiAciklama are free strings under upper-case
        /// property names; no format, length or code list is checked here.
        /// </summary>
        private string gTIPField;

        private string istisnaCodeField;

        private string menseiCodeField;

        private string menseiAciklamaField;

        /// <summary>
        /// A List, while ItemListDTO.ShipmentInfo is an array; building this needs new
        /// List&lt;ReqShipmentInfo&gt;() plus a mapped element for each array entry, and calling
        /// Add before a list is assigned throws NullReferenceException.
        /// </summary>
        private List<ReqShipmentInfo> shipmentInfoField;

        /// <summary>
        /// attributes starts null like the shipment list; a line with no attributes may hold null
        /// or an empty list, so readers should handle both.
        /// </summary>
        private List<ReqAttribute> attributesField;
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

        public string orjItemID
        {
            get
            {
                return this.orjItemIDField;
            }
            set
            {
                this.orjItemIDField = value;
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

        public Nullable<System.DateTime> approvedDate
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

        public byte deliveryFeeType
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

        public decimal installmentChargeWithVAT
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

        public int quantity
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

        public string rejectReason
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

        public Nullable<System.DateTime> shippingDate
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

        public short status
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

        public long version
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

        public Nullable<System.Guid> ItemGuid
        {
            get
            {
                return this.itemGuidField;
            }
            set
            {
                this.itemGuidField = value;
            }
        }

        public decimal erpQuantity
        {
            get
            {
                return this.erpQuantityField;
            }
            set
            {
                this.erpQuantityField = value;
            }
        }

        public Nullable<decimal> kdvOran
        {
            get
            {
                return this.kdvOranField;
            }
            set
            {
                this.kdvOranField = value;
            }
        }

        public string olcuBirimi
        {
            get
            {
                return this.olcuBirimiField;
            }
            set
            {
                this.olcuBirimiField = value;
            }
        }

        public decimal Iskonto1
        {
            get
            {
                return this.iskonto1Field;
            }
            set
            {
                this.iskonto1Field = value;
            }
        }

        public decimal Iskonto2
        {
            get
            {
                return this.iskonto2Field;
            }
            set
            {
                this.iskonto2Field = value;
            }
        }

        public decimal Iskonto3
        {
            get
            {
                return this.iskonto3Field;
            }
            set
            {
                this.iskonto3Field = value;
            }
        }

        public decimal Iskonto4
        {
            get
            {
                return this.iskonto4Field;
            }
            set
            {
                this.iskonto4Field = value;
            }
        }

        public decimal Iskonto5
        {
            get
            {
                return this.iskonto5Field;
            }
            set
            {
                this.iskonto5Field = value;
            }
        }

        public decimal Iskonto6
        {
            get
            {
                return this.iskonto6Field;
            }
            set
            {
                this.iskonto6Field = value;
            }
        }

        public string IrsaliyeNo
        {
            get
            {
                return this.irsaliyeNoField;
            }
            set
            {
                this.irsaliyeNoField = value;
            }
        }

        public Nullable<System.DateTime> IrsaliyeTarih
        {
            get
            {
                return this.irsaliyeTarihField;
            }
            set
            {
                this.irsaliyeTarihField = value;
            }
        }

        public string GTIP
        {
            get
            {
                return this.gTIPField;
            }
            set
            {
                this.gTIPField = value;
            }
        }

        public string IstisnaCode
        {
            get
            {
                return this.istisnaCodeField;
            }
            set
            {
                this.istisnaCodeField = value;
            }
        }

        public string MenseiCode
        {
            get
            {
                return this.menseiCodeField;
            }
            set
            {
                this.menseiCodeField = value;
            }
        }

        public string MenseiAciklama
        {
            get
            {
                return this.menseiAciklamaField;
            }
            set
            {
                this.menseiAciklamaField = value;
            }
        }

        public List<ReqShipmentInfo> ShipmentInfo
        {
            get
            {
                return this.shipmentInfoField;
            }
            set
            {
                this.shipmentInfoField = value;
            }
        }

        public List<ReqAttribute> attributes
        {
            get
            {
                return this.attributesField;
            }
            set
            {
                this.attributesField = value;
            }
        }
    }

    /// <summary>
    /// Root of the request. The five list properties are its only links to child records and all
    /// start null; order-level scalars sit beside them with value types that default to zero
    /// values.
    /// </summary>
    public class OrderRequest
    {

        private long idField;

        /// <summary>
        /// orjOrderId is a string while id is a long; both exist side by side and nothing here
        /// derives one from the other.
        /// </summary>
        private string orjOrderIdField;

        /// <summary>
        /// apiID and platformID are ints; OrdersDTO has the same names and types, but
        /// PlatformDataDTO spells them apiId and platformId, and C# member names are
        /// case-sensitive, so apiID and apiId are different members.
        /// </summary>
        private int apiIDField;

        private int platformIDField;

        /// <summary>
        /// System.Guid, not nullable, while ProductDTO.FirmaGuid is a string; moving a value from
        /// there needs Guid.Parse or TryParse.
        /// </summary>
        private System.Guid firmaGuidField;

        private string citizenshipIdField;

        private string orderNumberField;

        /// <summary>
        /// byte here, int in OrdersDTO; an unchecked (byte)256 wraps to 0 and a checked one throws
        /// OverflowException, so range-check before casting.
        /// </summary>
        private byte paymentTypeField;

        /// <summary>
        /// status is also byte, with the same 0 to 255 range, while ReqItemList.status is short;
        /// order-level and line-level statuses cannot share one variable type without a cast.
        /// </summary>
        private byte statusField;

        private decimal totalAmountField;

        private decimal totalDiscountAmountField;

        /// <summary>
        /// Not nullable, so an order created without an explicit date reads DateTime.MinValue
        /// rather than null.
        /// </summary>
        private System.DateTime createDateField;

        private string paymentMethodField;

        /// <summary>
        /// shipping_total and taksit_total are decimal here and in OrdersDTO, so they copy across
        /// directly; totalAmount and totalDiscountAmount likewise match.
        /// </summary>
        private decimal shipping_totalField;

        private decimal taksit_totalField;

        /// <summary>
        /// Three order-level decimal slots, 0 when unset, separate from the six per-line Iskonto
        /// members; nothing here combines them.
        /// </summary>
        private decimal genelIskonto1OranField;

        private decimal genelIskonto2OranField;

        private decimal genelIskonto3OranField;

        /// <summary>
        /// One OrderDesc object, null until assigned, so member access through orderDesc on a fresh
        /// request throws NullReferenceException.
        /// </summary>
        private OrderDesc orderDescField;

        /// <summary>
        /// Addresses, templates and buyers are lists, so zero, one or many entries fit;
        /// BillingAddress[0] throws ArgumentOutOfRangeException on an empty list and
        /// NullReferenceException when the list was never assigned.
        /// </summary>
        private List<ReqBillingAddress> billingAddressField;

        private List<ReqBillingTemplate> billingTemplateField;

        private List<ReqBuyer> buyerField;

        private List<ReqItemList> itemListField;

        private List<ReqShippingAddress> shippingAddressField;

        /// <summary>
        /// Each property in this class is a plain get/set over its private field, so assigning a
        /// list stores that same instance and later changes to the list show through the request.
        /// </summary>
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

        public System.Guid FirmaGuid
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

        public byte paymentType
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

        public byte status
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

        public decimal GenelIskonto1Oran
        {
            get
            {
                return this.genelIskonto1OranField;
            }
            set
            {
                this.genelIskonto1OranField = value;
            }
        }

        public decimal GenelIskonto2Oran
        {
            get
            {
                return this.genelIskonto2OranField;
            }
            set
            {
                this.genelIskonto2OranField = value;
            }
        }

        public decimal GenelIskonto3Oran
        {
            get
            {
                return this.genelIskonto3OranField;
            }
            set
            {
                this.genelIskonto3OranField = value;
            }
        }

        public OrderDesc orderDesc
        {
            get
            {
                return this.orderDescField;
            }
            set
            {
                this.orderDescField = value;
            }
        }

        /// <summary>
        /// The list properties start upper-case while the scalars above mostly start lower-case;
        /// member names in C# are case-sensitive, so string-based references must match exactly.
        /// </summary>
        public List<ReqBillingAddress> BillingAddress
        {
            get
            {
                return this.billingAddressField;
            }
            set
            {
                this.billingAddressField = value;
            }
        }

        public List<ReqBillingTemplate> BillingTemplate
        {
            get
            {
                return this.billingTemplateField;
            }
            set
            {
                this.billingTemplateField = value;
            }
        }

        public List<ReqBuyer> Buyer
        {
            get
            {
                return this.buyerField;
            }
            set
            {
                this .buyerField = value;
            }
        }

        /// <summary>
        /// Lines are stored in insertion order, since List&lt;T&gt; keeps the order in which Add
        /// was called.
        /// </summary>
        public List<ReqItemList> ItemList
        {
            get
            {
                return this.itemListField;
            }
            set
            {
                this.itemListField = value;
            }
        }

        public List<ReqShippingAddress> ShippingAddress
        {
            get
            {
                return this.shippingAddressField;
            }
            set
            {
                this.shippingAddressField = value;
            }
        }
    }
}
