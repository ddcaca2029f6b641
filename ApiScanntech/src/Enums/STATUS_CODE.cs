namespace ApiScanntech.Enums
{
    /// <summary>
    /// Values equal the HTTP status numbers, so a numeric status casts straight to a member. 208
    /// still means success, but for a call already made before.
    /// </summary>
    public enum STATUS_CODE
    {
        // Ok
        OK = 200,

        // CÓDIGO 200 PERO MÉTODO ANTERIORMENTE YA INVOCADO
        ALREADY_REPORTED = 208,

        // No se informaron los datos necesarios para processar el request o bien ocurrió alguno de los errores de datos indicados en el punto 3.
        BAD_REQUEST = 400,

        // El access token sea incorrecto.
        UNAUTHORIZED = 401,

        // Error interno del servidor que procesa los pedidos. 
        INTERNAL_SERVER_ERROR = 500
    }
}
