/*
 * Builds and runs a sales report that totals each product's quantity, value and ICMS ST amounts
 * over a date range. The single static method fills the select, join, where, param, group by and
 * order by parts of one DAL object, then runs the query with listJoinGroupOrderBy. Every filter
 * value goes in as a SQL parameter. Each optional filter adds a where condition, and all but the
 * branch filter also add their own parameter.
 */
using DAL.RelatorioDAL.ComercialRelatorioDAL.VendaPorProduto;
using DALCore.DataRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;
using System.Collections.Generic;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using System.Data;
using static Util.Enumerators.Registro;
using static Util.Extensions.IntExtension;
using static Util.Extensions.EnumExtension;
using static Util.Extensions.GuidExtension;

namespace BLL.Reports.ComercialRelatorioBLL.VendaPorProdutoRelatorioBLL
{
    public class VendaSituacaoTributariaRelatorioBLL
    {
        /// <summary>
        /// Returns one row per product and NCM pair, with the summed movement-product amounts for
        /// finished sales in the chosen branch and period.
        /// </summary>
        public static List<VendaSituacaoTributariaRelatorio> list(VendaSituacaoTributariaRelatorioParameter parameter)
        {
            // The dates are checked first, before any query text is built from them.
            parameter.isValidOnlyDate();

            VendaSituacaoTributariaRelatorioDAL db = new VendaSituacaoTributariaRelatorioDAL();

            // Product code, name and NCM are plain columns. Each getSum pairs a report field with
            // the movement-product column it totals, so the order by below can use the report
            // field.
            db.select = @" " + db.tbl.ProdutoDR.selectCodigoOrdenacaoAndNome() + @",
                            " + SqlField.get(() => db.tbl.ProdutoDR.NCM) + @",
                            " + SqlFunction.getSum(() => db.tbl.Quantidade, () => db.tbl.Movimento_ProdutoDR.Qtde) + @",
                            " + SqlFunction.getSum(() => db.tbl.ValorTotal, () => db.tbl.Movimento_ProdutoDR.Valor_Total) + @",
                            " + SqlFunction.getSum(() => db.tbl.BaseIcmsSt, () => db.tbl.Movimento_ProdutoDR.Base_ICMS_ST) + @",
                            " + SqlFunction.getSum(() => db.tbl.ValorIcmsSt, () => db.tbl.Movimento_ProdutoDR.Valor_ICMS_ST) + @",
                            " + SqlFunction.getSum(() => db.tbl.BaseIcmsStRet, () => db.tbl.Movimento_ProdutoDR.Base_ICMS_ST_Ret) + @",
                            " + SqlFunction.getSum(() => db.tbl.ValorIcmsStRet, () => db.tbl.Movimento_ProdutoDR.Valor_ICMS_ST_Ret) + @",
                            " + SqlFunction.getSum(() => db.tbl.IcmsEfetivoBc, () => db.tbl.Movimento_ProdutoDR.IcmsEfetivoBc) + @",
                            " + SqlFunction.getSum(() => db.tbl.IcmsEfetivoValor, () => db.tbl.Movimento_ProdutoDR.IcmsEfetivoValor) + @"
            ";

            // Both joins are inner joins, so a movement-product line without a matching movement
            // or product is left out of every total.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNERNOLOCK, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNERNOLOCK, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "") + @"
            ";

            // The filters keep only sale operations and sale-product lines that are effected, not
            // de-effected, and whose status is not Apagado. The "IN" and "FN" suffixes must match
            // the parameter names built below, or the date range has no values.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @"
            ";

            // The date bounds keep only the date part of the start and end. The branch code
            // parameter is always added, but the branch condition is appended only further down.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Operacao.TIPO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tipo), SqlDbType.VarChar, Movimento_Produto.TIPO.VENDA_PRODUTO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Status.Apagado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date)
            };

            // A classification code of zero means no filter. For example, Classe 0 and Grupo 5 add
            // only the Grupo condition and its parameter.
            if (parameter.Classificacao.Classe.Codigo.isNotZero()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            // Brand is keyed by a Guid, so an empty Guid, not zero, means no brand filter.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // A chosen product narrows the report to that one product's row.
            if (parameter.Produto.Ide.isNotEmpty()) {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Ide), SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
            }

            // This condition uses the branch parameter already in the list, so no parameter is
            // added here. A zero code means every branch.
            if (parameter.ReportBase.Filial.Codigo.isNotZero()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo);
            }

            // The group by must list every select column that is not summed. A new plain column in
            // the select needs a matching entry here.
            db.groupby = db.tbl.ProdutoDR.groupByCodigoOrdenacaoAndNome() + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.NCM) + @"
            ";

            // Value and quantity order descending on their summed fields, and name orders
            // ascending. Any other choice orders by Codigo_Ordenacao ascending. The ?? "" gives an
            // empty order by if a helper returns null.
            if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.VALOR)) db.orderby = SqlOrderBy.descendingOnlyField(() => db.tbl.ValorTotal) ?? "";
            else if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.NOME)) db.orderby = SqlOrderBy.ascendingOnlyField(() => db.tbl.ProdutoDR.Nome) ?? "";
            else if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.QUANTIDADE)) db.orderby = SqlOrderBy.descendingOnlyField(() => db.tbl.Quantidade) ?? "";
            else db.orderby = SqlOrderBy.ascendingOnlyField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) ?? "";

            // Runs the assembled query and maps each row to a VendaSituacaoTributariaRelatorio.
            return db.listJoinGroupOrderBy();
        }
    }
}
