using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the print layouts (tickets, kitchen, receivables) and their fields.
    /// </summary>
    public class LayoutImpressaoBLL
    {
        public static void isValid(LayoutImpressao o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Nome.isEmpty()) throw new ExceptionFP("Nome é obrigatório.");
        }

        public static bool valNotExists(Guid ide)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void save(LayoutImpressao obj)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);

            foreach (LayoutImpressaoField field in obj.Fields)
            {
                field.LayoutImpressao__Ide = obj.Ide;
                LayoutImpressaoFieldBLL.save(field);
            }
        }

        /// <summary>
        /// Saves the layout with its fields in one transaction.
        /// </summary>
        public static void saveTransaction(LayoutImpressao obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The layout with its fields, or an empty layout.
        /// </summary>
        public static LayoutImpressao get(Guid ide)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            LayoutImpressao obj = db.get();
            if (obj.Ide.isNotEmpty())
                obj.Fields = LayoutImpressaoFieldBLL.listByLayoutImpressao__Ide(obj.Ide);
            return obj;
        }

        public static byte[] getImgCabecalho(Guid ide) => get(ide).FotoCabecalho ?? new byte[0];

        public static byte[] getImgRodape(Guid ide) => get(ide).FotoRodape ?? new byte[0];

        /// <summary>
        /// The layouts changed in the sync window, with all their fields.
        /// </summary>
        public static List<LayoutImpressao> listAllBridge()
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            List<LayoutImpressao> lista = db.list();
            if (lista.Any()) LayoutImpressaoFieldBLL.fillListByBridge(lista);
            return lista;
        }
    }
}
