/*
 * Defines six promotion types with explicit numeric values from zero to five.
 */
namespace ApiScanntech.Enums
{
    public enum TIPO_PROMOCION
    {
        LLEVA_PAGA = 0,
        PRECIO_FIJO = 1,
        DESCUENTO_VARIABLE = 2,
        DESCUENTO_FIJO = 3,
        ADICIONAL_DESCUENTO = 4,
        ADICIONAL_REGALO = 5
    }
}
