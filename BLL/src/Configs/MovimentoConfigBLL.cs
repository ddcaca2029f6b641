/*
 * Edits and persists the LayoutImpressaoField list held in a MovimentoConfig. A grid row
 * validation handler stamps each row and adds new ones to the config, del flags fields, get loads
 * the list for a window type, and the two save methods write every field in a single transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL.Configs
{
    public class MovimentoConfigBLL
    {
        /// <summary>
        /// row must be an Entity.LayoutImpressaoField, otherwise the cast gives null and the next
        /// assignment throws. Grupo, the layout id and Linha = 1 are set before isValid runs.
        /// </summary>
        public static void validateAndAddField(Entity.Configs.MovimentoConfig obj, object row, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            var field = (row as Entity.LayoutImpressaoField);
            field.Grupo = Entity.LayoutImpressao.GRUPO.Movimento.toInt();
            field.LayoutImpressao__Ide = obj.getIdeDefault();
            field.Linha = 1;
            LayoutImpressaoFieldBLL.isValid(field);
            // Only the grid's new-item row is added to obj, so validating an existing row does not
            // add it a second time.
            if (e.RowHandle.Equals(DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)) obj.addFieldItem(field);
        }
        public static void del(Entity.Configs.MovimentoConfig obj, List<Guid> ides)
        {
            // Fields are not taken out of the list but flagged _removed, so the next save still
            // passes them to LayoutImpressaoFieldBLL.save carrying that status.
            foreach (var item in obj.Fields.Where(i => ides.Contains(i.Ide))) item.Status = Util.Enumerators.Registro.Status._removed.toInt();
        }
        public static Entity.Configs.MovimentoConfig get(Entity.Configs.MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG windowsType)
        {
            var obj = new Entity.Configs.MovimentoConfig(windowsType);
            obj.Fields = LayoutImpressaoFieldBLL.listByLayoutImpressao__Ide(obj.getIdeDefault());
            return obj;
        }
        public static void saveTransaction(Entity.Configs.MovimentoConfig obj)
        {
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();
                obj.Fields.ForEach(i =>
                {
                    i.LayoutImpressao__Ide = obj.getIdeDefault();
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

        public static void saveTransactionSaidasView(Entity.Configs.MovimentoConfig obj)
        {
            // The permission is checked before the transaction starts, so a refusal throws without
            // reaching Rollback. The log entry is written inside the transaction and is rolled
            // back together with the fields.
            BLL.CommonBLL.valPermissao(Entity.Tela.SaidasViewConfig, Tipo.Gravar);
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();
                obj.Fields.ForEach(i =>
                {
                    i.LayoutImpressao__Ide = obj.getIdeDefault();
                    LayoutImpressaoFieldBLL.save(i);
                });
                BLL.LogBLL.save(Tipo.Gravar, Entity.Tela.SaidasViewConfig.logGravou("SaidasViewConfig"), Entity.Tela.SaidasViewConfig);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch(Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }
    }
}
