/*
 * Empty response base that gives TributosResponse the ModelBaseImendes JSON helpers.
 */
using Util.Extensions;

namespace ApiImendes.Models
{
    public class BaseResponse : ModelBaseImendes
    {
    }
}
