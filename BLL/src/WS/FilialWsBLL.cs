/*
 * Returns the Gourmet default branch, first checking that the configuration defines one, then
 * loading and validating that record.
 */
using Entity;
using BLL.Configs;
namespace BLL.WS
{
    public class FilialWsBLL
    {
        public static Filial getAndValidFilialPadraoGourmet()
        {
            Gourmet_ConfigBLL.validFilialPadraoGourmet();
            return FilialBLL.getAndValidFilial(Login.get.Gourmet.FilialPadrao);
        }
    }
}
