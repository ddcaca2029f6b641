/*
 * Shapes of the parts of an iFood order reply: delivery method, customer, address, items with
 * sub-items, payments and benefits. Most classes start their strings and lists empty, so a fresh
 * instance can be read without null checks; numeric fields default to 0. The nested enums pair
 * member names with Description texts for the matching string fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ApiIfood.Responses.Order
{
    public class OrderDeliveryMethod
    {
        public enum MODE
        {
            [Description("DEFAULT")]
            DEFAULT,
            [Description("PICK_UP")]
            PICK_UP
        }

        public enum DELIVERED_BY
        {
            [Description("IFOOD")]
            IFOOD,
            [Description("MERCHANT")]
            MERCHANT
        }

        public string mode { get; set; }
        public string deliveredBy { get; set; }

        public OrderDeliveryMethod()
        {
            mode = deliveredBy = string.Empty;
        }
    }

    public class OrderCustomer
    {
        /// <summary>
        /// uuid is a Guid, so a fresh customer holds Guid.Empty.
        /// </summary>
        public Guid uuid { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string taxPayerIdentificationNumber { get; set; }

        public OrderCustomer()
        {
            name = phone = taxPayerIdentificationNumber = string.Empty;
        }
    }

    public class OrderAddress
    {
        public string streetName { get; set; }
        public string streetNumber { get; set; }
        public string complement { get; set; }
        public string neighborhood { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string postalCode { get; set; }
        public string reference { get; set; }

        public OrderAddress()
        {
            streetName = streetNumber = complement = neighborhood = city = state = postalCode = reference = string.Empty;
        }
    }

    /// <summary>
    /// Unlike OrderItem, this class has no constructor, so its strings start null.
    /// </summary>
    public class OrderSubItem
    {
        public string externalCode { get; set; }
        public string name { get; set; }
        public decimal quantity { get; set; }
        public decimal price { get; set; }
        public decimal totalPrice { get; set; }
    }

    public class OrderItem
    {
        public string externalCode { get; set; }
        public string name { get; set; }
        public string observations { get; set; }
        public decimal quantity { get; set; }
        public decimal price { get; set; }
        public decimal discount { get; set; }
        public decimal totalPrice { get; set; }
        public List<OrderSubItem> subItems { get; set; }

        public OrderItem()
        {
            observations = string.Empty;
            subItems = new List<OrderSubItem>();
        }
    }

    public class OrderPayment
    {
        public string code { get; set; }
        public string name { get; set; }
        public bool prepaid { get; set; }
        public decimal value { get; set; }
        public decimal changeFor { get; set; }

        /// <summary>
        /// Paid in the app; every other payment is taken on delivery by its code.
        /// </summary>
        public bool isIfoodOnline() => prepaid || code == Enums.PAYMENT.IFOOD_ONLINE.ToString();
        /// <summary>
        /// Every check except isIfoodOnline requires prepaid to be false, so a prepaid payment with
        /// code DIN counts only as online. A code outside the listed ones matches none of the four
        /// checks.
        /// </summary>
        public bool isCashOffline() => !prepaid && code == Enums.PAYMENT.DIN.ToString();
        public bool isCreditOffline() => !prepaid && code == Enums.PAYMENT.CRE.ToString();
        /// <summary>
        /// Debit covers three codes: any one of RED, BANRD or GER_DC, with prepaid false, returns
        /// true.
        /// </summary>
        public bool isDebitOffline() => !prepaid && (code == Enums.PAYMENT.RED.ToString() || code == Enums.PAYMENT.BANRD.ToString() || code == Enums.PAYMENT.GER_DC.ToString());
    }

    public class OrderBenefit
    {
        public enum TARGET
        {
            /// <summary>
            /// RESTAURANT carries the description CART rather than its own name, while
            /// DELIVERY_FEE's description equals its name.
            /// </summary>
            [Description("CART")]
            RESTAURANT,
            [Description("DELIVERY_FEE")]
            DELIVERY_FEE
        }

        public decimal value { get; set; }
        public string target { get; set; }
        /// <summary>
        /// Holds the amounts under IFOOD and MERCHANT; it starts as an empty object, so both read
        /// 0.
        /// </summary>
        public SponsorshipValues sponsorshipValues { get; set; }

        public OrderBenefit()
        {
            sponsorshipValues = new SponsorshipValues();
        }
    }

    public class SponsorshipValues
    {
        public decimal IFOOD { get; set; }
        public decimal MERCHANT { get; set; }
    }
}
