/*
 * Lists sold product lines that carry a positive Valor_Outro for one branch and date range, for
 * the report rows of RelVendasPorAcrescimo. The method fills the DAL's select, join, where and
 * parameter list as SQL text and SqlParameter objects, then appends optional filters before
 * calling listJoin. After the query, the product grades referenced by the rows are loaded in one
 * batch and attached to the matching rows.
 */
using DAL.Reports;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelVendasComAcrescimoBLL
    {
        /// <summary>
        /// Parameter must supply ReportBase with Filial and DateRange, plus Operacao, Vendedor and
        /// Motivo objects, since each is dereferenced without a null check.
        /// </summary>
        public static List<RelVendasPorAcrescimo> list(RelVendasPorProdutoComAcrescimoParameter parameter)
        {
            RelVendasPorAcrescimoDAL db = new RelVendasPorAcrescimoDAL();
            // Columns come from the movement, product line, product and seller tables, plus every
            // field of the motive table so listJoin can fill the motive on each row.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Data) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @",
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.Valor_Outro) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.Valor_Unit) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.Valor_Final) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.ProdutoGrade__Ide) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.VendedorDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.VendedorDR.Codigo) + @",
                           " + db.tbl.MotivoDR.allFields() + @"
                           ";
            // All joins are LEFT, but the where clause compares Valor_Outro from the product-line
            // table, so movements without a product line drop out because a NULL comparison is
            // never true.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Vendedor__Ide, () => db.tbl.VendedorDR.Ide) + @"
                          " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MotivoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.MotivoDescontoAcrescimo__Ide, () => db.tbl.MotivoDR.Ide) + @"
                         ";
            // The date filter and its two parameters are paired by the "IN" and "FN" suffixes;
            // changing one side without the other breaks the pairing.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Entity.Movimento_Produto.listTipoEntradaSaida()) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                          " + SqlFilter.greater(() => db.tbl.MovimentoProdutoDR.Valor_Outro) + @"
                          ";
            // Fixed filters: only effected, not reversed, non-inactive outgoing movements whose
            // Valor_Outro is greater than 0. Dates are cut to their Date part, so a range from 1
            // to 31 passes both days as midnight values to betweenOnlyDate.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), System.Data.SqlDbType.VarChar, Entity.Operacao.TIPO.Saída.toStringDescription()) ,
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.Valor_Outro), System.Data.SqlDbType.Float, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.INATIVO.toInt())
            };

            // A zero code means no operation was chosen, so the filter is skipped.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }

            // The test reads the seller's Codigo, while the filter and parameter use the seller's
            // Ide.
            if (parameter.Vendedor.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.VendedorDR.Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.VendedorDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // An empty motive Ide leaves every motive, including rows with no motive, in the
            // result.
            if (parameter.Motivo.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MotivoDR.Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MotivoDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Motivo.Ide));
            }

            // Each row's Produto.SelectedGrade holds only the grade Ide read from
            // ProdutoGrade__Ide at this point.
            List<RelVendasPorAcrescimo> list = db.listJoin();

            if (list.Any(i => i.Produto.SelectedGrade.Ide.isNotEmpty()))
            {
                // Grades are fetched once for the distinct Ides, so ten rows sharing two grades
                // cost one call returning two grades.
                List<Entity.ProdutoGrade> grades = BLL.ProdutoGradeBLL.listByIde(list.Select(i => i.Produto.SelectedGrade.Ide).Distinct().ToList());

                // Each loaded grade replaces the Ide-only grade on every row with the same Ide;
                // rows whose Ide is not returned keep the object from the query.
                foreach (Entity.ProdutoGrade pg in grades)
                    foreach (RelVendasPorAcrescimo i in list.Where(i => i.Produto.SelectedGrade.Ide.Equals(pg.Ide)))
                        i.Produto.SelectedGrade = pg;
            }

            return list;
        }
    }
}
