/*
 * Builds a DRE-style income report in two stages. First, product lines of effective movements of
 * type Venda or Devolucao in the date range, optionally limited to one branch, are summed into
 * signed sales and cost totals. Cost can be recalculated from a price table. Then settled payable
 * accounts in the same range are loaded with their three-level plan-of-accounts chain and nested
 * into groups. Each group gets a total and a percentage of the first stage's net sales.
 * createDreRelatorio runs the first stage itself and adds the groups and the expense total to that
 * same model.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports.FinanceiroRelatorioBLL.AnaliseFinanceiraRelatorioBLL
{
    public class DreRelatoriotBLL
    {
        /// <summary>
        /// Returns a model holding only TotalVenda and TotalCusto, signed by operation type.
        /// createDreRelatorio later fills in the groups and expenses.
        /// </summary>
        public static DreRelatorio calcResultaldoBrutoDre(DreRelatorioParameter parameter)
        {
            DreRelatorioDAL db = new DreRelatorioDAL();
            db.select = $@"{SqlField.get(() => db.tbl.MovimentoDR.Tipo_Operacao)},
                           {SqlField.get(() => db.tbl.MovimentoProdutoDR.Produto__Ide)},
                           {SqlField.get(() => db.tbl.MovimentoProdutoDR.Qtde)},
                           {SqlField.get(() => db.tbl.MovimentoProdutoDR.Valor_Final)},
                           {SqlField.get(() => db.tbl.MovimentoProdutoDR.Total_Custo)}
                          ";

            // The inner join drops movements without product lines. The null-coalescing keeps the
            // join an empty string if the helper returns null.
            db.join = SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) ?? "";

            // The "IN" and "FN" suffixes give the two date bounds distinct placeholder names. The
            // parameters built below must use the same suffixes, or the query will lack values for
            // them.
            db.where = $@"{SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN")} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Operacao.getTipoVndDev())} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida())}
                         ";

            // Each parameter name comes from SqlFilter.get on the same column and suffix as its
            // filter in the where clause. This is how names and placeholders line up.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false)
            };

            // A branch code of zero adds no filter, so movements of every branch are included.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            var result = db.listResultadoBrutoDRE();

            // With a cost table chosen, the stored cost is replaced by quantity times the table
            // price. For example, Qtde 3 at Preco 10 gives TotalCusto 30. If a product has several
            // prices, the first match is used. A product with no price gets a fresh ProdutoPreco,
            // so the default Preco is used.
            if (parameter.tabelaCusto.Ide.isNotEmpty())
            {
                var precos = ProdutoPrecoBLL.listPrecosForProduto(result.Select(i => i.ProdutoIde).ToList(), parameter.tabelaCusto.Ide);
                foreach (var mp in result)
                    mp.TotalCusto = mp.Qtde * (precos.Where(i => i.Produto__Ide.Equals(mp.ProdutoIde)).FirstOrDefault() ?? new ProdutoPreco()).Preco;
            }

            DreRelatorio model = new DreRelatorio();
            // Venda lines add their value and every other type subtracts it. A Venda of 100 and a
            // Devolucao of 20 give a TotalVenda of 80.
            model.TotalVenda= result.Sum(i => i.TipoOperacao.Equals(Operacao.TIPO.Venda.toStringDescription()) ? i.TotalVenda : i.TotalVenda * decimal.MinusOne);
            // The sign is the reverse of the sales sum: Devolucao cost is added and all other cost
            // is subtracted. For a Venda costing 60 and a Devolucao costing 12, TotalCusto is -48.
            model.TotalCusto= result.Sum(i => i.TipoOperacao.Equals(Operacao.TIPO.Devolucao.toStringDescription()) ? i.TotalCusto : i.TotalCusto * decimal.MinusOne);
            return model;
        }


        /// <summary>
        /// Returns a one-element list whose model carries the gross-result totals, the level 3 → 2
        /// → 1 account groups and TotalDespesa. Percentages use the net TotalVenda, so the
        /// first-stage call has to come before the grouping.
        /// </summary>
        public static List<DreRelatorio> createDreRelatorio(DreRelatorioParameter parameter)
        {
            DreRelatorio modelPai = calcResultaldoBrutoDre(parameter);
            DreRelatorioDAL db = new DreRelatorioDAL();
            db.select = $@"{db.tbl.FinanceiroContaDR.allFields()},
                           {db.tbl.PlanoContaDR.allFields()},
                           {db.tbl.PlanoContaDR.PlanoConta2DR.allFields()},
                           {db.tbl.PlanoContaDR.PlanoConta2DR.PlanoConta3DR.allFields()}
                          ";

            // The level 2 and level 3 joins follow the chain from the account plan upward. An
            // account whose chain is incomplete is dropped by the inner joins, so every loaded row
            // has all three levels.
            db.join = $@"{SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PlanoContaDR.TABLE_ALIAS, () => db.tbl.FinanceiroContaDR.Plano_Conta__Codigo, () => db.tbl.PlanoContaDR.Codigo, db.tbl.FinanceiroContaDR.TABLE_ALIAS)}
                         {SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PlanoContaDR.PlanoConta2DR.TABLE_ALIAS, () => db.tbl.PlanoContaDR.PlanoConta2__Codigo, () => db.tbl.PlanoContaDR.PlanoConta2DR.Codigo)}
                         {SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PlanoContaDR.PlanoConta2DR.PlanoConta3DR.TABLE_ALIAS, () => db.tbl.PlanoContaDR.PlanoConta2DR.PlanoConta3__Codigo, () => db.tbl.PlanoContaDR.PlanoConta2DR.PlanoConta3DR.Codigo)}
                        ";

            // Keeps accounts that are not excluded, are settled within the range and are payables.
            // It also skips plan code 1 and plans flagged NaoConsiderarDre.
            db.where = $@"{SqlFilter.notEqual(() => db.tbl.FinanceiroContaDR.Status)} AND
                          {SqlFilter.betweenOnlyDate(() => db.tbl.FinanceiroContaDR.Quitacao, null, "IN", "FN")} AND
                          {SqlFilter.equal(() => db.tbl.FinanceiroContaDR.Situacao)} AND
                          {SqlFilter.equal(() => db.tbl.FinanceiroContaDR.Pagar_Receber)} AND
                          {SqlFilter.notEqual(() => db.tbl.FinanceiroContaDR.Plano_Conta__Codigo)} AND
                          {SqlFilter.equal(() => db.tbl.PlanoContaDR.NaoConsiderarDre)}
                         ";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Situacao), SqlDbType.VarChar, Entity.Financeiro_Conta.SITUACAO.QUITADO_SITUACAO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Quitacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Quitacao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Pagar_Receber), SqlDbType.VarChar, Entity.Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Plano_Conta__Codigo), SqlDbType.Int, 1),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.PlanoContaDR.NaoConsiderarDre), SqlDbType.Bit, false)
            };

            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.FinanceiroContaDR.Filial__Codigo)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // The "filtro" suffix gives this equality its own parameter name on the same column as
            // the notEqual filter. Without it the two placeholders would collide.
            if (parameter.PlanoConta != null && parameter.PlanoConta.Codigo.isNotZero())
            {
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.FinanceiroContaDR.Plano_Conta__Codigo, null, "filtro")}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Plano_Conta__Codigo, null, "filtro"), SqlDbType.Int, parameter.PlanoConta.Codigo));
            }

            // The cost-center filter is added only when an Ide is set. With no Ide, every cost
            // center is included.
            if (parameter.CentroCusto.Ide.isNotEmpty())
            {
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.FinanceiroContaDR.Centro_Custo__Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FinanceiroContaDR.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            var contas = db.listByPlanoConta();

            //GRUPO 3
            foreach (var fc3 in contas.GroupBy(i => i.Plano_Conta.PlanoConta2.PlanoConta3.Codigo).Select(i => i.FirstOrDefault()).ToList())
            {
                // Grouping by the level-3 code and taking the first row yields one representative
                // per level-3 group. Its Total sums Valor_Quitado over every account beneath it.
                DreRelatorioPlanoConta3 planoConta3 = new DreRelatorioPlanoConta3 { PlanoConta3 = fc3.Plano_Conta.PlanoConta2.PlanoConta3, Total = contas.Where(i => i.Plano_Conta.PlanoConta2.PlanoConta3.Codigo.Equals(fc3.Plano_Conta.PlanoConta2.PlanoConta3.Codigo)).Sum(i => i.Valor_Quitado) };
                planoConta3.Perc = modelPai.TotalVenda.getPercentual_Do_Valor(planoConta3.Total);
                //GRUPO 2
                foreach (var fc2 in contas.Where(i => i.Plano_Conta.PlanoConta2.PlanoConta3.Codigo.Equals(planoConta3.PlanoConta3.Codigo)).GroupBy(i => i.Plano_Conta.PlanoConta2.Codigo).Select(i => i.FirstOrDefault()).ToList())
                {
                    // Level-2 groups are built only from accounts of the current level-3 group.
                    // This keeps each level-2 total inside its parent.
                    DreRelatorioPlanoConta2 planoConta2 = new DreRelatorioPlanoConta2 { PlanoConta2 = fc2.Plano_Conta.PlanoConta2, Total = contas.Where(i => i.Plano_Conta.PlanoConta2.Codigo.Equals(fc2.Plano_Conta.PlanoConta2.Codigo)).Sum(i => i.Valor_Quitado) };
                    planoConta2.Perc = modelPai.TotalVenda.getPercentual_Do_Valor(planoConta2.Total);
                    //GRUPO 1 (CONTAS DO FINANCEIRO)
                    foreach (var fc1 in contas.Where(i => i.Plano_Conta.PlanoConta2.Codigo.Equals(planoConta2.PlanoConta2.Codigo)).GroupBy(i => i.Plano_Conta.Codigo).Select(i => i.FirstOrDefault()).ToList())
                    {
                        // Level 1 is the account's own plan, so its Total is the paid sum for that
                        // single plan code.
                        DreRelatorioPlanoConta1 planoConta1 = new DreRelatorioPlanoConta1 { PlanoConta1 = fc1.Plano_Conta, Total = contas.Where(i => i.Plano_Conta.Codigo.Equals(fc1.Plano_Conta.Codigo)).Sum(i => i.Valor_Quitado) };
                        planoConta1.Perc = modelPai.TotalVenda.getPercentual_Do_Valor(planoConta1.Total);
                        // Filhos lists are created only on first add. Since groups come from
                        // existing rows, every group built here ends up with at least one child.
                        if (planoConta2.Filhos == null) planoConta2.Filhos = new List<DreRelatorioPlanoConta1>();
                        planoConta2.Filhos.Add(planoConta1);
                    }
                    if (planoConta3.Filhos == null) planoConta3.Filhos = new List<DreRelatorioPlanoConta2>();
                    planoConta3.Filhos.Add(planoConta2);
                }
                // If no accounts match, the loop never runs and PlanoConta3 stays null rather than
                // an empty list.
                if (modelPai.PlanoConta3 == null) modelPai.PlanoConta3 = new List<DreRelatorioPlanoConta3>();
                modelPai.PlanoConta3.Add(planoConta3);
            }
            // This sums all loaded accounts, which equals the sum of the level-3 totals because
            // every row falls into exactly one level-3 group.
            modelPai.TotalDespesa = contas.Sum(x => x.Valor_Quitado);
            var result = new List<DreRelatorio>() { modelPai };
            return result;
        }
    }
}
