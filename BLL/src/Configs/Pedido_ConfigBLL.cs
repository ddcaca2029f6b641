/*
 * Keeps the order print-layout choice: one GUID setting, IdeDefault, stored as a ConfiguracaoBLL
 * row, and the LayoutImpressao field list linked to that GUID.
 */
using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
namespace BLL.Configs
{
    public class Pedido_ConfigBLL
    {
        public static Entity.Configs.Pedido_Config get()
        {
            Entity.Configs.Pedido_Config config = new Entity.Configs.Pedido_Config();
            List<Entity.Configuracao> rs = ConfiguracaoBLL.listByTela(config.TELA);
            foreach (Entity.Configuracao row in rs)
                if (row.Config.Equals(Tool.GETNAME((Guid x) => config.IdeDefault)))
                    config.IdeDefault = Guid.Parse(row.Valor);

            // If there is no stored row, or the stored GUID is empty, a new random GUID is
            // generated and Fields keeps its constructor value; that GUID is not stored until save
            // runs. Otherwise the fields of the stored layout are loaded.
            if (config.IdeDefault.Equals(Guid.Empty))
                config.IdeDefault = Guid.NewGuid();
            else
                config.Fields = BLL.LayoutImpressaoFieldBLL.listByLayoutImpressao__Ide(config.IdeDefault);
            
            return config;
        }
        public static void save(Entity.Configs.Pedido_Config obj)
        {
            try
            {
                Entity.Configuracao config = new Entity.Configuracao();
                config.Filial = Entity.Login.get.Filial.Codigo;
                config.Tela = obj.TELA;
                config.Config = Tool.GETNAME((Guid x) => obj.IdeDefault);
                config.Valor = obj.IdeDefault.ToString();
                ConfiguracaoBLL.save(config, true);

                // The GUID row is written before BeginTransaction, so only the field saves run
                // inside this transaction and are undone by Rollback.
                DALCore.Databases.DbHelper.get.BeginTransaction();
                foreach (var field in obj.Fields)
                {
                    // Each field is stamped with IdeDefault, so the saved fields belong to the
                    // layout the setting points to.
                    field.LayoutImpressao__Ide = obj.IdeDefault;
                    LayoutImpressaoFieldBLL.save(field);
                }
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
