/*
 * Returns the Gourmet default customer, first checking that the configuration defines one, then
 * loading and validating that record.
 */
using Entity;
using BLL.Configs;
namespace BLL.WS
{
    public class CliForWsBLL
    {
        public static Cli_For getAndValidClientePadraoGourmet()
        {
            Gourmet_ConfigBLL.validClientePadraoGourmet();
            return Cli_ForBLL.getAndValidCliFor(Login.get.Gourmet.ClientePadrao);
        }
    }
}
