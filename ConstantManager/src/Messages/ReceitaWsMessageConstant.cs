/*
 * Endpoint bases for company and state-registry lookups. The CNPJ base ends in a slash, so the
 * number goes right after it. The balance endpoint ends in '?', so its parameters follow with no
 * extra separator.
 */
namespace ConstantManager.Messages
{
    public class ReceitaWsMessageConstant
    {
        public const string TOKEN_VR = "YOUR_RECEITAWS_TOKEN";
        public const string BASE_URL_RECEITAWS = "https://www.receitaws.com.br/v1/cnpj/";
        public const string BASE_URL_SINTEGRAWS = "https://www.sintegraws.com.br/api/v1/execute-api.php?plugin=ST";
        public const string BASE_URL_SINTEGRAWS_CONSULTA_SALDO = "https://www.sintegraws.com.br/api/v1/consulta-saldo.php?";
        public const string URL_RECEITA_CPF = "https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp";
    }
}
