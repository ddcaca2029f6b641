/*
 * Declares response format choices and an empty abstract model base inheriting the JSON helpers.
 */
using ApiImendes.Enums;
using Util.Extensions;

namespace ApiImendes.Models
{
    public enum ResponseType
    {
        Json, Csv, Xml
    }

    public abstract class BaseEntity : ModelBaseImendes
    {
    }
}
