/*
 * Each member stores a MIME type string in its Description attribute, separate from its numeric
 * value, which runs from 0 to 2.
 */
using System.ComponentModel;

namespace ApiPlugNotas.Enums
{
    public enum CONTENT_TYPE
    {
        [Description("application/json")]
        APPLICATION_JSON = 0,
        [Description("multipart/form-data")]
        MULTIPART_FORM_DATA = 1,
        [Description("text/plain")]
        TEXT_PLAIN = 2
    }
}
