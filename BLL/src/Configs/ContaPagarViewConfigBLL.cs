/*
 * Saves every field of a MovimentoConfig in one database transaction, first pointing each field at
 * the config's default layout id. It then commits and logs, and an exception from any step rolls
 * the transaction back and is rethrown.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class ContaPagarViewConfigBLL
    {
        public static void saveTransaction(MovimentoConfig obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                obj.Fields.ForEach(i =>
                {
                    i.LayoutImpressao__Ide = obj.getIdeDefault();
                    LayoutImpressaoFieldBLL.save(i);
                });

                DbHelper.get.Commit();
                LogBLL.save(Tipo.Gravar, Tela.ContaPagarViewConfig.logGravou("Gravado com sucesso!"), Tela.ContaPagarViewConfig);
            }
            catch (Exception ex)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
    }
}
