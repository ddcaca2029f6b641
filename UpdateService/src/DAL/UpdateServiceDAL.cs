using BLL;
using Entity;

namespace UpdateService.DAL
{
    /// <summary>
    /// The database reads and writes of UpdateService, done by the system's BLL.
    /// </summary>
    public class UpdateServiceDAL
    {
        /// <summary>
        /// Serial of the ERP key of the lowest branch, as no branch is logged in here.
        /// </summary>
        public static string getMibeVioSerialUnknownFilial() => KeysBLL.getMibeVioSerialUnknownFilial().Serie;

        public static int getDbVersion() => VersionBLL.getLastVersionDB;

        /// <summary>
        /// Stored as "True" or "False" under Filial 0, screen GERAL, key AutoUpdate, where
        /// ConfiguracaoBLL.getAutoUpdate reads it.
        /// </summary>
        public static void setAutoUpdate(bool value) => ConfiguracaoBLL.save(new Configuracao { Filial = 0, Tela = "GERAL", Config = "AutoUpdate", Valor = value.ToString() });
    }
}
