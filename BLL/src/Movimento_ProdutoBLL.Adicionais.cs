/*
 * Manages the child lines of a sale movement: extras, combinations, kit items and manufactured
 * ingredients. It validates, adds, cancels and reprices them, and can clone a line together with
 * its whole tree. A child points to its parent through Relacionado__Ide, and the code also keeps
 * it in the movement's Produtos and in the parent's Adicionais, Combinacoes or ItensKit list, so
 * all of these must change together. A COM-type extra's final value is folded into the unit price
 * of its line, or of the combo or kit above it, unless the item is being split. Each add or remove
 * follows the same order: validate, total the child, adjust prices, attach the child, recompute
 * combo or kit values, total the line and then the movement, then save. The newer methods use the
 * shared DbHelper transaction; the old_ methods open a UnitOfWork or join one passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using Entity.Configs;
using Util;
using Util.Exceptions;
using Util.Extensions;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Data;
using DAL;
using DAL.Repositorys;
using ConstantManager;
using static Entity.Movimento_Produto;
using static Entity.Log;
using static Entity.Login;
using Util.CustomClasses;
using DALCore.Databases;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// Copies movProd and its extras, combinations and kit items into new lines with new Ides.
        /// The copy goes into movDestino, or back into movOrigem when no destination is given.
        /// Every copied line is repriced from one price table. The children are re-added through
        /// old_incluiCombinadoOuKit and old_incluiAdicional on the shared unit of work, so parent
        /// prices are rebuilt as they are added. Finally movOrigem is renumbered and saved.
        /// </summary>
        [Obsolete("Método migrado para o createMovProdWithRelacionados")]
        public static void old_createMovProdWithRelacionados(Movimento_Produto movProd, Movimento movOrigem, Movimento movDestino = null, UnitOfWork unitExterno = null, decimal qtde = 0, bool atualizarDadosOrigem = false, TabelaPreco tabela = null, bool desmembraItem = false)
        {
            // Only a unit of work created here is begun, committed or rolled back here. One passed
            // in belongs to the caller, who commits it.
            UnitOfWork unitOfWork = null;
            try
            {
                unitOfWork = unitExterno == null ? new UnitOfWork() : unitExterno;
                if (unitExterno == null)
                    unitOfWork.BeginTransaction();

                // The non-cancelled children are copied into separate lists before the clone's
                // child lists are emptied. They are re-added one by one below, which also pushes
                // their prices into the clone again.
                List<Movimento_Produto> listAdd = new List<Movimento_Produto>(movProd.AdicionaisNaoCancelados);
                List<Movimento_Produto> listCom = new List<Movimento_Produto>(movProd.CombinacoesNaoCanceladas);
                List<Movimento_Produto> listKit = new List<Movimento_Produto>(movProd.ItensKitNaoCancelados);
                // Lines that are related to movProd and marked as included remotely are
                // deep-cloned and then re-pointed to the new clone's Ide.
                List<Movimento_Produto> listFil = new List<Movimento_Produto>(movOrigem.Produtos.Where(i => i.Relacionado__Ide.Equals(movProd.Ide) && i.Tipo.Equals(Movimento_Produto.TIPO.INCLUIDO_REMOTAMENTE.toStringDescription())).Select(i => Converter.deepClone<Movimento_Produto>(i)).ToList());

                Movimento_Produto mpClone = Converter.deepClone<Movimento_Produto>(movProd);

                mpClone.Ide = Guid.NewGuid();
                // A qtde of zero keeps the source quantity. For example, qtde 0 on a line of 3
                // gives 3, and qtde 1 gives 1.
                mpClone.Qtde = qtde.Equals(decimal.Zero) ? mpClone.Qtde : qtde;
                mpClone.Adicionais = new List<Movimento_Produto>();
                mpClone.Combinacoes = new List<Movimento_Produto>();
                mpClone.ItensKit = new List<Movimento_Produto>();
                foreach (Movimento_Produto mpF in listFil)
                    mpF.Relacionado__Ide = mpClone.Ide;

                // The promotion and freight values are not carried over to the copy.
                mpClone.Valor_Promocao = decimal.Zero;
                mpClone.Valor_Frete = decimal.Zero;


                // When no table is passed, the customer's mandatory table is used if its Ide is
                // set. Otherwise the gourmet default table is used. The clone and every copied
                // child get this same table.
                if (tabela == null)
                {
                    if (!movOrigem.Cli_For.Tabela_Obrigatoria.Ide.Equals(Guid.Empty))
                        tabela = movOrigem.Cli_For.Tabela_Obrigatoria;
                    else
                        tabela = Login.get.Gourmet.TabelaPadraoObj;
                }
                mpClone.Tabela_Preco = tabela;
                mpClone.Valor_Unit = mpClone.getValor_UnitByTabela;


                // Totals are computed against the movement that will hold the clone, so the
                // destination's rules apply when one is given.
                new Movimento_ProdutoBLL().calcularTotais(movDestino == null ? movOrigem : movDestino, mpClone);


                // When atualizarDadosOrigem is set, the copy is reset: its print date goes to a
                // fixed early value, it gets a blank origin movement and the launch time is now.
                if (atualizarDadosOrigem)
                {
                    mpClone.Impressao_Data = new DateTime(1900, 1, 1);
                    mpClone.Movimento_Origem = new Movimento();

                    mpClone.Data_Lancamento = DateTime.Now;
                }
                // Without a destination, the clone is appended to the same movement beside the
                // original line. With a destination, the clone records movOrigem as its origin.
                if (movDestino == null)
                {
                    movOrigem.Produtos.Add(mpClone);
                    movOrigem.Produtos.AddRange(listFil);
                }
                else
                {
                    mpClone.Movimento_Origem = movOrigem;
                    movDestino.Produtos.Add(mpClone);
                    movDestino.Produtos.AddRange(listFil);
                }


                // For each combination, its extras are captured and then cleared. The combination
                // is added bare under the clone, and each extra is then added under it. This way
                // old_incluiAdicional rebuilds the combination's extra list and the clone's price.
                listCom.ForEach((j) =>
                {
                    Movimento_Produto mpRelacao = (Movimento_Produto)Converter.Clone(j);
                    mpRelacao.Ide = Guid.NewGuid();
                    mpRelacao.Relacionado__Ide = mpClone.Ide;

                    mpRelacao.Tabela_Preco = tabela;
                    mpRelacao.Valor_Unit = mpRelacao.getValor_UnitByTabela;

                    List<Movimento_Produto> mpRelacaoAdicionaisNaoCancelados = new List<Movimento_Produto>(mpRelacao.AdicionaisNaoCancelados);
                    mpRelacao.Adicionais = new List<Movimento_Produto>();

                    //
                    //create movprod combinado
                    //
                    old_incluiCombinadoOuKit(movDestino == null ? movOrigem : movDestino, mpClone, mpRelacao, unitOfWork, desmembraItem, false);

                    // Each extra gets a fresh Ide and an empty extra list, and points to the
                    // copied combination, not to the source one.
                    mpRelacaoAdicionaisNaoCancelados.ForEach((k) =>
                    {
                        Movimento_Produto mpAdic = (Movimento_Produto)Converter.Clone(k);
                        mpAdic.Ide = Guid.NewGuid();
                        mpAdic.Relacionado__Ide = mpRelacao.Ide;
                        mpAdic.Adicionais = new System.Collections.Generic.List<Movimento_Produto>();

                        mpAdic.Tabela_Preco = tabela;
                        mpAdic.Valor_Unit = mpAdic.getValor_UnitByTabela;

                        //
                        // create movprod adicional do movprod combinado
                        //
                        old_incluiAdicional(movDestino == null ? movOrigem : movDestino, mpRelacao, mpAdic, unitOfWork, desmembraItem);

                    });

                });


                // A kit item can carry its own combinations and extras, so it is cleared of both
                // and rebuilt in three levels: kit item, its combinations with their extras, then
                // its direct extras.
                listKit.ForEach((j) =>
                {
                    Movimento_Produto mpRelacao = (Movimento_Produto)Converter.Clone(j);
                    mpRelacao.Ide = Guid.NewGuid();
                    mpRelacao.Relacionado__Ide = mpClone.Ide;


                    mpRelacao.Tabela_Preco = tabela;
                    mpRelacao.Valor_Unit = mpRelacao.getValor_UnitByTabela;

                    List<Movimento_Produto> mpRelacaoAdicionaisNaoCancelados = new List<Movimento_Produto>(mpRelacao.AdicionaisNaoCancelados);
                    List<Movimento_Produto> mpRelacaoCombinacoesNaoCanceladas = new List<Movimento_Produto>(mpRelacao.CombinacoesNaoCanceladas);
                    mpRelacao.Combinacoes = new List<Movimento_Produto>();
                    mpRelacao.Adicionais = new List<Movimento_Produto>();

                    //
                    //create movprod combinado
                    //
                    old_incluiCombinadoOuKit(movDestino == null ? movOrigem : movDestino, mpClone, mpRelacao, unitOfWork, desmembraItem, true);

                    mpRelacaoCombinacoesNaoCanceladas.ForEach((k) =>
                    {
                        Movimento_Produto mpCombinacao = (Movimento_Produto)Converter.Clone(k);
                        mpCombinacao.Ide = Guid.NewGuid();
                        mpCombinacao.Relacionado__Ide = mpRelacao.Ide;

                        mpCombinacao.Tabela_Preco = tabela;
                        mpCombinacao.Valor_Unit = mpCombinacao.getValor_UnitByTabela;

                        List<Movimento_Produto> mpCombinacaoAdicionaisNaoCancelados = new List<Movimento_Produto>(mpCombinacao.AdicionaisNaoCancelados);
                        mpCombinacao.Adicionais = new List<Movimento_Produto>();

                        //
                        //create movprod combinado
                        //
                        old_incluiCombinadoOuKit(movDestino == null ? movOrigem : movDestino, mpRelacao, mpCombinacao, unitOfWork, desmembraItem, false);

                        mpCombinacaoAdicionaisNaoCancelados.ForEach((l) =>
                        {
                            Movimento_Produto mpAdic = (Movimento_Produto)Converter.Clone(l);
                            mpAdic.Ide = Guid.NewGuid();
                            // The extra's Relacionado__Ide is set to the combination, which is
                            // passed to old_incluiAdicional as its owner.
                            mpAdic.Relacionado__Ide = mpCombinacao.Ide;
                            mpAdic.Adicionais = new List<Movimento_Produto>();

                            mpAdic.Tabela_Preco = tabela;
                            mpAdic.Valor_Unit = mpAdic.getValor_UnitByTabela;

                            //
                            // create movprod adicional do movprod combinado
                            //
                            old_incluiAdicional(movDestino == null ? movOrigem : movDestino, mpCombinacao, mpAdic, unitOfWork, desmembraItem);

                        });

                    });

                    // These are the direct extras of the kit item, added after its combinations.
                    mpRelacaoAdicionaisNaoCancelados.ForEach((k) =>
                    {
                        Movimento_Produto mpAdic = (Movimento_Produto)Converter.Clone(k);
                        mpAdic.Ide = Guid.NewGuid();
                        mpAdic.Relacionado__Ide = mpRelacao.Ide;
                        mpAdic.Adicionais = new List<Movimento_Produto>();

                        mpAdic.Tabela_Preco = tabela;
                        mpAdic.Valor_Unit = mpAdic.getValor_UnitByTabela;

                        //
                        // create movprod adicional do movprod combinado
                        //
                        old_incluiAdicional(movDestino == null ? movOrigem : movDestino, mpRelacao, mpAdic, unitOfWork, desmembraItem);

                    });

                });

                // Last come the extras that hang directly on the copied main line.
                listAdd.ForEach((j) =>
                {
                    Movimento_Produto mpAdic = (Movimento_Produto)Converter.Clone(j);
                    mpAdic.Ide = Guid.NewGuid();
                    mpAdic.Relacionado__Ide = mpClone.Ide;

                    mpAdic.Tabela_Preco = tabela;
                    mpAdic.Valor_Unit = mpAdic.getValor_UnitByTabela;

                    //
                    // add movprod adicional do movprod principal
                    //
                    old_incluiAdicional(movDestino == null ? movOrigem : movDestino, mpClone, mpAdic, unitOfWork, desmembraItem);

                });


                // Kit lines have their value recomputed once all kit items and their children are
                // in place.
                if (mpClone.Produto.UtilizaKit)
                    recalculaValorKit(movDestino == null ? movOrigem : movDestino, mpClone);

                // movOrigem is always the one renumbered and saved, even when the clone went into
                // movDestino.
                movOrigem.recalculeLinhas_Produtos();

                movOrigem = MovimentoBLL.save_old(movOrigem, unitOfWork, true, true, true, Movimento.LIBERAR_MOVIMENTO.NAO, true);

                if (unitExterno == null)
                    unitOfWork.CommitAndSave();
            }
            catch (Exception ex)
            {
                // On failure, only a unit of work created here is rolled back. The exception is
                // then rethrown.
                if (unitExterno == null && unitOfWork != null)
                    unitOfWork.Rollback();
                throw ex;
            }


        }

        /// <summary>
        /// These checks run before any change is made. An extra is refused when the line is
        /// cancelled, when the product sells by scale or by price, when a combo has no
        /// non-cancelled combination yet, or when the COM limit would be passed. validEfetivado
        /// false skips the check that the movement is effected. old_incluiAdicional passes false
        /// when it runs inside an outer unit of work.
        /// </summary>
        public static void validIncluiAdicional(Movimento movimento, Movimento_Produto movimentoProdutoPrincipal, Movimento_Produto adicional, bool validEfetivado = true)
        {
            if (validEfetivado)
                MovimentoBLL.isEfetivado(movimento, false);
            Movimento_ProdutoBLL.validItemCancelado(movimentoProdutoPrincipal);

            if (movimentoProdutoPrincipal.Produto.isExportaBalancaOuVendaPorPreco())
                throw new ExceptionFP("Não pode adicional em item com balança ou venda por preço.");

            if (adicional.isAdicionalTipoComOuSem())
                throw new ExceptionFP("É necessário informar o tipo de adicional");

            if (movimentoProdutoPrincipal.Produto.Combinado && movimentoProdutoPrincipal.CombinacoesNaoCanceladas.Count() <= 0)
                throw new ExceptionFP("Sem combinação incluida para adicional");


            // Only COM extras count toward Adicional_Max, and a max of zero means no limit.
            // Example: max 3 with 2 already launched and a new quantity of 2 gives 4, which is
            // over 3, so it throws. A new quantity of 1 gives 3 and passes.
            if (adicional.isAdicionalTipoCom() && movimentoProdutoPrincipal.Produto.Adicional_Max.isGreaterThanZero() && movimentoProdutoPrincipal.AdicionaisTipoComNaoCancelados.Sum(i => i.Qtde) + adicional.Qtde > movimentoProdutoPrincipal.Produto.Adicional_Max)
                throw new ExceptionFP("Limite de adicionais alcançado para o item");

        }


        /// <summary>
        /// Uses &gt;= with no new quantity added. So with max 3 and 3 COM extras already launched
        /// it throws, which shows that no further extra fits.
        /// </summary>
        public static void validQtdeAdicionaisLancados(Movimento_Produto o)
        {
            int adicionalMax = o.Produto.Adicional_Max;
            if (adicionalMax > 0 && o.AdicionaisTipoComNaoCancelados.Sum(i => i.Qtde) >= adicionalMax)
                throw new ExceptionFP("Limite de adicionais alcançado para o item");
        }

        /// <summary>
        /// The discount or surcharge amount of a line being added: the percentage over the label
        /// value when the product is sold by price and the label gives one, else over quantity
        /// times price. Example: 2 x 50.00 at 5% gives 5.00.
        /// </summary>
        public static decimal calcDescontoOuAcrescimoAddItem(decimal valorEtiqueta, decimal qtde, decimal preco, decimal percentual, bool vendaPorPreco)
        {
            // Example: sold by price with a label value of 30.00 and 10% gives 3.00. A label value
            // of zero falls back to quantity times price.
            decimal valor = vendaPorPreco && valorEtiqueta.isGreaterThanZero() ? valorEtiqueta : qtde * preco;
            // Math.Round with two decimals uses the default round-half-to-even rule, so 0.125
            // becomes 0.12.
            return Math.Round(valor * percentual / 100m, 2);
        }

        /// <summary>
        /// After the composition of a manufactured line changes, its ingredient lines are made
        /// again from it as old_genMovimentoProduto makes them: the old ones leave the movement,
        /// each ingredient's stock is checked unless the sale may go without stock, and an
        /// ingredient removed from the composition (Inativo) is added already cancelled.
        /// </summary>
        public static void genMovimentoProdutosByInsumos(Movimento movimento, Movimento_Produto mvtoProduto, bool permiteSaidaSemEstoque)
        {
            // Ingredient lines are those of type 'I' related to this line. They are removed first
            // so that running this again does not duplicate them.
            movimento.Produtos.RemoveAll(i => i.Relacionado__Ide.Equals(mvtoProduto.Ide) && i.Tipo.Equals('I'.ToString()));
            // Ingredient lines are made only when the composition is set, has an Ide and does not
            // itself deduct stock. In every case the movement totals are recomputed at the end.
            if (mvtoProduto.Composicao != null && mvtoProduto.Composicao.Ide.isNotEmpty() && !mvtoProduto.Composicao.BaixarEstoque)
            {
                foreach (ProdutoInsumo item in mvtoProduto.Composicao.Insumos)
                {
                    // The needed amount scales with the line quantity. For example, 0.2 per unit
                    // on a line of 3 is 0.6, and that is what the stock check and the cost use.
                    decimal qtdeInsumo = item.Qtde * mvtoProduto.Qtde;
                    if (!permiteSaidaSemEstoque && item.Produto.Controlar_Estoque && !item.Status.Equals((int)Util.Enumerators.Registro.Status.Inativo))
                        ProdutoBLL.validBaixarEstoque(item.Produto, Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, item.Produto), qtdeInsumo, mvtoProduto.Composicao);

                    // Qtde holds the per-unit amount from the composition, while Total_Custo uses
                    // the amount scaled by the line quantity.
                    Movimento_Produto insumo = new Movimento_Produto() {
                        Ide = Guid.NewGuid(),
                        Movimento__Ide = mvtoProduto.Ide,
                        Relacionado__Ide = mvtoProduto.Ide,
                        Vendedor = mvtoProduto.Vendedor,
                        Tipo = 'I'.ToString(),
                        Filial = Login.get.copyFilial,
                        Tabela_Preco = mvtoProduto.Tabela_Preco,
                        Linha = 0,
                        Produto = item.Produto,
                        Valor_Unit = item.Produto.getPrecoTabela(mvtoProduto.Tabela_Preco),
                        Qtde = item.Qtde,
                        Tipo_Baixa_Composicao = mvtoProduto.Composicao.TipoBaixaComposicao,
                        Total_Custo = item.Produto.Custo1 * qtdeInsumo
                    };
                    MovimentoBLL.addItem(movimento, insumo, 'N'.ToString(), true, false, false, true, true);
                    // An ingredient that is inactive in the composition is added and then
                    // cancelled at once as an internal exclusion. Its stock was not checked above.
                    if (item.Status.Equals((int)Util.Enumerators.Registro.Status.Inativo)) MovimentoBLL.old_cancelaItem(movimento, insumo, Login.get.copyUser, null, false, Movimento_Produto.TIPO.EXCLUSAO_INTERNA);
                }
            }
            movimento.calcTotais();
        }

        public static Movimento_Produto getMovimentoProdutoPai(Movimento movimento, Movimento_Produto movimentoProdutoFilho)
        {
            // When no parent is found, the method returns an empty line instead of null. Callers
            // therefore test the Ide rather than null.
            return movimento.Produtos.Where(i => i.Ide.Equals(movimentoProdutoFilho.Relacionado__Ide)).FirstOrDefault() ?? new Movimento_Produto();
        }

        /// <summary>
        /// Climbs Relacionado__Ide links until it reaches a line with no parent. Example: an extra
        /// points to a combination, the combination to a kit item, and the kit item to the top
        /// line, which is returned. If the child has no parent at all, an empty line is returned.
        /// </summary>
        public static Movimento_Produto getMovimentoProdutoPrimeiroPai(Movimento movimento, Movimento_Produto movimentoProdutoFilho)
        {
            Movimento_Produto pai = getMovimentoProdutoPai(movimento, movimentoProdutoFilho);

            if (pai.Ide.isNotEmpty() && pai.Relacionado__Ide.isEmpty())
                return pai;
            else if (pai.Ide.isNotEmpty() && pai.Relacionado__Ide.isNotEmpty())
                return getMovimentoProdutoPrimeiroPai(movimento, pai);

            return new Movimento_Produto();
        }

        /// <summary>
        /// Runs incluirAdicional inside the shared DbHelper transaction. If it fails,
        /// incluirAdicional has already undone its in-memory changes, and the transaction is rolled
        /// back before the exception is rethrown.
        /// </summary>
        public static Movimento_Produto incluirAdicionalTransaction(Movimento movimento, Movimento_Produto movimentoProdutoPrincipal, Movimento_Produto adicional, bool desmembrarItem = false, bool saveMovimento = true)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                incluirAdicional(movimento, movimentoProdutoPrincipal, adicional, desmembrarItem, saveMovimento);

                DbHelper.get.Commit();

                return movimentoProdutoPrincipal;
            }
            catch (Exception ex)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds an extra to a line. It validates first, totals the extra so its Valor_Final is
        /// known, folds a COM extra's price into the right line and attaches the extra. It then
        /// recomputes combo or kit values and the totals, and can save. Any failure undoes the
        /// in-memory changes through revertIncluirAdicional.
        /// </summary>
        public static Movimento_Produto incluirAdicional(Movimento movimento, Movimento_Produto movimentoProdutoPrincipal, Movimento_Produto adicional, bool desmembrarItem = false, bool saveMovimento = true)
        {
            try
            {
                validIncluiAdicional(movimento, movimentoProdutoPrincipal, adicional);
                // This must come before the price adjustment below, which reads the extra's
                // Valor_Final.
                new Movimento_ProdutoBLL().calcularTotais(movimento, adicional);

                Movimento_Produto pai = null;
                // For a combination or kit item, the price change belongs to its parent line,
                // which is looked up here.
                if (movimentoProdutoPrincipal.isCombinadoOuKit())
                    pai = getMovimentoProdutoPai(movimento, movimentoProdutoPrincipal);

                // Example: a plain line at 20.00 with a COM extra whose final value is 3.00
                // becomes 23.00. When the item is split, its price is left alone.
                if (!desmembrarItem && adicional.isAdicionalTipoCom())
                {
                    if (movimentoProdutoPrincipal.isCombinadoOuKit())
                    {
                        pai.Valor_Unit += adicional.Valor_Final;
                        new Movimento_ProdutoBLL().calcularTotais(movimento, pai);
                    }
                    else
                        movimentoProdutoPrincipal.Valor_Unit += adicional.Valor_Final;
                }

                // Adding the line to the movement is serialized on the login mutex.
                lock (Login.get.mutex)
                {
                    MovimentoBLL.addItem(movimento, adicional, Saida_Config.TIPO_LANCA_ITEM.ULTIMO_ITEM_LANCADO.toStringDescription());
                }
                movimentoProdutoPrincipal.Adicionais.Add(adicional);



                // A kit parent has its kit value recomputed. A combo parent is recomputed from its
                // combinations, and that recomputation adds COM extras again, and then the top
                // ancestor is recomputed if it is a kit.
                if (!desmembrarItem && movimentoProdutoPrincipal.isCombinadoOuKit())
                {
                    if (pai.Produto.UtilizaKit)
                        recalculaValorKit(movimento, pai);
                    else
                    {
                        recalculaValorCombinado(pai);

                        Movimento_Produto primeiroPai = getMovimentoProdutoPrimeiroPai(movimento, movimentoProdutoPrincipal);
                        if (primeiroPai.Produto.UtilizaKit)
                            recalculaValorKit(movimento, primeiroPai);
                    }
                }

                //Fica aqui pq precisa calcular o valor combinado atualizado, senão o movProd ficará com valor antigo antes de adic o adicional
                new Movimento_ProdutoBLL().calcularTotais(movimento, movimentoProdutoPrincipal);

                movimento.calcTotais();


                // The movement gets a new Guid if it has none, and the extra is stamped with it,
                // so both hold the same Ide before saving.
                adicional.Movimento__Ide = movimento.Ide = movimento.Ide.genGuidIfEmpty();

                // With saveMovimento false, nothing is persisted here and the caller must save.
                if (saveMovimento)
                {
                    MovimentoBLL.saveLight(movimento, movimentoProdutoPrincipal, true, Movimento.LIBERAR_MOVIMENTO.NAO, pai);

                    save(adicional, false, true);
                }

                return movimentoProdutoPrincipal;
            }
            catch (Exception ex)
            {
                revertIncluirAdicional(movimento, movimentoProdutoPrincipal, adicional, desmembrarItem);

                throw;
            }
        }

        /// <summary>
        /// Undoes incluirAdicional in memory. The extra is removed from both lists and from the
        /// movement; removing an item that is not there does nothing. The line and parent totals
        /// are recomputed, and unless the item is split, the extra's value is taken back off the
        /// parent and combo or kit values are rebuilt.
        /// </summary>
        static void revertIncluirAdicional(Movimento movimento, Movimento_Produto movimentoProdutoPrincipal, Movimento_Produto adicional, bool desmembrarItem)
        {
            // The parent is found from the extra's own Relacionado__Ide. If none is found, an
            // empty line comes back rather than null.
            Movimento_Produto pai = getMovimentoProdutoPai(movimento, adicional);

            movimentoProdutoPrincipal.Adicionais.Remove(adicional);
            pai.Adicionais.Remove(adicional);

            movimento.Produtos.Remove(adicional);

            new Movimento_ProdutoBLL().calcularTotais(movimento, movimentoProdutoPrincipal);
            new Movimento_ProdutoBLL().calcularTotais(movimento, pai);

            movimento.calcTotais();

            if (!desmembrarItem)
            {
                // The extra's value is subtracted before the combo or kit recomputation, and that
                // recomputation can then set the unit price again from the remaining children.
                pai.Valor_Unit -= adicional.Valor_Final;

                if (pai.isCombinado())
                {
                    recalculaValorCombinado(pai);

                    Movimento_Produto primeiroPai = getMovimentoProdutoPrimeiroPai(movimento, pai);
                    if (primeiroPai.isKit())
                        recalculaValorKit(movimento, primeiroPai);
                }
                else if (pai.isKit())
                    recalculaValorKit(movimento, pai);

                new Movimento_ProdutoBLL().calcularTotais(movimento, pai);
            }
        }

        /// <summary>
        /// Older form of incluirAdicional. It saves through a UnitOfWork, either its own or one
        /// passed in. On failure it rolls back only its own unit of work and leaves the in-memory
        /// changes as they are.
        /// </summary>
        [Obsolete("Método migrado para o incluiAdicional")]
        public static Movimento_Produto old_incluiAdicional(Movimento movimento, Movimento_Produto movProd, Movimento_Produto movProdAdicional, UnitOfWork unitExterno = null, bool desmembraItem = false)
        {
            UnitOfWork unitOfWork = null;
            Movimento_Produto mpCombinacao = null;
            try
            {
                // When an outer unit of work is passed, the check that the movement is effected is
                // skipped.
                validIncluiAdicional(movimento, movProd, movProdAdicional, unitExterno == null);

                if (movProd.Tipo.Equals(TIPO.COMBINADO.toStringDescription()) || movProd.Tipo.Equals(TIPO.ITEM_KIT.toStringDescription()))
                {
                    mpCombinacao = getMovimentoProdutoPrimeiroPai(movimento, movProd);
                    mpCombinacao = movimento.Produtos.Where(i => i.Ide.Equals(movProd.Relacionado__Ide)).FirstOrDefault() ?? new Movimento_Produto(); //pega o pai somente se ele for tipo combinado
                }


                new Movimento_ProdutoBLL().calcularTotais(movimento, movProdAdicional);

                // Only COM extras change prices. mpCombinacao is set only when movProd is a
                // combination or kit item, so a plain line gets the price added to itself.
                if (!desmembraItem && movProdAdicional.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.COM))
                {
                    if (mpCombinacao == null)
                        movProd.Valor_Unit += movProdAdicional.Valor_Final; 
                    else
                    {
                        mpCombinacao.Valor_Unit += movProdAdicional.Valor_Final;
                        new Movimento_ProdutoBLL().calcularTotais(movimento, mpCombinacao);
                    }
                }

                MovimentoBLL.addItem(movimento, movProdAdicional, Saida_Config.TIPO_LANCA_ITEM.ULTIMO_ITEM_LANCADO.toStringDescription());
                movProd.Adicionais.Add(movProdAdicional);

                // The same recomputation as in incluirAdicional. A plain line whose product is a
                // combo is recomputed from its own combinations instead.
                if (!desmembraItem && mpCombinacao != null)
                {
                    Movimento_Produto mpProdPai = getMovimentoProdutoPrimeiroPai(movimento, movProd); //pega o pai principal
                    if (!mpCombinacao.Produto.UtilizaKit)
                    {
                        recalculaValorCombinado(mpCombinacao);
                        if (mpProdPai.Produto.UtilizaKit)
                            recalculaValorKit(movimento, mpProdPai);
                    }
                    else
                        recalculaValorKit(movimento, mpCombinacao);

                }
                else if (!desmembraItem && movProd.Produto.Combinado)
                    recalculaValorCombinado(movProd);


                //Fica aqui pq precisa calcular o valor combinado atualizado, senão o movProd ficará com valor antigo antes de adic o adicional
                new Movimento_ProdutoBLL().calcularTotais(movimento, movProd);

                movimento.calcTotais();

                // The unit of work is opened only after all in-memory changes are done, so the
                // transaction covers only the saves.
                unitOfWork = unitExterno == null ? new UnitOfWork() : unitExterno;
                if (unitExterno == null)
                    unitOfWork.BeginTransaction();
                MovimentoBLL.old_saveLight(movimento, movProd, unitOfWork, true, Movimento.LIBERAR_MOVIMENTO.NAO, mpCombinacao);

                old_save(movProdAdicional, unitOfWork, false, true);
                if (unitExterno == null)
                    unitOfWork.CommitAndSave();

                return movProd;
            }
            catch (Exception ex)
            {
                if (unitExterno == null && unitOfWork != null)
                    unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Cancels an extra and takes its COM value back off the line or its top parent, then saves
        /// both in a new unit of work. The lines are first looked up again inside the movement, so
        /// that the objects held by the movement are the ones that get changed.
        /// </summary>
        public static Movimento_Produto removeAdicional(Movimento movimento, Movimento_Produto movProd, Movimento_Produto movProdAdicional)
        {
            UnitOfWork unitOfWork = null;
            Movimento_Produto mpCombinacao = null;
            Movimento_Produto mpAdicCancel = new Movimento_Produto();

            try
            {


                validRemoverAdicional(movimento, movProd, movProdAdicional);

                if (movProd.Tipo.Equals(TIPO.COMBINADO.toStringDescription()) || movProd.Tipo.Equals(TIPO.ITEM_KIT.toStringDescription()))
                {
                    // For a combination or kit item, the parent is looked up among non-cancelled
                    // lines. The child is then taken from the parent's matching list: combinations
                    // for a combination, kit items for a kit item.
                    mpCombinacao = movimento.ProdutosNaoCancelados.Where(i => i.Ide.Equals(movProd.Relacionado__Ide)).FirstOrDefault() ?? new Movimento_Produto(); //pega o pai somente se ele for tipo combinado

                    if (!movProd.Tipo.Equals(TIPO.ITEM_KIT.toStringDescription()))
                        movProd = mpCombinacao.CombinacoesNaoCanceladas.Where(i => i.Ide.Equals(movProd.Ide)).FirstOrDefault() ?? new Movimento_Produto();
                    else
                        movProd = mpCombinacao.ItensKitNaoCancelados.Where(i => i.Ide.Equals(movProd.Ide)).FirstOrDefault() ?? new Movimento_Produto();
                }
                else
                    movProd = movimento.ProdutosOnlySaidaToGourmet.Where(i => i.Ide.Equals(movProd.Ide)).FirstOrDefault() ?? new Movimento_Produto();


                // If the extra is not on the resolved line, an empty line is cancelled and saved
                // instead.
                mpAdicCancel = movProd.Adicionais.Where(i => i.Ide.Equals(movProdAdicional.Ide)).FirstOrDefault() ?? new Movimento_Produto();

                mpAdicCancel.setCancelar(get.User, TIPO.EXCLUIDO_MANUALMENTE);
                // The totals are computed on the extra instance passed in, and its Valor_Final is
                // subtracted below.
                new Movimento_ProdutoBLL().calcularTotais(movimento, movProdAdicional);

                if (movProdAdicional.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.COM))
                {
                    if (mpCombinacao == null)
                        movProd.Valor_Unit -= movProdAdicional.Valor_Final;
                    else
                    {
                        // For a child line, the value is taken off the top parent given by the
                        // movement, not the direct parent found above.
                        mpCombinacao = movimento.getRelacionadoPaiPrincipal(movProd);
                        mpCombinacao.Valor_Unit -= movProdAdicional.Valor_Final;
                        new Movimento_ProdutoBLL().calcularTotais(movimento, mpCombinacao);
                    }
                }

                new Movimento_ProdutoBLL().calcularTotais(movimento, movProd);

                movimento.calcTotais();

                // This method always opens and commits its own unit of work. It cannot join an
                // outer one.
                unitOfWork = new UnitOfWork();
                unitOfWork.BeginTransaction();

                MovimentoBLL.old_saveLight(movimento, movProd, unitOfWork, true, Movimento.LIBERAR_MOVIMENTO.NAO, mpCombinacao);
                old_save(mpAdicCancel, unitOfWork, false, true);

                unitOfWork.CommitAndSave();

                return movProd;
            }
            catch (Exception ex)
            {
                if (unitOfWork != null)
                    unitOfWork.Rollback();
                throw;
            }

        }

        /// <summary>
        /// Cancels one combination of a combo item, reprices the combo from the combinations left
        /// and saves both lines in one transaction.
        /// </summary>
        public static Movimento_Produto removeCombinado(Movimento movimento, Movimento_Produto movProd, Movimento_Produto movProdCombinado)
        {
            MovimentoBLL.isEfetivado(movimento, false);
            validItemCancelado(movProd);

            // The combination must be non-cancelled and belong to movProd. If it is not found, the
            // method throws before any transaction is opened.
            Movimento_Produto combinacao = movProd.CombinacoesNaoCanceladas.FirstOrDefault(i => i.Ide.Equals(movProdCombinado.Ide)) ?? new Movimento_Produto();
            if (combinacao.Ide.isEmpty())
                throw new ExceptionFP("Selecione uma combinação lançada para removê-la");

            try
            {
                DbHelper.get.BeginTransaction();

                combinacao.setCancelar(Login.get.User, Movimento_Produto.TIPO.COMBINADO_CANCELADO);

                // The combo is recomputed only while some combination remains, because the average
                // mode divides by their count. With none left, the unit price stays as it was.
                if (movProd.CombinacoesNaoCanceladas.Any())
                    recalculaValorCombinado(movProd);

                new Movimento_ProdutoBLL().calcularTotais(movimento, movProd);
                movimento.calcTotais();

                // The cancelled combination is passed as the related line so that it is saved with
                // the combo.
                MovimentoBLL.saveLight(movimento, movProd, true, Movimento.LIBERAR_MOVIMENTO.NAO, combinacao);

                DbHelper.get.Commit();
                return movProd;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Kept only to forward to incluirCombinadoOuKit. The unit of work passed in is not used.
        /// </summary>
        [Obsolete("Migrado para o incluirCombinadoOuKit sem unitOfWork")]
        public static Movimento_Produto old_incluiCombinadoOuKit(Movimento movimento, Movimento_Produto movProd, Movimento_Produto movProdCombinado, UnitOfWork unitExterno, bool desmembraItem = false, bool isKit = false)
        {
            return incluirCombinadoOuKit(movimento, movProd, movProdCombinado, desmembraItem, isKit);
        }

        static void validRemoverAdicional(Movimento mov, Movimento_Produto movProd, Movimento_Produto movProdAdicional)
        {
            MovimentoBLL.isEfetivado(mov, false);
            validItemCancelado(movProd);

            // A null extra or one with an empty Ide means nothing was selected.
            if (movProdAdicional == null || movProdAdicional.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Selecione um adicional lançado para removê-lo");

            // Each extra carries its own flag that allows or forbids its removal.
            if (!movProdAdicional.Adicional__PermiteRemover)
                throw new ExceptionFP("Esse item está configurado para não permitir remoção");
        }


        

        /// <summary>
        /// Combinations are limited by the sum of their quantities, and a max of zero means no
        /// limit. Example: max 2 with 1 launched passes a new quantity of 1 and throws on 2. A unit
        /// price of zero or less is refused.
        /// </summary>
        public static void validIncluiCombinado(Movimento_Produto o, Movimento_Produto movProdCombinado)
        {
            validItemCancelado(o);
            int combinadoQtdeMax = o.Produto.Combinado_Qtde_Maxima;
            if (combinadoQtdeMax > 0 && o.CombinacoesNaoCanceladas.Sum(i => i.Qtde) + movProdCombinado.Qtde > combinadoQtdeMax)
                throw new ExceptionFP("Limite de combinações alcançado para o item");

            if (movProdCombinado.Valor_Unit <= decimal.Zero)
                throw new ExceptionFP("Valor unitário deve ser maior que zero");

        }

        /// <summary>
        /// Sets a combo's unit price from its non-cancelled combinations, then adds the final value
        /// of the COM extras both on those combinations and on the combo itself. Example in average
        /// mode: combinations at 30 and 40 give 35, and a 2.00 extra on one combination makes
        /// 37.00.
        /// </summary>
        static void recalculaValorCombinado(Movimento_Produto mp)
        {
            // In highest-value mode, combinations at 30 and 40 give 40. With no combinations the
            // price falls back to 0.
            if (Login.get.Gourmet != null && Login.get.Gourmet.Tipo_Calculo_Combinacoes.Equals(Gourmet_Config.TIPO_CALCULO_COMBINACOES.MAIOR_VALOR.toInt()))
                mp.Valor_Unit = mp.CombinacoesNaoCanceladas.OrderByDescending(i => i.Valor_Unit).FirstOrDefault()?.Valor_Unit ?? 0; // Primeiro apos ordenação descendente, será o de maior valor, configuração do gourmet Maior valor
            else
                mp.Valor_Unit = mp.CombinacoesNaoCanceladas.Sum(i => i.Valor_Unit) / mp.CombinacoesNaoCanceladas.Count(); // Média






            //Incluí os totais de adicionais, pois é uma consideração posterior ao item combinado, e implica em alteração no valor unitário
            mp.CombinacoesNaoCanceladas.SelectMany(j => j.AdicionaisTipoComNaoCancelados).ToList().ForEach(i => { mp.Valor_Unit += i.Valor_Final; });

            //Incluí os totais de adicionais, pois é uma consideração posterior ao item combinado, e implica em alteração no valor unitário
            mp.AdicionaisTipoComNaoCancelados.ForEach(i => { mp.Valor_Unit += i.Valor_Final; });

            //Atualiza quantidade de combinações a list
            mp.CombinacoesNaoCanceladas.ForEach(i => i.Qtd_Combinacoes_Atual = mp.CombinacoesNaoCanceladas.Count());
        }

    }

}
