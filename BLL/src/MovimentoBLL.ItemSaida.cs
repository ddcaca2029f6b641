/*
 * Adds outgoing product lines to a movement (Movimento) and checks first that each line may be
 * added. addOutgoingItem fills in missing values (table price, stock on hand, exchange-mode type),
 * runs validAddOutgoingItem, and only then builds the line through genMovimentoProduto. So a
 * rejected item throws ExceptionFP before any line exists. validAddOutgoingItem goes through its
 * rules in a fixed order and throws on the first one that fails. The old_ methods in the Old
 * region follow the same validate-then-build path, but read stock and compositions through an
 * optional UnitOfWork. old_genMovimentoProduto also adds the ingredient lines of a composed
 * product and recalculates the movement totals.
 */
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Operacao;
using Enumerators = Entity.Enumerators;

namespace BLL
{
    public partial class MovimentoBLL
    {

        /// <summary>
        /// Entry point for one outgoing line. Defaults are filled in first, then everything is
        /// validated, then the line is built. The unrounded pUnit × qtde goes to validation as the
        /// item value; for example 2.5 × 3.99 gives 9.975.
        /// </summary>
        public static Movimento_Produto addOutgoingItem(Movimento movimento, Produto produto, Funcionario vendedor, decimal qtde, TabelaPreco tabelaPreco, string tipoLancamento,
                                                        decimal desconto, bool permiteSaidaSemEstoque, bool permiteVendaInsumo = false, bool permiteVendaCouvert = false,
                                                        decimal pUnit = 0, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.S, ProdutoComposicao composicao = null,
                                                        string complemento = "", bool somaComissao = false, decimal dcmValorFinal = 0, Enumerators.TipoBuscaProduto? tipoBusca = null, bool addItem = true,
                                                        bool allowKit = false, bool validFator = false, bool editarImposto = false, bool skipValidPreco = false, bool calcComissao = true, decimal acrescimo = 0,
                                                        decimal dimensaoLargura = 0, decimal dimensaoAltura = 0, decimal dimensaoProfundidade = 0)
        {
            // Called before movimento.ModoTroca is read, so anything it sets on the movement is
            // already in place for the exchange-mode switch below.
            genMovimentoTrocaWithModoTrocaAtivo(movimento);

            // In exchange mode every line becomes an entry (type E), whatever type and lancamento
            // kind the caller passed.
            if (movimento.ModoTroca)
            {
                tipo = Movimento_Produto.TIPO.E;
                tipoLancamento = Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.ENTRADA.toStringDescription();
            }

            // A unit price of zero means "use the product's price in the given table". A non-zero
            // price from the caller, including a negative one, is kept and left for validation to
            // judge.
            if (pUnit.isZero()) pUnit = produto.getPrecoTabela(tabelaPreco);

            // A fixed final value only matters for scale-exported or sold-by-price products. For
            // any other product it is cleared, so later steps treat the line as plain quantity ×
            // price.
            if (!produto.Exportar_Balanca && !produto.Venda_Por_Preco)
                dcmValorFinal = 0;

            decimal estoqueAtual = 0;

            // Stock is read only when it will be checked: out-of-stock sales are not allowed, the
            // product controls stock, and the movement is not in exchange mode. Otherwise
            // estoqueAtual stays 0.
            if (!permiteSaidaSemEstoque && produto.Controlar_Estoque && movimento.isNotModoTroca()) 
                estoqueAtual = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, produto);

            decimal valorTotal = (pUnit * qtde);

            // Throws ExceptionFP on the first failed rule. skipValidPreco reaches the
            // skipValidValor parameter here, and null goes in as the ingredient.
            validAddOutgoingItem(produto, movimento, vendedor, valorTotal, permiteSaidaSemEstoque, permiteVendaCouvert, qtde,
                                 estoqueAtual, composicao, permiteVendaInsumo, skipValidPreco, null, desconto, tipoBusca,
                                 allowKit, validFator, dcmValorFinal, pUnit, acrescimo);

            // Reached only when validation passes. The estoqueAtual read above and the possibly
            // switched tipo and tipoLancamento are handed on unchanged.
            return genMovimentoProduto(movimento, composicao, tipo, vendedor, produto, somaComissao, complemento,
                                       pUnit, qtde, desconto, permiteSaidaSemEstoque, tipoLancamento, tabelaPreco,
                                       dcmValorFinal, estoqueAtual, permiteVendaCouvert, addItem,
                                       false, permiteVendaInsumo, editarImposto, calcComissao, acrescimo, 
                                       dimensaoLargura, dimensaoAltura, dimensaoProfundidade);
        }

        /// <summary>
        /// Runs a fixed chain of checks, each throwing ExceptionFP with a user-facing message, so
        /// the first failure wins. The order runs from movement and bridge state, through identity
        /// fields, client, composition, grade and unit factor, to price and discount, stock,
        /// blocks, search type and editability, and ends with the two database-backed checks.
        /// </summary>
        public static void validAddOutgoingItem(Produto produto, Movimento movimento, Funcionario vendedor, decimal valor, bool permiteSaidaSemEstoque,
                                                bool permiteVendaCouvert, decimal qtde, decimal estoqueAtual, ProdutoComposicao composicao, bool permiteVendaInsumo,
                                                bool skipValidValor = false, ProdutoInsumo insumo = null, decimal valor_desconto = 0, Enumerators.TipoBuscaProduto? tipoBusca = null, bool allowKit = false,
                                                bool validFator = false, decimal valorFinalFixado = 0, decimal valorUnitItem = 0, decimal acrescimo = 0)
        {
            isValidOperacoesBridge(movimento, false);

            // A table that has linked comandas takes no items directly.
            if (movimento.Movimento_Mesa.HasComandasAssociadas) throw new ExceptionFP("A mesa selecionada possui comandas associadas.");

            if (movimento.Operacao.Codigo.isZero()) throw new ExceptionFP("Não foi possível identificar a operação selecionada.");

            if (produto.Codigo.isEmpty()) throw new ExceptionFP("Não foi possível identificar o produto selecionado.");

            if (vendedor.Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar o vendedor selecionado.");

            if (!permiteVendaInsumo && produto.Insumo) throw new ExceptionFP("Não é permitido a venda de insumos!");

            if (!permiteVendaCouvert && produto.Produto_Couvert) throw new ExceptionFP("Não é permitido a venda de produtos marcados como couvert!");

            if (movimento.Cli_For.Ide.isEmpty()) throw new ExceptionFP("Cliente ou Fornecedor é obrigatório");

            // The client's UF is required because taxes are worked out from it.
            if (movimento.Cli_For.UF.isEmpty()) throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");

            // A manufactured product needs at least one composition on record, checked by product
            // code.
            if (produto.Fabricado && !ProdutoComposicaoBLL.hasAnyByProduto__Codigo(produto.Codigo))
                throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");

            if (produto.isGrade() && produto.SelectedGrade.Ide.isEmpty()) throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");

            // With validFator and a positive Fator, the quantity must be a whole multiple of it.
            // With Fator 6, 12 passes and 10 leaves a remainder of 4 and throws. A Fator of 0
            // skips the check, which also keeps the modulo from dividing by zero.
            if (validFator && produto.Fator > 0 && (qtde % produto.Fator != 0))
                throw new ExceptionFP("A quantidade informada não condiz com o fator de conversão do produto");

            // A table limit of zero or less turns this off. Otherwise the movement's Total_Final
            // is compared with it: with a limit of 100, a total of 120 throws.
            if (movimento.Movimento_Mesa.Mesa.Limite.isGreaterThanZero() && movimento.Total_Final > movimento.Movimento_Mesa.Mesa.Limite)
                throw new ExceptionFP("Limite de valor da mesa/comanda excedido.");

            // Price and discount rules run only when skipValidValor is false. The configuration
            // and stock checks that follow run either way.
            if (!skipValidValor)
            {

                // A positive discount is checked against the movement through
                // validPossibilidadeDesconto, a negative one is refused, and zero skips both.
                if (valor_desconto.isGreaterThanZero())
                    movimento.validPossibilidadeDesconto(valor);
                else if (valor_desconto.isLessThanZero())
                    throw new ExceptionFP("O valor de desconto não pode ser negativo.");

                // Quantity, unit price, total, fixed final value, discount and surcharge must each
                // fit their precision/scale pair before anything is built.
                validDecimalSql(qtde, valorUnitItem, valor, valorFinalFixado, valor_desconto, acrescimo);

                // Combined and kit products may carry a zero or negative value here. All other
                // products must have a positive total.
                if (!produto.Combinado && !produto.UtilizaKit && valor <= 0)
                    throw new ExceptionFP("Preço final do produto deve ser superior a zero");

                // The product's maximum discount percentage applies only when it is above zero,
                // and is waived when the movement has Liberou_Saida set.
                if (valor_desconto > 0 && produto.Desconto_Maximo_Perc > 0
                    && valor_desconto.calcPercByValor(valor) > produto.Desconto_Maximo_Perc && !movimento.Liberou_Saida)
                    throw new ExceptionFP("Desconto superior ao permitido pelo cadastro do produto.");

                // The logged-in user's DescontoMaximo has no "above zero" guard. A limit of zero
                // therefore refuses any positive discount unless Liberou_Saida is set.
                if (!movimento.Liberou_Saida && valor_desconto > 0 && valor_desconto.calcPercByValor(valor) > Login.get.User.DescontoMaximo)
                    throw new ExceptionFP("Desconto superior ao permitido pelo cadastro do funcionário.");
            }
            Configs.Tabela_Preco_ConfigBLL.valConfigTabelaPadrao();

            // Stock is checked only for non-entry operations outside exchange handling. The fixed
            // final value and item unit price go along with the quantity and composition.
            if (!permiteSaidaSemEstoque && produto.Controlar_Estoque && !movimento.Operacao.Tipo.Equals(TIPO.ENTRADA.toStringDescription())
                && movimento.isNotOnlyTroca() && !movimento.ModoTroca)
                ProdutoBLL.validBaixarEstoque(produto, estoqueAtual, qtde, composicao, valorFinalFixado, valorUnitItem);

            // Block flags are checked only outside sync-bridge, and kits without allowKit are
            // refused only during sync-bridge; the search-type check runs when tipoBusca is given,
            // and the editable/receiving checks always run.
            if (!Login.get.IsSyncBridge)
            {
                if (produto.Bloqueado)
                {
                    // A blocked product is still allowed as an ingredient removed (Inativo),
                    // since such an ingredient line is cancelled right after it is added.
                    if (insumo == null) throw new ExceptionFP("Produto " + produto.getCodigo_PadraoFilial + " encontra-se bloqueado para movimento.");
                    else if (!insumo.Status.Equals((int)Util.Enumerators.Registro.Status.Inativo)) throw new ExceptionFP("Produto " + produto.getCodigo_PadraoFilial + " encontra-se bloqueado para movimento.");
                }

                // The sale block applies only to SAIDA-type operations. Other outgoing operation
                // types pass.
                if (produto.BloqueadoParaVenda && movimento.Operacao.Tipo.Equals(TIPO.SAIDA.toStringDescription()))
                    throw new ExceptionFP("O produto selecionado está bloqueado para movimentos de venda.");
            }
            // The check applies only when a search type is given. PRODUTOS refuses services,
            // SERVICOS refuses non-services, and any other value passes.
            if (tipoBusca.HasValue)
            {
                if ((tipoBusca.Equals(Enumerators.TipoBuscaProduto.PRODUTOS) && produto.isServico())
                    || (tipoBusca.Equals(Enumerators.TipoBuscaProduto.SERVICOS) && produto.isNotServico()))
                    throw new ExceptionFP("O produto não pode ser adicionado pois seu tipo está incorreto.");
            }
            {
                // These three are exclusive: a finished movement is reported before receiving
                // mode, and receiving mode before the kit rule. The kit refusal applies only
                // during sync-bridge and when allowKit is false.
                if (movimento.isNotEditable)
                    throw new ExceptionFP("Movimento já efetivado.");
                else if (movimento.ModoRecebimento)
                    throw new ExceptionFP("Movimento em modo recebimento.");
                else if (Login.get.IsSyncBridge && !allowKit && (produto.UtilizaKit || produto.Combinado))
                    throw new ExceptionFP("Não é permitido lançamento de Kit.");
            }

            // When exchanging into an entry movement whose operation moves stock, manufactured
            // products are refused.
            if (movimento.ModoTroca && produto.Fabricado && movimento.Troca.Operacao.Estoque && movimento.Troca.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                throw new ExceptionFP("Não é permitido adicionar item fabricado em movimento de entrada com estoque.");

            // The same exchange-into-stock-entry case also refuses kits and combined products,
            // whatever allowKit says.
            if (movimento.ModoTroca && (produto.UtilizaKit || produto.Combinado) && movimento.Troca.Operacao.Estoque && movimento.Troca.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                throw new ExceptionFP("Não é permitido lançamento de Kit.");

            // The database-backed state checks run last, after every in-memory rule has passed.
            isEfetivado(movimento, false);
            validMovimentoNotEditableDb(movimento);
        }

        /// <summary>
        /// Each value is checked against a precision/scale pair: 18 and 5 for quantity, total,
        /// final value, discount and surcharge, and 18 and 10 for unit price, which allows more
        /// decimal places.
        /// </summary>
        private static void validDecimalSql(decimal qtde, decimal punit, decimal ptotal, decimal pfinal, decimal valorDesconto = 0, decimal acrescimo = 0)
        {
            if (qtde.isNotValidPrecisionAndScale(18, 5)) throw new ExceptionFP("Qtde inválido.");

            if (punit.isNotValidPrecisionAndScale(18, 10)) throw new ExceptionFP("Valor unitário inválido.");

            if (ptotal.isNotValidPrecisionAndScale(18, 5)) throw new ExceptionFP("Valor total inválido.");

            if (pfinal.isNotValidPrecisionAndScale(18, 5)) throw new ExceptionFP("Valor final inválido.");

            if (valorDesconto.isNotValidPrecisionAndScale(18, 5)) throw new ExceptionFP("Valor desconto inválido.");

            if (acrescimo.isNotValidPrecisionAndScale(18, 5)) throw new ExceptionFP("Valor acréscimo inválido.");
        }

        #region Old

        /// <summary>
        /// Marked obsolete in favour of addOutgoingItem. It has no exchange-mode handling, and the
        /// optional unitOfWork carries its stock and composition reads.
        /// </summary>
        [Obsolete("Método migrado para o addOutgoingItem sem unitOfWork")]
        public static Movimento_Produto old_addOutgoingItem(Movimento movimento, Produto produto, Funcionario vendedor, decimal qtde, TabelaPreco tabelaPreco, string tipoLancamento,
                                                            decimal desconto, bool permiteSaidaSemEstoque, bool permiteVendaInsumo = false, bool permiteVendaCouvert = false,
                                                            decimal pUnit = 0, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.S, ProdutoComposicao composicao = null,
                                                            string complemento = "", bool somaComissao = false, decimal dcmValorFinal = 0, Enumerators.TipoBuscaProduto? tipoBusca = null, bool addItem = true,
                                                            bool allowKit = false, UnitOfWork unitOfWork = null, bool validFator = false)
        {
            try {
                // As in the main path, a zero unit price falls back to the product's table price.
                if (pUnit.Equals(0)) pUnit = produto.getPrecoTabela(tabelaPreco);

                if (!produto.Exportar_Balanca && !produto.Venda_Por_Preco)
                    dcmValorFinal = 0;

                decimal estoqueAtual = 0;

                // Stock is read whenever out-of-stock sales are not allowed and the product
                // controls stock. There is no exchange-mode condition here.
                if (!permiteSaidaSemEstoque && produto.Controlar_Estoque)
                    estoqueAtual = Estoque_AtualBLL.oldgetEstoque__Qtde(Login.get.Filial.Codigo, produto, unitOfWork);

                decimal valorTotal = (pUnit * qtde);

                // Price checks are not skipped here (the false argument), and no ingredient is
                // passed.
                old_validAddOutgoingItem(produto, movimento, vendedor, valorTotal, permiteSaidaSemEstoque, permiteVendaCouvert, qtde, estoqueAtual,
                                         composicao, permiteVendaInsumo, false, unitOfWork, null, desconto, tipoBusca, allowKit, validFator);

                return old_genMovimentoProduto(movimento, composicao, tipo, vendedor, produto, somaComissao, complemento, pUnit, qtde, desconto, permiteSaidaSemEstoque,
                                           tipoLancamento, tabelaPreco, dcmValorFinal, estoqueAtual, permiteVendaCouvert, addItem, false, permiteVendaInsumo, unitOfWork);
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        [Obsolete("Método migrado para o validAddOutgoingItem sem unitOfWork")]
        public static void old_validAddOutgoingItem(Produto produto, Movimento movimento, Funcionario vendedor, decimal valor, bool permiteSaidaSemEstoque,
                                                bool permiteVendaCouvert, decimal qtde, decimal estoqueAtual, ProdutoComposicao composicao, bool permiteVendaInsumo,
                                                bool skipValidValor = false, UnitOfWork unitOfWork = null, ProdutoInsumo insumo = null, decimal valor_desconto = 0, Enumerators.TipoBuscaProduto? tipoBusca = null, bool allowKit = false,
                                                bool validFator = false)
        {
            // On a bridge server, outside bridge mode, a movement with Status 1 is locked unless
            // it has been released (LIBERADO).
            if (movimento.Status == 1 && !Login.get.ModoBridge && Login.get.BridgeServer && !movimento.Liberar_Movimento.Equals(Movimento.LIBERAR_MOVIMENTO.LIBERADO.toInt()))
                throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");

            // In bridge mode it works the other way: a released movement must have its release
            // cancelled on the server before it can be edited.
            if (Login.get.ModoBridge && movimento.Liberar_Movimento.Equals(Movimento.LIBERAR_MOVIMENTO.LIBERADO.toInt())) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");

            // The operation code must be above zero, so negative codes are refused too.
            if (!(movimento.Operacao.Codigo > 0))
                throw new ExceptionFP("Selecione uma operação");

            if (string.IsNullOrEmpty(produto.Codigo))
                throw new ExceptionFP("Selecione um produto");

            if (vendedor.Codigo.Equals(0)) throw new ExceptionFP("É obrigatório informar o vendedor do produto!");

            if (!permiteVendaInsumo && produto.Insumo)
                throw new ExceptionFP("Não é permitido a venda de insumos!");
            if (!permiteVendaCouvert && produto.Produto_Couvert) throw new ExceptionFP("Não é permitido a venda de produtos marcados como couvert!");
            // Nonpositive prices are refused for every product, kits included, unless
            // skipValidValor is set.
            if (!skipValidValor && valor <= 0)
                throw new ExceptionFP("Preço final do produto deve ser superior a zero");

            if (!skipValidValor && valor_desconto > 0 && produto.Desconto_Maximo_Perc > 0
                && valor_desconto.calcPercByValor(valor) > produto.Desconto_Maximo_Perc && !movimento.Liberou_Saida)
                throw new ExceptionFP("Desconto superior ao permitido pelo cadastro do produto.");

            // A negative discount is refused even when skipValidValor is true.
            if (valor_desconto < 0) throw new ExceptionFP("Desconto não pode ser negativo.");

            if (!skipValidValor && !movimento.Liberou_Saida && valor_desconto > 0 && valor_desconto.calcPercByValor(valor) > Login.get.User.DescontoMaximo)
                throw new ExceptionFP("Desconto superior ao permitido pelo cadastro do usuário.");

            if (string.IsNullOrEmpty(movimento.Cli_For.UF)) throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");

            if (produto.Fabricado && (!ProdutoComposicaoBLL.old_existeComposicaoByProduto(produto.Codigo, unitOfWork)))
                throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");

            // The stock check runs here, before the grade check, for every non-entry operation,
            // using the four-argument validBaixarEstoque.
            if (!permiteSaidaSemEstoque && produto.Controlar_Estoque && !movimento.Operacao.Tipo.Equals(TIPO.ENTRADA.toStringDescription()))
                ProdutoBLL.validBaixarEstoque(produto, estoqueAtual, qtde, composicao);

            if (produto.isGrade() && produto.SelectedGrade.Ide.isEmpty()) throw new ExceptionFP("Selecione uma grade para o produto, pressione SetaCima no código.");

            if (validFator && produto.Fator > 0 && (qtde % produto.Fator != 0))
                throw new ExceptionFP("A quantidade informada não condiz com o fator de conversão do produto");

            Configs.Tabela_Preco_ConfigBLL.valConfigTabelaPadrao();

            if (!Login.get.IsSyncBridge) {
                if (produto.Bloqueado) {
                    if (insumo == null) throw new ExceptionFP("Produto " + produto.getCodigo_PadraoFilial + " encontra-se bloqueado para movimento.");
                    else if (!insumo.Status.Equals((int)Util.Enumerators.Registro.Status.Inativo)) throw new ExceptionFP("Produto " + produto.getCodigo_PadraoFilial + " encontra-se bloqueado para movimento.");
                }

                if (produto.BloqueadoParaVenda && movimento.Operacao.Tipo.Equals(TIPO.SAIDA.toStringDescription()))
                    throw new ExceptionFP("O produto selecionado está bloqueado para movimentos de venda.");
            }

            // The same search-type rule, written as one condition: PRODUTOS refuses services and
            // SERVICOS refuses non-services.
            if (tipoBusca.HasValue && 
                ( 
                    (tipoBusca.Equals(Enumerators.TipoBuscaProduto.PRODUTOS) && produto.isServico())
                        || (tipoBusca.Equals(Enumerators.TipoBuscaProduto.SERVICOS) && produto.isNotServico())
                )
              )
                throw new ExceptionFP("O produto não pode ser adicionado pois seu tipo está incorreto");            

            if (movimento.isNotEditable)
                throw new ExceptionFP("Movimento já efetivado.");
            else if (movimento.ModoRecebimento)
                throw new ExceptionFP("Movimento em modo recebimento.");
            else if (!allowKit && (produto.UtilizaKit || produto.Combinado))
                throw new ExceptionFP("Não é permitido lançamento de Kit.");

            // Both database-backed checks use the same unitOfWork as the rest of this path.
            isEfetivado_old(movimento, unitOfWork, false);
            old_validMovimentoNotEditableDB(movimento, unitOfWork);
        }

        /// <summary>
        /// Marked obsolete in favour of genMovimentoProduto. It builds the line, adjusts quantity
        /// and value for sales by price or scale, sets loan and purchase-order fields, adds the
        /// line when addItem is set, and adds one ingredient line per input of a composition that
        /// does not lower stock by itself.
        /// </summary>
        [Obsolete("Método migrado para o genMovimentoProduto sem unitOfWork")]
        private static Movimento_Produto old_genMovimentoProduto(Movimento movimento, ProdutoComposicao composicao, Movimento_Produto.TIPO tipo, Funcionario vendedor, Produto produto, bool somaComissao, string complemento,
                                                        decimal pUnit, decimal qtde, decimal desconto, bool permiteSaidaSemEstoque, string tipoLancamento,
                                                        TabelaPreco tabelaPreco, decimal dcmValorFinal = 0, decimal estoqueAtual = 0,
                                                        bool permiteVendaCouvert = false, bool addItem = true, bool skipCalcImposto = false, bool permiteInsumo = false,
                                                        UnitOfWork unitOfWork = null)
        {

            // A positive fixed final value marks the line as value-driven (scale-style), which
            // later sets the quantity from the value.
            bool contrBalanca = dcmValorFinal > 0;

            // Total and final value start as qtde × pUnit rounded to 2 places away from zero: 3 ×
            // 1.335 = 4.005 becomes 4.01. Stock on hand is read again here whatever
            // permiteSaidaSemEstoque says, and a missing composition becomes an empty one.
            Movimento_Produto mvtoProduto = new Movimento_Produto() {
                Ide = Guid.NewGuid(),
                Movimento__Ide = movimento.Ide,
                Tipo = ((char) tipo).ToString(),
                Produto__Tipo = produto.Tipo,
                Filial = Login.get.copyFilial,
                Vendedor = vendedor,
                Produto = produto,
                Tabela_Preco = tabelaPreco,
                SomaComissao = somaComissao || movimento.Operacao.TotalSomaComissao,
                Linha = movimento.getNextLinha(),
                Composicao = composicao != null ? composicao : new ProdutoComposicao(),
                Complemento = complemento,
                Valor_Unit = pUnit,
                Qtde = qtde,
                Valor_Total = Math.Round((qtde * pUnit), 2, System.MidpointRounding.AwayFromZero),
                Valor_Final = Math.Round((qtde * pUnit), 2, System.MidpointRounding.AwayFromZero),
                Desc_Valor = desconto,
                ProdutoCarregado = true,
                Qtde_Estoque_Atual = Estoque_AtualBLL.oldgetEstoque__Qtde(movimento.Filial.Codigo, produto, unitOfWork),
                Origem_Mercadoria = produto.Origem_Mercadoria,
                xPed = produto.xPed,
                nItemPed = produto.nItemPed,
                CustoMedio = ProdutoPrecoBLL.getCustoMedioPadrao(produto.PrecosOnlyAtivo)
            };
            // Kit lines get their value recalculated from the kit right after creation, before
            // grade and quantity adjustments.
            if (produto.UtilizaKit)
                Movimento_ProdutoBLL.recalculaValorKit(movimento, mvtoProduto, false);

            // The selected grade's id, code, colour and size are copied only when a grade is set.
            if (produto.SelectedGrade != null) {
                mvtoProduto.ProdutoGrade__Ide = produto.SelectedGrade.Ide;
                mvtoProduto.Produto__Codigo_Grade = produto.SelectedGrade.Codigo;
                mvtoProduto.Produto__Cor = produto.SelectedGrade.Cor__Codigo;
                mvtoProduto.Produto__Tamanho = produto.SelectedGrade.Tamanho__Codigo;
            }

            // Quantity adjustments apply only to sale lines (S) in movements whose Tipo is not
            // "T".
            if (tipo.Equals(Movimento_Produto.TIPO.S) && !movimento.Tipo.Equals('T'.ToString())) {

                // For sold-by-price products the incoming qtde is the money amount. With qtde 10
                // and unit price 4, the final value becomes 10 and the quantity 2.5.
                if (produto.Venda_Por_Preco) {
                    dcmValorFinal = qtde;
                    qtde = qtde / mvtoProduto.Valor_Unit;

                    contrBalanca = true;
                }
                // Fractioned sold-by-price products round the derived quantity with getRound for
                // stock. Value-driven lines divide the final value by the unit price. Every other
                // line just rounds qtde to the product's Qtde_Decimal.
                if (produto.Fracionado && produto.Venda_Por_Preco)
                    mvtoProduto.Qtde = qtde.getRound(produto.Qtde_Decimal, Util.Enumerators.TipoArredondamento.PARA_ESTOQUE);
                else if (contrBalanca) {
                    // Guarded here because the quantity below is the final value divided by the
                    // unit price.
                    if (mvtoProduto.Valor_Unit <= 0) throw new ExceptionFP("Valor unitário deve ser maior que zero");
                    // With a final value of 7.50, unit price 2.50 and Qtde_Decimal 3, the quantity
                    // is 3.000. A non-fractioned product with final value 7.50 and unit price 3
                    // gets 2.5 and is refused on the next line.
                    mvtoProduto.Qtde = Math.Round((dcmValorFinal / mvtoProduto.Valor_Unit), mvtoProduto.Produto.Qtde_Decimal);
                    //Caso o produto não seja fracionado, não é possível efetuar uma venda como esta
                    if (!mvtoProduto.Produto.Fracionado && !mvtoProduto.Qtde.isInteger()) throw new ExceptionFP("Quantidade fracionada para produto inteiro");
                } else mvtoProduto.Qtde = Math.Round(qtde, mvtoProduto.Produto.Qtde_Decimal);

                // A fixed final value replaces both the computed total and the final value of the
                // line.
                if (dcmValorFinal > 0) mvtoProduto.Valor_Final = mvtoProduto.Valor_Total = dcmValorFinal;

                // The stock check uses the local qtde, which for sold-by-price products is the
                // quantity derived above.
                if (!permiteSaidaSemEstoque && produto.Controlar_Estoque && !movimento.Operacao.Tipo.Equals(TIPO.ENTRADA.toStringDescription()))
                    ProdutoBLL.validBaixarEstoque(produto, estoqueAtual, qtde, composicao);
            }

            // For customer or supplier loan operations, the whole line quantity starts as pending
            // return.
            List<string> tiposEmprestimo = new List<string>() { TIPO.EMPRESTIMO_CLIENTE.toStringDescription(), TIPO.EMPRESTIMO_FORNECEDOR.toStringDescription() };
            if (tiposEmprestimo.Contains(movimento.Operacao.Tipo)) mvtoProduto.EmprestimoTotalPendente = mvtoProduto.Qtde;

            // The discount comes out of the fixed final value, and both the variable and the line
            // are updated: 10 − 1 gives 9.
            if (dcmValorFinal > 0 && mvtoProduto.Desc_Valor > 0) mvtoProduto.Valor_Final = (dcmValorFinal = dcmValorFinal - mvtoProduto.Desc_Valor);

            // The approximate tax value is updated only after quantity and final value are
            // settled.
            Movimento_ProdutoBLL.atualizaValorAproximadoTributo(mvtoProduto);

            if (movimento.Operacao.Tipo.Equals(TIPO.PEDIDO_COMPRA.toStringDescription()))
                mvtoProduto.Pedido_Filial = Login.get.Filial.Codigo;

            // The line joins the movement only when addItem is set. contrBalanca tells addItem
            // whether the line is value-driven.
            if (addItem) MovimentoBLL.addItem(movimento, mvtoProduto, tipoLancamento, true, contrBalanca, permiteVendaCouvert, permiteInsumo, false, skipCalcImposto);

            // && binds tighter than ||. The composition is loaded when it is null, or when it is
            // empty and the product is manufactured.
            if (mvtoProduto.Composicao == null || mvtoProduto.Composicao.Ide.Equals(Guid.Empty) && produto.Fabricado) {
                mvtoProduto.Composicao = ProdutoComposicaoBLL.old_getHeaderComposicao(produto.Codigo, unitOfWork);
                // If the composition header does not lower stock by itself, the full composition
                // with its ingredients is loaded instead.
                if (!mvtoProduto.Composicao.BaixarEstoque) mvtoProduto.Composicao = ProdutoComposicaoBLL.old_getCompleteByProduto(produto, unitOfWork);
            }

            // Ingredient lines are created only for a loaded composition that does not lower stock
            // by itself, and only when the parent line was added.
            if (mvtoProduto.Composicao != null && mvtoProduto.Composicao.Ide != Guid.Empty && !mvtoProduto.Composicao.BaixarEstoque && addItem) {

                // For each ingredient, the value is its table price × its quantity per unit × the
                // parent quantity. A 0.2 input on a parent quantity of 3 is validated as 0.6
                // units.
                foreach (ProdutoInsumo item in mvtoProduto.Composicao.Insumos) {

                    var preco = item.Produto.getPrecoTabela(tabelaPreco);
                    decimal estAtual = 0;
                    decimal valorTotal = (preco * item.Qtde * mvtoProduto.Qtde);
                    // Ingredients are validated, and their stock read, only under sale-type parent
                    // lines.
                    if (mvtoProduto.Tipo.Equals('S'.ToString())) {
                        if (!permiteSaidaSemEstoque && item.Produto.Controlar_Estoque)
                            estAtual = Estoque_AtualBLL.oldgetEstoque__Qtde(Login.get.Filial.Codigo, item.Produto, unitOfWork);

                        // Ingredients are validated with price checks skipped, insumo sale allowed
                        // and kits allowed, passing the ingredient so a removed (Inativo) ingredient may
                        // be blocked.
                        old_validAddOutgoingItem(item.Produto, movimento, vendedor, valorTotal, permiteSaidaSemEstoque, false, item.Qtde * mvtoProduto.Qtde, estAtual, composicao, true, true, unitOfWork, item, 0, null, true);
                    }

                    // The ingredient line points to the parent line through both Movimento__Ide
                    // and Relacionado__Ide, uses line number 0, and keeps the per-unit quantity,
                    // while Total_Custo is Custo1 × quantity × parent quantity.
                    Movimento_Produto insumo = new Movimento_Produto() {
                        Ide = Guid.NewGuid(),
                        Movimento__Ide = mvtoProduto.Ide,
                        Relacionado__Ide = mvtoProduto.Ide,
                        Vendedor = mvtoProduto.Vendedor,
                        Tipo = 'I'.ToString(),
                        Filial = Login.get.copyFilial,
                        Tabela_Preco = tabelaPreco,
                        Linha = 0,
                        Produto = item.Produto,
                        Valor_Unit = preco,
                        Qtde = item.Qtde,
                        Tipo_Baixa_Composicao = mvtoProduto.Composicao.TipoBaixaComposicao,
                        Total_Custo = ((item.Produto.Custo1) * (item.Qtde) * (mvtoProduto.Qtde))
                    };

                    // Ingredient lines are added with lancamento kind 'N' and value-driven
                    // handling off.
                    MovimentoBLL.addItem(movimento, insumo, 'N'.ToString(), true, false, false, true, true, skipCalcImposto);
                    // Removed (Inativo) ingredients are added and then cancelled at once as an internal
                    // exclusion, so they appear as removed.
                    if (item.Status.Equals((int)Util.Enumerators.Registro.Status.Inativo)) old_cancelaItem(movimento, insumo, Login.get.copyUser, null, false, Movimento_Produto.TIPO.EXCLUSAO_INTERNA, unitOfWork);
                }
            }

            // Movement totals are recalculated once at the end, after the parent and all
            // ingredient lines are in, and only when addItem is set.
            if (addItem) movimento.calcTotais();

            return mvtoProduto;
        }
        #endregion
    }
}
