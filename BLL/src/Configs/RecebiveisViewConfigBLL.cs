/*
 * Saves the print-layout fields of the receivables view inside one DbHelper transaction. Every
 * field gets the same default Ide from the config before its save. Any exception rolls back all
 * fields and is rethrown.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using Util.Extensions;

namespace BLL.Configs
{
    public class RecebiveisViewConfigBLL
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
                // The log is written only after Commit, so it records a save that has already been
                // stored.
                LogBLL.save(Tipo.Gravar, Tela.RecebiveisViewConfig.logGravou("Gravado com sucesso!"), Tela.RecebiveisViewConfig);
            }
            catch (System.Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
    }
}
