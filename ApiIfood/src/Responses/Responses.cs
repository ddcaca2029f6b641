/*
 * Types that the iFood replies are read into: token, polled event, merchant status, catalog
 * entries and the full order. Catalog responses start id and externalCode as empty strings and
 * their child lists empty. OrderResponse creates every nested part up front, so a fresh instance
 * can be walked without null checks. The classes with no members hold nothing beyond the inherited
 * toJson.
 */
using System;
using System.Collections.Generic;

namespace ApiIfood.Responses
{
    public class TokenResponse : ModelBaseIfood
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public decimal expires_in { get; set; }
    }

    public class PollingResponse : ModelBaseIfood
    {
        /// <summary>
        /// id is a Guid, the same type that AcknowledgmentRequest.createRequest takes, while
        /// correlationId is a string, the type OrderProvider places in the order path.
        /// </summary>
        public Guid id { get; set; }
        public string code { get; set; }
        public string correlationId { get; set; }
        public DateTime createdAt { get; set; }
    }

    public class AcknowledgmentResponse : ModelBaseIfood { }

    public class CancellationResponse : ModelBaseIfood { }

    public class MerchantResponse : ModelBaseIfood
    {
        public string status { get; set; }
        public string reason { get; set; }
    }

    public class CategoriaLinkResponse : ModelBaseIfood { }

    public class OptionGroupLinkResponse : ModelBaseIfood { }

    public class ProdutoResponse : ModelBaseIfood
    {
        public string id { get; set; }
        public string externalCode { get; set; }
        public string name { get; set; }
        public decimal price { get; set; }
        public string availability { get; set; }

        /// <summary>
        /// name stays null and price stays 0 until they are set.
        /// </summary>
        public ProdutoResponse()
        {
            id = externalCode = string.Empty;
        }
    }

    public class CategoriaResponse : ModelBaseIfood
    {
        public string id { get; set; }
        public string externalCode { get; set; }
        public string name { get; set; }
        public string availability { get; set; }
        /// <summary>
        /// Filled by listItensByCategoria with the category's skus; the list starts empty.
        /// </summary>
        public List<ProdutoResponse> skus { get; set; }

        public CategoriaResponse()
        {
            id = externalCode = string.Empty;
            skus = new List<ProdutoResponse>();
        }
    }

    public class OptionGroupResponse : ModelBaseIfood
    {
        public string id { get; set; }
        public string externalCode { get; set; }
        public string name { get; set; }
        public int maxQuantity { get; set; }
        /// <summary>
        /// The group's options, held as sku entries; the list starts empty.
        /// </summary>
        public List<ProdutoResponse> options { get; set; }

        public OptionGroupResponse()
        {
            id = externalCode = string.Empty;
            options = new List<ProdutoResponse>();
        }
    }

    public class OrderResponse : ModelBaseIfood
    {
        public Guid id { get; set; }
        public string reference { get; set; }
        public string shortReference { get; set; }
        public DateTime createdAt { get; set; }
        public decimal deliveryFee { get; set; }
        public Order.OrderDeliveryMethod deliveryMethod { get; set; }
        public Order.OrderCustomer customer { get; set; }
        public Order.OrderAddress deliveryAddress { get; set; }
        public List<Order.OrderItem> items { get; set; }
        public List<Order.OrderPayment> payments { get; set; }
        public List<Order.OrderBenefit> benefits { get; set; }

        /// <summary>
        /// Every nested object and list is created here, so on a fresh instance order.customer.name
        /// is an empty string, not a null reference.
        /// </summary>
        public OrderResponse()
        {
            deliveryMethod = new Order.OrderDeliveryMethod();
            customer = new Order.OrderCustomer();
            deliveryAddress = new Order.OrderAddress();
            items = new List<Order.OrderItem>();
            payments = new List<Order.OrderPayment>();
            benefits = new List<Order.OrderBenefit>();
        }
    }
}
