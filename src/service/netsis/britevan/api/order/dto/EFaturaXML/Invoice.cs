/*
 * Models an invoice as a tree of plain data classes: Invoice holds a float version and one
 * Invoicefield, which branches into a recipient party, a sender party, header info, an array of
 * lines, invoice-level taxes, totals, a document reference with an attachment, and notes. The
 * classes only store values; none computes a total, counts lines or checks a currency. Many leaves
 * share one shape, a currency string plus a float amount, yet are separate numbered classes, so
 * values move between them only member by member, never by assigning one object to another.
 */
using System;

namespace service.netsis.britevan.api.order.dto.EFaturaXML
{
    public class Invoice
    {
        public float versionField { get; set; }

        public Invoicefield invoiceField { get; set; }
    }

    public class Invoicefield
    {
        public Receipentinfofield receipentInfoField { get; set; }

        public Senderinfofield senderInfoField { get; set; }

        public Invoiceinfofield invoiceInfoField { get; set; }

        /// <summary>
        /// The lines array is not tied to Invoiceinfofield.lineCountField; nothing here sets one
        /// from the other, so an invoice built with three lines also needs a count of 3 assigned
        /// separately.
        /// </summary>
        public Invoicelinesfield[] invoiceLinesField { get; set; }

        public Taxesfield taxesField { get; set; }

        public Invoicetotalsfield invoiceTotalsField { get; set; }

        public Documentreferencefield documentReferenceField { get; set; }

        /// <summary>
        /// Typed object, so a string, a number or a nested object all fit; readers must test the
        /// runtime type, e.g. with is or as, before using it.
        /// </summary>
        public object orderReferenceField { get; set; }

        public string[] notesField { get; set; }
    }

    public class Receipentinfofield
    {
        /// <summary>
        /// The recipient holds one Identificationsfield wrapping a single Identificationfield,
        /// while Senderinfofield holds an array of Identificationsfield1; the two shapes are not
        /// interchangeable, and the recipient side can carry only one attribute/value pair.
        /// </summary>
        public Identificationsfield identificationsField { get; set; }

        public string partyNameField { get; set; }

        public Addressfield addressField { get; set; }

        public Communicationchannelsfield communicationChannelsField { get; set; }

        public Partytaxschemefield partyTaxSchemeField { get; set; }
    }

    public class Identificationsfield
    {
        public Identificationfield identificationField { get; set; }
    }

    public class Identificationfield
    {
        public string attributeField { get; set; }

        public string valueField { get; set; }
    }



    public class Addressfield
    {
        public string countryField { get; set; }

        public string cityNameField { get; set; }

        /// <summary>
        /// An array of wrapper objects with one text string each, while the sender's Addressfield1
        /// uses a plain string under the same member name; copying between the two means joining or
        /// splitting the text.
        /// </summary>
        public Citysubdivisionnamefield[] citySubdivisionNameField { get; set; }

        public string streetNameField { get; set; }

        /// <summary>
        /// postalZoneField and idField are typed object here and in Addressfield1, so numbers and
        /// strings both fit and no format is enforced.
        /// </summary>
        public object postalZoneField { get; set; }

        public object idField { get; set; }
    }

    public class Citysubdivisionnamefield
    {


        /// <summary>
        /// An explicit backing field where the rest of this file uses auto-properties; the
        /// behaviour is the same plain get/set.
        /// </summary>
        private string textField;
        public string text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
    }

    public class Communicationchannelsfield
    {
        public Othersfield othersField { get; set; }
    }

    /// <summary>
    /// No members, so an instance carries no data; Othersfield1 below is likewise empty.
    /// </summary>
    public class Othersfield
    {
    }

    public class Partytaxschemefield
    {
        public string nameField { get; set; }
    }



    public class Senderinfofield
    {
        public Identificationsfield1[] identificationsField { get; set; }

        public string partyNameField { get; set; }

        public string webURLField { get; set; }

        public Addressfield1 addressField { get; set; }

        public Communicationchannelsfield1 communicationChannelsField { get; set; }

        public Partytaxschemefield1 partyTaxSchemeField { get; set; }
    }

    public class Addressfield1
    {
        public string countryField { get; set; }

        public string cityNameField { get; set; }

        public string citySubdivisionNameField { get; set; }

        public string streetNameField { get; set; }

        public object buildingNumberField { get; set; }

        public object postalZoneField { get; set; }

        public object idField { get; set; }
    }

    public class Communicationchannelsfield1
    {
        public string telephoneField { get; set; }

        public string telefaxField { get; set; }

        public string electronicMailField { get; set; }

        public Othersfield1 othersField { get; set; }
    }

    public class Othersfield1
    {
    }

    public class Partytaxschemefield1
    {
        public string nameField { get; set; }
    }



    public class Identificationsfield1
    {
        public string attributeField { get; set; }

        public string valueField { get; set; }
    }



    public class Invoiceinfofield
    {
        public string invoiceIDField { get; set; }

        public int lineCountField { get; set; }

        public string scenarioField { get; set; }

        /// <summary>
        /// issueDate and issueTime are both DateTime, so each carries a full date and time; a
        /// consumer reading only the time still receives a date part and must ignore it.
        /// </summary>
        public System.DateTime issueDateField { get; set; }

        public System.DateTime issueTimeField { get; set; }

        public string invoiceTypeCodeField { get; set; }

        public bool copyIndicatorField { get; set; }

        public string uUIDField { get; set; }

        /// <summary>
        /// Here currencyField is an array of attribute/value pairs, while in the amount classes
        /// below a member of the same name is a plain string.
        /// </summary>
        public Currencyfield[] currencyField { get; set; }

        public PaymentMeansField paymentMeansField { get; set; }
    }
    
    public class PaymentMeansField
    {
        /// <summary>
        /// Not nullable, so an invoice with no due date still holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public System.DateTime paymentDueDateField { get; set; }
    }

    public class Currencyfield
    {
        public string attributeField { get; set; }

        public string valueField { get; set; }
    }



    public class Taxesfield
    {
        public bool withholdingField { get; set; }

        public Taxamountfield taxAmountField { get; set; }

        public Taxsubtotalsfield taxSubTotalsField { get; set; }
    }

    public class Taxamountfield
    {
        public string currencyField { get; set; }

        /// <summary>
        /// Amounts throughout this file are float, which keeps about seven significant digits:
        /// 1234567.89 is held as 1234567.875, so converting from decimal loses cents on large sums.
        /// </summary>
        public float amountField { get; set; }
    }

    public class Taxsubtotalsfield
    {
        public Taxableamountfield taxableAmountField { get; set; }

        public Taxamountfield1 taxAmountField { get; set; }

        /// <summary>
        /// float here but int in Taxsubtotalsfield1, so copying invoice-level values to a line
        /// subtotal needs a cast that drops the fraction: (int)1.7f gives 1.
        /// </summary>
        public float calculationSequenceNumericField { get; set; }

        public object transactionCurrencyTaxAmountField { get; set; }

        /// <summary>
        /// int, so a fractional percent cannot be stored; (int)8.5f truncates to 8.
        /// </summary>
        public int percentField { get; set; }

        public object perUnitAmountField { get; set; }

        public Taxcategoryfield taxCategoryField { get; set; }
    }

    public class Taxableamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxamountfield1
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxcategoryfield
    {
        public Taxschemefield taxSchemeField { get; set; }
    }

    public class Taxschemefield
    {
        public string nameField { get; set; }

        /// <summary>
        /// int, so a code written with leading zeros loses them: int.Parse("0015") gives 15.
        /// </summary>
        public int taxTypeCodeField { get; set; }
    }



    /// <summary>
    /// Six of the seven totals are their own currency/amount classes and chargeTotalAmountField is
    /// object; none is derived from the lines or taxes, so each must be filled and kept consistent
    /// with them by the caller.
    /// </summary>
    public class Invoicetotalsfield
    {
        public Lineextensionamountfield lineExtensionAmountField { get; set; }

        public Taxexclusiveamountfield taxExclusiveAmountField { get; set; }

        public Taxinclusiveamountfield taxInclusiveAmountField { get; set; }

        public Allowancetotalamountfield allowanceTotalAmountField { get; set; }

        public object chargeTotalAmountField { get; set; }

        public Payableroundingamountfield payableRoundingAmountField { get; set; }

        public Payableamountfield payableAmountField { get; set; }
    }

    public class Lineextensionamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxexclusiveamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxinclusiveamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Allowancetotalamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Payableroundingamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Payableamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }



    public class Documentreferencefield
    {
        public string typeField { get; set; }

        public string idField { get; set; }

        public System.DateTime issueDateField { get; set; }

        public object documentTypeField { get; set; }

        public Attachmentfield attachmentField { get; set; }
    }

    public class Attachmentfield
    {
        public string mimeCodeField { get; set; }

        public string encodingCodeField { get; set; }

        public string characterSetCodeField { get; set; }

        public string fileNameField { get; set; }

        /// <summary>
        /// The embedded document travels as a string; the mime, encoding and character set strings
        /// beside it are stored as given, and nothing here decodes or checks the content against
        /// them.
        /// </summary>
        public string embeddedDocumentBinaryObjectField { get; set; }
    }



    public class Invoicelinesfield
    {
        public int idField { get; set; }

        public Invoicedquantityfield invoicedQuantityField { get; set; }

        public Lineextensionamountfield1 lineExtensionAmountField { get; set; }

        public Allowancechargefield allowanceChargeField { get; set; }

        public Taxtotalfield taxTotalField { get; set; }

        public Itemfield itemField { get; set; }

        public Pricefield priceField { get; set; }

        public string erpCodeField { get; set; }
    }

    public class Invoicedquantityfield
    {
        public string unitCodeField { get; set; }

        /// <summary>
        /// A float quantity, where ItemListDTO uses decimal and ReqItemList int; 0.1 is held as the
        /// nearest float, slightly above 0.1.
        /// </summary>
        public float quantityField { get; set; }
    }

    public class Lineextensionamountfield1
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Allowancechargefield
    {
        public bool chargeIndicatorField { get; set; }

        public float multiplierFactorNumericField { get; set; }

        public Chargeamountfield chargeAmountField { get; set; }

        public Baseamountfield baseAmountField { get; set; }
    }

    public class Chargeamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Baseamountfield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    /// <summary>
    /// Line-level tax repeats the shape of Taxesfield but through its own numbered classes,
    /// Taxamountfield2 and Taxsubtotalsfield1, so an invoice-level tax object cannot be reused on a
    /// line.
    /// </summary>
    public class Taxtotalfield
    {
        public bool withholdingField { get; set; }

        public Taxamountfield2 taxAmountField { get; set; }

        public Taxsubtotalsfield1 taxSubTotalsField { get; set; }
    }

    public class Taxamountfield2
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxsubtotalsfield1
    {
        public Taxableamountfield1 taxableAmountField { get; set; }

        public Taxamountfield3 taxAmountField { get; set; }

        public int calculationSequenceNumericField { get; set; }

        public object transactionCurrencyTaxAmountField { get; set; }

        public int percentField { get; set; }

        public object perUnitAmountField { get; set; }

        public Taxcategoryfield1 taxCategoryField { get; set; }
    }

    public class Taxableamountfield1
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxamountfield3
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }

    public class Taxcategoryfield1
    {
        public Taxschemefield1 taxSchemeField { get; set; }
    }

    public class Taxschemefield1
    {
        public string nameField { get; set; }

        public int taxTypeCodeField { get; set; }
    }

    public class Itemfield
    {
        public string nameField { get; set; }

        public string sellersItemIdentificationField { get; set; }
    }

    public class Pricefield
    {
        public string currencyField { get; set; }

        public float amountField { get; set; }
    }



}
