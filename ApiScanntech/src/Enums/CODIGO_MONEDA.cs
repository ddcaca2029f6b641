/*
 * Currency codes; the integer value of BRL is sent as text in movement requests.
 */
namespace ApiScanntech.Enums {
    public enum CODIGO_MONEDA {
        BRL = 986
    }
}
