/*
 * Lists report rows for Venda movements whose status is not Inactive, whose MovimentoEmprestimo is
 * of type Medicao and whose product line has type MedicaoReal. The list can be narrowed to one
 * MovimentoEmprestimo id and is sorted by DataAcerto.
 */
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Data;
using DAL.RelatorioDAL;
using System.Data.SqlClient;
using Util.Enumerators;
using Util.Extensions;
using DAL.DataRecords.RelatorioDR;
using DALCore.Databases.SqlRecords;

namespace BLL.Reports
{
    public class EmprestimoMedicaoNotaRelatorioBLL
    {
        /// <summary>
        /// The where clause opens a parenthesis that only the final inForString append closes,
        /// after the optional Sequencia filter. Any new condition must be added before that last
        /// append.
        /// </summary>
        public static List<EmprestimoMedicaoNotaRelatorio> list(EmprestimoParameterMedicaoNota parameter)
        {
            var db = new EmprestimoMedicaoNotaRelatorioDAL();

            // Product types accepted by the IN filter; it holds only MedicaoReal.
            List<string> legados = new List<string>()
            {
                Movimento_Produto.TIPO.MedicaoReal.toStringDescription()
            };

            db.select = db.tbl.selectFields();
            db.join = db.tbl.joinFields();
            db.where = $@"({SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao)} AND 
                           {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                           {SqlFilter.equal(() => db.tbl.MovimentoEmprestimoDR.Tipo)}
                           ";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Operacao.TIPO.Venda.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoEmprestimoDR.Tipo), SqlDbType.Int, MovimentoEmprestimo.TIPO.Medicao.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.Inativo.toInt())
            };

            // A Sequencia greater than zero restricts the list to that one MovimentoEmprestimo Id;
            // zero or less lists all of them.
            if (parameter.Sequencia.isGreaterThanZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.MovimentoEmprestimoDR.Id)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoEmprestimoDR.Id), SqlDbType.Int, parameter.Sequencia));
            }

            db.where += $" AND {SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, legados)})";

            // Falls back to an empty order string if the helper returns null.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.MovimentoEmprestimoDR.DataAcerto) ?? "";

            return db.listJoinOrderBy();
        }
    }
}
