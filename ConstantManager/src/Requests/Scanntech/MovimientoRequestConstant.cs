/*
 * Holds an API base path that begins and ends with "/".
 */
namespace ConstantManager.Requests.Scanntech
{
    public class MovimientoRequestConstant
    {
        public const string BasePath = "/api-minoristas/api/";
    }
}
