/*
 * Updates selected columns of Movimento rows and builds joined MovimentoWrapper queries with
 * Entity Framework 6. Each write method puts a Movimento into a context and flags only certain
 * properties as modified, so SaveChanges writes just those columns and leaves the rest of the row
 * alone. efetivar and saveCF use the context of the given UnitOfWork, while the other methods
 * create a new dbEntities. Every method stores its context in the shared Context property. The
 * query methods return deferred IQueryables that run against that context only when enumerated,
 * and listNFe_BySituacaoWithProdutos uses the context that listNFe_BySituacao leaves there.
 */
using Entity;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;

namespace DAL.Repositorys
{
    public class MovimentoRepository : Repository<Movimento>, DAL.Interfaces.IMovimento
    {

        /// <summary>
        /// Writes the settlement fields of selObj (the general, stock and financial flags, who set
        /// them and when, machine data and cash links) onto the row with the same Ide. It commits
        /// them in the unit of work's context.
        /// </summary>
        public void efetivar(Movimento selObj, UnitOfWork unitOfWork, bool saveChanges = false)
        {
            Context = unitOfWork.Context;
            // Any() runs a query against the database. The branch depends on whether a row with
            // selObj.Ide is already stored.
            if (!Context.Movimento.Where(i => i.Ide.Equals(selObj.Ide)).Any()) {
                // Attach tracks selObj as Unchanged. Each flag below then puts its column into the
                // UPDATE, keyed by selObj.Ide, and every unflagged column keeps its stored value.
                Context.Movimento.Attach(selObj);
                Context.Entry(selObj).Property(i => i.Data_Alteracao).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Data).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Por).IsModified = true;
                Context.Entry(selObj).Property(i => i.EfetivadoEstoque).IsModified = true;
                Context.Entry(selObj).Property(i => i.EfetivadoEstoquePor).IsModified = true;
                Context.Entry(selObj).Property(i => i.EfetivadoEstoqueData).IsModified = true;
                Context.Entry(selObj).Property(i => i.Caixa__Codigo).IsModified = true;
                Context.Entry(selObj).Property(i => i.EfetivadoFinanceiro).IsModified = true;
                Context.Entry(selObj).Property(i => i.EfetivadoFinanceiroPor).IsModified = true;
                Context.Entry(selObj).Property(i => i.EfetivadoFinanceiroData).IsModified = true;
                Context.Entry(selObj).Property(i => i.Caixa_MovIde).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Machine_Name).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Versao).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Machine_Mac).IsModified = true;

                Context.Entry(selObj).Property(i => i.Efetivado_Por__Ide).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Estoque_Por__Ide).IsModified = true;
                Context.Entry(selObj).Property(i => i.Efetivado_Financeiro_Por__Ide).IsModified = true;
            }
            else
            {
                // Here selObj is not attached. The stored row is loaded, or the instance the
                // context already tracks for that key is returned, and it receives the values.
                // This keeps two objects with the same key from being tracked.
                var m = Context.Movimento.Where(i => i.Ide.Equals(selObj.Ide)).FirstOrDefault();
                // Copies the same set of fields that the other branch flags, so both branches
                // update the same columns.
                m.Data_Alteracao = selObj.Data_Alteracao;
                m.Efetivado = selObj.Efetivado;
                m.Efetivado_Data = selObj.Efetivado_Data;
                m.Efetivado_Por = selObj.Efetivado_Por;
                m.Caixa__Codigo = selObj.Caixa__Codigo;
                m.EfetivadoEstoque = selObj.EfetivadoEstoque;
                m.EfetivadoEstoquePor = selObj.EfetivadoEstoquePor;
                m.EfetivadoEstoqueData = selObj.EfetivadoEstoqueData;
                m.EfetivadoFinanceiro = selObj.EfetivadoFinanceiro;
                m.EfetivadoFinanceiroPor = selObj.EfetivadoFinanceiroPor;
                m.EfetivadoFinanceiroData = selObj.EfetivadoFinanceiroData;
                m.Caixa_MovIde = selObj.Caixa_MovIde;
                m.Efetivado_Machine_Name = selObj.Efetivado_Machine_Name;
                m.Efetivado_Versao = selObj.Efetivado_Versao;
                m.Efetivado_Machine_Mac = selObj.Efetivado_Machine_Mac;
                m.Efetivado_Por__Ide = selObj.Efetivado_Por__Ide;
                m.Efetivado_Estoque_Por__Ide = selObj.Efetivado_Estoque_Por__Ide;
                m.Efetivado_Financeiro_Por__Ide = selObj.Efetivado_Financeiro_Por__Ide;

                // The flags force these columns into the UPDATE even when a copied value equals
                // the stored one.
                Context.Entry(m).Property(i => i.Data_Alteracao).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Data).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Por).IsModified = true;
                Context.Entry(m).Property(i => i.Caixa__Codigo).IsModified = true;
                Context.Entry(m).Property(i => i.EfetivadoEstoque).IsModified = true;
                Context.Entry(m).Property(i => i.EfetivadoEstoquePor).IsModified = true;
                Context.Entry(m).Property(i => i.EfetivadoEstoqueData).IsModified = true;
                Context.Entry(m).Property(i => i.EfetivadoFinanceiro).IsModified = true;
                Context.Entry(m).Property(i => i.EfetivadoFinanceiroPor).IsModified = true;
                Context.Entry(m).Property(i => i.EfetivadoFinanceiroData).IsModified = true;
                Context.Entry(m).Property(i => i.Caixa_MovIde).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Machine_Name).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Versao).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Machine_Mac).IsModified = true;

                Context.Entry(m).Property(i => i.Efetivado_Por__Ide).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Estoque_Por__Ide).IsModified = true;
                Context.Entry(m).Property(i => i.Efetivado_Financeiro_Por__Ide).IsModified = true;
            }

            // SaveChanges runs on the unit of work's context, so any other pending changes tracked
            // there are saved in the same call.
            Context.SaveChanges();
        }
        /// <summary>
        /// Saves the fiscal coupon numbers and printer model and serial of selObj, plus the machine
        /// and version that saved them, through the unit of work's context. Attach throws if that
        /// context already tracks another instance with the same key.
        /// </summary>
        public void saveCF(Movimento selObj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;
            Context.Movimento.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Cupom).IsModified = true;
            Context.Entry(selObj).Property(i => i.CCF).IsModified = true;
            Context.Entry(selObj).Property(i => i.COO).IsModified = true;
            Context.Entry(selObj).Property(i => i.CF_Imp_Modelo).IsModified = true;
            Context.Entry(selObj).Property(i => i.CF_Imp_Serial).IsModified = true;
            Context.Entry(selObj).Property(i => i.Save_Machine_Name).IsModified = true;
            Context.Entry(selObj).Property(i => i.Save_Versao).IsModified = true;
            Context.Entry(selObj).Property(i => i.Save_Machine_Mac).IsModified = true;

            Context.SaveChanges();
        }

        /// <summary>
        /// Uses its own new context and commits at once, so it is not part of any unit of work.
        /// Only Sequencia, the two stock bridge fields and Status are written.
        /// </summary>
        public void upSequenciaAndStatus(Movimento selObj)
        {
            Context = new dbEntities();
            Context.Movimento.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Sequencia).IsModified = true;
            Context.Entry(selObj).Property(i => i.Efetivado_Estoque_Bridge).IsModified = true;

            Context.Entry(selObj).Property(i => i.Desefetivado_Estoque_Bridge ).IsModified = true;
            Context.Entry(selObj).Property(i => i.Status ).IsModified = true;
            Context.SaveChanges();
        }

        /// <summary>
        /// Writes only Liberar_Movimento for selObj's key, in a fresh context, and commits
        /// immediately.
        /// </summary>
        public void upLiberarMovimento(Movimento selObj)
        {
            Context = new dbEntities();
            Context.Movimento.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Liberar_Movimento).IsModified = true;
            Context.SaveChanges();
        }

        public IQueryable<MovimentoWrapper> listByContingencia(Expression<Func<MovimentoWrapper, bool>> expression)
        {
            Context = new dbEntities();
            Movimento_NFe.MODELO modelo = Movimento_NFe.MODELO.NFCe;
            // Both joins are inner joins. A movement drops out when its NFCe_Identificador matches
            // no Movimento_NFe, or when its Cli_For__Ide matches no Cli_For. Every result is
            // stamped with the NFCe model.
            var query = Context.Movimento.Join(Context.Movimento_NFe, m => m.NFCe_Identificador, mn => mn.Ide, (m, mn) => new { m, mn }).Join(Context.Cli_For, h => h.m.Cli_For__Ide, c => c.Ide, (h, c) => new MovimentoWrapper { Ide = h.m.Ide, Mov = h.m, setTipo_NFe_Emissao = modelo, Dados_NFe = h.mn, Cli_For = c }).Where(expression);

            return query;
        }

        /// <summary>
        /// Joins invoice records to movements for one model. The caller's filter runs on the
        /// wrapper inside the database query.
        /// </summary>
        public IQueryable<MovimentoWrapper> listNFe_BySituacao(Expression<Func<MovimentoWrapper, bool>> expression, Movimento_NFe.MODELO modelo)
        {
            Context = new dbEntities();
            // The movement-side key depends on modelo. NFe joins on NFe_Identificador, and any
            // other model, for example NFCe, joins on NFCe_Identificador. The stamped
            // setTipo_NFe_Emissao is the same modelo.
            var query = Context.Movimento_NFe.Join(Context.Movimento, c => c.Ide, m => modelo == Movimento_NFe.MODELO.NFe ? m.NFe_Identificador : m.NFCe_Identificador, (c, m) => new MovimentoWrapper { Ide = m.Ide, Mov = m, setTipo_NFe_Emissao = modelo, Dados_NFe = c }).Where(expression);

            return query;
        }

        /// <summary>
        /// listNFe_BySituacao with each movement's items loaded into Mov.Produtos, in sequence order.
        /// </summary>
        public IQueryable<MovimentoWrapper> listNFe_BySituacaoWithProdutos(Expression<Func<MovimentoWrapper, bool>> expression, Movimento_NFe.MODELO modelo)
        {
            // ToList runs the invoice query now. It also leaves Context set to the context that
            // query used, which the item query below reads from.
            var lista = listNFe_BySituacao(expression, modelo).ToList();
            var ides = lista.Select(i => i.Ide).ToList();
            // A single query fetches the items of every listed movement at once through a Contains
            // list on the collected Ides.
            var produtos = Context.Movimento_Produto.Where(mp => ides.Contains(mp.Movimento__Ide)).ToList();
            foreach (var w in lista)
            {
                // Items are matched to each movement in memory. For example, items with Sequencia
                // 3, 1, 2 are stored as 1, 2, 3.
                w.Mov.Produtos = produtos.Where(mp => mp.Movimento__Ide == w.Ide).OrderBy(mp => mp.Sequencia).ToList();
                // Set even when the list is empty, so a movement with no items is still marked as
                // loaded.
                w.Mov.Items_Carregados = true;
            }
            // The result is already in memory. Further operators on it run in memory, not in the
            // database.
            return lista.AsQueryable();
        }

        /// <summary>
        /// The table's latest movement (by opening of its Movimento_Mesa) with that Movimento_Mesa, or
        /// null when the table has none.
        /// </summary>
        public MovimentoWrapper getJoinByMesa(Mesa mesa)
        {
            // mesa must not be null, because its Ide is read before the query.
            Context = new dbEntities();
            var ideMesa = mesa.Ide;
            // The inner join skips movements without a Movimento_Mesa. If two Movimento_Mesa rows
            // share the same Data_Abertura, this ordering does not decide which one comes first.
            return (from m in Context.Movimento
                    join mm in Context.Movimento_Mesa on m.Movimento_Mesa__Ide equals mm.Ide
                    where mm.Mesa__Ide == ideMesa
                    orderby mm.Data_Abertura descending
                    select new MovimentoWrapper { Ide = m.Ide, Mov = m, Mov_Mesa = mm }).FirstOrDefault();
        }

        /// <summary>
        /// Movements with their customer, operation and both invoices (left joins, so a movement
        /// without an invoice or operation stays); the filter runs on the wrapper, in the database.
        /// </summary>
        public IQueryable<MovimentoWrapper> listFull(Expression<Func<MovimentoWrapper, bool>> expression)
        {
            // Cli_For is an inner join, so a movement must have a matching customer to appear.
            // NFe, NFCe and Operacao are left joins and stay null when missing.
            Context = new dbEntities();
            var query = from m in Context.Movimento
                        join c in Context.Cli_For on m.Cli_For__Ide equals c.Ide
                        join nfe in Context.Movimento_NFe on m.NFe_Identificador equals nfe.Ide into r_nfe
                        from nfe in r_nfe.DefaultIfEmpty()
                        join nfce in Context.Movimento_NFe on m.NFCe_Identificador equals nfce.Ide into r_nfce
                        from nfce in r_nfce.DefaultIfEmpty()
                        join op in Context.Operacao on m.Operacao__Codigo equals op.Codigo into r_op
                        from op in r_op.DefaultIfEmpty()
                        select new MovimentoWrapper { Ide = m.Ide, Mov = m, Cli_For = c, NFe = nfe, NFCe = nfce, Operacao = op };
            // The filter is added after the projection, so it can test the joined objects, and it
            // is translated to SQL with the rest of the query.
            return query.Where(expression);
        }

        /// <summary>
        /// listFull plus the service order, joined as MovimentoDR.joinForSearch does: left for
        /// plain movements, inner (only movements with a service order) for OS. movProd_OS is the
        /// order's first item, whose Vendedor__Ide is the technician.
        /// </summary>
        public IQueryable<MovimentoWrapper> listAll(Movimento.TIPO_TRATAMENTO_MOVIMENTO tratamento, Expression<Func<MovimentoWrapper, bool>> expression)
        {
            // Like listFull, but it also brings the service order and its first item.
            Context = new dbEntities();
            // onlyOS is captured as a constant. When it is false, the where clause below is always
            // true and the service order join stays a left join.
            bool onlyOS = tratamento == Movimento.TIPO_TRATAMENTO_MOVIMENTO.OS;
            // With tratamento OS, a movement whose Movimento_OS__Ide matches no Movimento_OS row
            // gets os = null and is filtered out.
            var query = from m in Context.Movimento
                        join c in Context.Cli_For on m.Cli_For__Ide equals c.Ide
                        join os in Context.Movimento_OS on m.Movimento_OS__Ide equals os.Ide into r_os
                        from os in r_os.DefaultIfEmpty()
                        where !onlyOS || os != null
                        join nfe in Context.Movimento_NFe on m.NFe_Identificador equals nfe.Ide into r_nfe
                        from nfe in r_nfe.DefaultIfEmpty()
                        join nfce in Context.Movimento_NFe on m.NFCe_Identificador equals nfce.Ide into r_nfce
                        from nfce in r_nfce.DefaultIfEmpty()
                        join op in Context.Operacao on m.Operacao__Codigo equals op.Codigo into r_op
                        from op in r_op.DefaultIfEmpty()
                        select new MovimentoWrapper
                        {
                            // movProd_OS comes from a correlated subquery per movement: its item
                            // with the lowest Sequencia, or null when the movement has no items.
                            Ide = m.Ide,
                            Mov = m,
                            Cli_For = c,
                            Movimento_OS = os,
                            NFe = nfe,
                            NFCe = nfce,
                            Operacao = op,
                            movProd_OS = Context.Movimento_Produto.Where(mp => mp.Movimento__Ide == m.Ide).OrderBy(mp => mp.Sequencia).FirstOrDefault()
                        };
            return query.Where(expression);
        }
    }
}
