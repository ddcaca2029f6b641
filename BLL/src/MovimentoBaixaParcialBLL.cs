/*
 * Works on a sale's item lines. It filters them by stock or generated state and sums them. It can
 * split one line into two within the same movement. It can hand all pending lines, or a chosen set
 * plus the lines related to them, to a new movement of another operation. It also lists and
 * filters the movements generated from a parent. Writes run inside a DbHelper transaction, which
 * is rolled back and the error rethrown on failure. Ides passed in must be ides of lines in
 * movimento.Produtos; lines whose ides are not listed are left out.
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
using Util.Collections;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Partial settlement of a sale: its items can be split, and all or some of them handed on to
    /// a new movement (of another operation) that points back to it through
    /// MovimentoRelacionadoPai__Ide; each item so handed on keeps the new movement in
    /// MovimentoRelacionado__Ide.
    /// </summary>
    public class MovimentoBaixaParcialBLL
    {
        #region itens
        public static List<Movimento_Produto> filterListProdutos(Movimento movimento, Movimento.FILTRO_ITENS filtro)
        {
            // Every filter starts from ProdutosOnlyEntradaSaida, so lines outside that set are
            // never returned. An unknown filter value returns that set unfiltered.
            var itens = movimento.ProdutosOnlyEntradaSaida;
            switch (filtro)
            {
                case Movimento.FILTRO_ITENS.EFETIVADOS: return itens.Where(i => i.Efetivado_Estoque).ToList();
                case Movimento.FILTRO_ITENS.NAO_EFETIVADOS: return itens.Where(i => !i.Efetivado_Estoque).ToList();
                case Movimento.FILTRO_ITENS.GERADO_MOVIMENTO: return itens.Where(i => i.hasMovimentoGerado).ToList();
                case Movimento.FILTRO_ITENS.NAO_GERADO_MOVIMENTO: return itens.Where(i => !i.hasMovimentoGerado).ToList();
                default: return itens;
            }
        }

        public static decimal calcTotaisByFiltro(Movimento movimento, Movimento.FILTRO_ITENS filtro)
        {
            // Sums Valor_Final over the filtered lines; an empty result sums to 0.
            return filterListProdutos(movimento, filtro).Sum(i => i.Valor_Final);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failing rule's message is the one thrown.
        /// </summary>
        public static void validDesmembrarItem(Movimento movimento, Movimento_Produto item)
        {
            if (item == null || item.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o item selecionado.");
            // The movement's state is read through isEfetivadoDb by its Ide, not from a flag on
            // the object in memory.
            if (MovimentoBLL.isEfetivadoDb(movimento.Ide))
                throw new ExceptionFP("Movimento já efetivado.");
            if (item.hasMovimentoGerado)
                throw new ExceptionFP("Item já gerou movimento.");
            if (item.Efetivado_Estoque)
                throw new ExceptionFP("Item com estoque já efetivado.");
            // The line itself must hold a positive quantity before any part of it can be split
            // off.
            if (item.Qtde <= 0)
                throw new ExceptionFP("Informe a qtde.");
        }

        /// <summary>
        /// Splits qtde off the item into a new line of the same movement and saves it.
        /// </summary>
        public static void desmembrarItem(Movimento movimento, Movimento_Produto item, decimal qtde)
        {
            validDesmembrarItem(movimento, item);
            if (qtde <= 0)
                throw new ExceptionFP("Informe a qtde.");
            // qtde must lie strictly between 0 and the line's Qtde so both lines keep a positive
            // quantity. A line of 10 split by 3 leaves 7 on the original and 3 on the new line; 10
            // is refused.
            if (qtde >= item.Qtde)
                throw new ExceptionFP("Qtde. deve ser menor que a qtde. do item");

            try
            {
                DbHelper.get.BeginTransaction();
                // The clone keeps every value of the line. The fresh Ide makes it save as a
                // separate line.
                var novo = (Movimento_Produto)item.Clone();
                novo.Ide = Guid.NewGuid();
                novo.Qtde = qtde;
                item.Qtde -= qtde;
                // Both lines' totals are recalculated from their new quantities before the
                // movement totals.
                new Movimento_ProdutoBLL().calcularTotais(movimento, item);
                new Movimento_ProdutoBLL().calcularTotais(movimento, novo);
                // The new line is placed directly after its original, so the renumbering that
                // follows keeps the two adjacent.
                movimento.Produtos.Insert(movimento.Produtos.IndexOf(item) + 1, novo);
                movimento.recalculeLinhas_Produtos();
                movimento.calcTotais();
                MovimentoBLL.save(movimento);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region gerar movimento
        public static Movimento gerarMovimentoTotal(Movimento movimento, Operacao operacao)
        {
            // Takes every entry/exit line not yet handed on. When there are none, gerarMovimento
            // refuses with its "no items" message.
            return gerarMovimento(movimento, operacao, movimento.ProdutosOnlyEntradaSaida.Where(i => !i.hasMovimentoGerado).Select(i => i.Ide).ToList());
        }

        public static Movimento gerarMovimentoParcial(Movimento movimento, Operacao operacao, List<Guid> idesItens)
        {
            if (idesItens == null || !idesItens.Any())
                throw new ExceptionFP("Selecione ao menos um item.");
            // Checks the selection against all of Produtos, so an already-generated line is
            // refused even if it is outside the entry/exit set.
            if (movimento.Produtos.Any(i => idesItens.Contains(i.Ide) && i.hasMovimentoGerado))
                throw new ExceptionFP("Há itens selecionados que já geraram movimento.");
            return gerarMovimento(movimento, operacao, idesItens);
        }

        /// <summary>
        /// A new movement of the operation with the given items (and the lines related to them),
        /// saved, with the source items marked with it.
        /// </summary>
        private static Movimento gerarMovimento(Movimento movimento, Operacao operacao, List<Guid> idesItens)
        {
            // An operation without a code cannot be used.
            if (operacao == null || operacao.Codigo.isZero())
                throw new ExceptionFP("É necessário configurar a operação para gerar o movimento (Saídas/Configurar)");
            // The source needs a saved Ide because it becomes the new movement's
            // MovimentoRelacionadoPai__Ide.
            if (movimento.Ide.isEmpty())
                throw new ExceptionFP("Grave o movimento antes de prosseguir.");
            if (!idesItens.Any())
                throw new ExceptionFP("Não há itens para gerar movimento.");

            // An operation given with only its code is loaded in full by that code.
            operacao = operacao.Nome.isEmpty() ? OperacaoBLL.get(operacao.Codigo) : operacao;

            // The chosen lines and everything hanging from them at any depth.
            var ides = new HashSet<Guid>(idesItens);
            // Repeats passes until one adds nothing. Each pass adds the lines whose
            // Relacionado__Ide points into the set. Example: A is chosen, B relates to A, C
            // relates to B. Pass one adds B, pass two adds C, pass three finds nothing. The
            // !ides.Contains check stops lines from being re-added, which lets the loop end.
            bool achou = true;
            while (achou)
            {
                var filhos = movimento.Produtos.Where(i => ides.Contains(i.Relacionado__Ide) && !ides.Contains(i.Ide)).Select(i => i.Ide).ToList();
                achou = filhos.Any();
                filhos.ForEach(i => ides.Add(i));
            }

            // The whole movement is cloned. The steps below then reset its identity, number, date,
            // every effectuation mark, the financial entries, the OS and both notes, so it starts
            // as a fresh pending movement.
            var novo = (Movimento)movimento.Clone();
            novo.Ide = Guid.NewGuid();
            novo.Operacao = operacao;
            novo.Tipo_Operacao = operacao.Tipo;
            // Zero, so the new movement does not carry the source's number.
            novo.Sequencia = 0;
            novo.Data = DateTime.Now;
            novo.MovimentoRelacionadoPai__Ide = movimento.Ide;
            novo.Efetivado = false;
            novo.EfetivadoEstoque = false;
            novo.EfetivadoEstoqueData = Tool.getDefaultDateTime();
            novo.EfetivadoEstoquePor = 0;
            novo.EfetivadoFinanceiro = false;
            novo.EfetivadoFinanceiroData = Tool.getDefaultDateTime();
            novo.EfetivadoFinanceiroPor = 0;
            novo.Efetivado_Data = Tool.getDefaultDateTime();
            novo.Efetivado_Estoque_Bridge = false;
            novo.Efetivado_Estoque_Por__Ide = Guid.Empty;
            novo.Efetivado_Financeiro_Por__Ide = Guid.Empty;
            novo.Efetivado_Por = 0;
            novo.Efetivado_Por__Ide = Guid.Empty;
            novo.Financeiro.Clear();
            novo.Movimento_OS = new Movimento_OS();
            novo.NFe_Identificador = novo.NFCe_Identificador = Guid.Empty;
            // Fresh, empty notes of each model replace the ones that came with the clone.
            novo.NFe = new Movimento_NFe() { Modelo = (int)Movimento_NFe.MODELO.NFe };
            novo.NFCe = new Movimento_NFe() { Modelo = (int)Movimento_NFe.MODELO.NFCe, Tipo_Documento = 1 };
            // Keeps only the lines collected above; all others are dropped from the copy.
            novo.Produtos.RemoveAll(i => !ides.Contains(i.Ide));
            // Each line gets a new Ide. Lines whose Relacionado__Ide held its old Ide are pointed
            // at the new one. The search covers every line, so relations survive whatever order
            // parents and children appear in.
            novo.Produtos.ForEach(i =>
            {
                var ideAntigo = i.Ide;
                i.Ide = Guid.NewGuid();
                i.Movimento__Ide = novo.Ide;
                // Lines of the new movement start without a generated movement of their own.
                i.MovimentoRelacionado__Ide = Guid.Empty;
                novo.Produtos.Where(j => j.Relacionado__Ide.Equals(ideAntigo)).ToList().ForEach(j => j.Relacionado__Ide = i.Ide);
                new Movimento_ProdutoBLL().calcularTotais(novo, i, true, false, false);
                Movimento_ProdutoBLL.setaDadosDeEfetivacao(i, true, true);
            });
            // Line numbers and totals are rebuilt from the kept lines only.
            novo.recalculeLinhas_Produtos();
            novo.calcTotais();

            try
            {
                DbHelper.get.BeginTransaction();
                // The saved movement returned by save replaces novo, and its Ide is what gets
                // stamped on the source lines.
                novo = MovimentoBLL.save(novo);
                // Every collected source line, related lines included, is marked with the new
                // movement and saved.
                foreach (Movimento_Produto item in movimento.Produtos.Where(i => ides.Contains(i.Ide)))
                {
                    item.MovimentoRelacionado__Ide = novo.Ide;
                    Movimento_ProdutoBLL.save(item, false, true, false, false, true, false);
                }
                // The log entry names both movements and is attached to the new one.
                LogBLL.save(Tipo.Gravar, Tela.Saida.logGravou(string.Format("Gerou a saída {0} a partir da saída {1}", novo.getSeqOrIde, movimento.getSeqOrIde)), Tela.Saida, novo.Ide);
                DbHelper.get.Commit();
                return novo;
            }
            catch
            {
                DbHelper.get.Rollback();
                // A rollback only undoes database writes, so the marks set on the in-memory source
                // lines are cleared here as well.
                foreach (Movimento_Produto item in movimento.Produtos.Where(i => ides.Contains(i.Ide)))
                    item.MovimentoRelacionado__Ide = Guid.Empty;
                throw;
            }
        }
        #endregion

        #region movimentos relacionados
        /// <summary>
        /// Every movement generated from the movement ideMovimentoPai.
        /// </summary>
        public static List<Movimento> listTodosMovimentosRelacionados(Guid ideMovimentoPai)
        {
            // Finds the children by parent Ide, excluding Apagado, in sequence order. Each child
            // is then reloaded in full through MovimentoBLL.get, one call per movement.
            MovimentoDAL db = new MovimentoDAL();
            db.where = SqlFilter.equal(() => db.tbl.MovimentoRelacionadoPai__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoRelacionadoPai__Ide), SqlDbType.UniqueIdentifier, ideMovimentoPai),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Sequencia);
            return db.listOrderBy().Select(i => MovimentoBLL.get(i.Ide)).ToList();
        }

        public static List<Movimento> listMovimentosRelacionados(IList<Guid> ides)
        {
            // Empty ides and duplicates are dropped. Any result whose Ide comes back empty is
            // discarded as not found.
            return ides.Where(i => i.isNotEmpty()).Distinct().Select(i => MovimentoBLL.get(i)).Where(i => i.Ide.isNotEmpty()).ToList();
        }

        /// <summary>
        /// The movements of the list of the operation (when given), issued in the period (when
        /// given) and of the sequence (when not zero).
        /// </summary>
        public static List<Movimento> filterMovimentosRelacionados(List<Movimento> movimentos, Operacao operacao, DateRange periodo, int sequencia)
        {
            // Filters are chained and only applied at the final ToList.
            IEnumerable<Movimento> result = movimentos;
            if (operacao != null && operacao.Codigo.isNotZero())
                result = result.Where(i => i.Operacao.Codigo.Equals(operacao.Codigo));
            // A default date leaves that end of the period open. Comparing date parts alone
            // includes the whole last day.
            if (periodo != null && periodo.StartDate.isNotDefaultDate())
                result = result.Where(i => i.Data.Date >= periodo.StartDate.Date);
            if (periodo != null && periodo.EndDate.isNotDefaultDate())
                result = result.Where(i => i.Data.Date <= periodo.EndDate.Date);
            if (sequencia.isNotZero())
                result = result.Where(i => i.Sequencia.Equals(sequencia));
            return result.ToList();
        }
        #endregion
    }
}
