/*
 * Builds a profitability report for one branch and date range. It assembles a grouped SQL query
 * over movements, their product lines and products, runs it, and finishes the work in memory.
 * listLucratividadeAgrupada composes the select, join, where, parameter and group-by clauses on a
 * fresh RelLucratividadeDAL, widening three of them for the category chosen by agrupamento. The
 * returned rows may get their cost recomputed from a price table, and are then merged per category
 * code, sorted and given percentage shares. linqAgrupadoTop6 calls that method and folds every row
 * past the sixth into one "Outros" row.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelLucratividadeBLL
    {
        private static DAL.Repositorys.MovimentoRepository db = new DAL.Repositorys.MovimentoRepository();

        /// <summary>
        /// Returns one row per category code with net quantity, value, cost, profit and shares; the
        /// category kind and the sort order come from the parameter.
        /// </summary>
        public static List<RelLucratividade> listLucratividadeAgrupada(RelLucratividadeAgrupadaParameter parameter)
        {
            var db = new RelLucratividadeDAL();

            // Each sum flips the sign of any line whose Tipo is not SAIDA, so returns subtract
            // from sales. For example, a sale line of 10 units and a return line of 2 units for
            // the same product give Qtde 8; Valor and Custo net the same way.
            db.select =
                $"{SqlField.get(() => db.tbl.MovimentoDR.Tipo)}," +
                $"{SqlField.get(() => db.tbl.ProdutoDR.Codigo)}," +
                $"{SqlField.get(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade)}," +
                $"{SqlFunction.getSum(() => db.tbl.Qtde,null,null, $"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE  {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 END")}," +
                $"{SqlFunction.getSum(() => db.tbl.Valor, null, null, $"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} ELSE  {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} * - 1 END")}," +
                $"{SqlFunction.getSum(() => db.tbl.Custo, null, null, $"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo)} ELSE  {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo)} * - 1 END")}";

            // The inner joins drop any product line that lacks its movement or its product before
            // summing.
            db.join = $"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN,db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide,db.tbl.Movimento_ProdutoDR.TABLE_ALIAS)}" +
                         $"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN,db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide)} ";

                // Only effective, not reversed, non-inactive movements of the branch and date
                // range whose operation type is sale or return are summed; the two IN lists come
                // from entity helpers rather than SQL parameters.
                db.where = $"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND " +
                               $"{SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data)} AND " +
                               $"{SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND " +
                               $"{SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND " +
                               $"{SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND " +
                               $"{SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao())} AND " +
                               $"{SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida())}";
            
            // Each parameter name is derived from the same field expression used in the where
            // clause, which is how values meet their placeholders, so a filter added above needs
            // its value added here.
            var paramSql = new List<SqlParameter>();
            paramSql.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            // The IN and FN suffixes feed the two bounds of the date filter; the end date passes
            // through endOfDay so that movements later on the final day still fall inside the
            // range.
            paramSql.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
            paramSql.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            paramSql.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true));
            paramSql.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false));
            paramSql.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Inativo.toInt()));            
            db.param = paramSql;

            // Grouping also by Data and Sequencia yields one SQL row per movement, type and
            // product grade, which is finer than the report needs.
            db.groupby = $"{SqlField.tableAndField(() => db.tbl.MovimentoDR.Data)}," +
                             $"{SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia)}," +
                             $"{SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)}," +
                             $"{SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo)}," +
                             $"{SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade)}";
            // Each case adds the category code and name under the shared Codigo and Nome aliases,
            // joins the category table and extends the group-by, keeping the three clauses
            // consistent. The LEFT JOIN keeps products without a category, giving them a null
            // code.
            switch (parameter.agrupamento)
            {
                case (Entity.Reports.RelLucratividade.AGRUPAMENTO.CLASSE):
                    db.select += $", {SqlField.tableAndField(() => db.tbl.ClasseDR.Codigo)} AS {SqlField.asTableAndField(()=> db.tbl.Codigo)}, {SqlField.tableAndField(() => db.tbl.ClasseDR.Nome)} AS {SqlField.asTableAndField(() => db.tbl.Nome)}";
                    db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Classe, () => db.tbl.ClasseDR.Codigo);
                    db.groupby += $", {SqlField.tableAndField(() => db.tbl.ClasseDR.Codigo)}, {SqlField.tableAndField(() => db.tbl.ClasseDR.Nome)}";
                    break;
                case (Entity.Reports.RelLucratividade.AGRUPAMENTO.SUBCLASSE):
                    db.select += $", {SqlField.tableAndField(() => db.tbl.SubclasseDR.Codigo)} AS {SqlField.asTableAndField(() => db.tbl.Codigo)}, {SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome)} AS {SqlField.asTableAndField(() => db.tbl.Nome)}";
                    db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.SubclasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Subclasse, () => db.tbl.SubclasseDR.Codigo);
                    db.groupby += $", {SqlField.tableAndField(() => db.tbl.SubclasseDR.Codigo)}, {SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome)}";
                    break;
                case (Entity.Reports.RelLucratividade.AGRUPAMENTO.GRUPO):
                    db.select += $", {SqlField.tableAndField(() => db.tbl.GrupoDR.Codigo)} AS {SqlField.asTableAndField(() => db.tbl.Codigo)}, {SqlField.tableAndField(() => db.tbl.GrupoDR.Nome)} AS {SqlField.asTableAndField(() => db.tbl.Nome)}";
                    db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.GrupoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Grupo, () => db.tbl.GrupoDR.Codigo);
                    db.groupby += $", {SqlField.tableAndField(() => db.tbl.GrupoDR.Codigo)}, {SqlField.tableAndField(() => db.tbl.GrupoDR.Nome)}";
                    break;
                case (Entity.Reports.RelLucratividade.AGRUPAMENTO.FAMILIA):
                    db.select += $", {SqlField.tableAndField(() => db.tbl.FamiliaDR.Codigo)} AS {SqlField.asTableAndField(() => db.tbl.Codigo)}, {SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome)} AS {SqlField.asTableAndField(() => db.tbl.Nome)}";
                    db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.FamiliaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Familia, () => db.tbl.FamiliaDR.Codigo);
                    db.groupby += $", {SqlField.tableAndField(() => db.tbl.FamiliaDR.Codigo)}, {SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome)}";
                    break;
                case (Entity.Reports.RelLucratividade.AGRUPAMENTO.MARCA):
                    db.select += $", {SqlField.tableAndField(() => db.tbl.MarcaDR.Codigo)} AS {SqlField.asTableAndField(() => db.tbl.Codigo)}, {SqlField.tableAndField(() => db.tbl.MarcaDR.Nome)} AS {SqlField.asTableAndField(() => db.tbl.Nome)}";
                    // Marca is joined through its Ide, while the other categories join on Codigo.
                    db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Marca, () => db.tbl.MarcaDR.Ide);
                    db.groupby += $", {SqlField.tableAndField(() => db.tbl.MarcaDR.Codigo)}, {SqlField.tableAndField(() => db.tbl.MarcaDR.Nome)}";
                    break;                
            }
            // After the optional cost step, these rows are merged by Codigo, taking Nome from each
            // group's first row and summing the four amounts, then sorted as orderBy says. Rows
            // with a null code end up in one group, and an unmatched orderBy keeps the merged
            // order.
            var lucr = db.listJoinGroupBy();
            
            //Tabela de Preço Custo
            if (parameter.TabelaPrecoCusto.Ide.isNotEmpty())
            {
                // With a cost price table, each row's queried cost is replaced: a price of 5 with
                // Qtde 8 gives Custo 40, and with Valor 100 the profit becomes 60. Because Qtde is
                // already net of returns, the cost nets the same way.
                foreach (var item in lucr)
                {
                    var custo = ProdutoPrecoBLL.get(item.CodigoProduto, parameter.TabelaPrecoCusto.Ide).Preco.getRound(2);
                    item.Custo = custo * item.Qtde;
                    item.Lucro = item.Valor - item.Custo;
                }
            }

            //Agrupa por código do agrupamento
            var lucr_agrupaProduto = lucr.ToList().GroupBy(x => x.Codigo).Select(k => new RelLucratividade
            {
                Codigo = k.First().Codigo,
                Nome = k.First().Nome,
                Qtde = k.Sum(y => y.Qtde),
                Valor = k.Sum(y => y.Valor),
                Custo = k.Sum(y => y.Custo),
                Lucro = k.Sum(y => y.Lucro),
            }).ToList();

            //Ordenação
            if (parameter.orderBy.Equals(RelLucratividadeParameter.ORDER_BY.VENDAS))
                lucr_agrupaProduto = lucr_agrupaProduto.OrderByDescending(x => x.Qtde).ToList();
            else if (parameter.orderBy.Equals(RelLucratividadeParameter.ORDER_BY.ALFABETICO))
                lucr_agrupaProduto = lucr_agrupaProduto.OrderBy(x => x.Nome).ToList();
            else if (parameter.orderBy.Equals(RelLucratividadeParameter.ORDER_BY.LUCRO))
                lucr_agrupaProduto = lucr_agrupaProduto.OrderByDescending(x => x.Lucro).ToList();
            else if (parameter.orderBy.Equals(RelLucratividadeParameter.ORDER_BY.VALOR_LIQUIDO))
                lucr_agrupaProduto = lucr_agrupaProduto.OrderByDescending(x => x.Valor).ToList();

            //Percentual da venda, lucro e valor
            decimal Qtde_Total = lucr_agrupaProduto.Sum(x => x.Qtde);
            // These totals are taken over the merged rows; Perc_Total holds the summed profit and
            // serves as the base for each row's share of total profit.
            decimal Valor_Total = lucr_agrupaProduto.Sum(x => x.Valor);
            decimal Custo_Total = lucr_agrupaProduto.Sum(x => x.Custo);
            decimal Perc_Total = lucr_agrupaProduto.Sum(x => x.Lucro);
            var list = new List<RelLucratividade>();
            foreach (var item in lucr_agrupaProduto)
            {
                // Each share is set only when its base is nonzero, otherwise the property keeps
                // its prior value. Lucro_Perc measures the row's profit against its own value,
                // while the other three compare the row with a report total.
                if (Qtde_Total.isNotZero()) item.Vendas_Perc = Qtde_Total.getPercentual_Do_Valor(item.Qtde);
                if (Valor_Total.isNotZero()) item.Valor_Perc = Valor_Total.getPercentual_Do_Valor(item.Valor);
                if (item.Valor.isNotZero()) item.Lucro_Perc = item.Valor.getPercentual_Do_Valor(item.Lucro);
                if (Perc_Total.isNotZero()) item.Perc_Total = Perc_Total.getPercentual_Do_Valor(item.Lucro);
                list.Add(item);
            }
            // The merged rows are the same objects updated in the loop above, so the returned list
            // carries the percentages.
            return lucr_agrupaProduto.ToList();
        }

        /// <summary>
        /// Retorna a lista com as seis primeiras posições e o Valor Líquido das demais somado em Outros
        /// </summary>
        public static List<RelLucratividade> linqAgrupadoTop6(RelLucratividadeAgrupadaParameter parameter)
        {
            // With more than six rows, the first six are kept in the report's sort order and the
            // Valor of the rest is summed; with nine rows, rows seven to nine become the "Outros"
            // row.
            int top = 6;
            List<RelLucratividade> result = new List<RelLucratividade>();
            var lista = listLucratividadeAgrupada(parameter);
            //Se até seis, retorna a lista original
            if (lista.Count <= top)
                return lista;

            decimal util = 0;
            for (int i = 0; i <= lista.Count - 1; i++)
            {
                if (i <= top - 1)
                    result.Add(lista[i]);
                else
                    util += lista[i].Valor; 
            }

            // The Outros row carries only Nome and Valor, so its quantity, cost, profit and
            // percentages keep their defaults.
            var lucr = new RelLucratividade { Nome = "Outros", Valor = util };
            result.Add(lucr);
            return result;
        }
    }
}
