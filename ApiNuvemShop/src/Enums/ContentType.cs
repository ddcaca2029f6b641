/*
 * Pairs each request body format with its MIME type string, kept in a Description attribute.
 */
using System.ComponentModel;

namespace ApiNuvemShop.Enums
{
    public enum ContentType
    {
        [Description("application/json")]
        ApplicationJson,

        [Description("multipart/form-data")]
        MultipartFormData
    }
}
