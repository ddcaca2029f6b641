/*
 * Enumerates two request content types, each tagged with its MIME string through a Description
 * attribute.
 */
using System.ComponentModel;
using Util.Extensions;

namespace ApiImendes.Enums
{
    public enum ContentType
    {
        [Description("application/json")]
        ApplicationJson,
        [Description("multipart/form-data")]
        MultipartFormData,
    }
}
