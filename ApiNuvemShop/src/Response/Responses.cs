/*
 * Shapes that the NuvemShop store API replies are read into, with Newtonsoft attributes naming
 * each JSON field. Most derive from BaseResponse, which adds a record count that is not taken from
 * the JSON body, on top of the shared ModelBaseNuvemShop base. Nested parts, such as customer
 * addresses, and the error body are plain classes. Product variants and customer addresses are
 * created in constructors and stay empty when the reply has no such field, while product
 * categories, product images and category subcategories stay null unless the reply fills them.
 */
using System.Collections.Generic;
using ApiNuvemShop.Model;
using Newtonsoft.Json;

namespace ApiNuvemShop.Response
{
    /// <summary>
    /// JsonIgnore keeps deserialization from touching itemsTotal, so it is 0 until set separately.
    /// </summary>
    public class BaseResponse : ModelBaseNuvemShop
    {
        /// <summary>
        /// Total of records of a paged list, from the x-total-count header.
        /// </summary>
        [JsonIgnore]
        public int itemsTotal { get; set; }
    }

    /// <summary>
    /// Error body of a failed call; it has no base type, so it has neither the base Id nor
    /// itemsTotal.
    /// </summary>
    public class ErrorResponse
    {
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("description")]
        public string description { get; set; }
    }

    /// <summary>
    /// UserId is a string here, unlike the int ids used for products and categories.
    /// </summary>
    public class TokenResponse : BaseResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }
    }

    public class CategoryResponse : BaseResponse
    {
        [JsonProperty("name")]
        public Language Name { get; set; }

        /// <summary>
        /// Nullable, so a top-level category reads as null, matching how CategoryRequest.Parent is
        /// sent.
        /// </summary>
        [JsonProperty("parent")]
        public int? Parent { get; set; }

        /// <summary>
        /// Only the ids of the child categories, not nested objects.
        /// </summary>
        [JsonProperty("subcategories")]
        public List<int> Subcategories { get; set; }
    }

    public class ProductVariantResponse : BaseResponse
    {
        [JsonProperty("product_id")]
        public int ProductId { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// Nullable, so a null stock in the reply stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("stock")]
        public decimal? Stock { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("barcode")]
        public string Barcode { get; set; }
    }

    public class ProductImageResponse : BaseResponse
    {
        [JsonProperty("product_id")]
        public int ProductId { get; set; }

        [JsonProperty("src")]
        public string Src { get; set; }

        [JsonProperty("position")]
        public int Position { get; set; }
    }

    public class ProductResponse : BaseResponse
    {
        [JsonProperty("name")]
        public Language Name { get; set; }

        /// <summary>
        /// Full category objects here, while ProductRequest sends categories as plain int ids.
        /// </summary>
        [JsonProperty("categories")]
        public List<CategoryResponse> Categories { get; set; }

        [JsonProperty("variants")]
        public List<ProductVariantResponse> Variants { get; set; }

        [JsonProperty("images")]
        public List<ProductImageResponse> Images { get; set; }

        /// <summary>
        /// Only Variants is created, so code reading Categories or Images must allow for null.
        /// </summary>
        public ProductResponse()
        {
            Variants = new List<ProductVariantResponse>();
        }
    }

    /// <summary>
    /// Plain nested class with no base, used in the shown code only as an element of
    /// CustomerResponse.Addresses.
    /// </summary>
    public class CustomerAddressResponse
    {
        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("province")]
        public string Province { get; set; }

        [JsonProperty("zipcode")]
        public string Zipcode { get; set; }

        [JsonProperty("floor")]
        public string Floor { get; set; }

        [JsonProperty("locality")]
        public string Locality { get; set; }
    }

    public class CustomerResponse : BaseResponse
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("identification")]
        public string Identification { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        /// <summary>
        /// The Biling_ properties keep that spelling in C#, but the attributes map them to the
        /// billing_ JSON fields.
        /// </summary>
        [JsonProperty("billing_address")]
        public string Biling_address { get; set; }

        [JsonProperty("billing_number")]
        public string Biling_number { get; set; }

        [JsonProperty("billing_floor")]
        public string Biling_floor { get; set; }

        [JsonProperty("billing_locality")]
        public string Biling_locality { get; set; }

        [JsonProperty("billing_zipcode")]
        public string Biling_zipcode { get; set; }

        [JsonProperty("billing_city")]
        public string Biling_city { get; set; }

        [JsonProperty("billing_province")]
        public string Biling_province { get; set; }

        [JsonProperty("addresses")]
        public List<CustomerAddressResponse> Addresses { get; set; }

        /// <summary>
        /// Addresses starts empty, so a reply without an addresses field gives an empty list.
        /// </summary>
        public CustomerResponse()
        {
            Addresses = new List<CustomerAddressResponse>();
        }
    }
}
