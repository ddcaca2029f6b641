/*
 * Builds and runs the query for the pending-loan report, filling a parameterized WHERE clause over
 * movement, product-movement and product columns from a RelEmprestimoParameter, and returns
 * RelEmprestimoPendente rows ordered by movement date. The fixed conditions and their parameters
 * are set first. The optional client and product filters are appended next. The date-range
 * condition comes last because it also closes the parenthesis opened at the start of the WHERE
 * text. Each condition added to db.where is paired with a parameter named by SqlFilter.get on the
 * same column, so the two lists must stay in step.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using Util.Extensions;


namespace BLL.Reports
{
    public class RelEmprestimoPendenteBLL
    {
        /// <summary>
        /// Creates its own RelEmprestimoPendenteDAL on every call, so nothing is shared between
        /// calls.
        /// </summary>
        public static List<RelEmprestimoPendente> list(RelEmprestimoParameter parameter)
        {
            RelEmprestimoPendenteDAL db = new RelEmprestimoPendenteDAL();

            // These product-movement types are kept out of the report. They are compared by their
            // string descriptions through notInForString, so this list adds nothing to db.param.
            var tiposIftProd = new List<string>() { Movimento_Produto.TIPO.IFT.toStringDescription(), Movimento_Produto.TIPO.IFV.toStringDescription(),
                                                     Movimento_Produto.TIPO.IRT.toStringDescription(), Movimento_Produto.TIPO.IRV.toStringDescription(),
                                                     Movimento_Produto.TIPO.IDT.toStringDescription()};

            db.select = db.tbl.selectFields();
            db.join = db.tbl.joinFields();
            // The opening parenthesis is left open on purpose: the client and product filters are
            // appended inside it, and the date branch below adds the closing ")". The fixed
            // conditions require matching operation type and branch, an effectuated and not
            // de-effectuated movement, a non-zero pending loan total, a status other than Apagado,
            // and a product type outside the excluded list.
            db.where = @"(" + SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" AND 
                           " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND 
                           " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                           " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND                           
                           " + SqlFilter.notEqual(() => db.tbl.MovimentoProdutoDR.EmprestimoTotalPendente) + @" AND
                           " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                           " + SqlFilter.notInForString(() => db.tbl.MovimentoProdutoDR.Tipo, tiposIftProd) + @"
                            ";
            // The values line up with the conditions above. Efetivado is true and Desefetivado is
            // false. The two notEqual checks compare EmprestimoTotalPendente against 0 and Status
            // against Apagado.
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), System.Data.SqlDbType.VarChar, parameter.TipoOperacao.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.EmprestimoTotalPendente), System.Data.SqlDbType.Decimal, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            // The client filter is added only when an Ide is given; an empty Ide leaves all
            // clients in.
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }
            if (parameter.Produto.Codigo.isNotEmpty())
            {
                // Grade products match on the selected grade's code rather than the product code,
                // so SelectedGrade must be set on the parameter.
                if (parameter.Produto.isGrade())
                {
                    db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.ProdutoGradeDR.Codigo) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ProdutoGradeDR.Codigo), System.Data.SqlDbType.VarChar, parameter.Produto.SelectedGrade.Codigo));
                }
                else
                {
                    db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Codigo) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), System.Data.SqlDbType.VarChar, parameter.Produto.Codigo));
                }
            }
            // TipoData picks the date the range applies to: DATA uses the movement date, and any
            // other value uses the product line's DataAcerto. The "IN" and "FN" suffixes give the
            // start and end parameters distinct names on the same column, and both are typed Date.
            // Either branch appends the ")" that closes the clause.
            if (parameter.TipoData.Equals(MovimentoEmprestimo.DATA_FILTRO.DATA))
            {
                db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, "IN", "FN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.Date, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.Date, parameter.ReportBase.DateRange.EndDate));
            }
            else
            {
                db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoProdutoDR.DataAcerto, "IN", "FN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.DataAcerto, "IN"), System.Data.SqlDbType.Date, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.DataAcerto, "FN"), System.Data.SqlDbType.Date, parameter.ReportBase.DateRange.EndDate));
            }
            // Falls back to an empty ORDER BY text when ascending returns null.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.MovimentoDR.Data) ?? "";

            return db.listJoinOrderBy();
        }
    }
}
