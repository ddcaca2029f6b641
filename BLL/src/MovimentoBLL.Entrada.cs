/*
 * Transaction-wrapped undo of a finalized entry, lookups of entry movements and stock counts, and
 * spreading a typed commission over a movement's items. The two queries build a WHERE string and a
 * parameter list that must stay in step: each filter added to one gets its parameter in the other.
 * The commission path shares the rounding, the total recalculation and the per-item price rule
 * through setComissaoItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Undoes a finalized entry in one transaction, as desefetivarSaidaTransaction does for a sale.
        /// </summary>
        public static void desefetivarEntradaTransaction(Movimento movimento, Tela tela = null, bool validarDesefetivacao = true)
        {
            // The clone is taken before anything changes, because Rollback restores only the
            // database; revertEfetivarMovimento then gets both the changed movement and this copy.
            Movimento clone = movimento.deepCloneByExpressionTree();
            try
            {
                DbHelper.get.BeginTransaction();
                desefetivarEntrada(movimento, tela, validarDesefetivacao);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                revertEfetivarMovimento(movimento, clone);
                // A bare throw rethrows the original exception with its stack trace once both
                // database and object have been reverted.
                throw;
            }
        }

        /// <summary>
        /// True when an entry that is not deleted already carries the supplier's note of this model, series and number.
        /// </summary>
        public static bool valExisteNotaEntrada(Movimento_NFe.MODELO modelo, int serie, int nota, Guid fornecedor)
        {
            MovimentoDAL db = new MovimentoDAL();
            // Only ENTRADA movements are matched, so a note with the same model, series and number
            // on another movement type does not count as existing.
            db.where = $"({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)}) AND " +
                       $"({SqlFilter.equal(() => db.tbl.Nota_Entrada_Modelo)}) AND ({SqlFilter.equal(() => db.tbl.Nota_Entrada_Serie)}) AND " +
                       $"({SqlFilter.equal(() => db.tbl.Nota_Entrada)}) AND ({SqlFilter.equal(() => db.tbl.Cli_For__Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nota_Entrada_Modelo), SqlDbType.Int, (int)modelo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nota_Entrada_Serie), SqlDbType.Int, serie),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nota_Entrada), SqlDbType.Int, nota),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, fornecedor)
            };
            return db.exists();
        }

        /// <summary>
        /// One page of the branch's stock counts (not deleted) dated in the range, optionally of one sequence,
        /// filtered by effectivation as tipoBusca says; oldest first unless an ORDER BY is given.
        /// </summary>
        public static List<Movimento> listContagens(DateTime dataIN, DateTime dataFN, Movimento.TIPO_BUSCA_MOVIMENTO tipoBusca, string orderBy, int skip, int take, int filial, int sequencia)
        {
            MovimentoDAL db = new MovimentoDAL();
            // The IN and FN suffixes given to betweenOnlyDate must match the suffixes on the two
            // Data parameters below, or the date bounds get no values.
            db.where = $"({SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND ({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)}) AND " +
                       SqlFilter.betweenOnlyDate(() => db.tbl.Data, null, "IN", "FN");
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.CONTAGEM.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, dataIN),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, dataFN)
            };
            if (sequencia.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Sequencia)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia));
            }
            if (tipoBusca != Movimento.TIPO_BUSCA_MOVIMENTO.TODOS)
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Efetivado)}) AND ({SqlFilter.equal(() => db.tbl.Desefetivado)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, tipoBusca != Movimento.TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADOS));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, tipoBusca == Movimento.TIPO_BUSCA_MOVIMENTO.DESEFETIVADOS));
            }
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.ascending(() => db.tbl.Data) ?? "";
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }

        /// <summary>
        /// Spreads the commission over the entry and exit items in proportion to their value less discount
        /// (the rounding gap goes to the largest item) and recalculates the totals. The items keep the typed
        /// commission (no recalculation) and add it to their price when the operation sums commission, in which
        /// case a positive valorFinal is met exactly through the largest item's share.
        /// </summary>
        public static void definirComissaoByValorFinal(Movimento movimento, decimal valorFinal, decimal comissaoValor)
        {
            if (comissaoValor.isLessThanZero())
                throw new ExceptionFP("O valor final não pode ser menor que o total dos produtos");

            List<Movimento_Produto> itens = movimento.ProdutosOnlyEntradaSaida.ToList();
            // With no items the method returns before any total is recalculated, so the movement
            // is left exactly as it was.
            if (!itens.Any())
                return;

            decimal totalBase = itens.Sum(i => i.getValorTotalMenosDesconto);
            bool somaComissao = movimento.Operacao.TotalSomaComissao;
            decimal distribuido = 0;
            foreach (Movimento_Produto item in itens)
            {
                // Example: commission 10 over three items with a base of 10 each gives 3.33 per
                // item, 9.99 in all. When the base total is zero every share is 0 and the whole
                // commission reaches the largest item through the gap step.
                item.Comissao = totalBase.isZero() ? 0 : Math.Round(comissaoValor * item.getValorTotalMenosDesconto / totalBase, 2, MidpointRounding.AwayFromZero);
                distribuido += item.Comissao;
            }

            // The largest item is picked by Valor_Total, not by the discounted base used for the
            // shares; on a tie the earliest item in the list wins.
            Movimento_Produto maior = itens.OrderByDescending(i => i.Valor_Total).First();
            // Continuing the example, the 0.01 gap goes here, so the item commissions add up to
            // exactly comissaoValor at this point.
            maior.Comissao += comissaoValor - distribuido;

            foreach (Movimento_Produto item in itens)
                setComissaoItem(item, somaComissao);
            movimento.calcTotais();

            // This second adjustment can leave the item commissions adding up to something other
            // than comissaoValor; for example a Total_Final of 109.99 against a valorFinal of 110
            // adds 0.01 to the largest item.
            if (somaComissao && valorFinal.isGreaterThanZero() && movimento.Total_Final != valorFinal)
            {
                maior.Comissao += valorFinal - movimento.Total_Final;
                setComissaoItem(maior, somaComissao);
                movimento.calcTotais();
            }
        }

        private static void setComissaoItem(Movimento_Produto item, bool somaComissao)
        {
            item.Calcula_Comissao = false;
            item.SomaComissao = somaComissao;
            // Valor_Final is rebuilt from the taxed total on every call, so calling this again for
            // the same item, as the final adjustment does, does not add the commission twice.
            item.Valor_Final = item.getTotal_Com_Impostos;
            if (item.SomaComissao)
                item.Valor_Final += item.Comissao;
        }
    }
}
