/*
 * Prints order items on their configured print areas and runs the stock-count workflow. That
 * workflow covers creating a count movement, adding items one at a time, in bulk or as a zeroing
 * pass, cancelling items with line renumbering, and posting the count to stock. The bulk loaders
 * and the posting step report progress through the splash screen, and they save the movement
 * before they generate or adjust items. The first character of Contagem_Comportamento is cast to
 * the count type, and that type decides the starting quantity of generated items. Collector files
 * are routed by their first line to one of several readers. Each reader groups repeated codes,
 * sums their quantities and returns matched products with QtdeColetada set, plus the codes it
 * could not match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Util;
using Util.Extensions;
using Entity;
using DAL;
using DAL.Repositorys;
using Util.Exceptions;
using Util.Collections;
using System.Text.RegularExpressions;
using Entity.Configs;

namespace BLL
{

    public partial class MovimentoBLL
    {
        /// <summary>
        /// Prints one order item, as a launch or a cancellation, on every configured output area
        /// that matches. Manufactured products whose composition does not lower stock go to every
        /// area used by the related items. Other products go only to their own area, and only when
        /// podeImprimir holds. On a launch, the item's print time and user are stamped before
        /// printing and then saved with saveLight.
        /// </summary>
        public static void imprimeItemNasAreasDeImpressao(Movimento selObject, Movimento_Produto movProd, TIPO_IMPRESSAO_ITEM tipo, List<AreaImpressaoSaidaConfig> areasImpressao, bool somentePrimeiraImpressao = false)
        {
            // When only the first print is wanted, the item may print only while its print date
            // still equals the default date, meaning it was never stamped. Otherwise printing is
            // always allowed. This flag is tested only in the non-composition branch below.
            bool podeImprimir = somentePrimeiraImpressao ? movProd.Impressao_Data.Equals(Tool.getDefaultDateTime()) : true;

            try
            {
                List<AreaImpressaoSaidaConfig> areasImpressaoItemRefer = new List<AreaImpressaoSaidaConfig>();

                // The composition header is loaded first because its BaixarEstoque flag, together
                // with Fabricado, picks the branch below.
                ProdutoComposicao composicao = ProdutoComposicaoBLL.getHeaderComposicao(movProd.Produto.Ide);

                ///////////////////////////////////////////////////////////////
                //
                // Buscar as areas de impressao presentes em todos os produtos do
                // pedido, e também do item sendo adicionado
                //
                List<Guid> areasImpressaoDosProdutos = movProd.getAllRelacionados(selObject)
                    .Where(i => !i.Produto.Area_Impressao.Ide.Equals(Guid.Empty))
                    .Select(i => i.Produto.Area_Impressao.Ide)
                    .ToList();

                // The item's own area is appended after the related ones, so empty Guids are
                // filtered again to cover this added value. Distinct keeps each area once: related
                // areas A, A, B plus the item's own A become A, B.
                areasImpressaoDosProdutos.Add(movProd.Produto.Area_Impressao.Ide);
                areasImpressaoDosProdutos = areasImpressaoDosProdutos.Where(i => !i.Equals(Guid.Empty)).Distinct().ToList();
                ///////////////////////////////////////////////////////////////



                ///////////////////////////////////////////////////////////////
                //
                // Caso o produto seja uma composição, os seus produtos de médias devem ir
                // para suas respectivas areas de impressão.
                //
                if (movProd.Produto.Fabricado && !composicao.BaixarEstoque)
                {
                    // Keeps the output configs whose area Ide is in the collected list. Several
                    // configs may share one area, and each of them is kept and printed.
                    areasImpressaoItemRefer = areasImpressao.Where(i => areasImpressaoDosProdutos.Contains(i.AreaImpressao__Ide)).ToList();

                    if (areasImpressaoItemRefer.Any())
                    {
                        foreach (AreaImpressaoSaidaConfig area in areasImpressaoItemRefer)
                        {
                            // For each area, the related items printed there are gathered and
                            // passed to the ticket along with the item itself.
                            List<Movimento_Produto> itens = movProd.getAllRelacionados(selObject)
                                                    .Where(i => i.Produto.Area_Impressao.Ide.Equals(area.AreaImpressao__Ide))
                                                    .ToList();

                            switch (tipo)
                            {
                                case TIPO_IMPRESSAO_ITEM.LANCAMENTO:
                                    // The stamp is set inside the loop, so with several areas the
                                    // stored time is the one set before the last print.
                                    movProd.Impressao_Data = DateTime.Now;
                                    movProd.Impressao_Por = Login.get.User.Codigo;

                                    TicketBLL.printItensPedido(selObject, new List<Movimento_Produto>() { movProd }, area, false, itens);
                                    break;
                                case TIPO_IMPRESSAO_ITEM.CANCELAMENTO:
                                    TicketBLL.printItensPedido(selObject, new List<Movimento_Produto>() { movProd }, area, true, itens);
                                    break;
                            }

                            // In this branch the light save runs once per area, right after each
                            // print.
                            if (tipo.Equals(TIPO_IMPRESSAO_ITEM.LANCAMENTO))
                                Movimento_ProdutoBLL.saveLight(movProd, false, true, false);
                        }
                    }
                }
                ///////////////////////////////////////////////////////////////
                else
                    if (movProd.Produto.Area_Impressao.Ide.isNotEmpty() & podeImprimir)
                {
                    // Only configs for the product's own area qualify. No related items are passed
                    // to the ticket here.
                    areasImpressaoItemRefer = areasImpressao.Where(i => i.AreaImpressao__Ide.Equals(movProd.Produto.Area_Impressao.Ide)).ToList();

                    if (areasImpressaoItemRefer.Count > 0)
                    {
                        foreach (AreaImpressaoSaidaConfig area in areasImpressaoItemRefer)
                        {
                            switch (tipo)
                            {
                                case TIPO_IMPRESSAO_ITEM.LANCAMENTO:
                                    movProd.Impressao_Data = DateTime.Now;
                                    movProd.Impressao_Por = Login.get.User.Codigo;

                                    TicketBLL.printItensPedido(selObject, new List<Movimento_Produto>() { movProd }, area, false, null);
                                    break;
                                case TIPO_IMPRESSAO_ITEM.CANCELAMENTO:
                                    TicketBLL.printItensPedido(selObject, new List<Movimento_Produto>() { movProd }, area, true, null);
                                    break;
                            }
                        }

                        // Here the light save runs once, after all areas have printed, and only
                        // when at least one config matched.
                        if (tipo.Equals(TIPO_IMPRESSAO_ITEM.LANCAMENTO))
                            Movimento_ProdutoBLL.saveLight(movProd, false, true, false);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }

        }


        /// <summary>
        /// Prints a non-fiscal ticket for the movement only when the logged-in Gourmet settings
        /// enable automatic conference printing; otherwise it does nothing.
        /// </summary>
        public static void printMesaConferenciaAutomatico(Movimento selObject)
        {
            if (Login.get.Gourmet.ImprimeConferenciaAuto)
                TicketBLL.printTermica_Ticket(selObject, "", Entity.LayoutImpressao.TIPO_IMPRESSAO_TICKET.NAO_FISCAL);
        }

        /// <summary>
        /// Posts a stock count to current stock. The movement is saved with a generated sequence
        /// and validated, and its count items are reloaded. Stock is then adjusted item by item,
        /// and the movement is marked as posted and saved again.
        /// </summary>
        public static void efetivarContagem(Movimento obj)
        {
            saveOnlyMovimentoWithGenSeq(obj);
            // Validation runs after the first save, so a movement that fails it has already been
            // persisted at that point.
            old_isValidEfetivar(obj, Movimento_Financeiro.TIPO.MOVIMENTO_CONTAGEM);

            // The items are reloaded from storage, so the adjustment works on the persisted count
            // items and not on what the caller held in memory.
            obj.Produtos = Movimento_ProdutoBLL.listByMovimentoForContagem(obj.Ide);

            try
            {
                // The counter starts at 1, so with five items the splash reads "Efetivando 1 de 5"
                // through "Efetivando 5 de 5".
                int i = 1, iTotal = obj.ProdutosOnlyEntradaSaida.Count;

                foreach (Movimento_Produto iProd in obj.ProdutosOnlyEntradaSaida)
                {
                    Common.setSplashScreenState($"Efetivando {i} de {iTotal}: {iProd.Produto__Codigo}");
                    i++;

                    // Each entry/exit item adjusts stock in its own call. An exception leaves the
                    // loop before the movement is marked as posted.
                    Estoque_AtualBLL.ajustarEstoqueTransaction(obj, iProd, false, false, true);
                }

                obj.Efetivado = true;
                // Only the date part is stored as the posting date, while the time of day is
                // dropped.
                obj.Efetivado_Data = DateTime.Now.Date;
                obj.Funcionario_Efetivacao = Login.get.copyUser;

                // Properties and totals are refreshed before the second save so that save persists
                // the posted state.
                obj.setSaveProperties();
                obj.setEffectProperties();
                obj.calcTotais();

                saveOnlyMovimentoWithGenSeq(obj);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Adds or updates one counted product. When the movement has no item for the product, a
        /// new count item is generated from the branch's current stock. Otherwise the existing item
        /// receives the typed quantity and is saved.
        /// </summary>
        public static Movimento_Produto addInventoryItem(Movimento movimento, Produto produto, decimal qtde, Movimento.TIPO_ATUALIZACAO_ITEM tipoLancamento)
        {
            try
            {
                validAddInvetoryItem(movimento, produto, tipoLancamento);
                // A zero Custo1 is replaced by 0.01 before any item is built, so a counted product
                // never carries zero cost.
                if (produto.Custo1.isZero()) produto.Custo1 = 0.01m;

                Movimento_Produto movProd = Movimento_ProdutoBLL.getByMovimentoOnlyMovimento_Produto(movimento, produto);
                // An empty Ide means the lookup found no item for this product in the movement.
                if (movProd.Ide.isEmpty())
                {
                    Estoque_Atual estoque = Estoque_AtualBLL.get(movimento.Filial__Codigo, produto);
                    return Movimento_ProdutoBLL.genEstoqueContagem(movimento, produto, qtde, estoque);
                }
                else
                {
                    movProd.Produto = produto;

                    if (movProd.Linha.isZero())
                    {
                        movProd.Linha = Movimento_ProdutoBLL.getTotalLinhas(movimento, true) + 1;
                        movProd.Tipo = Movimento_Produto.TIPO.ENTRADA.toStringDescription();
                        movProd.Cancelado_Data = Tool.getDefaultDateTime();
                        movProd.Cancelado_FuncionarioObj = new Funcionario();
                        movProd.Cancelado_Comentario = string.Empty;
                    }

                    // The quantity is applied according to the launch type and to the count type
                    // read from the first character of Contagem_Comportamento.
                    movProd.setContagemDigitado(qtde, tipoLancamento, (Movimento.TIPO_CONTAGEM)movimento.Contagem_Comportamento[0]);
                    Movimento_ProdutoBLL.save(movProd, true, true);

                    return movProd;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Cancels one count item inside a single unit of work. When a screen is supplied, the
        /// cancellation is also logged before the commit.
        /// </summary>
        public static void cancelaItemContagem(Movimento selObject, Movimento_Produto selMov_Prod, Funcionario func, Tela tela = null, bool autosave = true)
        {
            MovimentoRepository repes = new MovimentoRepository();
            // Validation runs before the unit of work begins, so an invalid item throws with
            // nothing to roll back.
            old_isValidCancelaItem(selObject, selMov_Prod);

            UnitOfWork uof = new UnitOfWork();
            uof.BeginTransaction();

            try
            {
                selMov_Prod.setCancelar(func, Movimento_Produto.TIPO.CANCELADO);
                // Every later line number of this movement is moved down by one so the numbering has
                // no gaps. The cancelled item then gets line 0, and the whole change happens inside a
                // single transaction that is rolled back on any error.
                repes.Update("Movimento_Produto", "Linha = Linha - 1", "Linha > " + selMov_Prod.Linha.ToString() + " AND Movimento__Ide = {0}", uof.Context, selObject.Ide);

                selMov_Prod.Linha = 0;

                // The light save uses the same unit of work, so it commits or rolls back together
                // with the renumbering update.
                old_saveLight(selObject, selMov_Prod, uof);

                // The log entry is written only when a screen is supplied. It joins the same
                // transaction, so a logging failure also rolls back the cancellation.
                if (tela != null) LogBLL.save(Tipo.Cancelamento, tela.logPermitiu($"Cancelou Item {selMov_Prod.Ide} - Filial{Login.get.Filial.Codigo} Ide {selObject.Ide}"), tela, func, selObject.Ide, uof);
                uof.CommitAndSave();
            }
            catch
            {
                uof.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rejects products that cannot be counted. The checks run in this order: posted movement,
        /// launch type still set to come from the Dados tab, missing code, service, manufactured
        /// product, incomplete grade data, and kits or combined products. Each failure throws
        /// ExceptionFP with a message for the user.
        /// </summary>
        private static void validAddInvetoryItem(Movimento movimento, Produto produto, Movimento.TIPO_ATUALIZACAO_ITEM tipoLancamento)
        {
            isEfetivado(movimento);

            if (tipoLancamento.Equals(Movimento.TIPO_ATUALIZACAO_ITEM.POR_ABA_DADOS)) throw new ExceptionFP("Informe o tipo de lançamento na aba Dados");
            if (produto.Codigo.Equals(string.Empty)) throw new ExceptionFP("Informe um produto");
            if (produto.isServico()) throw new ExceptionFP("Não é possível adicionar serviço em contagens de estoque");
            if (produto.Fabricado) throw new ExceptionFP("Não é possível ajustar estoque de produtos fabricados");
            if (produto.isGrade())
            {
                // A grade product needs its own grade code that differs from the product code, at
                // least one non-zero size or color code, and a product type.
                if (string.IsNullOrEmpty(produto.SelectedGrade.Codigo) || produto.Codigo.Equals(produto.SelectedGrade.Codigo))
                    throw new ExceptionFP("Código de grade do produto não informado, ou igual ao código de localização");
                if (produto.SelectedGrade.Tamanho__Codigo == 0 && produto.SelectedGrade.Cor__Codigo == 0)
                    throw new ExceptionFP("Produto com grade precisa de ao menos um código de tamanho ou cor");
                if (string.IsNullOrEmpty(produto.Tipo))
                    throw new ExceptionFP("Tipo do produto não definido para produto com grade");
            }

            if (produto.UtilizaKit || produto.Combinado) throw new ExceptionFP("Não é permitido lançamento de Kit.");
        }

        /// <summary>
        /// Delegates to the overload using the logged-in branch.
        /// </summary>
        public static Movimento newContagem(string tipoEfetivacao)
        {
            return newContagem(Login.get.Filial, tipoEfetivacao);
        }

        /// <summary>
        /// Builds an unsaved count movement in memory. It gets a new Ide, the current time and
        /// user, type C, a stock-enabled operation and the given behavior string, whose first
        /// character is later cast to the count type.
        /// </summary>
        public static Movimento newContagem(Filial filial, string tipoEfetivacao)
        {
            Movimento mov = new Movimento()
            {
                Ide = Guid.NewGuid(),
                Filial = filial,
                Data = DateTime.Now,
                Vendedor = Login.get.User,
                Tipo = 'C'.ToString(),
                Tipo_Operacao = Operacao.TIPO.CONTAGEM_ESTOQUE.toStringDescription(),
                Operacao = new Operacao() { Estoque = true },
                Contagem_Comportamento = tipoEfetivacao
            };

            return mov;
        }

        public static void zerarEstoque(Movimento mov)
        {
            // Zeroing covers every current stock row listed for the branch. An empty list throws
            // before the movement is saved.
            List<Estoque_Atual> estoques = Estoque_AtualBLL.listByFilial();
            if (!estoques.Any()) throw new ExceptionFP("Não existem produtos no estoque para serem zerados");

            // The movement is saved with a generated sequence before any count item is created for
            // it.
            saveOnlyMovimentoWithGenSeq(mov);

            int i = 1, iTotal = estoques.Count;

            foreach (Estoque_Atual iEstoque in estoques)
            {
                Common.setSplashScreenState($"Zerando produto {i} de {iTotal}: {iEstoque.objProduto.getCodigo_PadraoFilial}");
                i++;

                try
                {
                    // A grade product is handled only through a stock row that points to a grade
                    // found by Ide. That grade becomes SelectedGrade so the duplicate lookup and
                    // the generated item refer to that variant. Inactive or blocked products are
                    // skipped in both branches, and manufactured ones are skipped only in the
                    // non-grade branch.
                    if (iEstoque.objProduto.isGrade() && !iEstoque.objProduto.Inativo && !iEstoque.objProduto.Bloqueado)
                    {
                        if (iEstoque.ProdutoGrade__Ide.isNotEmpty())
                        {
                            ProdutoGrade grade = ProdutoGradeBLL.get(iEstoque.ProdutoGrade__Ide);

                            if (grade.Ide.isNotEmpty())
                            {
                                iEstoque.objProduto.SelectedGrade = grade;

                                //Evita fazer duplicata
                                if (string.IsNullOrEmpty(Movimento_ProdutoBLL.getByMovimentoOnlyMovimento_Produto(mov, iEstoque.objProduto).Produto__Codigo))
                                {
                                    // A blind count gets quantity 0. Any other count gets the
                                    // negated stock quantity, so a stock of 12 yields an item of
                                    // -12.
                                    if (((Entity.Movimento.TIPO_CONTAGEM)mov.Contagem_Comportamento[0]).Equals(Entity.Movimento.TIPO_CONTAGEM.CEGA))
                                        Movimento_ProdutoBLL.genEstoqueContagem(mov, iEstoque.objProduto, 0, iEstoque);
                                    else
                                        Movimento_ProdutoBLL.genEstoqueContagem(mov, iEstoque.objProduto, -iEstoque.Qtde, iEstoque);
                                }
                            }
                        }
                    }
                    else if (!iEstoque.objProduto.Fabricado && !iEstoque.objProduto.Inativo && !iEstoque.objProduto.Bloqueado)
                    {
                        //Evita fazer duplicata
                        if (string.IsNullOrEmpty(Movimento_ProdutoBLL.getByMovimentoOnlyMovimento_Produto(mov, iEstoque.objProduto).Produto__Codigo))
                        {
                            // Same quantity rule as the grade branch above: 0 for blind counts and
                            // the negated stock for other count types.
                            if (((Entity.Movimento.TIPO_CONTAGEM)mov.Contagem_Comportamento[0]).Equals(Entity.Movimento.TIPO_CONTAGEM.CEGA))
                                Movimento_ProdutoBLL.genEstoqueContagem(mov, iEstoque.objProduto, 0, iEstoque);
                            else
                                Movimento_ProdutoBLL.genEstoqueContagem(mov, iEstoque.objProduto, -iEstoque.Qtde, iEstoque);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Adds, in bulk, the stock rows that match the classification filters and the optional
        /// change period. Products already in the count are skipped.
        /// </summary>
        public static void adiconarItensContagemLote(Movimento mov, Classe classe, Subclasse sub, Grupo grupo, Familia familia, Marca marca, Classificacao_Mercadologica classMercad, bool zerarProdutos = false, DateRange periodoAlteracao = null)
        {

            List<Estoque_Atual> estoques = Estoque_AtualBLL.list(classe, sub, grupo, familia, marca, classMercad,true,periodoAlteracao);
            if (!estoques.Any()) throw new ExceptionFP("Não existem produtos no estoque para o filtro utilizado.");


            // Unlike the zeroing pass, this one saves the movement with saveTransaction rather
            // than with a generated sequence.
            saveTransaction(mov);

            int i = 1, iTotal = estoques.Count;

            foreach (Estoque_Atual iEstoque in estoques)
            {
                Common.setSplashScreenState($"Adicionando produto {i} de {iTotal}: {iEstoque.objProduto.getCodigo_PadraoFilial}");
                i++;

                //Evita fazer duplicata
                if (string.IsNullOrEmpty(Movimento_ProdutoBLL.getByMovimentoOnlyMovimento_Produto(mov, iEstoque.objProduto).Produto__Codigo))
                {
                    // The quantity depends on the count type and on zerarProdutos. A blind count
                    // gets 0 when zeroing and the current stock otherwise. Other counts get the
                    // negated stock when zeroing and 0 otherwise. With a stock of 5, a blind count
                    // gives 0 or 5, and other counts give -5 or 0.
                    if (((Entity.Movimento.TIPO_CONTAGEM)mov.Contagem_Comportamento[0]).Equals(Entity.Movimento.TIPO_CONTAGEM.CEGA))
                        Movimento_ProdutoBLL.genEstoqueContagem(mov, iEstoque.objProduto, zerarProdutos ? 0 : iEstoque.Qtde, iEstoque);
                    else
                        Movimento_ProdutoBLL.genEstoqueContagem(mov, iEstoque.objProduto, zerarProdutos ? -iEstoque.Qtde : 0, iEstoque);
                }
            }
        }

        /// <summary>
        /// Identifies the collector file format from its first line alone and passes the whole file
        /// to the matching reader. The checks run in order: "Inventar" plus 14 digits, "InvEANat"
        /// plus 14 digits (read in automatic mode), "Inventario", exactly two comma fields, then
        /// exactly three semicolon fields. Anything else throws.
        /// </summary>
        public static List<Produto> readArquivoColetor(Movimento mov, string arquivo, out List<string> listCodNaoEncontrados)
        {
            try
            {
                string linha = "";
                char delimitador = ',';
                char delimitadorPontoVirgula = ';';

                // The file is opened only to read its first line and is then closed; each reader
                // reopens it from the start.
                StreamReader sr = new StreamReader(arquivo);
                linha = sr.ReadLine();
                sr.Close();

                // The order of checks matters. A first line such as "Inventario" fails this
                // pattern because "io" are not digits, so it falls through to the third check.
                if (Regex.IsMatch(linha, "^Inventar([0-9]{14})"))
                    return readArquivoColetorBematech(mov, arquivo, false, out listCodNaoEncontrados);
                else
                if (Regex.IsMatch(linha, "^InvEANat([0-9]{14})"))
                    return readArquivoColetorBematech(mov, arquivo, true, out listCodNaoEncontrados);
                else
                if (Regex.IsMatch(linha, "^Inventario"))
                    return readArquivoColetorBematechDC2200(mov, arquivo, out listCodNaoEncontrados);
                else
                if (linha.Split(delimitador).Count() == 2)
                    return readArquivoColetorVirtualAndroid(mov, arquivo, out listCodNaoEncontrados);
                else
                if (linha.Split(delimitadorPontoVirgula).Count() == 3)
                    return readArquivoColetorVirtualIos(mov, arquivo, out listCodNaoEncontrados);

                throw new ExceptionFP("Tipo de arquivo de contagem não identificado");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a file whose first line is a header. The delimiter comes from the last three
        /// characters of the path: "txt" uses ';', "csv" uses ',', and anything else throws. Each
        /// later line supplies its first field as the code.
        /// </summary>
        public static List<Produto> readArquivoColetorBematech(Movimento mov, string arquivo, bool automatico, out List<string> listCodNaoEncontrados)
        {
            try
            {
                string linha;
                char delimitador = ';';

                int i = 1;
                List<object[]> listLinha = new List<object[]>();
                listCodNaoEncontrados = new List<string>();

                if (arquivo.right(3) == "txt")
                    delimitador = ';';
                else if (arquivo.right(3) == "csv")
                    delimitador = ',';
                else
                    throw new ExceptionFP("Tipo de arquivo não reconhecido.");

                StreamReader sr = new StreamReader(arquivo);
                // Discards the header line before the data loop.
                linha = sr.ReadLine();

                while ((linha = sr.ReadLine()) != null)
                {
                    string[] arrLinha = linha.Split(delimitador);
                    object[] valores = new object[2];
                    valores[0] = arrLinha[0];

                    // In non-automatic mode, a line with exactly three fields supplies its second
                    // field as the quantity. Every other line counts as 1, so in automatic mode
                    // each scan adds one unit.
                    if (automatico == false && arrLinha.Length == 3)
                        valores[1] = arrLinha[1];
                    else
                        valores[1] = 1;

                    listLinha.Add(valores);
                }

                // Lines are grouped by code and their quantities are summed as integers. A code
                // read as 2, then 3, then as a one-unit line totals 6.
                List<object[]> listFormatado = listLinha
                                                .GroupBy(o => o[0].ToString())
                                                .Select(g => new object[] { g.Key, g.Sum(x => Convert.ToInt32(x[1])) })
                                                .ToList();

                int iTotal = listFormatado.Count();

                List<Produto> listColetor = new List<Produto>();

                foreach (object[] iLinha in listFormatado)
                {
                    Common.setSplashScreenState($"Carregando item {i} de {iTotal}: {iLinha[0]}");
                    i++;

                    Produto produto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(iLinha[0].ToString());

                    // A product counts as found only when it has a code and, if it uses grades, a
                    // selected grade code. Found manufactured products are dropped without being
                    // listed as not found.
                    if (produto.Codigo != string.Empty && (!produto.isGrade() || !string.IsNullOrEmpty(produto.SelectedGrade.Codigo)))
                    {
                        if (!produto.Fabricado)
                        {
                            decimal qtde;
                            // If parsing fails, qtde keeps the default 0 that TryParse assigns.
                            decimal.TryParse(iLinha[1].ToString(), out qtde);

                            produto.QtdeColetada = qtde;
                            listColetor.Add(produto);
                        }
                    }
                    else
                        listCodNaoEncontrados.Add(iLinha[0].ToString());
                }

                sr.Close();
                return listColetor;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a file with a header first line and skips any later line that starts with
        /// "Inventario". Only lines with exactly three semicolon fields are kept, and their first
        /// two trimmed fields give the code and the quantity.
        /// </summary>
        public static List<Produto> readArquivoColetorBematechDC2200(Movimento mov, string arquivo, out List<string> listCodNaoEncontrados)
        {
            try
            {
                string linha;
                char delimitador = ';';

                int i = 1;
                List<string[]> listLinha = new List<string[]>();
                listCodNaoEncontrados = new List<string>();

                StreamReader sr = new StreamReader(arquivo);
                linha = sr.ReadLine();

                while ((linha = sr.ReadLine()) != null)
                {
                    if (Regex.IsMatch(linha, "^Inventario")) continue;

                    string[] arrLinha = linha.Split(delimitador);

                    if (arrLinha.Length == 3)
                    {
                        string[] valores = new string[2];
                        valores[0] = arrLinha[0].Trim();
                        valores[1] = arrLinha[1].Trim();

                        listLinha.Add(valores);
                    }
                }

                // Quantities are summed per code as integers through toInt, so two lines of 4 and
                // 1 for the same code give 5.
                List<object[]> listFormatado = listLinha
                                                .GroupBy(o => o[0])
                                                .Select(g => new object[] { g.Key, g.Sum(x => x[1].toInt()) })
                                                .ToList();

                int iTotal = listFormatado.Count();

                List<Produto> listColetor = new List<Produto>();

                foreach (object[] iLinha in listFormatado)
                {
                    Common.setSplashScreenState($"Carregando item {i} de {iTotal}: {iLinha[0]}");
                    i++;

                    Produto produto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(iLinha[0].ToString());

                    // Same matching rule as the reader above: unmatched codes and grade products
                    // without a selected grade go to listCodNaoEncontrados.
                    if (produto.Codigo != string.Empty && (!produto.isGrade() || !string.IsNullOrEmpty(produto.SelectedGrade.Codigo)))
                    {
                        if (!produto.Fabricado)
                        {
                            decimal qtde;
                            decimal.TryParse(iLinha[1].ToString(), out qtde);

                            produto.QtdeColetada = qtde;

                            listColetor.Add(produto);
                        }
                    }
                    else
                        listCodNaoEncontrados.Add(iLinha[0].ToString());
                }

                sr.Close();

                return listColetor;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a file with no header, where each line of exactly two comma fields holds a code
        /// and a quantity. Lines with any other field count are ignored.
        /// </summary>
        public static List<Produto> readArquivoColetorVirtualAndroid(Movimento mov, string arquivo, out List<string> listCodNaoEncontrados)
        {
            try
            {
                string linha;
                char delimitador = ',';

                int i = 1;
                List<string[]> listLinha = new List<string[]>();
                listCodNaoEncontrados = new List<string>();

                StreamReader sr = new StreamReader(arquivo);

                // Reading starts at the first line because the format check matched that line as
                // data, not as a header.
                while ((linha = sr.ReadLine()) != null)
                {
                    string[] arrLinha = linha.Split(delimitador);

                    if (arrLinha.Length == 2)
                    {
                        string[] valores = new string[2];
                        valores[0] = arrLinha[0].Trim();
                        valores[1] = arrLinha[1].Trim();

                        listLinha.Add(valores);
                    }
                }

                // Quantities are summed per code as decimals through toDecimalUs, so fractional
                // counts such as 1.5 and 2.25 total 3.75 instead of being truncated.
                List<object[]> listFormatado = listLinha
                                                .GroupBy(o => o[0])
                                                .Select(g => new object[] { g.Key, g.Sum(x => x[1].toDecimalUs()) })
                                                .ToList();

                int iTotal = listFormatado.Count();

                List<Produto> listColetor = new List<Produto>();

                foreach (object[] iLinha in listFormatado)
                {
                    Common.setSplashScreenState($"Carregando item {i} de {iTotal}: {iLinha[0]}");
                    i++;

                    Produto produto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(iLinha[0].ToString());

                    if (produto.Codigo.isNotEmpty() && (!produto.isGrade() || !produto.SelectedGrade.Codigo.isEmpty()))
                    {
                        if (!produto.Fabricado)
                        {
                            // The summed decimal is converted again with toDecimal, using the
                            // comma and dot arguments, to set QtdeColetada.
                            produto.QtdeColetada = iLinha[1].toDecimal(",", ".");

                            listColetor.Add(produto);
                        }
                    }
                    else
                        listCodNaoEncontrados.Add(iLinha[0].ToString());
                }

                sr.Close();

                return listColetor;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a semicolon file of three fields per line, taking the code from the first field
        /// and the quantity from the third. The first line is skipped, and so is any later line
        /// equal to the CODIGO;DESCR;QUANT header.
        /// </summary>
        public static List<Produto> readArquivoColetorVirtualIos(Movimento mov, string arquivo, out List<string> listCodNaoEncontrados)
        {
            try
            {
                string linha;
                char delimitador = ';';

                int i = 1;
                List<string[]> listLinha = new List<string[]>();
                listCodNaoEncontrados = new List<string>();

                StreamReader sr = new StreamReader(arquivo);

                sr.ReadLine();
                while ((linha = sr.ReadLine()) != null)
                {
                    string[] arrLinha = linha.Split(delimitador);

                    if (arrLinha.Length.Equals(3) && !linha.Equals("CODIGO;DESCR;QUANT"))
                    {
                        string[] valores = new string[2];
                        valores[0] = arrLinha[0].Trim();
                        valores[1] = arrLinha[2].Trim();

                        listLinha.Add(valores);
                    }
                }

                // Quantities are summed per code as decimals through toDecimal before the products
                // are looked up.
                List<object[]> listFormatado = listLinha
                                                .GroupBy(o => o[0])
                                                .Select(g => new object[] { g.Key, g.Sum(x => x[1].toDecimal()) }).ToList();

                int iTotal = listFormatado.Count();

                List<Produto> listColetor = new List<Produto>();

                foreach (object[] iLinha in listFormatado)
                {
                    Common.setSplashScreenState($"Carregando item {i} de {iTotal}: {iLinha[0]}");
                    i++;

                    Produto produto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(iLinha[0].ToString());

                    // Unmatched codes and grade products without a selected grade go to
                    // listCodNaoEncontrados. Found manufactured products are dropped from both
                    // lists.
                    if (produto.Codigo.isNotEmpty() && (!produto.isGrade() || !produto.SelectedGrade.Codigo.isEmpty()))
                    {
                        if (!produto.Fabricado)
                        {
                            produto.QtdeColetada = iLinha[1].toDecimal(",", ".");

                            listColetor.Add(produto);
                        }
                    }
                    else
                        listCodNaoEncontrados.Add(iLinha[0].ToString());
                }

                sr.Close();

                return listColetor;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
