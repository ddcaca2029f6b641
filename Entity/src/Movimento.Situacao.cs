/*
 * Extends Movimento with derived values for payments, change, exchanges, discounts, taxes and
 * weights, plus status checks and display strings. Nearly every member is computed from the
 * movement's own totals and collections, such as FinanceiroOnlyAtivos, ProdutosOnlyEntradaSaida
 * and Troca, and is recalculated on each read. The setter of setTipo_NFe_Emissao seeds the
 * matching fiscal document with defaults from Filial when that document's identifier is empty, and
 * its getter is read again by isValidSendDfe. Some checks report a failing condition by throwing
 * ExceptionFP instead of returning true, so callers use them as guards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{
    public partial class Movimento : ICloneable
    {
        /// <summary>
        /// Received total that counts exchange credit. When the exchange exceeds the sale and a
        /// credit-generating entry exists, the received total minus those entries is added again,
        /// along with the surplus. Example: received 50, credit entries 20, exchange 120, sale 100
        /// gives valor 30 and a result of 50 + 30 + 20 = 100.
        /// </summary>
        public decimal getTotalRecebidoWithTroca {
            get {
                decimal valor = 0;
                // Both conditions must hold; otherwise valor stays 0 and only the exchange
                // surplus, if any, is added.
                if (getTroca__Total_Final > Total_Final && FinanceiroOnlyAtivos.Any(i => i.isGerarCredito()))
                    valor = Recebido_Total - FinanceiroOnlyAtivos.Where(i => i.isGerarCredito()).Select(i => i.Valor).ToList().Sum();

                return Recebido_Total + valor + (getTroca__Total_Final > Total_Final ? getTroca__Total_Final - Total_Final : 0);
            }
        }

        public decimal getTotalRecebidoDinheiro {
            get {
                // Only active entries whose Tipo is the single letter "D" count; with no such
                // entries the result is 0.
                return FinanceiroOnlyAtivos.Where(m => m.Tipo.Equals('D'.ToString())).Sum(m => (decimal?)m.Valor).GetValueOrDefault();
            }
        }

        public decimal getTotalPago {
            get {
                decimal gerarCreditoVlrTot = 0;
                // Credit-generating entries count toward the paid total only when Tipo is "E"; for
                // any other Tipo this adds 0.
                if(Tipo.Equals("E"))
                    gerarCreditoVlrTot = FinanceiroOnlyAtivos.Where(i => i.isGerarCredito()).Sum(i => i.Valor);

                return Recebido_Total + getTroca__Total_Final + gerarCreditoVlrTot;
            }
        }

        /// <summary>
        /// The getter returns the stored model. The setter first fills defaults on the document
        /// object for the chosen model, but only when that document's identifier is still empty, so
        /// a document that already has one keeps its data. The new value is stored in every case,
        /// including models not listed here.
        /// </summary>
        public Movimento_NFe.MODELO setTipo_NFe_Emissao {
            get => tipo_NFe_Emissao;
            set {
                if (value.Equals(Movimento_NFe.MODELO.NFe))
                {
                    // An NFe that already has an identifier is left untouched here.
                    if (NFe_Identificador.Equals(Guid.Empty))
                    {
                        NFe.Movimento__Ide = this.Ide;
                        // NFe always resets to Normal emission. The other models below keep a
                        // Tipo_Emissao above Normal and raise only lower values.
                        NFe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.Normal.toInt();
                        NFe.Serie = this.Filial.NFe_Serie;
                        NFe.Tipo_Ambiente = this.Filial.NFe_Ambiente;
                        NFe.Data_Emissao = DateTime.Now;
                        NFe.Modelo = this.Filial.NFe_Modelo;
                        // Tipo "E" gives an entry document; every other Tipo gives an exit
                        // document.
                        NFe.Tipo_Documento = Tipo.Equals("E") ? Movimento_NFe.TIPO_DOCUMENTO.ENTRADA.toInt() : Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt();

                        // Both supplier and customer returns give the return purpose; any other
                        // operation type gives the normal purpose.
                        if (Tipo_Operacao.Equals(Entity.Operacao.TIPO.DEVOLUCAO_FORNECEDOR.toStringDescription()))
                            NFe.Finalidade = Movimento_NFe.FINALIDADE.DEVOLUCAO.toInt();
                        else if (Tipo_Operacao.Equals(Entity.Operacao.TIPO.DEVOLUCAO_CLIENTE.toStringDescription()))
                            NFe.Finalidade = Movimento_NFe.FINALIDADE.DEVOLUCAO.toInt();
                        else
                            NFe.Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt();
                    }
                }
                else if (value.Equals(Movimento_NFe.MODELO.NFCe))
                {
                    if (NFCe_Identificador.Equals(Guid.Empty))
                    {
                        NFCe.Movimento__Ide = this.Ide;
                        // A Tipo_Emissao above Normal is kept; anything at or below is set to
                        // Normal.
                        if (NFCe.Tipo_Emissao <= Movimento_NFe.TIPO_EMISSAO.Normal.toInt())
                            NFCe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.Normal.toInt();
                        NFCe.Serie = this.Filial.NFCe_Serie;
                        NFCe.Tipo_Ambiente = this.Filial.NFCe_Ambiente;
                        NFCe.Data_Emissao = DateTime.Now;
                        // NFCe is always an exit document with normal purpose, whatever the
                        // movement Tipo.
                        NFCe.Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt();
                        NFCe.Modelo = this.Filial.NFCe_Modelo;
                        NFCe.Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt();
                    }
                }
                else if (value.Equals(Movimento_NFe.MODELO.MDFE))
                {
                    if (MDFeIdentificador.Equals(Guid.Empty))
                    {
                        MDFe.Movimento__Ide = this.Ide;
                        // Same rule as for NFCe: only values at or below Normal are replaced.
                        if (MDFe.Tipo_Emissao <= Movimento_NFe.TIPO_EMISSAO.Normal.toInt())
                            MDFe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.Normal.toInt();
                        MDFe.Serie = this.Filial.MDFe_Serie;
                        MDFe.Tipo_Ambiente = this.Filial.MDFe_Ambiente;
                        MDFe.Data_Emissao = DateTime.Now;
                        MDFe.Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt();
                        MDFe.Modelo = this.Filial.MDFe_Modelo;
                        MDFe.Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt();
                    }
                }
                else if (value.Equals(Movimento_NFe.MODELO.CFe))
                {
                    // CFe takes no series or environment from Filial, and its Modelo comes from
                    // the enum rather than from Filial.
                    if (CFeIdentificador.Equals(Guid.Empty))
                    {
                        CFe.Movimento__Ide = this.Ide;
                        if (CFe.Tipo_Emissao <= Movimento_NFe.TIPO_EMISSAO.Normal.toInt())
                            CFe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.Normal.toInt();
                        CFe.Data_Emissao = DateTime.Now;
                        CFe.Modelo = Movimento_NFe.MODELO.CFe.toInt();
                        CFe.Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt();
                        CFe.Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt();
                    }
                }
                else if (value.Equals(Movimento_NFe.MODELO.NFSe))
                {
                    // Unlike the other branches, emptiness here is tested through isEmpty()
                    // instead of a comparison with Guid.Empty.
                    if (NFSeIdentificador.isEmpty())
                    {
                        NFSe.Movimento__Ide = this.Ide;
                        if (NFSe.Tipo_Emissao <= Movimento_NFe.TIPO_EMISSAO.Normal.toInt())
                            NFSe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.Normal.toInt();
                        NFSe.Data_Emissao = DateTime.Now;
                        // As with CFe, the model number comes from the enum and no series or
                        // environment is copied.
                        NFSe.Modelo = Movimento_NFe.MODELO.NFSe.toInt();
                        NFSe.Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt();
                        NFSe.Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt();
                    }
                }
                // Stored after the branches, so it is set even when no defaults were applied.
                tipo_NFe_Emissao = value;
            }
        }

        public bool Liberou_Desc { get; set; }
        public Funcionario Usuario_Liberou_Desc { get; set; }
        public DateTime Data_Liberou_Desc { get; set; }
        public bool Liberou_Saida { get; set; }
        public Funcionario Liberou_User { get; set; }


        public bool isEfetivadoEstoque() => Efetivado || EfetivadoEstoque;
        public bool ModoRecebimento { get; set; }
        public bool ModoTroca { get; set; }
        /// <summary>
        /// Builds a new list on each read; later changes to Produtos are not reflected in a list
        /// already returned.
        /// </summary>
        public List<Movimento_Produto> ConferenciaProdutoOnlyNaoCancelado => Produtos.Where(i => i.isNotCancelado()).ToList();
        public bool isNotModoTroca() => !ModoTroca;
        /// <summary>
        /// True only when Tipo equals the description of SAIDA or of ENTRADA.
        /// </summary>
        public bool isEntradaSaida() => new List<String>() { Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription(), Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription() }.Contains(Tipo);
        public bool isEntrada() => this.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription());
        public bool isNotEntrada() => !isEntrada();
        public bool isSaida() => Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription());
        public bool isNotSaida() => !Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription());
        /// <summary>
        /// Reads Operacao.Tipo, not the movement's own Tipo_Operacao.
        /// </summary>
        public bool isDevolucaoFornecedor() => this.Operacao.Tipo.Equals(Entity.Operacao.TIPO.DEVOLUCAO_FORNECEDOR.toStringDescription());
        public bool Items_Carregados { get; set; }
        public DateTime getData_Saida {
            get {
                // The date 1900-01-01 marks an unset exit date and is replaced by the current time
                // on each read.
                return Data_Saida.Equals(new DateTime(1900, 1, 1)) ? DateTime.Now : Data_Saida;
            }
            set {

            }
        }
        public DateTime getData_SaidaForNFe(DateTime emissao)
        {
            // An exit date earlier than the emission date is replaced by the current time.
            return getData_Saida < emissao ? DateTime.Now : getData_Saida;
        }
        public string getDataForDelivery {
            // Day, month and 24-hour time, with no year.
            get => Data.ToString("dd/MM HH:mm");
        }

        /// <summary>
        /// Throws when isEfetivado is true, so a normal return is always false.
        /// </summary>
        public bool isEfetivadoThrow()
        {
            return isEfetivado() ? throw new ExceptionFP(Movimento.MOVIMENTO_EFETIVADO) : false;
        }
        public bool isEfetivadoFinanceiroThrow()
        {
            return isEfetivadoFinanceiro() ? throw new ExceptionFP(Movimento.MOVIMENTO_EFETIVADO) : false;
        }
        /// <summary>
        /// True when any of Efetivado, EfetivadoEstoque or EfetivadoFinanceiro is set. With none
        /// set, it is true only for an exchange-only movement whose exchange is effected.
        /// </summary>
        public bool isEfetivado() => !Efetivado && !EfetivadoEstoque && !EfetivadoFinanceiro ? (isOnlyTrocaAndEfetivado() ? true : false) : true;
        /// <summary>
        /// Like isEfetivado but ignores EfetivadoEstoque: a movement effected only in stock counts
        /// as not financially effected.
        /// </summary>
        public bool isEfetivadoFinanceiro() => !(!Efetivado && !EfetivadoFinanceiro) || isOnlyTrocaAndEfetivado();
        public bool isNotEfetivado() => !isEfetivado();
        public bool isNotEditable {
            // Besides the two stock flags, a closed service order also blocks editing.
            get => EfetivadoEstoque || Efetivado || Movimento_OS.Fechada;
        }
        public bool hasItemMovimentoOrTroca()
        {
            // A null Troca counts as having no exchange items.
            return ProdutosOnlyEntradaSaida.Any() || (Troca?.ProdutosOnlyEntradaSaida.Any() ?? false);
        }
        public bool hasNotItemMovimentoOrTroca() => !hasItemMovimentoOrTroca();
        /// <summary>
        /// True only when the operation moves stock, its stock deduction happens on save, and the
        /// movement is still editable; otherwise false.
        /// </summary>
        public bool isBaixaEstoqueAoGravar() => Operacao.Estoque && Operacao.Tipo_Baixa_Estoque.Equals(Entity.Operacao.TIPO_BAIXA_ESTOQUE.AO_GRAVAR.toInt()) ? !isNotEditable : false;
        /// <summary>
        /// Throws while ModoTroca is on and otherwise returns false, so it serves as a guard.
        /// </summary>
        public bool isValidModoTroca() => ModoTroca ? throw new ExceptionFP("Modo troca ativado, não é permitido executar essa função.") : false;
        /// <summary>
        /// False, meaning exchange only, only when the sale total is zero, an exchange id is set
        /// and the loaded exchange has items. Any other case, including a null Troca, gives true.
        /// </summary>
        public bool isNotOnlyTroca() => Total_Final.isZero() && Troca__Ide.isNotEmpty() ? !(Troca?.ProdutosOnlyEntradaSaida.Any() ?? false) : true;
        /// <summary>
        /// A null exchange total counts as 0. Returns false when hasMovimentoWithTroca fails.
        /// </summary>
        public bool isTrocaValorMaiorVenda() => hasMovimentoWithTroca() ? (Troca?.Total_Final ?? 0) > Total_Final : false;
        /// <summary>
        /// Plain negation, so it is also true when both totals are equal or when there is no
        /// exchange.
        /// </summary>
        public bool isTrocaValorMenorVenda() => !isTrocaValorMaiorVenda();
        public bool hasMovimentoWithTroca()
        {
            // Requires own items, a set exchange id and a loaded exchange with items.
            return ProdutosOnlyEntradaSaida.Any() && Troca__Ide.isNotEmpty() && (Troca?.ProdutosOnlyEntradaSaida.Any() ?? false);
        }
        public bool hasNotTroca()
        {
            // A null Troca satisfies the last condition; a loaded one must have items.
            return ProdutosOnlyEntradaSaida.Any() && Troca__Ide.isEmpty() && (Troca?.ProdutosOnlyEntradaSaida.Any() ?? true);
        }
        public bool hasTroca() => Troca?.ProdutosOnlyEntradaSaida.Any() ?? false;
        public bool isMovEfetivadoOrMovOnlyTrocaEfetivado() => Efetivado || isOnlyTrocaAndEfetivado();
        /// <summary>
        /// For an exchange-only movement, the exchange's own Efetivado flag decides, and a null
        /// Troca gives false.
        /// </summary>
        public bool isOnlyTrocaAndEfetivado() => isNotOnlyTroca() ? false : (Troca?.Efetivado ?? false);
        /// <summary>
        /// Each of these delivery checks requires isDelivery() as well as the matching
        /// Delivery_Status code.
        /// </summary>
        public bool isPreparacao() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.PREPARACAO.toInt());
        public bool isProntoPraEntrega() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO_PARA_ENTREGA.toInt());
        public bool isAguardandoRetirada() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_RETIRADA.toInt());
        public bool isSaiuPraEntrega() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA.toInt());
        public bool isBaixado() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA.toInt());
        /// <summary>
        /// Unlike the neighbouring checks, this one does not require isDelivery(), so any movement
        /// with the cancelled status code matches.
        /// </summary>
        public bool isCancelado() => Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.CANCELADO.toInt());
        public bool isAguardandoConfirmacao() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_CONFIRMACAO.toInt());
        public bool isAguardandoCancelamento() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_CANCELAMENTO.toInt());
        public bool isSolicitandoCancelamento() => isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.SOLICITANDO_CANCELAMENTO.toInt());
        public string isEntregadorVisible {
            // The values are names of WPF Visibility members. "Hidden" keeps the element's layout
            // space, while the icon properties below use "Collapsed", which removes it.
            get => (this.Delivery.Entregador.Ide.isNotEmpty() || RetiradaLoja) ? "Visible" : "Hidden";
        }
        public string isShopIconVisible {
            get => RetiradaLoja ? "Visible" : "Collapsed";
        }
        public string isCarIconVisible {
            get => this.Delivery.Entregador.Ide.isNotEmpty() ? "Visible" : "Collapsed";
        }
        public string getEntregadorNomeTileDelivery {
            // Pickup at the store shows the fixed text "NO LOCAL" instead of the courier's name.
            get => RetiradaLoja ? "NO LOCAL" : this.Delivery.Entregador.Nome;
        }
        public string getStrValor_TotalGourmet {
            get => this.Total_Final.ToString("n2");
        }

        public string getStrRecebidoGourmet {
            get {
                // Change, exchange credit, return credit, larger-exchange credit and
                // credit-generating entries are left out, so only real payments are summed.
                List<string> tipoNaoPermitidosNaSoma = new List<string>() { Financeiro_Conta.TIPO.TROCO.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription(), Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription(), };
                // The sum is always rounded up to 2 decimals before it is formatted with group
                // separators.
                return FinanceiroOnlyAtivos.Where(i => !tipoNaoPermitidosNaSoma.Contains(i.Tipo)).Sum(i => i.Valor).getRound(2, TipoArredondamento.SEMPRE_PARA_CIMA).ToString("n2");
            }
        }
        public decimal getTrocoGourmet {
            get {
                List<string> tipoNaoPermitidosNaSoma = new List<string>() { Financeiro_Conta.TIPO.TROCO.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription(), Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription() };
                // Same exclusions and round-up as getStrRecebidoGourmet.
                decimal vlrRecebido = FinanceiroOnlyAtivos.Where(i => !tipoNaoPermitidosNaSoma.Contains(i.Tipo)).Sum(i => i.Valor).getRound(2, TipoArredondamento.SEMPRE_PARA_CIMA);
                // With nothing received, change is 0. Otherwise it is the amount received minus
                // the sale, with the exchange total reducing the sale. For example, 150 received,
                // sale 120 and exchange 10 give 40.
                decimal vlr = vlrRecebido.isGreaterThanZero() ? vlrRecebido - (Total_Final - getTroca__Total_Final) : 0;
                // A negative result, meaning still owing, is shown as 0. Example: 100 received
                // against a sale of 120 with no exchange gives -20, returned as 0.
                return vlr.isGreaterThanEqualToZero() ? vlr : 0;
            }
        }

        public string getStrTrocoGourmet {
            get => getTrocoGourmet.ToString("n2");
        }
        /// <summary>
        /// Chooses the label for the difference between payments and sale minus exchange. Unlike
        /// getTrocoGourmet, nothing received is not treated specially: 0 received against 50 gives
        /// -50 and "Falta: ".
        /// </summary>
        public string getStrTrocoOrFaltaDelivery {
            get {
                List<string> tipoNaoPermitidosNaSoma = new List<string>() { Financeiro_Conta.TIPO.TROCO.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription(), Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription(), Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription() };
                decimal vlrRecebido = FinanceiroOnlyAtivos.Where(i => !tipoNaoPermitidosNaSoma.Contains(i.Tipo)).Sum(i => i.Valor).getRound(2, TipoArredondamento.SEMPRE_PARA_CIMA);
                // An exact match, a difference of zero, is labelled "Troco: ".
                return (vlrRecebido - (Total_Final - getTroca__Total_Final)).isGreaterThanEqualToZero() ? "Troco: " : "Falta: ";
            }
        }

        /// <summary>
        /// Clones the whole movement, then assigns a separate deepClone of each listed related
        /// object in place of the one carried over by the first call.
        /// </summary>
        public object Clone()
        {
            Movimento mov = Util.CustomClasses.Converter.deepClone(this);
            mov.Filial = Util.CustomClasses.Converter.deepClone(this.Filial);
            mov.Cli_For = Util.CustomClasses.Converter.deepClone(this.Cli_For);
            mov.Produtos = Util.CustomClasses.Converter.deepClone(this.Produtos);
            mov.Financeiro = Util.CustomClasses.Converter.deepClone(this.Financeiro);
            mov.Movimento_Mesa = Util.CustomClasses.Converter.deepClone(this.Movimento_Mesa);
            mov.Movimento_OS = Util.CustomClasses.Converter.deepClone(this.Movimento_OS);
            mov.NFCe = Util.CustomClasses.Converter.deepClone(this.NFCe);
            mov.NFe = Util.CustomClasses.Converter.deepClone(this.NFe);
            mov.CFe = Util.CustomClasses.Converter.deepClone(this.CFe);
            mov.MDFe = Util.CustomClasses.Converter.deepClone(this.MDFe);
            mov.NFSe = Util.CustomClasses.Converter.deepClone(this.NFSe);
            return mov;
        }

        public void informarFrete(TIPO_FRETE tipo, decimal vFrete)
        {
            try
            {
                // The freight type is stored as its integer code.
                Frete_Tipo = tipo.toInt();
                Valor_Frete = vFrete;
            }
            catch (Exception)
            {
                // Rethrows the caught exception unchanged, keeping its stack trace.
                throw;
            }
        }

        /// <summary>
        /// Marked as a data member so the per-person value is written when this object is
        /// serialized with data contracts.
        /// </summary>
        [DataMember]
        public decimal getTotalPorPessoaGourmet {
            get => this.getValor_Por_Pessoa;
        }

        /// <summary>
        /// Amounts added beyond products and commission. Example: final 130, commission 10,
        /// products 100 of which 4 commission is summed gives 130 - (10 + 96) = 24.
        /// </summary>
        public decimal getTotalAcrescimosSemComissao() => Total_Final - (Total_Comissao + getTotalProdutoMenosComissao);
        /// <summary>
        /// Zero commission returns 0 at once; otherwise commission is expressed as a percentage of
        /// the net product total, rounded to 2 places.
        /// </summary>
        public decimal getPercentualComissao() => Total_Comissao.isZero() ? 0 : Total_Comissao.calcPercByValor(getTotalLiquidoProdutos(), 2);
        public decimal getTotalFinalWithDescontoAndTroca {
            get => Total_Final - getTroca__Total_Final;
        }

        [DataMember]
        public decimal getTotalDescontoAndPromocao {
            // Item discount, payment-method discount and promotion combined into one figure.
            get => Total_Desconto + FormaPagamentoTotalDesconto + Total_Promocao;
        }

        public decimal getTotalProdutoMenosPromocaoAndComissaoQueSomar {
            // Leaves out the payment-method discount, which
            // getTotalProdutoMenosDescontoAndComissaoQueSomar subtracts through
            // getTotalDescontoAndPromocao.
            get => Total_Produtos - Total_Promocao - getTotalComissaoSoma;
        }
        public decimal getTotalProdutoMenosDescontoAndComissaoQueSomar {
            get => getTotalProdutoMenosDescontoTotal - getTotalComissaoSoma;
        }
        public decimal getTotalProdutoMenosDescontoTotal {
            get => Total_Produtos - getTotalDescontoAndPromocao;
        }
        public decimal getTotalProdutoMenosDesconto
        {
            get => Total_Produtos - Total_Desconto;
        }
        public decimal getTotalProdutoMenosDescontoPromocao
        {
            get => Total_Produtos - Total_Promocao;
        }
        public decimal getTotalProdutoMenosDescontoFormaPagamento
        {
            get => Total_Produtos - FormaPagamentoTotalDesconto;
        }
        public decimal getTotalProdutoComDescontoTotalAndAcrescimoTotal
        {
            // Example: products 100, combined discounts 15, other charges 5, summed commission 4
            // gives 100 - 15 + 5 - 4 = 86.
            get => Total_Produtos - getTotalDescontoAndPromocao + Valor_Outro - getTotalComissaoSoma;
        }
        public decimal getTotalProdutoMenosComissao => Total_Produtos - getTotalComissaoSoma;
        public decimal getTotalComissaoSoma     {
            // Only items flagged SomaComissao contribute their commission.
            get => ProdutosOnlyEntradaSaida.Where(i => i.SomaComissao).Sum(i => i.Comissao);
        }
        public decimal getTotalTodosFcp() => getValorFcp() + vFCPST + vFCPSTRet;
        /// <summary>
        /// A final consumer always gets vFCP as stored. Otherwise only a positive vFCP counts, and
        /// zero or negative gives 0.
        /// </summary>
        public decimal getValorFcp() => isConsumidorFinal() || vFCP.isGreaterThanZero() ? vFCP : 0;

        public decimal getTotalIPIDevol {
            get {
                // IPI counts as returned IPI only for an NFe with return purpose; any other model
                // or purpose gives 0.
                return Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFe.toInt()) && Dados_NFe.Finalidade.Equals(Movimento_NFe.FINALIDADE.DEVOLUCAO.toInt()) ? Valor_IPI : 0;
            }
        }
        public decimal getValor_IPINFe {
            get {
                // IPI is left out when checkExigeImpostoDevol() is true or when the document is an
                // NFCe.
                return (!checkExigeImpostoDevol() && !Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt())) ? Valor_IPI : 0;
            }
        }

        public string getStr_Pedido_Previsao {
            // The 1900-01-01 marker means no forecast date and gives an empty string.
            get => Pedido_Previsao.Equals(new DateTime(1900, 1, 1)) ? string.Empty : Pedido_Previsao.ToString("dd/MM/yyyy");
        }
        public decimal getTotalPesoBruto {
            // Gross weight is each product's unit weight times the item quantity, summed over
            // entry and exit items.
            get => ProdutosOnlyEntradaSaida.Sum(i => i.Produto.Peso_Bruto * i.Qtde);
        }
        public decimal getTotalPesoLiquido {
            get => ProdutosOnlyEntradaSaida.Sum(i => i.Produto.Peso_Liquido * i.Qtde);
        }

        public decimal ValorDescontoMaisPromocao { get; set; }
        public decimal ValorTotalVenda { get; set; }
        public decimal ValorTotalComissao { get; set; }

        public string Modo_Consumo { get; set; }
        public string getModo_Consumo {
            get {
                // A table takes priority over delivery, and anything that is neither counts as
                // counter service.
                if (!this.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty))
                    return MovimentoWrapper.MODO_CONSUMO.MESA.toStringDescription();
                else if(!isNotDelivery())
                    return MovimentoWrapper.MODO_CONSUMO.DELIVERY.toStringDescription();
                else
                    return MovimentoWrapper.MODO_CONSUMO.BALCAO.toStringDescription();
            }
        }

        public List<Totais_Movimento> getTotais()
        {
            int qtdItens = this.ProdutosOnlyEntradaSaida.Count;
            // Item totals are summed again from the items rather than read from Total_Produtos.
            decimal vlrTotalProds = ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Total);
            decimal vlrTotalComissoes = getTotal_Comissao;
            decimal vlrDes = ProdutosOnlyEntradaSaida.Sum(i => i.Desc_Valor);
            decimal vlrDesProm = ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Promocao);
            decimal vlrTotalCouvert = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Produto_Couvert).Sum(i => i.Valor_Total);

            // Display rows of label and preformatted text; money uses "n2" and the number of
            // people uses "f0", with no decimals.
            List<Totais_Movimento> totais = new List<Totais_Movimento>()
            {
                new Totais_Movimento() { Descricao = "Qtde de produtos", Valor = qtdItens.ToString() },
                new Totais_Movimento() { Descricao = "Valor total de produtos", Valor = vlrTotalProds.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor total de comissões", Valor = vlrTotalComissoes.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor total de couvert", Valor = vlrTotalCouvert.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor total de descontos", Valor = vlrDes.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor total desconto promoção", Valor = vlrDesProm.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor total de acréscimos", Valor = Valor_Outro.ToString("n2") },
                new Totais_Movimento() { Descricao = "Pessoas na mesa", Valor = Movimento_Mesa.Qtde_Pessoas.ToString("f0") },
                new Totais_Movimento() { Descricao = "Taxa de entrega", Valor = Valor_Frete.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor por pessoa", Valor = getTotalPorPessoaGourmet.ToString("n2") },
                new Totais_Movimento() { Descricao = "Valor final", Valor = Total_Final.ToString("n2") },
            };

            return totais;
        }

        /// <summary>
        /// Signals a refusal only by throwing; a normal return means sending is allowed.
        /// </summary>
        public void isValidSendDfe()
        {
            // MDFe and NFSe are not listed, so this check never blocks them.
            List<Movimento_NFe.MODELO> modelos = new List<Movimento_NFe.MODELO>()
            {
                Movimento_NFe.MODELO.NFCe,
                Movimento_NFe.MODELO.NFe,
                Movimento_NFe.MODELO.CFe,
            };

            // Blocks only active movements on a login that is not in bridge mode but is a bridge
            // server, where the document's situation priority is above 1 or exactly -1 and the
            // chosen model is NFCe, NFe or CFe.
            if (Status.Equals(Registro.Status.ATIVO.toInt())
                    && !Entity.Login.get.ModoBridge && Entity.Login.get.BridgeServer
                    && (Dados_NFe.getNFe_Situacao_Prioridade > 1 || Dados_NFe.getNFe_Situacao_Prioridade.Equals(-1))
                    && modelos.Contains(this.setTipo_NFe_Emissao))
                throw new ExceptionFP("Movimento gerado em uma estação. Só é possivel enviar documento fiscal pendente ou em contingência.");
        }
    }
}
