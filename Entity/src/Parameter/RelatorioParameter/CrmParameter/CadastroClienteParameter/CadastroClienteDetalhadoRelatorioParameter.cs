/*
 * Detailed customer report parameters; the constructor forwards customer type and ordering to
 * ClienteRelatorioParameter and adds nothing.
 */
using Util.Extensions;
namespace Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter
{
    public class CadastroClienteDetalhadoRelatorioParameter : ClienteRelatorioParameter
    {
        public CadastroClienteDetalhadoRelatorioParameter(Cli_For.TIPO tipo, ClienteRelatorioParameter.ORDEM ordem) : base(tipo, ordem)
        {
        }
    }
}
