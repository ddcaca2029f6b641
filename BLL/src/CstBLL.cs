/*
 * Validates, saves and queries CST/CSOSN tax code records through CstDAL. save runs isValid,
 * stamps DataAlteracao unless the login is a sync bridge, then inserts or updates depending on
 * whether valNotExists finds a row with the same Ide. getListCstFromMovimento collects the
 * distinct CST and CSOSN codes from a movement's products and hands them to listJoinClasseImposto,
 * which loads the matching non-deleted records with their tax class joined. Each method builds a
 * fresh CstDAL and sets its query properties before the final call.
 */
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class CstBLL
    {
        public static void isValid(Cst obj)
        {
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Informe uma Ide");
            if (obj.Codigo.isEmpty())
                throw new ExceptionFP("Informe o código da CST ou CSOSN");
            // A Tipo equal to NENHUM counts as unset and is rejected.
            if (obj.Tipo.Equals(Cst.TIPO_CST.NENHUM.toInt()))
                throw new ExceptionFP("Informe um tipo de CST válido");
        }

        public static bool valNotExists(Cst obj)
        {
            CstDAL db = new CstDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };

            // True when no row has this Ide, which makes save insert rather than update.
            return db.notExists();
        }

        public static void save(Cst obj)
        {
            isValid(obj);
            // For sync bridge logins DataAlteracao keeps whatever value the incoming object
            // carries.
            if(!Entity.Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            var db = new CstDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        internal static void updateClasseImpostoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new DAL.CstDAL();
            // Rewrites ClasseImposto__Ide from ideAntigo to ideNovo on every CST row that
            // references it; the "old" suffix gives the filter parameter a name distinct from the
            // new-value parameter on the same column.
            db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide) ?? "";
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide, "old") + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ClasseImposto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ClasseImposto__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        public static List<Cst> listJoinClasseImposto(List<string> listCst)
        {
            var db = new CstDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.ClasseImpostoDR.allFields();
            // The left outer join keeps CSTs that have no tax class.
            db.join = DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_OUTER, db.tbl.ClasseImpostoDR.TABLE_ALIAS, () => db.tbl.ClasseImposto__Ide, () => db.tbl.ClasseImpostoDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            // Keeps only rows whose Status is not EXCLUIDO and whose Codigo is in listCst.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")" + "  AND (" + DALCore.Databases.SqlRecords.SqlFilter.inForString(() => db.tbl.Codigo, listCst) + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt())
            };
            return db.listJoin();
        }

        public static List<Cst> getListCstFromMovimento(Movimento mov)
        {
            var lstCst = new List<Cst>();
            // Each GroupBy removes duplicates within its own group only, so a code present both as
            // ICMS_CST and as CSOSN appears twice; for example CSTs "00","00","20" plus CSOSN
            // "101" give "00","20","101".
            var listGroupCst = mov.ProdutosOnlyEntradaSaida.Where(i => i.ICMS_CST.isNotEmpty()).Select(i => i.ICMS_CST).Select(i => i).GroupBy(i => i).Select(grp => grp.Key).ToList();
            listGroupCst.AddRange(mov.ProdutosOnlyEntradaSaida.Where(i => i.CSOSN.isNotEmpty()).Select(i => i.CSOSN).Select(i => i).GroupBy(i => i).Select(grp => grp.Key).ToList());
            // With no codes the query is skipped and an empty list is returned.
            if (listGroupCst.Any())
            {
                lstCst = listJoinClasseImposto(listGroupCst);
                // A CST whose CstMov is empty falls back to its own Codigo.
                lstCst.ForEach(i => i.CstMov = i.CstMov.isEmpty() ? i.Codigo : i.CstMov);
            }

            return lstCst;
        }
    }
}
