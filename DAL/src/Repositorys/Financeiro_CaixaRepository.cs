/*
 * Reads cash-register lines (Financeiro_Caixa) to build totals and summaries for one cash session,
 * identified by Caixa_MovIde. getSaldoFinal adds up the payment columns per register code. The
 * private helpers listMovimentos and listItens join cash lines to movements, items, products and
 * tables, and most public methods are thin wrappers over them. The inherited Context is reassigned
 * by every method, usually to a new dbEntities, so later queries in the same call depend on the
 * context an earlier step set.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Entity;
using DAL.Interfaces;
using Util;
using Util.Extensions;
using System.Linq.Expressions;
using System.Data;

namespace DAL.Repositorys
{
    /// <summary>
    /// Each call replaces Context, so the instance keeps whichever context the last method
    /// assigned.
    /// </summary>
    public class Financeiro_CaixaRepository : Repository<Financeiro_Caixa>, IFinanceiro_Caixa
    {
        public Financeiro_Caixa getSaldoFinal(Expression<Func<Financeiro_Caixa, bool>> expression, UnitOfWork unitOfWork = null)
        {
            // Without a unit of work a fresh context is created, so this read is outside any
            // caller's pending changes.
            if (unitOfWork == null)
                Context = new dbEntities();
            else
                Context = unitOfWork.Context;

            // The filter runs in the database and the rows are then loaded into memory, so
            // grouping and summing happen on the client.
            var saldos = Context.Financeiro_Caixa.Select(m => m).Where(expression).ToList();

            // Each let sums one payment column over a register's rows; for example, rows for one
            // code with Dinheiro 10 and 5 give Dinheiro 15.
            var query = from m in saldos.AsEnumerable()
                               group m by new { m.Caixa__Codigo } into gp
                               let din = gp.Sum(i => (decimal?)i.Dinheiro) ?? 0
                               let chp = gp.Sum(i => (decimal?)i.Cheque) ?? 0
                               let cto = gp.Sum(i => (decimal?)i.Cartao) ?? 0
                               let ccto = gp.Sum(i => (decimal?)i.Cartao_Credito) ?? 0
                               let cdto = gp.Sum(i => (decimal?)i.Cartao_Debito) ?? 0
                               let bol = gp.Sum(i => (decimal?)i.Parcelamento_Boleto) ?? 0
                               let crn = gp.Sum(i => (decimal?)i.Parcelamento_Carne) ?? 0
                               let ctr = gp.Sum(i => (decimal?)i.Parcelamento_Carteira) ?? 0
                               let otr = gp.Sum(i => (decimal?)i.Outros) ?? 0
                               let trc = gp.Sum(i => (decimal?)i.Troco) ?? 0
                               select new Financeiro_Caixa
                               {
                                   // Only the totals are filled in; key fields such as
                                   // Caixa__Codigo stay at their defaults on the returned entity.
                                   Dinheiro = din,
                                   Cheque = chp,
                                   Cartao = cto,
                                   Cartao_Credito = ccto,
                                   Cartao_Debito = cdto,
                                   Parcelamento_Boleto = bol,
                                   Parcelamento_Carne = crn,
                                   Parcelamento_Carteira = ctr,
                                   Outros = otr,
                                   Troco = trc
                               };

            // The grouping yields one row per register code; only the first group is returned, so
            // a filter spanning several registers gives just one register's totals. No matching
            // rows gives an entity with default values rather than null.
            return query.FirstOrDefault() ?? new Financeiro_Caixa();
        }

        /// <summary>
        /// The session's movements of the given cash line type (tipo), each once; Desefetivado
        /// picks the effective (false) or the cancelled (true) ones.
        /// </summary>
        private System.Collections.Generic.List<MovimentoWrapper> listMovimentos(Guid ideCaixaMov, string tipo, bool desefetivado)
        {
            // Each call gets its own context, so the tracked movements are not shared with the
            // caller's unit of work.
            Context = new dbEntities();
            // Distinct stops a movement linked to several cash lines of this type from appearing
            // more than once. With desefetivado true, only cancelled movements pass; with false, a
            // movement must be not cancelled and Efetivado.
            var movimentos = (from fc in Context.Financeiro_Caixa
                              join m in Context.Movimento on fc.Movimento__Ide equals m.Ide
                              where fc.Caixa_MovIde.Equals(ideCaixaMov) && fc.Tipo_Movimentacao.Equals(tipo) &&
                                    m.Desefetivado == desefetivado && (desefetivado || m.Efetivado == true)
                              select m).Distinct().ToList();
            // Tables are loaded in a single query for all movements, not one query per movement.
            var ides = movimentos.Select(m => m.Movimento_Mesa__Ide).ToList();
            var mesas = Context.Movimento_Mesa.Where(mm => ides.Contains(mm.Ide)).ToList();
            // A movement with no matching table gets an empty Movimento_Mesa, so callers such as
            // sumPessoasAtendidas can read Qtde_Pessoas without a null check.
            movimentos.ForEach(m => m.Movimento_Mesa = mesas.FirstOrDefault(mm => mm.Ide.Equals(m.Movimento_Mesa__Ide)) ?? new Movimento_Mesa());
            return movimentos.Select(m => new MovimentoWrapper { Ide = m.Ide, Mov = m }).ToList();
        }

        /// <summary>
        /// Items of the session's effective movements whose item type is tipoItem, with their
        /// movement and product.
        /// </summary>
        private System.Collections.Generic.List<Movimento_ProdutoWrapper> listItens(Guid ideCaixaMov, string tipo, string tipoItem)
        {
            // Passing tipo as null drops the cash-line type filter; listItemCancelado relies on
            // this.
            Context = new dbEntities();
            // Distinct on the movement, item and product triple removes the copies created when
            // one movement has several cash lines. The product is attached to its item in memory,
            // after the query runs.
            return (from fc in Context.Financeiro_Caixa
                    join m in Context.Movimento on fc.Movimento__Ide equals m.Ide
                    join mp in Context.Movimento_Produto on m.Ide equals mp.Movimento__Ide
                    join p in Context.Produto on mp.Produto__Ide equals p.Ide
                    where fc.Caixa_MovIde.Equals(ideCaixaMov) && (tipo == null || fc.Tipo_Movimentacao.Equals(tipo)) &&
                          m.Efetivado == true && m.Desefetivado == false && mp.Tipo.Equals(tipoItem)
                    select new { m, mp, p }).Distinct().ToList()
                   .Select(x => { x.mp.Produto = x.p; return new Movimento_ProdutoWrapper { Ide = x.mp.Ide, Movimento_Produto = x.mp, Movimento = x.m }; }).ToList();
        }

        /// <summary>
        /// Returns every cancelled movement of the session, with no filter on cash-line type or on
        /// Efetivado.
        /// </summary>
        public System.Collections.Generic.List<MovimentoWrapper> listNotasCanceladas(Guid ideCaixaMov)
        {
            Context = new dbEntities();
            return (from fc in Context.Financeiro_Caixa
                    join m in Context.Movimento on fc.Movimento__Ide equals m.Ide
                    where fc.Caixa_MovIde.Equals(ideCaixaMov) && m.Desefetivado == true
                    select m).Distinct().ToList().Select(m => new MovimentoWrapper { Ide = m.Ide, Mov = m }).ToList();
        }

        /// <summary>
        /// The session's items of type tipoItem (cancelled items, "C"), whatever the cash line type.
        /// </summary>
        public System.Collections.Generic.List<Movimento_ProdutoWrapper> listItemCancelado(Guid ideCaixaMov, string tipoItem) => listItens(ideCaixaMov, null, tipoItem);

        /// <summary>
        /// A movement without a table adds whatever Qtde_Pessoas an empty Movimento_Mesa holds.
        /// </summary>
        public int sumPessoasAtendidas(Guid ideCaixaMov, string tipo) => listMovimentos(ideCaixaMov, tipo, false).Sum(w => w.Mov.Movimento_Mesa.Qtde_Pessoas);

        /// <summary>
        /// Effective movements of the given cash-line type, with their tables attached.
        /// </summary>
        public System.Collections.Generic.List<MovimentoWrapper> listResumoModoConsumoByCaixaMov(Guid ideCaixaMov, string tipo) => listMovimentos(ideCaixaMov, tipo, false);

        /// <summary>
        /// Cancelled movements of the given cash-line type, with their tables attached.
        /// </summary>
        public System.Collections.Generic.List<MovimentoWrapper> listResumoMovCanceladosByCaixaMov(Guid ideCaixaMov, string tipo) => listMovimentos(ideCaixaMov, tipo, true);

        /// <summary>
        /// Cancelled items, limited to effective movements of the given cash-line type.
        /// </summary>
        public System.Collections.Generic.List<Movimento_ProdutoWrapper> listResumoItensCanceladosByCaixaMov(Guid ideCaixaMov, string tipo) => listItens(ideCaixaMov, tipo, Movimento_Produto.TIPO.CANCELADO.toStringDescription());

        /// <summary>
        /// Sold items (type SAIDA), limited to effective movements of the given cash-line type.
        /// </summary>
        public System.Collections.Generic.List<Movimento_ProdutoWrapper> listResumoProdutosVendidosByCaixaMov(Guid ideCaixaMov, string tipo) => listItens(ideCaixaMov, tipo, Movimento_Produto.TIPO.SAIDA.toStringDescription());

        /// <summary>
        /// The session's effective sales with their items, for the service-charge exemption check.
        /// </summary>
        public System.Collections.Generic.List<MovimentoWrapper> listResumoIsencaoTaxaServicoByCaixaMov(Guid ideCaixaMov, string tipo)
        {
            // listMovimentos assigns a new Context, and the item query below runs on that same
            // context, so this call must come first.
            var lista = listMovimentos(ideCaixaMov, tipo, false);
            var ides = lista.Select(w => w.Ide).ToList();
            // All items for the listed movements are fetched in one query and then split up in
            // memory.
            var itens = Context.Movimento_Produto.Where(mp => ides.Contains(mp.Movimento__Ide)).ToList();
            // A movement with no items gets an empty list rather than null.
            lista.ForEach(w => w.Mov.Produtos = itens.Where(mp => mp.Movimento__Ide.Equals(w.Ide)).ToList());
            return lista;
        }

        /// <summary>
        /// Movements of the session's till opened since the session opened and neither made
        /// effective nor cancelled yet.
        /// </summary>
        public System.Collections.Generic.List<MovimentoWrapper> listResumoMovAbertoByCaixaMov(Financeiro_Caixa_Mov caixaMov)
        {
            // The filter does not use Financeiro_Caixa, because open movements may have no cash
            // lines yet. The match is on till, branch and a Data on or after the session's
            // Abertura.
            Context = new dbEntities();
            var movimentos = Context.Movimento.Where(m => m.Caixa__Codigo == caixaMov.Caixa && m.Filial__Codigo == caixaMov.Filial &&
                                                          m.Data >= caixaMov.Abertura && m.Efetivado == false && m.Desefetivado == false).ToList();
            // Tables are attached the same way as in listMovimentos, with an empty Movimento_Mesa
            // as the fallback.
            var ides = movimentos.Select(m => m.Movimento_Mesa__Ide).ToList();
            var mesas = Context.Movimento_Mesa.Where(mm => ides.Contains(mm.Ide)).ToList();
            movimentos.ForEach(m => m.Movimento_Mesa = mesas.FirstOrDefault(mm => mm.Ide.Equals(m.Movimento_Mesa__Ide)) ?? new Movimento_Mesa());
            return movimentos.Select(m => new MovimentoWrapper { Ide = m.Ide, Mov = m }).ToList();
        }

        /// <summary>
        /// Grouping by movement counts each effective, uncancelled movement once, however many cash
        /// lines of this type it has; for example, one movement with three such lines counts 1.
        /// </summary>
        public int countMovimentos(Guid ide, string tipo)
        {
            Context = new dbEntities();

            return (from fc in Context.Financeiro_Caixa
                    join m in Context.Movimento on fc.Movimento__Ide equals m.Ide
                    where fc.Caixa_MovIde.Equals(ide) &&
                    m.Efetivado == true &&
                    m.Desefetivado == false &&
                    fc.Tipo_Movimentacao.Equals(tipo)
                    group fc by m into gp
                    select new MovimentoWrapper { Mov = gp.Key }).Count();
        }

        /// <summary>
        /// unitOfWork is dereferenced without a check, so a caller must supply one. The current
        /// user and branch are read from Login.get.
        /// </summary>
        public decimal sumUltimoSaldoDinheiroCaixaUsuario(UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            // Sums Dinheiro over the cash lines of sessions opened by the current user at the
            // current branch whose Fechamento equals the fixed date in the filter. It returns 0
            // when no line matches.
            return (from fc in Context.Financeiro_Caixa
                    join fcm in Context.Financeiro_Caixa_Mov on fc.Caixa_MovIde equals fcm.Ide
                    where fcm.Abertura_Usuario__Ide.Equals(Login.get.User.Ide)
                            && fcm.Filial.Equals(Login.get.Filial.Codigo)
                            && fcm.Fechamento.Equals(new DateTime(1900, 1, 1))
                    group fcm by fc into gp
                    select new { gp.Key.Dinheiro }).Sum(i => (decimal?)i.Dinheiro) ?? 0;
        }
    }
}
