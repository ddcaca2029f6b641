/*
 * Holds query keys and marker strings for this namespace's requests. DefaultParameters joins the
 * two token keys into "ApplicationToken={ApplicationToken}&CompanyToken={CompanyToken}".
 */
namespace ConstantManager.Requests.Mercos
{
    public class MercosRequestConstantBase
    {
        public const string ApplicationToken = "ApplicationToken";

        public const string CompanyToken = "CompanyToken";

        public const string DefaultParameters = ApplicationToken + "={" + ApplicationToken + "}&" + CompanyToken + "={" + CompanyToken + "}";

        public const string SistemaEmManutencao = "Sistema em manutenção";

        public const string MeusPedidosIdMercos = "MeusPedidosID";

        /// <summary>
        /// An upper-case marker value, not display text.
        /// </summary>
        public const string MeusPedidosLimitouRegistros = "MEUSPEDIDOS_LIMITOU_REGISTROS";
    }
}
