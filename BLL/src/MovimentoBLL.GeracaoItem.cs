/*
 * Builds sales-document items (Movimento / Movimento_Produto) from two sources: authorized
 * electronic invoice XML and items entered on screen for trade, incoming and transfer documents.
 * The XML readers fill the header totals, then hand the XmlDocument to Movimento_ProdutoBLL and
 * Movimento_FinanceiroBLL for items and installments. The entry points validate their input, then
 * all go through genMovimentoProduto. That method builds the item, adjusts quantity and value for
 * outgoing or exchange items, and places it in either the main Movimento or its Troca. It also
 * expands production inputs into child items. The addItem flag and ModoTroca decide that
 * placement, and the rollback and total-recalculation helpers use the same branch rules so they
 * act on the same list.
 */
using System.Xml;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util.Exceptions;

namespace BLL {
    public partial class MovimentoBLL {
        /// <summary>
        /// Fills an existing Movimento from an outgoing invoice XML. It checks, in order, for a
        /// non-empty string, a mod of 55 or 65, and an authorization key (chNFe), and throws an
        /// ExceptionFP with a user message at the first check that fails.
        /// </summary>
        public static void XMLToMovSaida(ref Movimento m, string xml) {
            if (string.IsNullOrEmpty(xml))
                throw new ExceptionFP("XML está vazio.");

            var doc = new XmlDocument() { PreserveWhitespace = false };
            doc.LoadXml(xml);

            // A document with no mod element, such as an abbreviated XML, is rejected here before
            // the model is read.
            if (doc.GetElementsByTagName("mod") == null || doc.GetElementsByTagName("mod").Count == 0)
                throw new ExceptionFP("XML inválido ou XML resumido.");
            var xMod = doc.GetElementsByTagName("mod")[0].InnerText;
            if (!xMod.Equals("55") && !xMod.Equals("65"))
                throw new ExceptionFP("Este XML nao é uma nota fiscal válida.");
            if (doc.GetElementsByTagName("chNFe").Count.isZero())
                throw new ExceptionFP("Este XML parece não estar autorizado e não tem a tag chNFe.");

            m.Nota_Entrada_Chave_Acesso = doc.GetElementsByTagName("chNFe")[0].InnerText;
            // Only the first total element is read, and each value comes from the first matching
            // tag inside it; when no total exists, the header totals keep their previous values.
            var totais = doc.GetElementsByTagName("total");
            if (totais.Count > 0) {
                var total = (XmlElement)totais[0];
                m.Base_ICMS = total.GetElementsByTagName("vBC").toDecimal();
                m.Valor_ICMS = total.GetElementsByTagName("vICMS").toDecimal();
                m.Base_ICMS_ST = total.GetElementsByTagName("vBCST").toDecimal();
                m.Valor_ICMS_ST = total.GetElementsByTagName("vST").toDecimal();
                m.Valor_ICMS_Desonerado = total.GetElementsByTagName("vICMSDeson").toDecimal();
                m.Total_Produtos = total.GetElementsByTagName("vProd").toDecimal();
                m.Valor_Frete = total.GetElementsByTagName("vFrete").toDecimal();
                m.Valor_Seguro = total.GetElementsByTagName("vSeg").toDecimal();
                m.Total_Desconto = total.GetElementsByTagName("vDesc").toDecimal();
                m.Valor_IPI = total.GetElementsByTagName("vIPI").toDecimal();
                m.Valor_PIS = total.GetElementsByTagName("vPIS").toDecimal();
                m.Valor_COFINS = total.GetElementsByTagName("vCOFINS").toDecimal();
                m.Valor_Outro = total.GetElementsByTagName("vOutro").toDecimal();
                m.vFCP = total.GetElementsByTagName("vFCP").toDecimal();
                m.vFCPST = total.GetElementsByTagName("vFCPST").toDecimal();
                m.vFCPSTRet = total.GetElementsByTagName("vFCPSTRet").toDecimal();
                m.Total_Final = total.GetElementsByTagName("vNF").toDecimal();
            }

            // Item matching uses the logged-in branch's code-priority setting, and the items are
            // typed as SAIDA.
            m.Produtos = Movimento_ProdutoBLL.XMLToMov_Prod(doc, Login.get.Filial.PriorizarCodigo, m, Movimento_Produto.TIPO.SAIDA);
            // Every imported item gets a fresh Produto that is fractional with 4 decimal places,
            // replacing whatever product the item loader attached.
            foreach (var mov in m.Produtos) {
                mov.Produto = new Produto() { Fracionado = true, Qtde_Decimal = 4 };
            }
        }

        /// <summary>
        /// Fills an incoming Movimento from supplier invoice XML: number, series, access key, issue
        /// date, model, supplier, header totals, items and installments. Unlike the outgoing reader
        /// it does no empty-string or missing-mod guard, so malformed XML surfaces as whatever
        /// exception the parsing or indexing raises.
        /// </summary>
        public static void XMLToMovEntrada(ref Movimento m, string xml, string strField,
            bool ignorarDescontoCusto, bool adicionarDifalAntecipacaoIcmsCusto) {
            try {
                bool cpf = false;
                var doc = new XmlDocument() { PreserveWhitespace = false };
                doc.LoadXml(xml);
                var xMod = doc.GetElementsByTagName("mod")[0].InnerText;
                if (!xMod.Equals("55") && !xMod.Equals("65"))
                    throw new Exception("Este XML nao é uma nota fiscal válida");
                m.Nota_Entrada_Serie = int.Parse(doc.GetElementsByTagName("serie")[0].InnerText);
                m.Nota_Entrada = int.Parse(doc.GetElementsByTagName("nNF")[0].InnerText);
                // The key comes from the infNFe Id attribute rather than chNFe, so it also works
                // for unauthorized XML.
                var chave = doc.GetElementsByTagName("infNFe")[0].Attributes["Id"].InnerText;
                // Values longer than 43 characters drop their first three characters; for example,
                // a 47-character Id becomes the 44-character key, while a value of 43 characters
                // or fewer is stored unchanged.
                if (chave.Length > 43) {
                    chave = chave.Substring(3);
                }
                m.Nota_Entrada_Chave_Acesso = chave;
                var strEmissao = doc.GetElementsByTagName("infNFe")[0].Attributes["versao"].InnerText;
                // Layout version "2.00" carries the issue date in dEmi; any other version is read
                // from dhEmi.
                m.Nota_Entrada_Emissao = (strEmissao.Equals("2.00")) ?
                                    DateTime.Parse(doc.GetElementsByTagName("dEmi")[0].InnerText) :
                                    DateTime.Parse(doc.GetElementsByTagName("dhEmi")[0].InnerText);
                m.Nota_Entrada_Modelo = int.Parse(xMod);

                var emit = doc.GetElementsByTagName("emit");
                if (emit == null || emit.Count == 0)
                    throw new ExceptionFP("XML inválido. Não foi possível encontrar a tag de emitente no XML.");

                // The issuer's CNPJ is preferred; when it is missing or blank the CPF tag is used
                // instead, and the cpf flag tells the registration builder which document type it
                // received.
                var cnpj = ((XmlElement)emit[0]).GetElementsByTagName("CNPJ")[0];
                if (cnpj == null || cnpj.InnerText.isEmpty()) {
                    cnpj = ((XmlElement)emit[0]).GetElementsByTagName("CPF")[0];
                    cpf = true;
                }
                m.Cli_For = BLL.Cli_ForBLL.getByCpfOrCnpj(cnpj.InnerText);
                // A lookup result with Codigo 0 means the supplier is not registered, so a new
                // Cli_For is built from the emit element instead.
                if (m.Cli_For.Codigo == 0)
                    m.Cli_For = BLL.Cli_ForBLL.XMLToCLi_For(emit, cpf);

                var totais = doc.GetElementsByTagName("total");
                if (totais.Count > 0) {
                    XmlElement total = (XmlElement)totais[0];
                    m.Base_ICMS = total.GetElementsByTagName("vBC").toDecimal();
                    m.Valor_ICMS = total.GetElementsByTagName("vICMS").toDecimal();
                    m.Base_ICMS_ST = total.GetElementsByTagName("vBCST").toDecimal();
                    m.Valor_ICMS_ST = total.GetElementsByTagName("vST").toDecimal();
                    m.Valor_ICMS_Desonerado = total.GetElementsByTagName("vICMSDeson").toDecimal();
                    m.Total_Produtos = total.GetElementsByTagName("vProd").toDecimal();
                    m.Valor_Frete = total.GetElementsByTagName("vFrete").toDecimal();
                    m.Valor_Seguro = total.GetElementsByTagName("vSeg").toDecimal();
                    m.Total_Desconto = total.GetElementsByTagName("vDesc").toDecimal();
                    m.Valor_IPI = total.GetElementsByTagName("vIPI").toDecimal();
                    m.Valor_PIS = total.GetElementsByTagName("vPIS").toDecimal();
                    m.Valor_COFINS = total.GetElementsByTagName("vCOFINS").toDecimal();
                    m.Valor_Outro = total.GetElementsByTagName("vOutro").toDecimal();
                    m.vFCP = total.GetElementsByTagName("vFCP").toDecimal();
                    m.vFCPST = total.GetElementsByTagName("vFCPST").toDecimal();
                    m.vFCPSTRet = total.GetElementsByTagName("vFCPSTRet").toDecimal();
                    m.Total_Final = total.GetElementsByTagName("vNF").toDecimal();
                }
                // Items are loaded only when the supplier has a non-empty Ide. The two flags
                // control whether discounts are left out of unit cost and whether DIFAL/ICMS
                // advance is added to it; strField is passed through as the product-matching
                // field.
                if (!m.Cli_For.Ide.Equals(Guid.Empty))
                    m.Produtos = Movimento_ProdutoBLL.XMLToMov_Prod(doc, strField, m, Movimento_Produto.TIPO.ENTRADA,
                        ignorarDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);
                // Installments are read regardless of whether items were loaded.
                m.Financeiro = Movimento_FinanceiroBLL.XMLToMov_Financeiro(doc);
            } catch {
                throw;
            }
        }
        /// <summary>
        /// Builds an item for a transfer product without adding it to the document (addItem is
        /// false). A VENDA operation type makes it an outgoing item, anything else an incoming one.
        /// It uses zero discount, an empty price table and the transfer's own unit price and
        /// quantity.
        /// </summary>
        public static Movimento_Produto getTransferenceItem(Movimento movimento, Transferencia_Produto trasnfProduto, bool permiteSaidaSemEstoque) {
            Movimento_Produto.TIPO tipo = movimento.Tipo_Operacao.Equals(Operacao.TIPO.VENDA.toStringDescription()) ? Movimento_Produto.TIPO.SAIDA : Movimento_Produto.TIPO.ENTRADA;
            return genMovimentoProduto(
                movimento: movimento,
                composicao: null,
                tipo: tipo,
                vendedor: movimento.Vendedor,
                produto: trasnfProduto.Produto,
                somaComissao: false,
                complemento: string.Empty,
                pUnit: trasnfProduto.Valor_Unit,
                qtde: trasnfProduto.Qtde,
                desconto: 0,
                permiteSaidaSemEstoque: permiteSaidaSemEstoque,
                tipoLancamento: Saida_Config.TIPO_LANCA_ITEM.NORMAL.toStringDescription(),
                tabelaPreco: new TabelaPreco(),
                addItem: false
            );
        }

        /// <summary>
        /// Adds an incoming item to a trade (exchange) document. A zero unit price falls back to
        /// the product's price in the given table. Validation runs on the resulting total before
        /// the item is built.
        /// </summary>
        public static Movimento_Produto addTradeItem(Movimento movimento, Produto produto, Funcionario vendedor, decimal qtde, decimal pUnit, TabelaPreco tabela, ProdutoComposicao composicao = null, decimal valorFinal = 0) {
            if (pUnit.isZero()) pUnit = produto.getPrecoTabela(tabela);
            decimal pTotal = pUnit * qtde;
            validAddTradeItem(movimento, produto, pTotal, qtde, pUnit, valorFinal);
            // Because the type is ENTRADA, the outgoing quantity/value adjustments in
            // genMovimentoProduto apply here only when the document is in exchange mode.
            return genMovimentoProduto(
                movimento: movimento,
                composicao: composicao,
                tipo: Movimento_Produto.TIPO.ENTRADA,
                vendedor: vendedor,
                produto: produto,
                somaComissao: false,
                complemento: string.Empty,
                pUnit: pUnit,
                qtde: qtde,
                desconto: 0,
                permiteSaidaSemEstoque: true,
                tipoLancamento: Saida_Config.TIPO_LANCA_ITEM.NORMAL.toStringDescription(),
                tabelaPreco: tabela,
                dcmValorFinal: valorFinal,
                addItem: true
            );
        }

        /// <summary>
        /// Checks run in order and the first failure throws an ExceptionFP with its message. The
        /// last check, validDecimalSql, receives quantity, unit price, total and final value.
        /// </summary>
        private static void validAddTradeItem(Movimento movimento, Produto produto, decimal pTotal, decimal qtde, decimal pUnit, decimal pFinal) {
            if (!(movimento.Operacao.Codigo > 0))
                throw new ExceptionFP("Selecione uma operação");
            if (string.IsNullOrEmpty(produto.Codigo))
                throw new ExceptionFP("Selecione um produto");
            if (movimento.Vendedor.Codigo == 0)
                throw new ExceptionFP("Informe um vendedor");
            if (pTotal <= 0)
                throw new ExceptionFP("Preço final do produto deve ser superior a zero");
            if (string.IsNullOrEmpty(movimento.Cli_For.UF))
                throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");
            // A manufactured product must already have at least one composition registered.
            if (produto.Fabricado && !BLL.ProdutoComposicaoBLL.hasAnyByProduto__Codigo(produto.Codigo))
                throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");
            if (movimento.Efetivado)
                throw new ExceptionFP("Movimento já efetivado.");
            // Manufactured items are blocked only when the document is of type ENTRADA and the
            // operation moves stock.
            if (produto.Fabricado && movimento.Operacao.Estoque &&
                movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                throw new ExceptionFP("Não é permitido adicionar item fabricado em movimento de entrada com estoque.");
            if (produto.UtilizaKit || produto.Combinado) throw new ExceptionFP("Não é permitido lançamento de Kit.");

            validDecimalSql(qtde, pUnit, pTotal, pFinal);
        }

        /// <summary>
        /// Adds an item to an incoming document. Transfer operations always use launch mode 'N'
        /// instead of the configured new-item behavior, and they merge into an existing matching
        /// line instead of creating a new one.
        /// </summary>
        public static Movimento_Produto addIncomingItem(Movimento movimento, Produto produto, Funcionario vendedor, Entity.Configs.Entrada_Config config,
             decimal qtde, decimal pUnit, decimal desconto, string complemento, TabelaPreco tabelaPreco, bool editarImposto = false) {
            try {
                decimal pTotal = pUnit * qtde;
                bool isTransferencia = movimento.Operacao.Tipo.Equals(Operacao.TIPO.TRANSFERENCIA.toStringDescription());
                string comportNovoItem = isTransferencia ? 'N'.ToString() : config.ComportNovoItem;
                // The quantity × unit-price total is passed both as the final price and as the
                // total to the validator.
                validAddIncomingItem(movimento, produto, pTotal, tabelaPreco, qtde, pUnit, pTotal, desconto);
                if (isTransferencia) {
                    // A Pedido_Filial of 0 means the document has no source branch, so the
                    // logged-in branch is used for matching.
                    int filial = movimento.Pedido_Filial.Equals(0) ? Login.get.Filial.Codigo : movimento.Pedido_Filial;
                    // A line matches when product, selected grade and branch are all equal. For
                    // example, an existing line of 2 units at 10.00 plus 3 more at 12.00 becomes 5
                    // units at 12.00, because the new unit price replaces the old one.
                    if (movimento.ProdutosOnlyEntradaSaida.Any(i => i.Produto.Ide.Equals(produto.Ide) && i.Produto.SelectedGrade.Ide.Equals(produto.SelectedGrade.Ide) && i.Pedido_Filial.Equals(filial))) {
                        var mp = movimento.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Ide.Equals(produto.Ide) && i.Produto.SelectedGrade.Ide.Equals(produto.SelectedGrade.Ide) && i.Pedido_Filial.Equals(filial)).FirstOrDefault();
                        mp.Qtde += qtde;
                        mp.Valor_Unit = pUnit;
                        // The item totals are recalculated before the document totals, because the
                        // document sums its items.
                        new Movimento_ProdutoBLL().calcularTotais(movimento, mp);
                        movimento.calcTotais();
                        return mp;
                    }
                }

                return genMovimentoProduto(
                    movimento: movimento,
                    composicao: null,
                    tipo: Movimento_Produto.TIPO.ENTRADA,
                    vendedor: vendedor,
                    produto: produto,
                    somaComissao: false,
                    complemento: complemento,
                    pUnit: pUnit,
                    qtde: qtde,
                    desconto: desconto,
                    permiteSaidaSemEstoque: true,
                    tipoLancamento: comportNovoItem,
                    tabelaPreco: tabelaPreco,
                    permiteInsumo: true,
                    editarImposto: editarImposto
                );
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Validation for incoming items. It also needs a default cost price table in the login, a
        /// non-empty price table, a non-negative discount, and no COMPRA operation while bridge
        /// mode is on.
        /// </summary>
        private static void validAddIncomingItem(Movimento movimento, Produto produto, decimal pFinal, TabelaPreco tabelaPreco,
            decimal qtde, decimal punit, decimal ptotal, decimal valorDesconto) {
            if (movimento.Operacao.Codigo.isZero())
                throw new ExceptionFP("Selecione uma operação");
            if (string.IsNullOrEmpty(produto.Codigo))
                throw new ExceptionFP("Selecione um produto");
            if (pFinal <= 0)
                throw new ExceptionFP("Preço final do produto deve ser superior a zero");
            if (string.IsNullOrEmpty(movimento.Cli_For.UF))
                throw new ExceptionFP("Fornecedor não possui UF, portanto não é possível determinar os impostos");
            if (Login.get.TabelaPrecoCustoPadrao__Ide.isEmpty())
                throw new ExceptionFP("Não existe tabela de preço de custo configurada. Configure a tabela de Custo padrão a ser utilizada");
            if (Login.get.ModoBridge && movimento.Tipo_Operacao.Equals(Operacao.TIPO.COMPRA.toStringDescription()))
                throw new ExceptionFP("Operações do tipo compra bloqueadas no modo bridge");
            if (movimento.Efetivado)
                throw new ExceptionFP("Movimento já efetivado.");
            if (tabelaPreco.Ide.isEmpty())
                throw new ExceptionFP("Tabela de preço é obrigatório.");
            if (produto.Fabricado && movimento.Operacao.Estoque && movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                throw new ExceptionFP("Não é permitido adicionar item fabricado em movimento de entrada com estoque.");
            // Kits and combined products are blocked only for stock-moving ENTRADA documents,
            // unlike the trade check, which blocks them always.
            if ((produto.UtilizaKit || produto.Combinado) && movimento.Operacao.Estoque && movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                throw new ExceptionFP("Não é permitido lançamento de Kit.");
            if (valorDesconto.isLessThanZero())
                throw new ExceptionFP("O valor de desconto não pode ser negativo.");

            validDecimalSql(qtde, punit, ptotal, pFinal, valorDesconto);
        }

        /// <summary>
        /// Builds one item and, depending on addItem and exchange mode, adds it to the document or
        /// its exchange. It also expands production inputs into child items. On any failure, the
        /// new item (and any inputs) is removed from the list it went into and the totals are
        /// recalculated before the exception is rethrown.
        /// </summary>
        private static Movimento_Produto genMovimentoProduto(Movimento movimento, ProdutoComposicao composicao, Movimento_Produto.TIPO tipo, Funcionario vendedor, Produto produto,
                    bool somaComissao, string complemento, decimal pUnit, decimal qtde, decimal desconto, bool permiteSaidaSemEstoque, string tipoLancamento, TabelaPreco tabelaPreco,
                    decimal dcmValorFinal = 0, decimal estoqueAtual = 0, bool permiteVendaCouvert = false, bool addItem = true, bool skipCalcImposto = false, bool permiteInsumo = false,
                    bool editarImposto = false, bool calcComissao = true, decimal acrescimo = 0, decimal dimensaoLargura = 0, decimal dimensaoAltura = 0, decimal dimensaoProfundidade = 0) {
            // A non-zero final value means the caller fixed the item's money amount, and the
            // quantity is derived from it below.
            var usaValorFinal = dcmValorFinal.isNotZero();
            // Valor_Total and Valor_Final start as quantity × unit price rounded to 2 places, for
            // example 3 × 1.333 = 3.999 → 4.00. The line number comes from the exchange document
            // when exchange mode is on.
            var mp = new Movimento_Produto() {
                Ide = Guid.NewGuid(),
                Movimento__Ide = movimento.Ide,
                Tipo = tipo.toStringDescription(),
                Produto__Tipo = produto.Tipo,
                Filial = Login.get.copyFilial,
                Vendedor = vendedor,
                Produto = produto,
                Tabela_Preco = tabelaPreco,
                SomaComissao = somaComissao || movimento.Operacao.TotalSomaComissao,
                Calcula_Comissao = calcComissao,
                Linha = movimento.isNotModoTroca() ? movimento.getNextLinha() : movimento.Troca.getNextLinha(),
                Composicao = composicao != null ? composicao : new ProdutoComposicao(),
                Complemento = complemento,
                Valor_Unit = pUnit,
                Qtde = qtde,
                Valor_Total = (qtde * pUnit).getRound(2),
                Valor_Final = (qtde * pUnit).getRound(2),
                Desc_Valor = desconto,
                Valor_Outro = acrescimo,
                ProdutoCarregado = true,
                Qtde_Estoque_Atual = Estoque_AtualBLL.getEstoque__Qtde(movimento.Filial.Codigo, produto),
                Origem_Mercadoria = produto.Origem_Mercadoria,
                xPed = produto.xPed,
                nItemPed = produto.nItemPed,
                NatRecPisCofins = produto.NatRecPisCofins,
                CustoMedio = ProdutoPrecoBLL.getCustoMedioPadrao(produto.PrecosOnlyAtivo),
                AlteradoXml = editarImposto,
                ClienteComissionado1 = movimento.ClienteComissionado1 ?? new Cli_For(),
                ClienteComissionado2 = movimento.ClienteComissionado2 ?? new Cli_For(),
                DimensaoLargura = dimensaoLargura,
                DimensaoAltura = dimensaoAltura,
                DimensaoProfundidade = dimensaoProfundidade
            };

            try {
                if (produto.UtilizaKit && movimento.isNotModoTroca())
                    Movimento_ProdutoBLL.recalculaValorKit(movimento, mp, false);
                // Grade (color/size) identifiers are copied only when a grade is selected.
                if (produto.SelectedGrade != null) {
                    mp.ProdutoGrade__Ide = produto.SelectedGrade.Ide;
                    mp.Produto__Codigo_Grade = produto.SelectedGrade.Codigo;
                    mp.Produto__Cor = produto.SelectedGrade.Cor__Codigo;
                    mp.Produto__Tamanho = produto.SelectedGrade.Tamanho__Codigo;
                }
                // Quantity/value adjustment applies to outgoing items outside transfer documents,
                // and to every item in exchange mode.
                if ((tipo.Equals(Movimento_Produto.TIPO.SAIDA) && !movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription())) || movimento.ModoTroca) {
                    // For products sold by price, the incoming qtde is a money amount: with
                    // Valor_Unit 8 and qtde 20, the final value becomes 20 and the quantity 2.5. A
                    // zero Valor_Unit here makes the decimal division throw before the check below
                    // is reached.
                    if (produto.Venda_Por_Preco) {
                        dcmValorFinal = qtde;
                        qtde = qtde / mp.Valor_Unit;
                        usaValorFinal = true;
                    }

                    // Fractional by-price products keep the derived quantity, rounded to the
                    // product's decimal places.
                    if (produto.Fracionado && produto.Venda_Por_Preco)
                        mp.Qtde = qtde.getRound(produto.Qtde_Decimal);
                    else if (usaValorFinal) {
                        if (mp.Valor_Unit <= 0)
                            throw new ExceptionFP("Valor unitário deve ser maior que zero");
                        // Quantity is recomputed from the final value. For example, 25 / 10 = 2.5,
                        // which throws for a non-fractional product because the result is not a
                        // whole number.
                        mp.Qtde = qtde = Math.Round(dcmValorFinal / mp.Valor_Unit, mp.Produto.Qtde_Decimal);
                        if (!mp.Produto.Fracionado && !mp.Qtde.isInteger())
                            throw new ExceptionFP("Quantidade fracionada para produto inteiro");
                    } else
                        mp.Qtde = qtde.getRound(mp.Produto.Qtde_Decimal);

                    // A non-zero conversion factor also stores the quantity in the converted unit.
                    if (produto.Fator.isNotZero())
                        mp.QtdeConvertida = produto.getQtdeFator(mp.Qtde);

                    // A fixed final value overrides both totals computed from quantity × unit
                    // price.
                    if (dcmValorFinal.isNotZero())
                        mp.Valor_Final = mp.Valor_Total = dcmValorFinal;

                    // Stock is checked only when selling without stock is not allowed, the product
                    // controls stock, the operation is not ENTRADA and exchange mode is off. The
                    // estoqueAtual argument is passed through as given by the caller.
                    if (!permiteSaidaSemEstoque && produto.Controlar_Estoque && !movimento.Operacao.Tipo.Equals(Operacao.TIPO.ENTRADA.toStringDescription()) && movimento.isNotModoTroca())
                        ProdutoBLL.validBaixarEstoque(produto, estoqueAtual, qtde, composicao, dcmValorFinal, pUnit);
                }

                // Loan and consignment items start with their whole quantity pending return.
                if (new List<string>() { Operacao.TIPO.EMPRESTIMO.toStringDescription(), Operacao.TIPO.CONSIGNACAO.toStringDescription() }.
                    Contains(movimento.Operacao.Tipo))
                    mp.EmprestimoTotalPendente = mp.Qtde;
                // The discount is deducted only from a fixed final value (for example, 50 − 5 =
                // 45); Valor_Total keeps 50.
                if (dcmValorFinal.isNotZero() && mp.Desc_Valor.isNotZero())
                    mp.Valor_Final = dcmValorFinal = dcmValorFinal - mp.Desc_Valor;
                if (movimento.Operacao.Tipo.Equals(Operacao.TIPO.TRANSFERENCIA.toStringDescription()))
                    mp.Pedido_Filial = Login.get.Filial.Codigo;
                // With addItem and no exchange mode the item goes into the main document. In
                // exchange mode it always goes into the exchange, whatever addItem says. Otherwise
                // it is built but not placed.
                if (addItem && movimento.isNotModoTroca())
                    MovimentoBLL.addItem(movimento, mp, tipoLancamento, true, usaValorFinal, permiteVendaCouvert, permiteInsumo, skipCalcImposto: skipCalcImposto);
                else if (movimento.ModoTroca)
                    MovimentoBLL.addItem(movimento.Troca, mp, tipoLancamento, false, usaValorFinal, permiteVendaCouvert, permiteInsumo, skipCalcImposto: skipCalcImposto);
                // When the caller gave no composition for a manufactured product, the header is
                // loaded first. The lighter full composition is loaded only when the header does
                // not reduce stock by itself.
                if ((composicao == null || composicao.Ide.isEmpty()) && produto.Fabricado && movimento.isNotModoTroca()) {
                    mp.Composicao = ProdutoComposicaoBLL.getHeaderComposicao(produto.Ide);
                    if (!mp.Composicao.BaixarEstoque)
                        mp.Composicao = ProdutoComposicaoBLL.getByProdutoToLight(produto.Codigo);
                }
                // Inputs become separate child items only when the composition does not reduce
                // stock itself, the item was added to the main document, and exchange mode is off.
                if (mp.Composicao != null && mp.Composicao.Ide.isNotEmpty() && !mp.Composicao.BaixarEstoque && addItem && movimento.isNotModoTroca()) {
                    List<Guid> idesMovimentoProdutoRemover = new List<Guid>();
                    try {
                        foreach (var insumos in mp.Composicao.Insumos) {
                            decimal pUnitInsumo = insumos.Produto.getPrecoTabela(tabelaPreco);
                            decimal estoqueAtualInsumo = 0;
                            // The input total is unit price × input quantity × item quantity; for
                            // example, 3 × 2 × 4 = 24.
                            decimal pTotalInsumo = pUnitInsumo * insumos.Qtde * mp.Qtde;
                            if (mp.Tipo.Equals(Movimento_Produto.TIPO.SAIDA.toStringDescription())) {
                                if (!permiteSaidaSemEstoque && insumos.Produto.Controlar_Estoque)
                                    estoqueAtualInsumo = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, insumos.Produto);
                                // The stock check for the input uses the caller's quantity times
                                // the input quantity, and the current stock is queried only when
                                // that check needs it.
                                validAddOutgoingItem(insumos.Produto, movimento, vendedor, pTotalInsumo, permiteSaidaSemEstoque, false, qtde * insumos.Qtde,
                                    estoqueAtualInsumo, composicao, insumo: insumos, permiteVendaInsumo: true);
                            }
                            // The child item points to the parent item's Ide, not the document's.
                            // It keeps the per-unit input quantity, while cost is scaled by the
                            // parent quantity.
                            var mpInsumo = new Movimento_Produto() {
                                Ide = Guid.NewGuid(),
                                Movimento__Ide = mp.Ide,
                                Relacionado__Ide = mp.Ide,
                                Vendedor = mp.Vendedor,
                                Tipo = Movimento_Produto.TIPO.INSUMO.toStringDescription(),
                                Filial = Login.get.copyFilial,
                                Tabela_Preco = tabelaPreco,
                                Linha = 0,
                                Produto = insumos.Produto,
                                Qtde = insumos.Qtde,
                                Tipo_Baixa_Composicao = mp.Composicao.TipoBaixaComposicao
                            };
                            // The Ide is recorded before the item is added, so a failure during or
                            // after the add still removes it.
                            idesMovimentoProdutoRemover.Add(mpInsumo.Ide);
                            mpInsumo.Valor_Unit = pUnitInsumo;
                            mpInsumo.Total_Custo = insumos.Produto.Custo1 * insumos.Qtde * mp.Qtde;

                            MovimentoBLL.addItem(movimento, mpInsumo, Saida_Config.TIPO_LANCA_ITEM.NORMAL.toStringDescription(), true, false,
                                false, true, true, skipCalcImposto: skipCalcImposto);
                            // Inputs whose registration is deactivated are added and then
                            // cancelled at once.
                            if (insumos.Status.Equals(Util.Enumerators.Registro.Status.DESATIVADO.toInt()))
                                cancelaItem(movimento, mpInsumo, Login.get.copyUser, null);
                        }
                    } catch (Exception) {
                        // Only the inputs are removed here. The rethrown exception then reaches
                        // the outer catch, which removes the parent item and recalculates totals.
                        revertMovimentoRemoveRecemCriadoMovimentoProduto(addItem, movimento, idesMovimentoProdutoRemover);
                        throw;
                    }
                }
                calcTotais(addItem, movimento);
                return mp;
            } catch (Exception ex) {
                revertMovimentoRemoveRecemCriadoMovimentoProduto(addItem, movimento, mp.Ide);
                calcTotais(addItem, movimento);
                throw ex;
            }
        }

        /// <summary>
        /// Removes the given item Ides from the same list that genMovimentoProduto would have added
        /// them to. Ides not present are ignored.
        /// </summary>
        private static void revertMovimentoRemoveRecemCriadoMovimentoProduto(bool addItem, Movimento movimento,
            List<Guid> idesMovimentoProdutoRemover) {
            if (addItem && movimento.isNotModoTroca())
                movimento.Produtos.RemoveAll(i => idesMovimentoProdutoRemover.Contains(i.Ide));
            else if (movimento.ModoTroca)
                movimento.Troca.Produtos.RemoveAll(i => idesMovimentoProdutoRemover.Contains(i.Ide));
        }

        private static void revertMovimentoRemoveRecemCriadoMovimentoProduto(bool addItem, Movimento movimento,
            Guid ideMovimentoProdutoRemover) =>
            revertMovimentoRemoveRecemCriadoMovimentoProduto(addItem, movimento, new List<Guid>() { ideMovimentoProdutoRemover });

        /// <summary>
        /// Calcula o total da venda e/ou da troca
        /// </summary>
        private static void calcTotais(bool addItem, Movimento movimento) {
            // The branch mirrors item placement: main document when the item was added to it,
            // otherwise the exchange when exchange mode is on.
            if (addItem && movimento.isNotModoTroca())
                movimento.calcTotais();
            else if (movimento.ModoTroca)
                movimento.Troca.calcTotais();
        }

        /// <summary>
        /// Creates and links the exchange document the first time exchange mode is active. Once
        /// Troca__Ide is set, later calls do nothing. An existing Troca object is reused and
        /// re-initialized with the login branch, the PDV exchange operation, and the document's
        /// client and seller.
        /// </summary>
        private static void genMovimentoTrocaWithModoTrocaAtivo(Movimento movimento) {
            if (movimento.ModoTroca && movimento.Troca__Ide.isEmpty()) {
                if (movimento.Troca == null)
                    movimento.Troca = new Movimento();
                movimento.Troca.initMovimentoForTroca(Login.get.copyFilial, Login.get.PDV.OperacaoTroca, movimento.Cli_For, movimento.Vendedor);
                movimento.Troca__Ide = movimento.Troca.Ide;
            }
        }
    }
}
