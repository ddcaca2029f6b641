/*
 * Declares the enumerations used across the client: HTTP status codes, request kinds, payment
 * method codes, availability states and cancellation reasons. STATUS_CODE and CANCELLATION pin
 * explicit numbers, while the others number their members from zero in declared order. Description
 * attributes attach a text to each payment, availability and cancellation member. For payment and
 * availability that text repeats the member name, and for cancellation it is a Portuguese label.
 */
using System.ComponentModel;

namespace ApiIfood.Enums
{
    /// <summary>
    /// Each member equals its HTTP status number, so casting an int status such as 404 yields
    /// NOT_FOUND. An unlisted code such as 302 still casts, but to an unnamed value.
    /// </summary>
    public enum STATUS_CODE
    {
        OK                      = 200,
        CREATE                  = 201,
        ACCEPTED                = 202,
        BAD_REQUEST             = 400,
        UNAUTHORIZED            = 401,
        FORBIDDEN               = 403,
        NOT_FOUND               = 404,
        TOO_MANY_REQUEST        = 429,
        INTERNAL_SERVER_ERROR   = 500,
        SERVICE_UNAVAILABLE     = 503
    }

    public enum REQUEST_TYPE
    {
        /// <summary>
        /// As the sole member with no explicit value, it is 0.
        /// </summary>
        POST_CREDENCIAIS_FOR_TOKEN
    }

    /// <summary>
    /// Members have implicit integers, so inserting or reordering members shifts their values, and
    /// any stored or sent number would no longer match.
    /// </summary>
    public enum PAYMENT
    {
	    [Description("IFOOD_ONLINE")]
	    IFOOD_ONLINE,
	    [Description("DIN")]
	    DIN,
	    [Description("BANRC")]
	    BANRC,
	    [Description("CRE")]
	    CRE,
	    [Description("DNREST")]
	    DNREST,
	    [Description("GER_CC")]
	    GER_CC,
	    [Description("GOODC")]
	    GOODC,
	    [Description("NUGO")]
	    NUGO,
	    [Description("RAM")]
	    RAM,
	    [Description("RDREST")]
	    RDREST,
	    [Description("REC")]
	    REC,
	    [Description("RHIP")]
	    RHIP,
	    [Description("VERDEC")]
	    VERDEC,
	    [Description("VSREST")]
	    VSREST,
	    [Description("BANRD")]
	    BANRD,
	    [Description("GER_CT")]
	    GER_CT,
	    [Description("GER_DC")]
	    GER_DC,
	    [Description("MEREST")]
	    MEREST,
	    [Description("RED")]
	    RED,
	    [Description("VIREST")]
	    VIREST
    }
}

namespace ApiIfood.Enums
{
    /// <summary>
    /// By declaration order, AVAILABLE is 0 and UNAVAILABLE is 1.
    /// </summary>
    public enum AVAILABILITY
    {
        [Description("AVAILABLE")]
        AVAILABLE,
        [Description("UNAVAILABLE")]
        UNAVAILABLE
    }

    /// <summary>
    /// Cancellation reasons; the numbers are the codes the service takes, and the local cancellation
    /// reasons are numbered alike.
    /// </summary>
    public enum CANCELLATION
    {
        /// <summary>
        /// The label text keeps accents, so ITEM_INDISPONIVEL reads Item indisponível.
        /// </summary>
        [Description("Problemas de sistema")]
        PROBLEMAS_DE_SISTEMA = 501,
        [Description("Pedido em duplicidade")]
        PEDIDO_EM_DUPLICIDADE = 502,
        [Description("Item indisponível")]
        ITEM_INDISPONIVEL = 503,
        [Description("Restaurante sem motoboy")]
        RESTAURANTE_SEM_MOTOBOY = 504,
        [Description("Cardápio desatualizado")]
        CARDAPIO_DESATUALIZADO = 505,
        [Description("Pedido fora da área de entrega")]
        PEDIDO_FORA_DA_AREA_DE_ENTREGA = 506,
        [Description("Cliente golpista / trote")]
        CLIENTE_GOLPISTA_TROTE = 507,
        [Description("Fora do horário do delivery")]
        FORA_DO_HORARIO_DO_DELIVERY = 508,
        [Description("Dificuldades internas do restaurante")]
        DIFICULDADES_INTERNAS_DO_RESTAURANTE = 509
    }
}
