/*
 * Customers-by-city report parameters; only the customer type and ordering are forwarded to
 * ClienteRelatorioParameter.
 */
namespace Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter
{
    public class CadastroClientePorCidadeRelatorioParameter : ClienteRelatorioParameter
    {
        public CadastroClientePorCidadeRelatorioParameter(Cli_For.TIPO tipo, ClienteRelatorioParameter.ORDEM ordem) : base(tipo, ordem)
        {
        }
    }
}
