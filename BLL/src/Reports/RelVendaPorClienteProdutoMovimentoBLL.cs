/*
 * Builds and runs one grouped sales report query, returning one row per movement date, sequence
 * and type, product and client, with quantity, total value and discount summed. The method fills
 * the select, join, where, parameter, group-by and order-by strings of a single DAL object in
 * turn, then asks it to execute them together. Parameter names created with SqlFilter.get must
 * match the placeholders written by the SqlFilter clause builders, including the "IN" and "FN"
 * suffixes for the date range. Optional filters are added only when the caller supplies a
 * non-empty id or a non-zero code.
 */
using DAL.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Entity.Reports;
using Entity;
using Entity.Parameters.Reports.Comercial;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Stateless report helper whose only member is the static list method; each call creates its
    /// own DAL instance, so no query state is shared between calls.
    /// </summary>
    public class RelVendaPorClienteProdutoMovimentoBLL
    {
        /// <summary>
        /// Returns the grouped rows for the branch and date range in parameter.ReportBase, narrowed
        /// by any optional client, operation and product classification filters, and sorted
        /// according to parameter.Ordem.
        /// </summary>
        public static List<RelVendaPorClienteProdutoMovimento> list(RelVendaParameter parameter)
        {
            RelVendaPorClienteProdutoMovimentoDAL db = new RelVendaPorClienteProdutoMovimentoDAL();
            // The plain columns come first and must appear in the group-by list further down. The
            // three sums use a CASE expression that keeps a value positive when the movement type
            // is SAIDA and negates it for any other type, so returns show up as negative amounts.
            // Because MovimentoDR.Tipo is also grouped, a sale and a return never share a row and
            // each row's sums all have one sign. Example: a non-SAIDA line with Qtde 2,
            // Valor_Final 20.00, Desc_Valor 1.50 and Valor_Promocao 0.50 adds -2, -20.00 and
            // -2.00.
            db.select = @"" + SqlField.get(() => db.tbl.MovimentoDR.Data) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @", 
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @", 
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Codigo) + @",  
                           " + SqlField.get(() => db.tbl.Cli_ForDR.CNPJ) + @", 
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Fone1) + @",
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " ELSE  " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " * - 1 END", true, "", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorTotal, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " ELSE  " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " * - 1 END", true, "", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.Desconto, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Desc_Valor) + " + " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Promocao) + ") ELSE (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Desc_Valor) + " + " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Promocao) + ") * - 1 END", true, "", true) + @"
                           ";
            // Inner joins link each item to its movement, the movement to its client record and
            // the item to its product, so items with no matching client or product row are left
            // out of the report.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.InnerJoin, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.InnerJoin, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.InnerJoin, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "") + @"";
            // The base filters cover branch, date range, the Efetivado and Desefetivado flags, a
            // Status other than the one passed, operation types from tipoOperacaoVendaOuDevolucao
            // and item types from getTipoEntradaSaida. The "IN" and "FN" suffixes tell the start
            // and end date placeholders apart.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida()) + @"
                          ";
            // One parameter for each placeholder in the base where clause. Movements must be
            // marked Efetivado, must not be marked Desefetivado and must not have the Apagado
            // status; the flags are sent as Int values.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN", null), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN", null), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Int, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Int, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            // Each optional filter appends its AND clause and its matching parameter together, so
            // the placeholder and the value are never out of step. Here an empty Ide means the
            // Cli_For filter is left off.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }
            // The classification levels are checked independently. Any non-zero code among Classe,
            // Subclasse, Grupo and Familia, or a non-empty Marca Ide, adds its own AND condition,
            // so several levels can narrow the products at once.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }
            // Lists exactly the non-aggregated columns from the select. A column added to or
            // removed from the select must be changed here too, or grouping will no longer match
            // the selected fields.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @", 
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome) + @", 
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo) + @",  
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.CNPJ) + @",  
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Fone1);
            // Starts empty so that exactly one sort expression is added. Codigo sorts by client
            // code ascending, Nome sorts by client name ascending, and any other Ordem value falls
            // back to movement date descending.
            db.orderby = string.Empty;
            if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.Codigo))
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Cli_ForDR.Codigo);
            else if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.Nome))
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Cli_ForDR.Nome);
            else
                db.orderby += SqlOrderBy.descending(() => db.tbl.MovimentoDR.Data);
            // Runs the assembled select, joins, filters, parameters, grouping and ordering as one
            // query and returns the mapped report rows.
            return db.listJoinGroupOrderBy();
        }
    }
}
