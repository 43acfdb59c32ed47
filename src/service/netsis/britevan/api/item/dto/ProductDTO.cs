/*
 * Carries one product as a mutable bag of values: every public property reads and writes its own
 * private field with no validation, conversion or computed result, so what a caller assigns is
 * exactly what a later reader gets. Scalar members hold numbers, strings, flags and dates; one
 * property nests a Discount object and four IList properties hold child Category, Image, StockItem
 * and ProductAttribute records. Value-type members start at zero or false, while strings, lists,
 * the Discount reference and every Nullable member start as null until something assigns them.
 */
using System;
using System.Collections.Generic;

namespace service.netsis.britevan.api.item.dto
{
    public class ProductDTO
    {



        /// <summary>
        /// Backing store for id; an int that is never assigned reads as 0, so a product with id 0
        /// cannot be told apart from one whose id was never set.
        /// </summary>
        private int idField;

        /// <summary>
        /// Kept as a string rather than a Guid, so any text is accepted and no format is checked
        /// here. OrderRequest and OrdersDTO declare FirmaGuid as System.Guid, so moving a value
        /// between them needs Guid.Parse, which throws FormatException on text such as "abc", or
        /// ToString in the other direction.
        /// </summary>
        private string firmaGuidField;

        /// <summary>
        /// Nullable double: null means nothing was assigned and is distinct from 0.0, whereas
        /// displayPrice and price below are plain doubles that read 0.0 when unset.
        /// </summary>
        private Nullable<double> currencyAmountField;

        private Nullable<int> currencyTypeIdField;

        /// <summary>
        /// Prices are double while the rate and pay/payda members below are decimal, so arithmetic
        /// mixing them needs an explicit cast such as (decimal)price; C# has no implicit conversion
        /// between the two.
        /// </summary>
        private double displayPriceField;

        private double priceField;

        private string productSellerCodeField;

        /// <summary>
        /// A string, while saleStatusId and productConditionId are Nullable&lt;int&gt;; numeric
        /// comparison on it needs int.TryParse first, which returns false for empty or non-numeric
        /// text.
        /// </summary>
        private string approvalStatusIdField;

        private Nullable<int> saleStatusIdField;

        private string subtitleField;

        private string titleField;

        private string descriptionField;

        private string markaField;

        private string ureticiField;

        /// <summary>
        /// Plain int, so an unset value reads as 0 rather than null, unlike the nullable ids around
        /// it.
        /// </summary>
        private int preparingDayField;

        private Nullable<int> productConditionIdField;

        /// <summary>
        /// Both sale dates are Nullable&lt;DateTime&gt; and independent, so either can be null
        /// while the other is set; the class does not order or compare them.
        /// </summary>
        private Nullable<System.DateTime> saleEndDateField;

        private Nullable<System.DateTime> saleStartDateField;

        /// <summary>
        /// Single nested object, null until assigned; reading a member through discount on a
        /// product that never received one throws NullReferenceException.
        /// </summary>
        private Discount discountField;

        /// <summary>
        /// None of the four IList fields is initialized, so category, image, stockItem and
        /// productAttribute return null rather than an empty list until one is assigned; calling
        /// Add on an unassigned one throws NullReferenceException. Once assigned, the property
        /// hands back that same list instance, so changes made through it are seen by every holder
        /// of the product.
        /// </summary>
        private System.Collections.Generic.IList<Category> categoryField;

        private System.Collections.Generic.IList<Image> imageField;

        private System.Collections.Generic.IList<StockItem> stockItemField;

        private System.Collections.Generic.IList<ProductAttribute> productAttributeField;

        /// <summary>
        /// int, so fractional values cannot be stored; an explicit cast such as (int)2.7 truncates
        /// to 2.
        /// </summary>
        private int desiField;

        /// <summary>
        /// bool defaults to false, so Aktif reads false on any product where it was never assigned.
        /// </summary>
        private Boolean aktifField;

        /// <summary>
        /// Backs the CircledaGorunsunmu property declared below, even though the two names are
        /// spelled differently.
        /// </summary>
        private Boolean circletaGorunsunmuField;
        private string ureticiKoduField;

        private string grupKoduField;

        /// <summary>
        /// kod1 to kod5 are five independent string slots, each behind its own property; nothing
        /// here relates one to another or restricts their content.
        /// </summary>
        private string kod1Field;

        private string kod2Field;

        private string kod3Field;

        private string kod4Field;

        private string kod5Field;

        /// <summary>
        /// Decimal values stored unchanged: no scaling happens here, so 18 stays 18 and 0.18 stays
        /// 0.18, and every producer and consumer must use the same scale.
        /// </summary>
        private decimal satisKdvOraniField;

        private decimal alisKdvOraniField;

        /// <summary>
        /// Backs olcuBirimi1; the three unit fields drop the letter i that their property names
        /// carry, so a search by one name misses the other.
        /// </summary>
        private string olcuBirim1Field;

        private string olcuBirim2Field;

        private string olcuBirim3Field;

        /// <summary>
        /// Two decimal pairs exposed as pay1/payda1 and pay2/payda2 with no computed ratio; decimal
        /// division by zero throws DivideByZeroException, so code that divides a pay by its payda
        /// has to check for 0 first, which is what every payda holds when unset.
        /// </summary>
        private decimal pay1Field;

        private decimal payda1Field;

        private decimal pay2Field;

        private decimal payda2Field;

        /// <summary>
        /// Like each property in this class, id is a plain get/set over its field; adding
        /// validation to one setter affects only that member, and since the backing fields are
        /// private, all outside access goes through these properties.
        /// </summary>
        public int id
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

        public string FirmaGuid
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

        public Nullable<double> currencyAmount
        {
            get
            {
                return this.currencyAmountField;
            }
            set
            {
                this.currencyAmountField = value;
            }
        }

        public Nullable<int> currencyTypeId
        {
            get
            {
                return this.currencyTypeIdField;
            }
            set
            {
                this.currencyTypeIdField = value;
            }
        }

        public double displayPrice
        {
            get
            {
                return this.displayPriceField;
            }
            set
            {
                this.displayPriceField = value;
            }
        }

        public double price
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

        public string approvalStatusId
        {
            get
            {
                return this.approvalStatusIdField;
            }
            set
            {
                this.approvalStatusIdField = value;
            }
        }

        public Nullable<int> saleStatusId
        {
            get
            {
                return this.saleStatusIdField;
            }
            set
            {
                this.saleStatusIdField = value;
            }
        }

        public string subtitle
        {
            get
            {
                return this.subtitleField;
            }
            set
            {
                this.subtitleField = value;
            }
        }

        public string title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string marka
        {
            get
            {
                return this.markaField;
            }
            set
            {
                this.markaField = value;
            }
        }

        public string uretici
        {
            get
            {
                return this.ureticiField;
            }
            set
            {
                this.ureticiField = value;
            }
        }

        public int preparingDay
        {
            get
            {
                return this.preparingDayField;
            }
            set
            {
                this.preparingDayField = value;
            }
        }

        public Nullable<int> productConditionId
        {
            get
            {
                return this.productConditionIdField;
            }
            set
            {
                this.productConditionIdField = value;
            }
        }

        public Nullable<System.DateTime> saleEndDate
        {
            get
            {
                return this.saleEndDateField;
            }
            set
            {
                this.saleEndDateField = value;
            }
        }

        public Nullable<System.DateTime> saleStartDate
        {
            get
            {
                return this.saleStartDateField;
            }
            set
            {
                this.saleStartDateField = value;
            }
        }

        public Discount discount
        {
            get
            {
                return this.discountField;
            }
            set
            {
                this.discountField = value;
            }
        }

        public System.Collections.Generic.IList<Category> category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }

        public System.Collections.Generic.IList<Image> image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }

        public System.Collections.Generic.IList<StockItem> stockItem
        {
            get
            {
                return this.stockItemField;
            }
            set
            {
                this.stockItemField = value;
            }
        }

        public System.Collections.Generic.IList<ProductAttribute> productAttribute
        {
            get
            {
                return this.productAttributeField;
            }
            set
            {
                this.productAttributeField = value;
            }
        }

        public int desi
        {
            get
            {
                return this.desiField;
            }
            set
            {
                this.desiField = value;
            }
        }
        /// <summary>
        /// Member names mix casing: FirmaGuid, Aktif and CircledaGorunsunmu start upper-case beside
        /// lower-case names; C# is case-sensitive, so any code that names these members in strings,
        /// such as mapping or serialization settings, must match the exact casing.
        /// </summary>
        public Boolean Aktif
        {
            get
            {
                return this.aktifField;
            }
            set
            {
                this.aktifField = value;
            }
        }
        public Boolean CircledaGorunsunmu
        {
            get
            {
                return this.circletaGorunsunmuField;
            }
            set
            {
                this.circletaGorunsunmuField = value;
            }
        }
        public string ureticiKodu
        {
            get
            {
                return this.ureticiKoduField;
            }
            set
            {
                this.ureticiKoduField = value;
            }
        }

        public string grupKodu
        {
            get
            {
                return this.grupKoduField;
            }
            set
            {
                this.grupKoduField = value;
            }
        }

        public string kod1
        {
            get
            {
                return this.kod1Field;
            }
            set
            {
                this.kod1Field = value;
            }
        }

        public string kod2
        {
            get
            {
                return this.kod2Field;
            }
            set
            {
                this.kod2Field = value;
            }
        }

        public string kod3
        {
            get
            {
                return this.kod3Field;
            }
            set
            {
                this.kod3Field = value;
            }
        }

        public string kod4
        {
            get
            {
                return this.kod4Field;
            }
            set
            {
                this.kod4Field = value;
            }
        }

        public string kod5
        {
            get
            {
                return this.kod5Field;
            }
            set
            {
                this.kod5Field = value;
            }
        }

        public decimal satisKdvOrani
        {
            get
            {
                return this.satisKdvOraniField;
            }
            set
            {
                this.satisKdvOraniField = value;
            }
        }

        public decimal alisKdvOrani
        {
            get
            {
                return this.alisKdvOraniField;
            }
            set
            {
                this.alisKdvOraniField = value;
            }
        }

        public string olcuBirimi1
        {
            get
            {
                return this.olcuBirim1Field;
            }
            set
            {
                this.olcuBirim1Field = value;
            }
        }

        public string olcuBirimi2
        {
            get
            {
                return this.olcuBirim2Field;
            }
            set
            {
                this.olcuBirim2Field = value;
            }
        }

        public string olcuBirimi3
        {
            get
            {
                return this.olcuBirim3Field;
            }
            set
            {
                this.olcuBirim3Field = value;
            }
        }

        public decimal pay1
        {
            get
            {
                return this.pay1Field;
            }
            set
            {
                this.pay1Field = value;
            }
        }

        public decimal payda1
        {
            get
            {
                return this.payda1Field;
            }
            set
            {
                this.payda1Field = value;
            }
        }

        public decimal pay2
        {
            get
            {
                return this.pay2Field;
            }
            set
            {
                this.pay2Field = value;
            }
        }

        public decimal payda2
        {
            get
            {
                return this.payda2Field;
            }
            set
            {
                this.payda2Field = value;
            }
        }
    }
}
