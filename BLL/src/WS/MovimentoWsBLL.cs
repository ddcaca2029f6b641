/*
 * Exposes the web-service operations a handheld client uses on an order (movimento) tied to a
 * table or command: reading it, adding the first and later items, add-ons, combos and notes,
 * cancelling items, printing, putting a table into review, and linking or unlinking a command and
 * a table. Every method first checks the caller's token with validTokenDroid. Most then check the
 * logged-in user configuration, load and validate the entities they need through other BLL
 * classes, and hand the real work to MovimentoBLL, Movimento_MesaBLL or Movimento_ProdutoBLL. Each
 * returns a MovimentoResponseWs built from the same token, filled only where the client needs data
 * back. Several methods read or write state on Login.get, notably Garcom and the Gourmet
 * configuration, so that object must be set up before these calls.
 */
using Entity;
using System;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.WS
{
    public class MovimentoWsBLL
    {
        /// <summary>
        /// Returns the open order on the table with the given number. The result of
        /// getLastByMesaOnlyIfOpen is used directly, and its Ide is read on the next step.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs getMovimentoByMesaWS(ParameterWS paramWS, int numeroMesa)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            Mesa mesa = MesaBLL.getAndValidMesa(numeroMesa);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            response.Movimento = MovimentoBLL.getLastByMesaOnlyIfOpen(mesa);
            // The association lookup runs only when no open order was found (empty Ide) and
            // mesa.isMesa() holds. Otherwise Movimento_Mesa stays as getLastByMesaOnlyIfOpen
            // returned it.
            if (response.Movimento.Ide.isEmpty() && mesa.isMesa())
                response.Movimento.Movimento_Mesa = Movimento_MesaBLL.returnMesaIfAssociada(mesa);
            return response;
        }

        /// <summary>
        /// Loads an order by its identifier. An empty Guid is rejected with an ExceptionFP before
        /// any lookup is made.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs getMovimentoByIdeWS(ParameterWS paramWS, Guid ide)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            if (ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o movimento selecionado.");
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            response.Movimento = MovimentoBLL.get(ide);
            return response;
        }

        /// <summary>
        /// Opens a new order on a table with its first item. The token and logged-in user are
        /// checked first. Then the Gourmet defaults (price table, default client, default
        /// operation) and the table, product and employee are each loaded and validated, so a
        /// missing config or entity throws before anything is written. ideMesaAssociada is looked
        /// up with a plain get.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs addPrimeiroItemWS(int numeroMesa, string codProduto, Guid ideVendedor, decimal qtde, int qtdePessoasNaMesa, Guid ideMesaAssociada, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            TabelaPreco tabelaPadrao = TabelaPrecoWsBLL.getAndValidTabelaPrecoPadraoGourmet();
            Mesa mesa = MesaBLL.getAndValidMesa(numeroMesa);
            Produto produto = ProdutoBLL.getAndValidProduto(codProduto);
            Funcionario funcionario = FuncionarioBLL.getAndValidFuncionario(ideVendedor);
            Cli_For cliente = CliForWsBLL.getAndValidClientePadraoGourmet();
            Operacao operacao = OperacaoWsBLL.getAndValidOperacaoPadraoGourmet();
            Movimento_Mesa mesaAssociada = Movimento_MesaBLL.get(ideMesaAssociada);

            Login.get.Garcom = funcionario;// Sets garcom para realizar permissões em cima dele no Login
            // When a cover product code is configured, its Produto is loaded onto the shared
            // Gourmet config before lancaPrimeiroItemTransaction runs, so that call can read
            // Produto_Couvert_AtivoObj.
            if (Login.get.Gourmet.Produto_Couvert_Ativo.isNotEmpty())
                Login.get.Gourmet.Produto_Couvert_AtivoObj = ProdutoBLL.get(Login.get.Gourmet.Produto_Couvert_Ativo);

            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            // lancaPrimeiroItemTransaction creates the order. Only its Ide is copied back to the
            // client, not the whole order.
            Movimento movimento = Movimento_MesaBLL.lancaPrimeiroItemTransaction(mesa, produto, funcionario, cliente, operacao, tabelaPadrao, qtde, qtdePessoasNaMesa, mesaAssociada);
            response.Movimento.Ide = movimento.Ide;
            // Picks the first entry/exit item whose product code differs from the active cover
            // product code. For example, with items [cover, X], X is returned to the client.
            response.Movimento_Produto = movimento.ProdutosOnlyEntradaSaida
                .Where(i => !i.Produto.Codigo.Equals(Login.get.Gourmet.Produto_Couvert_Ativo)).FirstOrDefault();
            // True only when the config flag is on and the item's product has add-ons. The &&
            // short-circuits, so hasAnyAdicional is not called when the flag is off.
            response.SelecionaItemAuto = (Login.get.Gourmet.SelecionaItemAuto && AdicionalBLL.hasAnyAdicional(response.Movimento_Produto.Produto));
            return response;
        }

        /// <summary>
        /// Adds another item to an existing order. Unlike the first item, this also checks
        /// validConfigImprimeItemAuto and needs no table, client or operation. It returns the
        /// created Movimento_Produto itself, with the same SelecionaItemAuto rule used for the
        /// first item.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs addDemaisItensWS(Guid ideMovimento, Guid ideVendedor, string codProduto, decimal qtde, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validConfigImprimeItemAuto();
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            TabelaPreco tabelaPadrao = TabelaPrecoWsBLL.getAndValidTabelaPrecoPadraoGourmet();
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento);
            Produto produto = ProdutoBLL.getAndValidProduto(codProduto);
            Funcionario funcionario = FuncionarioBLL.getAndValidFuncionario(ideVendedor);
            Movimento_Produto movProduto = Movimento_MesaBLL.lancaDemaisItens(movimento, produto, funcionario, tabelaPadrao, qtde);
            response.Movimento_Produto = movProduto;
            response.SelecionaItemAuto = (Login.get.Gourmet.SelecionaItemAuto && AdicionalBLL.hasAnyAdicional(movProduto.Produto));
            return response;
        }

        /// <summary>
        /// Returns one order item by its id, loaded through getAndValidMovimentoProduto.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs getMovimentoProdutoWS(ParameterWS paramWS, Guid ide)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            response.Movimento_Produto = Movimento_ProdutoBLL.getAndValidMovimentoProduto(ide);
            return response;
        }

        /// <summary>
        /// Pre-check before an add-on is added. The main item is loaded, and
        /// validQtdeAdicionaisLancados is called only for the Quantidade add-on type; any other
        /// type passes after the item lookup alone. The response carries no data, so returning
        /// without an exception is the result.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs validIncluirAdicionalWS(ParameterWS paramWS, Guid ideMovProdPrincipal, int tipoAdicional)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            Movimento_Produto movProdPrincipal = Movimento_ProdutoBLL.getAndValidMovimentoProduto(ideMovProdPrincipal);
            if (tipoAdicional.Equals((int)Adicional.TIPO_ADICIONAL.Quantidade))
                Movimento_ProdutoBLL.validQtdeAdicionaisLancados(movProdPrincipal);
            return response;
        }

        /// <summary>
        /// Adds an add-on product under a main item. The order is loaded with
        /// movProdPrincipal.isCombinado() as its second argument, and the main item takes the
        /// order's two commissioned clients before incluirAdicional runs.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs incluirAdicionalWS(Guid ideMovimento, Guid ideMovProd, string codProduto, Guid ideVendedor,
            int tipoAdicional, int qtdeAdicional, string obsAdicional, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            Movimento_Produto movProdPrincipal = Movimento_ProdutoBLL.getAndValidMovimentoProduto(ideMovProd);
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento, movProdPrincipal.isCombinado());
            Produto produto = ProdutoBLL.getAndValidProduto(codProduto);
            movProdPrincipal.ClienteComissionado1 = movimento.ClienteComissionado1;
            movProdPrincipal.ClienteComissionado2 = movimento.ClienteComissionado2;
            Funcionario funcionario = FuncionarioBLL.getAndValidFuncionario(ideVendedor);

            // This default-client check runs after the entities are loaded, so a missing product
            // or employee is reported first.
            if (Login.get.Gourmet.ClientePadraoObj.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível definir o cliente padrão.");
            BLL.Configs.Gourmet_ConfigBLL.validTabelaPadraoGourmet();
            // Price table rule: use the default client's mandatory table when its Ide is set,
            // otherwise the Gourmet default table. For example, a client whose Tabela_Obrigatoria
            // has an empty Ide gets TabelaPadraoObj.
            TabelaPreco tabelaPedido = Login.get.Gourmet.ClientePadraoObj.Tabela_Obrigatoria.Ide.isNotEmpty() ? Login.get.Gourmet.ClientePadraoObj.Tabela_Obrigatoria : Login.get.Gourmet.TabelaPadraoObj;

            Movimento_Produto movProdAdicional = Movimento_MesaBLL.criaMovimentoProdutoAdicional(produto, movProdPrincipal.Ide, tipoAdicional, funcionario, movimento, tabelaPedido);
            // Type, quantity and note from the request overwrite whatever
            // criaMovimentoProdutoAdicional set on the new item before it is saved.
            movProdAdicional.Adicional__Tipo = tipoAdicional;
            movProdAdicional.Qtde = qtdeAdicional;
            movProdAdicional.Complemento = obsAdicional;
            Movimento_ProdutoBLL.incluirAdicional(movimento, movProdPrincipal, movProdAdicional, false, true);

            return response;
        }

        /// <summary>
        /// Sets the free-text note on an item. The item's Movimento__Ide must equal the order's
        /// Ide, otherwise it throws, so an item id from another order cannot be edited through this
        /// one.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs incluirObsItemWS(Guid ideMovimento, Guid ideMovProd, string observacao, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            Movimento_Produto movProd = Movimento_ProdutoBLL.getAndValidMovimentoProduto(ideMovProd);
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento);
            if (!movProd.Movimento__Ide.Equals(movimento.Ide))
                throw new ExceptionFP("Não foi possível identificar o item selecionado.");
            movProd.Complemento = observacao;
            Movimento_ProdutoBLL.updateComplemento(movimento, movProd);
            return response;
        }

        /// <summary>
        /// Cancels one item. The item is searched in the order's Produtos, and a missing match
        /// becomes an empty item that then throws. There are three cases by item count and
        /// position: a sole item closes the whole order as not carried out, the last item needs the
        /// last-item permission, and any other item needs the any-item permission. When
        /// valPermissaoFrase returns false, nothing is cancelled and an empty response comes back.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs cancelarItemWS(Guid ideMovimento, Guid ideMovProd, Guid ideFuncionario, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento);
            Movimento_Produto movProd = movimento.Produtos.Where(i => i.Ide.Equals(ideMovProd)).FirstOrDefault() ?? new Movimento_Produto();
            if (movProd.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o item selecionado.");
            Funcionario funcionario = FuncionarioBLL.getAndValidFuncionario(ideFuncionario);

            // The order counts as a table order when its table Ide is non-empty. This choice picks
            // the table or the order variant of each permission phrase below.
            bool isMesa = !movimento.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty);
            // The position is 1-based within ProdutosOnlySaidaToGourmet, while qtdeItens counts
            // ProdutosOnlyEntradaSaida. For example, with 3 items, cancelling the third gives
            // posicaoItem 3, which equals qtdeItens 3, so the last-item case applies.
            int posicaoItem = movimento.ProdutosOnlySaidaToGourmet.IndexOf(movimento.Produtos.Where(i => i.Ide.Equals(movProd.Ide)).FirstOrDefault()) + 1;
            int qtdeItens = movimento.ProdutosOnlyEntradaSaida.Count;

            // With a single item, cancelling it means closing the order. old_isValidCancelaItem
            // runs first, then the close-without-completion permission is checked, and
            // MesaCancelada tells the client the order was closed.
            if (qtdeItens.Equals(1))
            {
                BLL.MovimentoBLL.old_isValidCancelaItem(movimento, movProd, null);
                Tela frase = isMesa ? Tela.Fecha_Mesa_Nao_Efetivada_Gourmet : Tela.Fecha_Pedido_Nao_Efetivado_Gourmet;
                if (Login.get.Gourmet == null)
                    throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");
                if (CommonBLL.valPermissaoFrase(frase, Tipo.Permitir, funcionario))
                {
                    Movimento_MesaBLL.fechaMesaNaoEfetivada(movimento, funcionario, Login.get.Gourmet.AreasImpressao);
                    response.MesaCancelada = true;
                }
            }
            else
            {
                // This branch also accepts the table variant of the last-item permission through
                // valPermissao, so for an order without a table either permission allows the
                // cancel.
                if (posicaoItem.Equals(qtdeItens))
                {
                    Tela frase = isMesa ? Tela.Cancelar_Ultimo_Item_Gourmet_Mesa : Tela.Cancelar_Ultimo_Item_Gourmet_Pedido;
                    if (CommonBLL.valPermissaoFrase(frase, Tipo.Permitir, funcionario) || CommonBLL.valPermissao(Tela.Cancelar_Ultimo_Item_Gourmet_Mesa, Tipo.Permitir, funcionario))
                        BLL.MovimentoBLL.old_cancelaItem(movimento, movProd, funcionario, frase, true, Movimento_Produto.TIPO.Entrada_Saida);
                }
                else
                {
                    Tela frase = isMesa ? Tela.Cancelar_Qualquer_Item_Gourmet_Mesa : Tela.Cancelar_Qualquer_Item_Gourmet_Pedido;
                    if(CommonBLL.valPermissaoFrase(frase, Tipo.Permitir, funcionario))
                        BLL.MovimentoBLL.old_cancelaItem(movimento, movProd, funcionario, frase, true, Movimento_Produto.TIPO.Entrada_Saida);
                }

                // A cancellation print is sent only when auto print on cancel is on and the item
                // has already been printed, meaning Impressao_Data is not the default date.
                if (Login.get.Gourmet.ImprimeCancelAuto && !movProd.Impressao_Data.isDefaultDate())
                    MovimentoBLL.imprimeItemNasAreasDeImpressao(movimento, movProd, TIPO_IMPRESSAO_ITEM.CANCELAMENTO, Login.get.Gourmet.AreasImpressao, false);
            }

            return response;
        }

        /// <summary>
        /// Removes an add-on or combo from a main item. The main item must be a top-level item in
        /// the order's Produtos. The id is searched first among all items' Adicionais, then among
        /// their Combinacoes. The list that matches decides whether removeAdicional or
        /// removeCombinado is called, and the item it returns goes back to the client.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs removerAdicionalOuCombinadoWS(Guid ideMovimento, Guid ideMovProdPrincipal,
            Guid ideMovProdAdicional, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento, true);
            Movimento_Produto movProdPrincipal = movimento.Produtos.Where(i => i.Ide.Equals(ideMovProdPrincipal)).FirstOrDefault() ?? new Movimento_Produto();
            if (movProdPrincipal.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o item selecionado.");
            Movimento_Produto movProdAdicional = movimento.Produtos.SelectMany(i => i.Adicionais).Where(j => j.Ide.Equals(ideMovProdAdicional)).FirstOrDefault()
                ?? new Movimento_Produto();
            if (movProdAdicional.Ide.isEmpty())
            {
                movProdAdicional = movimento.Produtos.SelectMany(i => i.Combinacoes).Where(j => j.Ide.Equals(ideMovProdAdicional)).FirstOrDefault()
                ?? new Movimento_Produto();
                if (movProdAdicional.Ide.isEmpty())
                    throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
                response.Movimento_Produto = Movimento_ProdutoBLL.removeCombinado(movimento, movProdPrincipal, movProdAdicional);
            }
            else
                response.Movimento_Produto = Movimento_ProdutoBLL.removeAdicional(movimento, movProdPrincipal, movProdAdicional);
            return response;
        }

        /// <summary>
        /// Handles printing for an item once the client finishes selecting it. The order is found
        /// from the item's own Movimento__Ide, and the printing itself is left to
        /// verificaNecessidadeDeImpressaoAposSelecaoDeItem.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs printItemAfterSelecao(Guid ideMovProd, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validConfigImprimeItemAuto();
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            Movimento_Produto movProd = Movimento_ProdutoBLL.getAndValidMovimentoProduto(ideMovProd);
            Movimento movimento = MovimentoBLL.getAndValidMovimento(movProd.Movimento__Ide);
            MovimentoBLL.verificaNecessidadeDeImpressaoAposSelecaoDeItem(movimento, movProd);
            return new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
        }

        /// <summary>
        /// Same checks as printItemAfterSelecao, but for the whole order when the client leaves the
        /// table. The order is loaded with complete: true.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs printItensAfterLeavingMesa(Guid ideMovimento, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validConfigImprimeItemAuto();
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento, complete: true);
            MovimentoBLL.verificaNecessidadeDeImpressaoAoSairDaMesa(movimento);
            return new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
        }

        /// <summary>
        /// Puts a table into review, but only when the employee has the Fechar_Mesa permission;
        /// otherwise nothing changes and an empty response is returned. Promotions are calculated
        /// on the open order before it is set in review and printed, so both steps see the
        /// promotion result.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs setMesaConferencia(ParameterWS paramWS, int numeroMesa, Guid ideVendedor)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            var funcionario = FuncionarioBLL.getAndValidFuncionario(ideVendedor);
            if (CommonBLL.valPermissaoFrase(Tela.Fechar_Mesa, Tipo.Permitir, funcionario))
            {
                Mesa mesa = MesaBLL.getAndValidMesa(numeroMesa);
                Movimento movimento = MovimentoBLL.getLastByMesaOnlyIfOpen(mesa);
                ProdutoPromocaoBLL.calcPromocao(movimento);
                MovimentoBLL.setaMesaEmConferencia(movimento, funcionario);
                MovimentoBLL.printMesaConferenciaAutomatico(movimento);
            }
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            return response;
        }

        /// <summary>
        /// Links a command to a table. Both numbers go through getAndValidMesa. It is the open
        /// order of the command (numeroComandaAssociar), not of the table, whose Movimento_Mesa
        /// gets associated with mesa.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs connectComandaMesa(ParameterWS paramWS, int numeroComandaAssociar, int numeroMesa)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            Mesa mesaAssociar = MesaBLL.getAndValidMesa(numeroComandaAssociar);
            Mesa mesa = MesaBLL.getAndValidMesa(numeroMesa);
            Movimento movimento = MovimentoBLL.getLastByMesaOnlyIfOpen(mesaAssociar);
            Movimento_MesaBLL.associarMesa(movimento.Movimento_Mesa, mesa);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            return response;
        }

        /// <summary>
        /// Reverse of connectComandaMesa: the association is removed from the Movimento_Mesa of the
        /// given command's open order.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs disconnectComandaMesa(ParameterWS paramWS, int numeroComandaDesassociar)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            BLL.Configs.Gourmet_ConfigBLL.validUserLogado();
            Mesa mesaDesassociar = MesaBLL.getAndValidMesa(numeroComandaDesassociar);
            Movimento movimento = MovimentoBLL.getLastByMesaOnlyIfOpen(mesaDesassociar);
            Movimento_MesaBLL.removeAssociacaoComMesa(movimento.Movimento_Mesa);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            return response;
        }

        /// <summary>
        /// Adds a combo or kit item under a main item. Unlike incluirAdicionalWS, the main item is
        /// loaded with its add-on and combo lists, and the order is loaded without the isCombinado
        /// flag. The same default-client and price-table rule then applies.
        /// </summary>
        public static ApiWs.Responses.MovimentoResponseWs incluirCombinadoOuKit(Guid ideMovimento, Guid ideMovProd, string codProduto, Guid ideVendedor, ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            ApiWs.Responses.MovimentoResponseWs response = new ApiWs.Responses.MovimentoResponseWs(paramWS.Token);
            Movimento movimento = MovimentoBLL.getAndValidMovimento(ideMovimento);
            Movimento_Produto movProdPrincipal = Movimento_ProdutoBLL.getWithListAdicionaisECombinados(ideMovProd);
            Produto produto = ProdutoBLL.getAndValidProduto(codProduto);
            movProdPrincipal.ClienteComissionado1 = movimento.ClienteComissionado1;
            movProdPrincipal.ClienteComissionado2 = movimento.ClienteComissionado2;
            Funcionario funcionario = FuncionarioBLL.getAndValidFuncionario(ideVendedor);

            if (Login.get.Gourmet.ClientePadraoObj.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível definir o cliente padrão.");
            BLL.Configs.Gourmet_ConfigBLL.validTabelaPadraoGourmet();
            TabelaPreco tabelaPedido = Login.get.Gourmet.ClientePadraoObj.Tabela_Obrigatoria.Ide.isNotEmpty() ? Login.get.Gourmet.ClientePadraoObj.Tabela_Obrigatoria : Login.get.Gourmet.TabelaPadraoObj;

            Movimento_Produto movProdCombinado = Movimento_ProdutoBLL.criaMovProdCombinadoOuKit(produto, movProdPrincipal, movimento, funcionario, tabelaPedido);
            Movimento_ProdutoBLL.incluirCombinadoOuKit(movimento, movProdPrincipal, movProdCombinado, false, false, true);

            return response;
        }
    }
}
