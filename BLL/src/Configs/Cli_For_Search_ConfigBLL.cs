/*
 * Loads and saves the LayoutImpressaoField list of a Cli_For_Search_Config, keyed by the layout id
 * the config object derives from the window type it was built with.
 */
namespace BLL.Configs
{
    public class Cli_For_Search_ConfigBLL
    {
        public static Entity.Configs.Cli_For_Search_Config get(Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH windowsType)
        {
            var obj = new Entity.Configs.Cli_For_Search_Config(windowsType);
            obj.Fields = LayoutImpressaoFieldBLL.listByLayoutImpressao__Ide(obj.getIdeDefault);
            return obj;
        }
        public static void save(Entity.Configs.Cli_For_Search_Config obj)
        {
            // The permission check, every field save and the log entry run inside one try; any
            // exception calls Rollback and is rethrown to the caller.
            try
            {
                BLL.CommonBLL.valPermissao(Entity.Tela.ConfigurarBuscaCliFor, Tipo.Gravar);
                DALCore.Databases.DbHelper.get.BeginTransaction();
                obj.Fields.ForEach(i =>
                {
                    // Each field is tied to the config's default layout id before it is saved,
                    // whatever id it carried before.
                    i.LayoutImpressao__Ide = obj.getIdeDefault;
                    LayoutImpressaoFieldBLL.save(i);
                });
                BLL.LogBLL.save(Tipo.Gravar, Entity.Tela.ConfigurarBuscaCliFor.logGravou("Gravou configurações da busca de clientes/fornecedores"), Entity.Tela.ConfigurarBuscaCliFor);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }
    }
}
