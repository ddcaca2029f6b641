/*
 * Customers-by-telephone report parameters; the constructor forwards customer type and ordering to
 * ClienteRelatorioParameter and adds nothing.
 */
using Util.Extensions;
namespace Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter
{
    public class CadastroClientePorTelefoneRelatorioParameter : ClienteRelatorioParameter
    {
        public CadastroClientePorTelefoneRelatorioParameter(Cli_For.TIPO tipo, ClienteRelatorioParameter.ORDEM ordem) : base(tipo, ordem)
        {
        }
    }
}
