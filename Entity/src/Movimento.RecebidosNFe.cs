/*
 * Derives payment totals for a movement from its active financial entries (FinanceiroOnlyAtivos),
 * filtered by type code and usually by a not-deleted status. It also builds the text printed on
 * fiscal documents and maps delivery state and the logged-in user's theme to the strings the tiles
 * bind to. The change and "other" totals for the NFe depend on each other: Recebido_TrocoNFe and
 * Recebido_Outro_NFe both test RecebidoWithoutOutro and getTroca__Total_Final to pick a case. The
 * fiscal text is put together in a fixed order: observation, contingency reason, tax
 * approximation, FCP block, operation notes, then referenced documents. Every getter recomputes
 * its value on each read; only the auto-properties hold state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    public partial class Movimento : ICloneable
    {
        #region aux props movimento
        //atualizado no loader quando for carregado na interface e o valor for maior que o troco salvo na operacao
        //isso eh necessario para computar no total da estatisca, pois se for salvo no banco o valor deixa de ser dinheiro de entrada e passa a ser credito de troca maior
        public decimal Recebido_Dinheiro_NFe
        {
            get
            {
                decimal ret = 0;
                // Starts from the sum of every active entry whose Tipo is "D". The capping below
                // then applies. Example: cash 100, card 30, Total_Final 80 gives min(100, max(0,
                // 50)) = 50. With card 90 instead, the limit is max(0, -10) = 0, so cash is 0.
                foreach (Movimento_Financeiro m in FinanceiroOnlyAtivos)
                    if (m.Tipo.Equals("D"))
                        ret += m.Valor;
                 
                // The cash sum above is limited to what remains after the other receipts.
                decimal parcial = Recebido_Cartao + Recebido_Cheques + Recebido_Outro + Recebido_Parcelamento;

                // Cash is capped at Total_Final minus the card, cheque, other and instalment
                // receipts, and never goes below zero.
                ret = Math.Min(ret, Math.Max(0, Total_Final - parcial));

                return ret;
            }
        }
     
        /// <summary>
        /// Final total plus every change-type entry counted by Recebido_Troco. For example, 80 + 20
        /// = 100.
        /// </summary>
        public decimal getValorRetorno
        {
            get
            {
                return Total_Final + Recebido_Troco;
            }
        }

        public string getHoraSaidaDelivery
        {
            get
            {
                // A missing delivery, or a delivery date equal to 1900-01-01, is treated as having
                // no departure time and yields an empty string.
                if (Delivery == null || Delivery.Data.Equals(new DateTime(1900, 1, 1)))
                    return string.Empty;

                // Shows day/month and 24-hour time without the year.
                return Delivery.Data.ToString("dd/MM - HH:mm");
            }
        }

        public string getStrPedido__Filial
        {
            get
            {
                // Only purchase-order operations get a label. Branch 0 is shown as "A", and any
                // other branch as its number.
                if (!Operacao.Tipo.Equals(Operacao.TIPO.PEDIDO_DE_COMPRA.toStringDescription()))
                    return string.Empty;
                
                else
                    return Pedido_Filial.Equals(0) ? "A" : Pedido_Filial.ToString();
            }
        }

        /// <summary>
        /// Sums the generate-credit entries that are not deleted.
        /// </summary>
        public decimal Recebido_GerarCredito => FinanceiroOnlyAtivos.Where(i => i.isGerarCredito() && i.Status.isNotApagado()).Sum(i => i.Valor);

        public decimal Recebido_TrocoNFe
        {
            get
            {
                decimal ret = Recebido_Troco;
                // The first case applies when every active entry is a change credit or a cash
                // return, none deleted, and no change was recorded. Because All is true on an
                // empty sequence, a movement with no active entries also enters here.
                if (FinanceiroOnlyAtivos.All(i => (i.isCreditoTroca() || i.isDevolveDinheiro()) && i.Status.isNotApagado()) && ret.isZero())
                {
                    // Cash returns, when present, become the change. Otherwise, with no card,
                    // cheque, cash or instalment receipt, the change is the exchange total minus
                    // the final total. For example, 120 - 100 = 20. If such receipts exist, the
                    // change is Total_Final minus Recebido_Outro.
                    if (FinanceiroOnlyAtivos.Any(i => i.isDevolveDinheiro() && i.Status.isNotApagado()))
                        ret = FinanceiroOnlyAtivos.Where(i => i.isDevolveDinheiro() && i.Status.isNotApagado()).Sum(i => i.Valor);
                    //else se tiver apenas credito de troca nao devem ser considerados na estatistica
                    else
                        //quando nao tem nenhum recebimento em dinheiro ou credito cliente (RecebidoWithoutOutro == 0), o troco eh a diferenca da troca
                        ret = RecebidoWithoutOutro == 0 ? getTroca__Total_Final - Total_Final : Total_Final - Recebido_Outro;

                

                }
                else if (RecebidoWithoutOutro == 0 && getTroca__Total_Final == Total_Final)
                    //nenhum recebimento envolvido
                    ret = 0;
                else if (hasNotTroca() && FinanceiroOnlyAtivos.Any(i => i.isDevolveDinheiro() && i.Status.isNotApagado()))
                {
                    // Without an exchange, cash-return entries replace whatever Recebido_Troco
                    // summed. In all other cases Recebido_Troco is returned unchanged.
                    ret = FinanceiroOnlyAtivos.Where(i => i.isDevolveDinheiro() && i.Status.isNotApagado()).Sum(i => i.Valor);
                }


                return ret;
            }
        }

        public decimal Recebido_Troco
        {
            get
            {
                // Five type descriptions count as change. These are change, generate credit, cash
                // in, cash in from a larger exchange, and credit from a larger exchange. The list
                // is rebuilt on each read.
                List<string> tiposTroco = new List<string> { Movimento_Financeiro.TIPO.TROCO.toStringDescription(),
                                                      Movimento_Financeiro.TIPO.GERAR_CREDITO.toStringDescription(),
                                                      Movimento_Financeiro.TIPO.DINHEIRO_ENTRADA.toStringDescription(),
                                                      Movimento_Financeiro.TIPO.DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR.toStringDescription(),
                                                      Movimento_Financeiro.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription()};

                // Unlike the sums below, this one has no deleted-status filter beyond
                // FinanceiroOnlyAtivos.
                return FinanceiroOnlyAtivos.Where(i => tiposTroco.Contains(i.Tipo)).Sum(i => i.Valor);
            }

        }

        /// <summary>
        /// Type "C" entries not marked APAGADO. Fatura also lists these as instalments.
        /// </summary>
        public decimal Recebido_Cheques => FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("C") && !i.Status.Equals(Registro.Status.APAGADO.toInt())).Sum(i => i.Valor);

        /// <summary>
        /// Type "P" entries not marked APAGADO.
        /// </summary>
        public decimal Recebido_Parcelamento => FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("P") && !i.Status.Equals(Registro.Status.APAGADO.toInt())).Sum(i => i.Valor);

        /// <summary>
        /// Card entries (type "T") whose card administrator is of the credit kind. Recebido_Cartao
        /// below counts every "T" entry regardless of kind.
        /// </summary>
        public decimal Recebido_CartaoCredito => FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("T") && !i.Status.Equals(Registro.Status.APAGADO.toInt()) && i.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription())).Sum(i => i.Valor);

        public decimal Recebido_CartaoDebito => FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("T") && !i.Status.Equals(Registro.Status.APAGADO.toInt()) && i.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription())).Sum(i => i.Valor);

        public decimal Recebido_Cartao => FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("T") && !i.Status.Equals(Registro.Status.APAGADO.toInt())).Sum(i => i.Valor);

        /// <summary>
        /// Outro estetica
        /// </summary>
        public decimal Recebido_Outro => FinanceiroOnlyAtivos.Where(i => (i.isTroco() || i.isGerarCredito() || i.isCreditoCliente()) && i.Status.isNotApagado()).Sum(i => i.Valor);


        /// <summary>
        /// Outro na NFe = Conta corrente + Crédito cliente
        /// </summary>
        public decimal Recebido_OutroPrintNFe => FinanceiroOnlyAtivos.Where(i => (i.Tipo.Equals("I") || i.Tipo.Equals("L") || i.Tipo.Equals("V") || i.Tipo.Equals("U"))
                                                                                && !i.Status.Equals(Registro.Status.APAGADO.toInt())).Sum(i => i.Valor) - (Recebido_Dinheiro_NFe > 0 ? 0 : Recebido_Troco);
        #region processo humor
        /// <summary>
        /// Receipts through card, cheque, cash and instalments, excluding the "other" means. A zero
        /// here is the test Recebido_TrocoNFe and Recebido_Outro_NFe use for "nothing paid by
        /// ordinary means". It uses Recebido_Dinheiro, not the capped Recebido_Dinheiro_NFe.
        /// </summary>
        public decimal RecebidoWithoutOutro => Recebido_Cartao + Recebido_Cheques + Recebido_Dinheiro + Recebido_Parcelamento;

        /// <summary>
        /// Outro na NFe = Conta corrente + Crédito cliente
        /// se o cliente nao utilizar o credito entao deve ser computado a diferenca se houver
        /// a diferenca sera gerada crédito de troca para ser utilizado posteriormente
        /// </summary>
        public decimal Recebido_Outro_NFe
        {
            get
            {
                // Bank-account and client-credit entries that are not deleted.
                decimal valorRetorno = FinanceiroOnlyAtivos.Where(i => (i.Tipo.Equals(Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription()) || i.Tipo.Equals(Movimento_Financeiro.TIPO.CREDITO_CLIENTE.toStringDescription())) && !i.Status.Equals(Registro.Status.APAGADO.toInt())).Sum(i => i.Valor);


                //se o recebimento for diferente dos outros recebidos (em dinheiro ou cartao etc) adiciona o valor
                //no caso se houver total des. so computar o valor restante a prazo
                if (valorRetorno != 0 || RecebidoWithoutOutro == 0)
                    valorRetorno += getTroca__Total_Final;
                //else se nao teve valor recebido na conta corrente e credito cliente mas teve no cartao etc
                else if (valorRetorno == 0 && getTroca__Total_Final > 0)
                    valorRetorno = getTroca__Total_Final;

                return valorRetorno;
            }
        }
        #endregion
        #endregion aux props movimento

        #region aux NFE
        /// <summary>
        /// No freight value when the freight type is FRETE_SEM.
        /// </summary>
        public decimal getValor_Frete => Frete_Tipo == (int)TIPO_FRETE.FRETE_SEM ? 0 : Valor_Frete;

        /// <summary>
        /// Delivery movements without a CPF also carry no freight on the NFe.
        /// </summary>
        public decimal getValorFreteNfe => isDeliverySemCpf() ? 0 : getValor_Frete;

        public string getOperacao__ObsFiscais
        {
            get
            {
                string retorno = string.Empty;

                // NFC-e emissions use the operation's NFC-e note; every other model uses its
                // fiscal note.
                if (tipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe)
                    retorno = Operacao.ObsNFCe;
                else
                    retorno = Operacao.ObsFiscais;

                if (retorno.Contains("<PERC_APROV>"))
                {
                    decimal perc = ProdutosOnlyEntradaSaida.Any(i => i.Perc_Cred_ICMS.isGreaterThanZero()) ? ProdutosOnlyEntradaSaida.Where(i => i.Perc_Cred_ICMS.isGreaterThanZero()).Average(j => j.Perc_Cred_ICMS) : 0;
                    // Every "<PERC_APROV>" is replaced by the branch's Simples_Perc_Aprov in "n"
                    // format.
                    retorno = retorno.Replace("<PERC_APROV>", Filial.Simples_Perc_Aprov.ToString("n"));
                }
                if (retorno.Contains("<VALOR_APROV>"))
                {
                    // "<VALOR_APROV>" becomes the sum of Valor_Cred_ICMS over the entry/exit
                    // products.
                    decimal d = ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Cred_ICMS);
                    retorno = retorno.Replace("<VALOR_APROV>", d.ToString("n"));
                }

                return retorno;
            }
        }
       
        /// <summary>
        /// True only for an NFe that holds the access key of an NFC-e or a CF-e.
        /// </summary>
        public bool isNfeComNfceOuCfeReferenciada() => Dados_NFe.isNfe() && (NFCe.Chave_Acesso.isNotEmpty() || CFe.Chave_Acesso.isNotEmpty());

        /// <summary>
        /// Referenced documents are printed when any active one exists or when an NFC-e/CF-e key is
        /// attached.
        /// </summary>
        public bool isPrintDocumentoReferenciado() => DocumentosReferenciadosOnlyAtivos.Any() || isNfeComNfceOuCfeReferenciada();
        
        public string Informacoes_Complementares
        {
            get
            {
                string complementoInfo = Observacao;

                // Contingency emissions (SVC-AN/SVC-RS or FS-DA) append a contingency reason built
                // from the emission date.
                if (isNfe() && (Dados_NFe.isSVCAnOuSVCRs || Dados_NFe.isTipoEmissaoFSDA))
                    complementoInfo += Movimento_NFe.getMotivoContingenciaInformacaoesComplementares(Dados_NFe.Data_Emissao);

                // Each percentage is the tax value against getTotalBaseImpostoOnlyProduto, to two
                // decimals, and the sentence credits IBPT as the source.
                if (Valor_Aprox_Trib.isGreaterThanZero() || ValorAproximadoTributosEstadual.isGreaterThanEqualToZero() || ValorAproximadoTributosMunicipal.isGreaterThanEqualToZero())
                    complementoInfo += string.Format(" Valor Aprox Tributos Federal R$ {0} ({1}%), Estadual R$ {2} ({3}%), Municipal R$ {4} ({5}%) Fonte: IBPT.", Valor_Aprox_Trib.ToString("n"), Valor_Aprox_Trib.calcPercByValor(getTotalBaseImpostoOnlyProduto(), 2), ValorAproximadoTributosEstadual.ToString("n"), ValorAproximadoTributosEstadual.calcPercByValor(getTotalBaseImpostoOnlyProduto(), 2), ValorAproximadoTributosMunicipal.ToString("n"), ValorAproximadoTributosMunicipal.calcPercByValor(getTotalBaseImpostoOnlyProduto(), 2));

                //se nao for nfe n pode valer informacao exclusiva para o fisco
                //lancamento do valor FCP nas informacoes complementares somente nfe pois no nfce sera na area de débitos técnicos
                if (Dados_NFe.isNfe() && getTotalTodosFcp().isGreaterThanZero())
                {
                    // Each FCP total is appended only when positive, with a trailing space. The
                    // Trim and "." then close the block, as in "Info fisco: total FCP: x total
                    // FCPST: y."
                    complementoInfo += "Info fisco: ";

                    if (getValorFcp().isGreaterThanZero())
                        complementoInfo += "total FCP: " + getValorFcp().toCurrencyString() + " ";
                    if (vFCPST.isGreaterThanZero())
                        complementoInfo += "total FCPST: " + vFCPST.toCurrencyString() + " ";
                    if (vFCPSTRet.isGreaterThanZero())
                        complementoInfo += "total FCPSTRet: " + vFCPSTRet.toCurrencyString() + " ";

                    // This Trim also strips leading whitespace from everything appended before it,
                    // including the observation.
                    complementoInfo = complementoInfo.Trim() + ".";
                }

                if(getOperacao__ObsFiscais.isNotEmpty())
                    complementoInfo += " " + getOperacao__ObsFiscais.Trim();

                // An explicit list of referenced documents takes precedence. Without one, only the
                // NFC-e access key is written.
                if (DocumentosReferenciadosOnlyAtivos.Any())
                    complementoInfo += DescricaoNotasReferenciadas();
                else if(isNfeComNfceOuCfeReferenciada())
                    complementoInfo += string.Format("Chave NF referenciada: {0}", NFCe.Chave_Acesso);

                return complementoInfo.Trim();
            }
        }

        /// <summary>
        /// Lists up to 10 referenced documents that have an access key, after one "Chave NF
        /// referenciada: " prefix. It then lists up to 10 without a key as "Nota: number CPF/CNPJ".
        /// Every entry ends with a comma.
        /// </summary>
        public string DescricaoNotasReferenciadas()
        {
            string descricao = string.Empty;
            if (DocumentosReferenciadosOnlyAtivos.Where(i => i.ChaveAcesso.isNotEmpty()).Any())
            {
                descricao += "Chave NF referenciada: ";
                foreach (var item in DocumentosReferenciadosOnlyAtivos.Where(i=>i.ChaveAcesso.isNotEmpty()).Take(10))
                    descricao += item.ChaveAcesso + ",";
            }

            if (DocumentosReferenciadosOnlyAtivos.Where(i => i.ChaveAcesso.isEmpty()).Any())
            {
                foreach (var item1 in DocumentosReferenciadosOnlyAtivos.Where(i => i.ChaveAcesso.isEmpty()).Take(10))
                    descricao += $"Nota: {item1.Numero} {item1.getDescricaoCpfCnpj()},";
            }

            // The length limit passed is one less than the built text, the last character being
            // the final comma. In the shown code this method is only called when active referenced
            // documents exist.
            return descricao.formatMaxLenght(descricao.Length - 1);
        }

        /// <summary>
        /// Atribuido no serializer caso varias notas para propagar observacao
        /// </summary>
        public int Indice_Informacoes_Complementares { get; set; }
        public bool TotalizaSPED { get; set; }

        /// <summary>
        /// Follows the same order as Informacoes_Complementares, with two differences. It opens
        /// with five newline-prefixed header lines, only one of which can hold text (the
        /// observation). The tax sentence appears only when the federal value is positive.
        /// </summary>
        public string Informacoes_Complementares_Print
        {
            get
            {
                string complementoInfo = string.Empty;

                string sistema = string.Empty + Environment.NewLine;
                string versao = string.Empty + Environment.NewLine;
                string obs = string.Empty + Environment.NewLine;
                string extra = string.Empty + Environment.NewLine;
                string alteredBy = string.Empty + Environment.NewLine;

                // The observation goes on its own header line only when it is not empty.
                if (!String.IsNullOrEmpty(Observacao))
                    obs += Observacao;

                complementoInfo += sistema + versao + obs + extra + alteredBy;
                complementoInfo += Environment.NewLine; //extra no final da string para dar um enter no final da nota, caso nao tenha o que imprimir

                if (isNfe() && (Dados_NFe.isSVCAnOuSVCRs || Dados_NFe.isTipoEmissaoFSDA))
                    complementoInfo += Movimento_NFe.getMotivoContingenciaInformacaoesComplementares(Dados_NFe.Data_Emissao);

                if (Valor_Aprox_Trib > 0)
                    complementoInfo += string.Format(" Valor Aprox Tributos Federal R$ {0} ({1}%), Estadual R$ {2} ({3}%), Municipal R$ {4} ({5}%), Fonte: IBPT.", Valor_Aprox_Trib.ToString("n"), Valor_Aprox_Trib.calcPercByValor(getTotalBaseImpostoOnlyProduto(), 2), ValorAproximadoTributosEstadual.ToString("n"), ValorAproximadoTributosEstadual.calcPercByValor(getTotalBaseImpostoOnlyProduto(), 2), ValorAproximadoTributosMunicipal.ToString("n"), ValorAproximadoTributosMunicipal.calcPercByValor(getTotalBaseImpostoOnlyProduto(), 2));


                //se nao for nfe n pode valer informacao exclusiva para o fisco
                //lancamento do valor FCP nas informacoes complementares somente nfe pois no nfce sera na area de débitos técnicos
                if (Dados_NFe.isNfe() && getTotalTodosFcp().isGreaterThanZero())
                {
                    // Here the FCP block starts on a new line instead of directly after the
                    // previous text.
                    complementoInfo += Environment.NewLine+ "Info fisco: ";

                    if (getValorFcp().isGreaterThanZero())
                        complementoInfo += "total FCP: " + getValorFcp().toCurrencyString() + " ";
                    if (vFCPST.isGreaterThanZero())
                        complementoInfo += "total FCPST: " + vFCPST.toCurrencyString() + " ";
                    if (vFCPSTRet.isGreaterThanZero())
                        complementoInfo += "total FCPSTRet: " + vFCPSTRet.toCurrencyString() + " ";

                    complementoInfo = complementoInfo.Trim()+".";
                }

                if (getOperacao__ObsFiscais.isNotEmpty())
                    complementoInfo += " " + getOperacao__ObsFiscais.Trim();

                if (DocumentosReferenciadosOnlyAtivos.Any())
                    complementoInfo += DescricaoNotasReferenciadas();
                else if (isNfeComNfceOuCfeReferenciada())
                    complementoInfo += string.Format("Chave NF referenciada: {0}", NFCe.Chave_Acesso);

                // Trim removes leading and trailing whitespace, so empty header lines at the start
                // do not appear in the result.
                return complementoInfo.Trim();
            }
        }

        /// <summary>
        /// Para impressão em formato 40x na 40002706
        /// </summary>
        /// <returns></returns>
        public string Observacoes_Nota_Print => Observacao + (Observacao.isNotEmpty() && getOperacao__ObsFiscais.Trim().isNotEmpty() ? " " : string.Empty) + getOperacao__ObsFiscais.Trim();
      
        #endregion
        #region aux NFE Pedido 
        /// <summary>
        /// For a grouped purchase order (branch 0), the branches of its products are listed, for
        /// example "Pedido agrupado (1, 3)". Otherwise the single branch number is returned, and
        /// non-purchase operations return empty.
        /// </summary>
        public string getFiliaisPedido()
        {
            if (!Operacao.Tipo.Equals(Operacao.TIPO.PEDIDO_DE_COMPRA.toStringDescription()))
                return string.Empty;
            else
                return Pedido_Filial.Equals(0) ? "Pedido agrupado (" + strFiliais(ProdutosOnlyEntradaSaida) + ")" : Pedido_Filial.ToString();
        }

        /// <summary>
        /// Joins the distinct branch numbers with ", " and cuts off the trailing separator. An
        /// empty set yields an empty string.
        /// </summary>
        private string strFiliais(List<Movimento_Produto> lo)
        {
            HashSet<int> lf = lo.getFiliais_Pedido();
            string r = string.Empty;
            foreach (int e in lf)
            {
                r += e.ToString() + ", ";
            }
            return r.Length >= 2 ? r.Substring(0, r.Length - 2) : r;
        }
        #endregion
        #region auxNFEFatura
        public string Fatura
        {
            get
            {
                string ret = string.Empty;
                // Cheque ("C") and instalment ("P") entries form the invoice lines, ordered by
                // Linha.
                var parcelas = FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("C") || i.Tipo.Equals("P"));
                int qtdLinha = 0;
                foreach (Movimento_Financeiro m in parcelas.OrderBy(i => i.Linha))
                {
                    // The sequence counts from 1. With note 123 and two instalments, the output is
                    // "123-1/2-due-value;  123-2/2-due-value;  ", using the short date and the "n"
                    // format.
                    qtdLinha++;
                    // NUMERO_VENDA-SEQUENCIAL_DUPLICATA-XXX/TOTAL_DUPLICATAS-DATA_VENCIMENTO-VALOR_DUPLICATA
                    ret += Dados_NFe.Numero_Nota + "-" + qtdLinha + "/" + parcelas.Count() + "-" + m.Vencimento.ToShortDateString() + "-" + m.Valor.ToString("n") + ";  ";
                }
                return ret;
            }
        }
        #endregion
        #region aux frete e transporte

        public string getFrete_Tipo
        {
            get
            {
                // Maps the freight type to its code and label. Unknown types give an empty string.
                if (Frete_Tipo == (int)TIPO_FRETE.FRETE_POR_CONTA_EMITENTE)
                    return "0 - Emitente";
                else if (Frete_Tipo == (int)TIPO_FRETE.FRETE_POR_CONTA_DESTINATARIO)
                    return "1 - Destinatário";
                else if (Frete_Tipo == (int)TIPO_FRETE.FRETE_POR_CONTA_TERCEIROS)
                    return "2 - Terceiros";
                else if (Frete_Tipo == (int)TIPO_FRETE.FRETE_SEM)
                    return "9 - Sem frete";
                else
                    return string.Empty;
            }
        }
 
        

        public string getTransp_Por
        {
            get
            {
                // Maps the transport letter (E, D, T, O) to a label; any other value gives an
                // empty string.
                if (Transp_Por.Equals("E"))
                    return "Emitente";
                else if (Transp_Por.Equals("D"))
                    return "Destinatário";
                else if (Transp_Por.Equals("T"))
                    return "Transportadora";
                else if (Transp_Por.Equals("O"))
                    return "Outro";
                else
                    return string.Empty;
            }
        }

        public string getFormatTransp_CNPJ
        {
            get
            {
                // The length check runs on the raw text, before punctuation is removed. Values of
                // 11 characters or fewer, like a bare CPF, are zero-padded to 14 digits. A
                // formatted "123.456.789-09" is 14 characters long, so it is only stripped, to 11
                // digits.
                if (Transp_CNPJ.Length > 11)
                    return Transp_CNPJ.Replace(".", "").Replace("-", "").Replace("/", "");
                else
                    return Transp_CNPJ.Replace(".", "").Replace("-", "").Replace("/", "").PadLeft(14, '0');
            }
        }

        /// <summary>
        /// Number and complement are joined without a separator, as in "Street, 10A - District".
        /// </summary>
        public string getTransp_Endereco_Completo { get { return Transp_Endereco + ", " + Transp_Numero + Transp_Complemento + " - " + Transp_Bairro; } }
        #endregion
        #region aux delivery
        public string getDelivery_StatusStr
        {
            get
            {
                // The first matching state wins: preparation "R", ready "P", out for delivery "E",
                // closed "B". Any other state gives an empty string.
                if (isPreparacao())
                    return "R";
                else
                    if (isProntoPraEntrega())
                    return "P";
                else
                        if (isSaiuPraEntrega())
                    return "E";
                else
                            if (isBaixado())
                    return "B";

                return string.Empty;
            }
        }

        public string getDeliveryForegroundColor
        {
            get
            {
                // Ready, awaiting pickup, closed and cancelled always get white text. This list is
                // checked before the confirmation and cancellation states.
                List<int> listIgnoreColor = new List<int> { (int)Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO_PARA_ENTREGA, (int)Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_RETIRADA, (int)Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA, (int)Movimento_Delivery_Status.DELIVERY_STATUS.CANCELADO };

                if (listIgnoreColor.Contains(Delivery_Status))
                    return "White";
                else if (isAguardandoConfirmacao())
                    return "#f9d61c";
                else if (isAguardandoCancelamento() || isSolicitandoCancelamento())
                    return "#a81e00";
                else
                    return "Black";
            }
        }

        public string getDeliveryBackgroundColor
        {
            get
            {
                // Preparation is white, ready and awaiting pickup share one colour, and pending or
                // requested cancellation shares another. Any other state falls back to the last
                // value.
                if (isPreparacao()) 
                    return "White";
                else if (isProntoPraEntrega() || isAguardandoRetirada())
                    return "#34c84a";
                else if (isSaiuPraEntrega())
                    return "#f9d61c";
                else if (isCancelado())
                    return "#fc605c";
                else if (isAguardandoCancelamento() || isSolicitandoCancelamento())
                    return "#ff9780";
                else
                    return "#1b4478";
            }
        }

        public string getDeliveryDotColor
        {
            get
            {
                // Matches the background mapping except for two states: preparation follows the
                // user's theme (white on Dark, black otherwise), and cancellation states use the
                // darker value also used for the foreground.
                if (isPreparacao())
                    return Login.get.User.Theme.Equals(Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.ThemeFuncionario.Dark.toInt()) ? "White" : "Black";
                else if (isProntoPraEntrega() || isAguardandoRetirada())
                    return "#34c84a";
                else if (isSaiuPraEntrega())
                    return "#f9d61c";
                else if (isCancelado())
                    return "#fc605c";
                else if (isAguardandoCancelamento() || isSolicitandoCancelamento())
                    return "#a81e00";
                else
                    return "#1b4478";
            }
        }

        public string getDeliveryDotColorGourmet
        {
            get
            {
                // Same as getDeliveryDotColor except that preparation is always black, whatever
                // the user's theme.
                if (isPreparacao())
                    return "Black";
                else if (isProntoPraEntrega() || isAguardandoRetirada())
                    return "#34c84a";
                else if (isSaiuPraEntrega())
                    return "#f9d61c";
                else if (isCancelado())
                    return "#fc605c";
                else if (isAguardandoCancelamento() || isSolicitandoCancelamento())
                    return "#a81e00";
                else
                    return "#1b4478";
            }
        }

        public bool ShowRecebimentosOnTileDelivery { get; set; }

        /// <summary>
        /// Returns visibility value names, and the tile is 25 units taller when receipts are shown.
        /// </summary>
        public string getVisibilityRecebimentosOnTileDelivery => ShowRecebimentosOnTileDelivery ? "Visible" : "Collapsed";

        public double getDeliveryTileHeight => ShowRecebimentosOnTileDelivery ? 200 : 175;

        public bool SelectedForDelivery { get; set; }

        /// <summary>
        /// On the Dark theme icons take the status dot colour; otherwise they are black.
        /// </summary>
        public string getDeliveryIconsColor => Login.get.User.Theme.Equals(Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.ThemeFuncionario.Dark.toInt()) ? getDeliveryDotColor : "Black";

        /// <summary>
        /// A selected tile uses fixed colours; unselected tiles follow the logged-in user's tile
        /// colours from Login.get.User.
        /// </summary>
        public string getDeliveryTileBackground => SelectedForDelivery ? "#1b4479" : Login.get.User.getTileBackgroundColor;

        public string getDeliveryTileForeground => SelectedForDelivery ? "#FFFFFF" :Login.get.User.getTileForegroundColor;

        public string getDeliveryTileOnlyWhiteBackground => SelectedForDelivery ? "#1b4479" : "#FFFFFF";

        public string getDeliveryTileOnlyWhiteForeground => SelectedForDelivery ? "#FFFFFF" : "#4e4d4d";

        public string getDeliveryTileBorderBrush => Login.get.User.getBorderBrushColorLinha;
        

        #region aux iFood
        /// <summary>
        /// A movement counts as iFood when it has a non-empty iFood id.
        /// </summary>
        public bool isIfood() => this.IdIfood.isNotEmpty();

        #endregion aux iFood
        #region aux CCM
        /// <summary>
        /// A movement counts as a CCM order when its CCM order number is not zero.
        /// </summary>
        public bool isCcmPedido() => NroPedidoCcm.isNotZero();
        #endregion aux CCM
        public bool isNotIfood() => !isIfood();
        #endregion aux delivery
    }
}
