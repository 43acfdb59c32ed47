/*
 * Holds one shipment record for an item line, with every member optional: ids are Nullable<int>
 * and the rest are strings, so an unset member reads null rather than 0. Each property reads and
 * writes its own private field unchanged.
 */
using System;

namespace service.netsis.britevan.api.order.dto
{
    public class ShipmentInfoDTO
    {

        /// <summary>
        /// Nullable&lt;int&gt; ids top out at int.MaxValue, 2147483647, while ReqShipmentInfo uses
        /// long; a checked cast of 3000000000L into this type throws OverflowException.
        /// </summary>
        private Nullable<int> idField;

        private Nullable<int> itemIdField;

        private string campaignNumberField;

        /// <summary>
        /// Status and method are strings here but byte in ReqShipmentInfo; byte.TryParse returns
        /// false for "abc" or "256", which gives a non-throwing check before copying across.
        /// </summary>
        private string campaignNumberStatusField;

        private string shipmentCodeField;

        /// <summary>
        /// shipmentCompanyId is nullable here but a plain long in ReqShipmentInfo, so null must
        /// become a value, e.g. via ?? 0, when copying.
        /// </summary>
        private Nullable<int> shipmentCompanyIdField;

        private string shipmentMethodField;

        /// <summary>
        /// trackingNumber is a string, so any leading zeros survive unchanged.
        /// </summary>
        private string trackingNumberField;

        private string trackingNumberStatusField;

        public Nullable<int> id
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

        public Nullable<int> itemId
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

        public string campaignNumberStatus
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

        public Nullable<int> shipmentCompanyId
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

        public string shipmentMethod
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
}
