/*
 * Holds Portuguese texts for a company lookup by CNPJ: a missing CNPJ, state or token, an invalid
 * token, exhausted credits, and an unstable source site.
 */
namespace ConstantManager.Exceptions
{
    public class ReceitaWsExceptionConstant
    {
        public const string INFORME_CNPJ = "Informe um CNPJ.";
        public const string INFORME_UF = "Informe uma UF.";
        public const string INFORME_TOKEN = "Informe um Token.";
        public const string TOKEN_INVALIDO = "Token inválido.";
        public const string CREDITOS_ACABARAM = "Os créditos contratados acabaram.";
        public const string NAO_FOI_POSSIVEL_CAPTURAR_DADOS = "Site da Receita esta com instabilidade.";
    }
}
