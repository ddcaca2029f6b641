/*
 * Defines two calls of the printing service: sending a kitchen message and listing print areas.
 * Each has a service path and a relative query template that starts from the inherited
 * DefaultParameters.
 */
namespace ConstantManager.Requests.Ws
{
    public class AreaImpressaoWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/ImpressaoWS.svc/";

        public const string FunctionPrintMensagemCozinhaRequest = ServiceName + FunctionPrintMensagemCozinha;

        public const string FunctionPrintMensagemCozinha = "printMensagemCozinha";

        public const string FunctionListAreasImpressaoRequest = ServiceName + FunctionListAreasImpressao;

        public const string FunctionListAreasImpressao = "listAreasImpressao";

        /// <summary>
        /// Expands to
        /// "printMensagemCozinha?token={token}&amp;droidVersion={droidVersion}&amp;numeroMesa={numeroMesa}&amp;mensagem={mensagem}&amp;area={area}".
        /// The message key sent is "mensagem", not the constant's name.
        /// </summary>
        public const string PrintMensagemCozinhaUriTemplate = FunctionPrintMensagemCozinha + "?" + DefaultParameters + "&" + NumeroMesaParameter + "={" + NumeroMesaParameter + "}&" + MensagemCozinhaParameter + "={" + MensagemCozinhaParameter + "}&" + AreaParameter + "={" + AreaParameter + "}";

        public const string ListAreasImpressaoUriTemplate = FunctionListAreasImpressao + "?" + DefaultParameters;

        public const string NumeroMesaParameter = "numeroMesa";

        public const string MensagemCozinhaParameter = "mensagem";

        public const string AreaParameter = "area";
    }
}
