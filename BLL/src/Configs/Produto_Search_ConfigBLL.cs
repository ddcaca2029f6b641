/*
 * Loads and saves the layout fields for a product search window, choosing the layout through
 * getIdeDefault on a config built for the given window type.
 */
using Entity;
using Util;
using Util.Extensions;
namespace BLL.Configs
{
    public class Produto_Search_ConfigBLL
    {
        public static Entity.Configs.Produto_Search_Config get(Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH windowsType)
        {
            Entity.Configs.Produto_Search_Config config = new Entity.Configs.Produto_Search_Config(windowsType);
            
            config.Fields = BLL.LayoutImpressaoFieldBLL.listByLayoutImpressao__Ide(config.getIdeDefault);
            return config;
        }
        public static void save(Entity.Configs.Produto_Search_Config obj)
        {
            try
            {
                // All field saves share one transaction; any failure rolls them all back and
                // rethrows.
                DALCore.Databases.DbHelper.get.BeginTransaction();

                obj.Fields.ForEach(i =>
                {
                    // Overwriting the link keeps every field attached to the layout that get
                    // reads.
                    i.LayoutImpressao__Ide = obj.getIdeDefault;
                    LayoutImpressaoFieldBLL.save(i);
                });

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
