/*
 * Response to sending a daily closing; it adds nothing to BaseResponseScanntech's error handling.
 */
namespace ApiScanntech.Response
{
    public class CierreDiarioResponse : BaseResponseScanntech
    {


    }
}
