/*
 * Response to sending a movement; it relies entirely on BaseResponseScanntech for error handling.
 */
namespace ApiScanntech.Response
{
    public class MovivimientoResponse : BaseResponseScanntech
    {

    }
}
