/*
 * Validation rules and helpers for a Movimento, split from the rest of the class. isValidNF hands
 * every model except MDF-e to isValid_NFe, which checks the movement, its Operacao, Filial,
 * Cli_For, items and freight against the chosen emission model and throws ExceptionFP at the first
 * rule that fails. The NF-e helpers build the lot string and the access key from the Dados_NFe and
 * Filial fields. Other members give UI visibility strings, discount and promotion percentages,
 * product-entry checks, a distribution report and transporter data copied from the session's
 * Filial. The MDF-e members start a manifest movement and manage its loading and unloading city
 * entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{
    public partial class Movimento : ICloneable
    {
        #region GETTERS SETTERS VISIBILITY

        /// <summary>
        /// Returns a Visibility-style string. The dot is hidden when either isIfood() or
        /// isCcmPedido() is true, and the two icon properties below show the matching icon instead.
        /// </summary>
        public string isDeliveryDotVisible { get { return isIfood() || isCcmPedido() ? "Collapsed" : "Visible"; } }

        public string isIfoodIconVisible => isIfood() ? "Visible" : "Collapsed";

        public string isCcmIconVisible => isCcmPedido() ? "Visible" : "Collapsed";

        /// <summary>
        /// Casts the integer Delivery_Status to its enum so that its description text can be shown.
        /// </summary>
        public string getDeliveryDescription => ((Movimento_Delivery_Status.DELIVERY_STATUS)Delivery_Status).toStringDescription();

        public bool isValidEfetivarDelivery() => !isNotValidEfetivarDelivery();

        /// <summary>
        /// A delivery cannot be made effective while it is not Efetivado and the amount paid falls
        /// short of Total_Final. The amount paid is Recebido_Total plus the exchange total minus
        /// the change. Example: 80 + 10 - 5 = 85 &lt; 100 gives true.
        /// </summary>
        public bool isNotValidEfetivarDelivery() => !Efetivado && (Recebido_Total + getTroca__Total_Final - Recebido_Troco) < Total_Final;

        public void isValidNF()
        {
            // MDF-e movements skip every note validation. All other models go through the full
            // rule set.
            if (setTipo_NFe_Emissao != Movimento_NFe.MODELO.MDFE)
                isValid_NFe();
        }

        /// <summary>
        /// Returns normally only when every rule passes. Each failed rule throws ExceptionFP with a
        /// message for the user, and the checks run in order, so the first failing rule decides the
        /// message.
        /// </summary>
        public void isValid_NFe()
        {
            // An empty Ide means the movement was never loaded or created, so nothing else can be
            // checked.
            if (Ide.Equals(Guid.Empty)) throw new ExceptionFP("Movimento não localizado");

            if (Desefetivado) 
                throw new ExceptionFP("Movimento desefetivado, não é permitido enviar a nota");

            // Applies only in bridge mode when a release flag is set. A release aimed at the
            // server needs this instance to be the bridge server, and a release aimed at the
            // station needs station mode.
            if (Login.get.BridgeOn && Liberar_Movimento != 0)
            {
                if (Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.EMITIR_NFE_SERVIDOR) && !Login.get.BridgeServer)
                    throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder enviar a nota");

                if (Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.EMITIR_NFE_ESTACAO) && !Login.get.ModoBridge)
                    throw new ExceptionFP("Necessário liberar o movimento na estação para poder enviar a nota");
            }

            // Each emission model needs its own permission flag on the Operacao. For example, an
            // NFCe movement whose operation has CupomFiscal false is rejected.
            if ((setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFCe) && !Operacao.CupomFiscal)
                || (setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFe) && !Operacao.Nota)
                || (setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe) && !Operacao.PermiteEmitirCfe)
                || (setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFSe) && !Operacao.PermiteEmitirNFSe))
                throw new ExceptionFP(string.Format("Operação não permite a emissão de {0}", Dados_NFe.getModelo.toStringDescription()));

            if (Dados_NFe == null) throw new ExceptionFP("Não foi definido o tipo de emissão da NF");

            // Tipo is compared as a one-character string. NFC-e is refused for 'P', which the
            // message calls an entry operation.
            if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe && Tipo.Equals('P'.ToString()))
                throw new ExceptionFP("Não é permitido enviar NFC-e de Operações de Entrada.");

            // Situations 'A', 'C' and 'I' block sending the note. Any other situation value lets
            // the checks go on.
            if (Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                throw new ExceptionFP("Nota Eletrônica já foi autorizada, não é possível enviar novamente.");
            if (Dados_NFe.NFe_Situacao.Equals('C'.ToString()))
                throw new ExceptionFP("Nota Eletrônica cancelada, não é possível enviar novamente");
            if (Dados_NFe.NFe_Situacao.Equals('I'.ToString()))
                throw new ExceptionFP("Nota Eletrônica está inutilizada, não é possível enviar");

            // A sale has to be Efetivado before the note is sent, unless its operation allows
            // Emitir_NF_Sem_Receb.
            if (Operacao.Tipo.Equals(Operacao.TIPO.VENDA.toStringDescription()) && !Operacao.Emitir_NF_Sem_Receb && !Efetivado)
                throw new ExceptionFP("Saída não efetivada, para enviar a NF deve estar recebida");

            // Any operation type other than the four listed needs either Financeiro or
            // Emitir_NF_Sem_Receb to be true.
            if (!Operacao.Tipo.Equals(Operacao.TIPO.DEVOLUCAO_FORNECEDOR.toStringDescription())
                && !Operacao.Tipo.Equals(Operacao.TIPO.DEVOLUCAO_CLIENTE.toStringDescription())
                && !Operacao.Tipo.Equals(Operacao.TIPO.OUTRAS_SAIDAS.toStringDescription())
                && !Operacao.Tipo.Equals(Operacao.TIPO.OUTRAS_ENTRADAS.toStringDescription())
                && !Operacao.Financeiro && !Operacao.Emitir_NF_Sem_Receb)
                throw new ExceptionFP("Não é permitido enviar nota para operações sem Financeiro, exceto devoluções.");

            //Nfe exige destinatário, validar se destinatário está preenchido as propriedades necessárias para envio.
            if (nfeExigeDestinatario())
                Cli_For.isValid_NFe("cliente", setTipo_NFe_Emissao, getInd_Presencial.Equals(Movimento.INDICADOR_PRESENCIAL.ENTREGA_DOMICILIO.toInt()));

            // Checks that depend on the model. At most one of these branches runs.
            if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe)
            {
                // The printer check is skipped when Login.get.IsSyncBridge is true. Token and
                // sequence code are always required.
                if (!Login.get.IsSyncBridge && Impressoras.printNFCe.isEmpty()) 
                    throw new ExceptionFP("Configure uma impressora para impressão da NFC-e");

                if (string.IsNullOrEmpty(Filial.NFCe_Token))
                    throw new ExceptionFP("Informe um Token no cadastro de Filial para emissão da NFC-e");

                if (Filial.NFCe_Cod_Seq == 0)
                    throw new ExceptionFP("Informe o Código Sequencial no cadastro de Filial para emissão da NFC-e");

                // Only the literal type "VND" may emit NFC-e. The CF-e branch uses the same rule.
                if (!Operacao.Tipo.Equals("VND"))
                    throw new ExceptionFP("Não é permitido enviar NFC-e para operações que não sejam de Venda");

                // NFC-e is refused when the movement's CFe record is authorized or cancelled, or
                // already has an Ide. This keeps the two consumer documents exclusive.
                if ((CFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()) || CFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CANCELADA.toStringDescription())) || CFe.Ide.isNotEmpty())
                    throw new ExceptionFP("Já foi enviada uma CFe deste movimento");
            }
            else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe)
            {
                if (!Login.get.IsSyncBridge && Impressoras.printCfe.isEmpty()) 
                    throw new ExceptionFP("Configure uma impressora para impressão da CF-e");
                if (!Operacao.Tipo.Equals("VND"))
                    throw new ExceptionFP("Não é permitido enviar CF-e para operações que não sejam de Venda");
                // The reverse rule: CF-e is refused once the NFCe record is authorized, cancelled,
                // pending or in contingency.
                if ((NFCe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()) || NFCe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CANCELADA.toStringDescription()) || NFCe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription())) || NFCe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CONTINGENCIA.toStringDescription()))
                    throw new ExceptionFP("Já foi emitida uma NFCe deste movimento");
            }
            else if (setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFSe))
            {
                // NFS-e accepts only items whose Produto.Tipo is SERVICO and needs at least one
                // service.
                if (ProdutosOnlyEntradaSaida.Where(i => !i.Produto.Tipo.Equals(Produto.TIPO.SERVICO.toStringDescription())).Any())
                    throw new ExceptionFP("Não é possível enviar uma NFS-e com produtos informados.");

                if (ServicosOnlyEntradaSaida.isEmpty())
                    throw new ExceptionFP("Não é possível enviar uma NFS-e sem serviços informados.");

                // All services must share one tax class, one CNAE and one tax code. Example: two
                // services with the same class and CNAE but different IssCodTributacao give Count
                // 2 for that grouping, so the note is rejected.
                if (ServicosOnlyEntradaSaida.GroupBy(i => i.Produto.ClasseImposto__Ide).Count() > 1
                    || ServicosOnlyEntradaSaida.GroupBy(i => i.Produto.IssCnae).Count() > 1
                    || ServicosOnlyEntradaSaida.GroupBy(i => i.Produto.IssCodTributacao).Count() > 1)
                    throw new ExceptionFP("Não é possível enviar uma NFS-e com produtos de tribuitações diferentes.");

                if (Filial.Inscricao_Municipal.isEmpty())
                    throw new ExceptionFP("Não é possível enviar uma NFS-e com o emitente sem Inscrição Municipal.");
            }

            //Validar os dados do Transportador, caso seja informado a placa do veículo.
            validTransportadoraNfe();

            // Counts the full Produtos list, while the item loop below only walks
            // ProdutosOnlyEntradaSaida.
            if (Produtos.Count == 0)
                throw new ExceptionFP("Operação não possui itens adicionados");

            // Adds up item freight only when freight is split per item, so it can be compared with
            // the note total afterwards.
            decimal frete = 0;

            //Para cada item, verificar se os produtos possuem classe de imposto atribuído.
            foreach (var item in ProdutosOnlyEntradaSaida)
            {
                // Each item error names item.Linha so the user can find the line. Quantity and
                // final value must be non-zero, and NCM must not be empty.
                if (item.Produto.ClasseImposto.Ide.isEmpty())
                    throw new ExceptionFP(string.Format("Item {0} não possui classe de imposto configurada", item.Linha));

                if (item.Qtde == 0)
                    throw new ExceptionFP(string.Format("Item {0} não possui quantidade.", item.Linha));

                if (item.Valor_Final == 0)
                    throw new ExceptionFP(string.Format("Item {0} deve ter valor final maior que 0.", item.Linha));

                if (string.IsNullOrEmpty(item.Produto.NCM))
                    throw new ExceptionFP(string.Format("Item {0} não possui NCM configurado.", item.Linha));

                if (Frete_Tipo == (int)TIPO_FRETE.POR_ITEM)
                    frete += item.Valor_Frete;
            }

            // Exact decimal equality is required. Items of 10.00 and 5.50 against a Valor_Frete of
            // 15.50 pass, and 15.49 fails.
            if (Frete_Tipo == (int)TIPO_FRETE.POR_ITEM && frete != Valor_Frete)
                    throw new ExceptionFP("A soma de frete dos produtos não confere com o total de frete da nota");

            // An operation of type "DEF" needs at least one referenced document.
            if (Operacao.Tipo.Equals("DEF"))
            {
                if (!DocumentosReferenciados.Any())
                    throw new ExceptionFP("Nota Fiscal de Devolução deve ter documento referenciado");
            }

            // The UFs are kept in one comma-separated string, and Contains does a substring search
            // on it.
            var listUFValid = "AM, BA, CE, GO, MG, MS, MT, PE, RN, SE, SP";
            // A recipient in one of these UFs whose Tipo_IE is 'I' is accepted only if at least
            // one product has ICMS ST above zero. Otherwise the message cites rejection 805.
            if (listUFValid.Contains(Cli_For.UF) && Cli_For.Tipo_IE.Equals('I'.ToString()))
            {
                if (!Produtos.Exists(i => i.Valor_ICMS_ST > 0))
                    throw new ExceptionFP("Rejeição 805 - A SEFAZ do destinatário não permite Contribuinte Isento de Inscrição Estadual");
            }
        }

        /// <summary>
        /// A vehicle plate without its UF is rejected. Public, and also called from isValid_NFe.
        /// </summary>
        public void validTransportadoraNfe()
        {
            if (Transp_Placa.isNotEmpty() && Transp_Placa_UF.isEmpty()) throw new ExceptionFP("Informe a UF da placa no frete");
        }

        /// <summary>
        /// Concatenates "6", Serie and Numero_Nota with no padding. Example: Serie 1 and
        /// Numero_Nota 123 give "61123".
        /// </summary>
        public string genLoteNF()
        {
            string fLote = string.Format("6{0}{1}", Dados_NFe.Serie, Dados_NFe.Numero_Nota);
            return fLote;
        }

        /// <summary>
        /// Throws a plain Exception, not ExceptionFP, when the Filial code or the note number is
        /// zero.
        /// </summary>
        public string genChave_AcessoNF()
        {
            if (Filial.Codigo == 0 || Dados_NFe.Numero_Nota == 0) throw new Exception("Erro ao gerar Chave de Acesso para NFe");

            // Fixed widths come from the format strings: Modelo 2 digits, Serie 3 digits (1
            // becomes "001"), Numero_Nota 9 digits (123 becomes "000000123") and Filial.Codigo 2
            // digits. Cod_UF, the CNPJ and getCodigo_SistemaNF get their width from those members.
            string chave = Filial.Cidades.Cod_UF.ToString() + Dados_NFe.Data_Emissao.Date.ToString("yyMM") + Filial.getFormatCNPJ() + Dados_NFe.Modelo.ToString("00")
                            + Dados_NFe.Serie.ToString("000") + Dados_NFe.Numero_Nota.ToString("000000000") + Dados_NFe.Tipo_Emissao.ToString()
                            + Filial.getCodigo_SistemaNF + Filial.Codigo.ToString("00");
            // The check digit is computed over the assembled key and then appended to it.
            var digito = Dados_NFe.genDigitoVerificadorNFe(chave);

            chave += digito.ToString();
            return chave;
        }

        /// <summary>
        /// Gives the movement discount plus the payment-method discount as a percentage of the
        /// base, rounded to 2 places, and 0 when the base is not above zero. Example: (5 + 5) / 200
        /// * 100 = 5.00.
        /// </summary>
        public decimal getTotalDescontoPerc
        {
            get
            {
                return getTotalProdutoMenosPromocaoAndComissaoQueSomar.isGreaterThanZero() ?
                    (((Total_Desconto + FormaPagamentoTotalDesconto) / getTotalProdutoMenosPromocaoAndComissaoQueSomar) * 100).getRound(2)
                    : 0;
            }
        }

        /// <summary>
        /// Gives the promotion as a percentage of a base that excludes discount. Example: 15 / 300
        /// * 100 = 5.00, and a zero base gives 0.
        /// </summary>
        public decimal getTotalPromocaoPerc => getTotalProdutoMenosDescontoAndComissaoQueSomar.isGreaterThanZero() ?
                    ((Total_Promocao / getTotalProdutoMenosDescontoAndComissaoQueSomar) * 100).getRound(2)
                    : 0;

        public DateTime getDataHoraAtual => DateTime.Now;

        /// <summary>
        /// Checks run before a product is added and throw at the first failure. prodSemEsotque
        /// turns off the stock check. With stock 3 and qtde 5, 3 - 5 = -2 is rejected, while ending
        /// at exactly 0 is allowed.
        /// </summary>
        public void validAddProduto(Produto selProduto, decimal ptotal,
            bool prodSemEsotque, decimal dcmEstoqueAtual, decimal qtde, bool existeComposicaoProd)
        {
            if(selProduto.Insumo) throw new ExceptionFP("Não é permitido a venda de insumos!");

            // Vendedor code 0 means no salesperson is selected.
            if (Vendedor.Codigo.Equals(0)) throw new ExceptionFP("É obrigatório informar o vendedor do produto!");
            if (!(Operacao.Codigo > 0)) throw new ExceptionFP("Selecione uma operação");
            if (string.IsNullOrEmpty(selProduto.Codigo)) throw new ExceptionFP("Selecione um produto");
            if (ptotal <= 0) throw new ExceptionFP("Preço final do produto deve ser superior  a zero");
            // The client UF is required because taxes are determined from it.
            if (string.IsNullOrEmpty(Cli_For.UF)) throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");

            // A manufactured product needs a registered composition before it can be added.
            if (selProduto.Fabricado && !existeComposicaoProd) throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");

            if ((!prodSemEsotque) && ((dcmEstoqueAtual - qtde) < 0))
                throw new ExceptionFP("Produto não possui estoque suficiente");
        }

        /// <summary>
        /// Efetivado and not Desefetivado gives EFETIVADOS. Not Efetivado gives NAO_EFETIVADOS even
        /// if Desefetivado is set. Only Efetivado together with Desefetivado reaches DESEFETIVADOS.
        /// </summary>
        public string getStringStatusMovimento
        {
            get
            {
                if (Efetivado && !Desefetivado)
                    return Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADOS.toStringDescription().ToUpper();
                else if (!Efetivado)
                    return Movimento.TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADOS.toStringDescription().ToUpper();

                return Movimento.TIPO_BUSCA_MOVIMENTO.DESEFETIVADOS.toStringDescription().ToUpper();
            }
        }

        /// <summary>
        /// Depends only on Efetivado.
        /// </summary>
        public string getSituacaoPgto => Efetivado ? "Pago" : "Pendente";

        #endregion

        /// <summary>
        /// Builds one row per item. Valor_Total and QtdeTotal add up every item with the same
        /// standard code, while Qtde and Filial__Codigo keep that item's own values. Example: two
        /// items of code X with qty 2 and 3 both get QtdeTotal 5.
        /// </summary>
        public List<Reports.Rel_Pedido_Distribuicao> toRel_Pedido_Distribuicao(bool agrupar)
        {
            List<Reports.Rel_Pedido_Distribuicao> list = new List<Reports.Rel_Pedido_Distribuicao>();

            foreach (var item in ProdutosOnlyEntradaSaida)
            {
                var listProd = ProdutosOnlyEntradaSaida.Where(i => i.Produto.getCodigo_PadraoFilial.Equals(item.Produto.getCodigo_PadraoFilial)).ToList();
                var model =  new Reports.Rel_Pedido_Distribuicao()
                {
                    Codigo = item.Produto.getCodigo_PadraoFilial,
                    Nome = item.Produto.getNome,
                    Valor_Unit = item.Valor_Unit,
                    Valor_Total = listProd.Sum(i => i.Valor_Total),
                    QtdeTotal = listProd.Sum(i => i.Qtde),
                    MaskQtde = item.Produto.getMaskQtde,
                    MaskValor = item.Produto.getMaskValor,
                    Filial__Codigo = item.Pedido_Filial,
                    Qtde = item.Qtde,
                };
                list.Add(model);
            }

            // Grouping keeps the first row for each code, so in the example one row stays with
            // Qtde 2 and QtdeTotal 5.
            if (agrupar) 
                list = list.GroupBy(i => i.Codigo).Select(i => i.FirstOrDefault()).ToList();

            list = list.OrderBy(i => i.Nome).ToList();

            return list;
        }

        /// <summary>
        /// Makes the session's branch the transporter, with Transp_Por 'E' and legal-entity type
        /// "J". The name, tax data and address are copied from Login.get.Filial.
        /// </summary>
        public void setarDadosDeEntregadorPelaFilial()
        {
            try
            {
                Transp_Por = 'E'.ToString();
                Transp_Nome = Login.get.Filial.Nome;
                Transp_Fisica_Juridica = "J";
                Transp_CNPJ = Login.get.Filial.CNPJ;
                Transp_Tipo_IE = Login.get.Filial.Tipo_IE;
                Transp_IE = Login.get.Filial.Inscricao_Estadual;
                Transp_Endereco = Login.get.Filial.Endereco;
                Transp_Numero = Login.get.Filial.Num;
                Transp_Complemento = Login.get.Filial.Comp;
                Transp_Bairro = Login.get.Filial.Bairro;
                Transp_Cidade = Login.get.Filial.Cidade;
                Transp_UF = Login.get.Filial.UF;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Emissao NFe

        /// <summary>
        /// Gives MOVIMENTO when both the NFe and NFCe note numbers are zero, and NOTA otherwise.
        /// The setter discards any assigned value.
        /// </summary>
        public TIPO_EMISSAO getTipoEmissao
        {
            get
            {
                bool isNota = NFe.Numero_Nota != 0;
                bool isCupom = NFCe.Numero_Nota != 0;
                if (!isNota && !isCupom)
                    return TIPO_EMISSAO.MOVIMENTO;
                return TIPO_EMISSAO.NOTA;
            } 
            set { }
        }

        /// <summary>
        /// Gives NOTA only when a note or coupon number exists and Nota_Entrada is zero.
        /// </summary>
        public TIPO_EMISSAO getTipoEmissaoSintegra
        {
            get
            {
                bool isNota = NFe.Numero_Nota.isNotZero();
                bool isCupom = NFCe.Numero_Nota.isNotZero();
                return (isNota || isCupom) && Nota_Entrada.isZero() ? TIPO_EMISSAO.NOTA : TIPO_EMISSAO.MOVIMENTO;
            }
        }

        #endregion

        public bool isOrdemServico() => Operacao.Permite_Abertura_OS;

        public bool isContagemEstoque() => Tipo.Equals(Movimento.TIPO_MOVIMENTO.CONTAGEM.toStringDescription());

        public bool isNotContagemEstoque() => !isContagemEstoque();

        public bool isSemFrete() => Frete_Tipo.Equals(Movimento.TIPO_FRETE.SEM_FRETE.toInt());

        /// <summary>
        /// Returns true if any transport field is empty here but filled in
        /// selMovimentoTransportadora, or if this movement has no freight while the other has some.
        /// It also returns true when the other movement has a freight value, or the Cli_For has a
        /// freight value or percentage above zero.
        /// </summary>
        public bool isNotFreteInfoInformado(Movimento selMovimentoTransportadora)
        {
            return (string.IsNullOrEmpty(Transp_Por) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Por))
                    || (Frete_Tipo.Equals(Movimento.TIPO_FRETE.SEM_FRETE.toInt()) && !selMovimentoTransportadora.Frete_Tipo.Equals(Movimento.TIPO_FRETE.SEM_FRETE.toInt()))
                    || selMovimentoTransportadora.Valor_Frete > 0 || Cli_For.Frete_Valor > 0 || Cli_For.Frete_Perc > 0
                    || (string.IsNullOrEmpty(Transp_Placa) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Placa))
                    || (string.IsNullOrEmpty(Transp_Placa_UF) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Placa_UF))
                    || (string.IsNullOrEmpty(Transp_RNTC) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_RNTC))
                    || (string.IsNullOrEmpty(Transp_Qtde) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Qtde))
                    || (string.IsNullOrEmpty(Transp_Especie) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Especie))
                    || (string.IsNullOrEmpty(Transp_Marca) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Marca))
                    || (string.IsNullOrEmpty(Transp_Numeracao) && !string.IsNullOrEmpty(selMovimentoTransportadora.Transp_Numeracao));
        }

        /// <summary>
        /// Appends obj's items after the highest current Linha, starting from 0 when there are no
        /// items. Example: max 4 with two incoming items gives 5 and 6. Linha is set on the
        /// instances taken from obj, and the totals are recalculated afterwards.
        /// </summary>
        public void copyItensXml(Movimento obj)
        {
            int item = ProdutosOnlyEntradaSaida.OrderByDescending(i => i.Linha).Select(i => (int?)i.Linha).FirstOrDefault() ?? 0;
            foreach (var i in obj.ProdutosOnlyEntradaSaida)
            {
                item++;
                i.Linha = item;
                Produtos.Add(i);
            }
            calcTotais();
        }

        public bool isDelivery() => !isNotDelivery();

        /// <summary>
        /// A status of SEM_DELIVERY or CANCELADO counts as not delivery. Every other status counts
        /// as delivery.
        /// </summary>
        public bool isNotDelivery() => new List<int>()
        {   Movimento_Delivery_Status.DELIVERY_STATUS.SEM_DELIVERY.toInt(), Movimento_Delivery_Status.DELIVERY_STATUS.CANCELADO.toInt()}
                .Contains(Delivery_Status);

        //Devido habilitar NFCe mesmo sem a informação do cpf para pedidos de delivery.
        public bool isDeliverySemCpf() => (isDelivery() && ((Login.get.Gourmet?.HabilitaNfceDeliverySemCpf ?? false) || (Login.get.PDV?.HabilitaNfceDeliverySemCpf ?? false)));

        /// <summary>
        /// The Gourmet and PDV settings are read null-safely, and either one enables the rule.
        /// </summary>
        public bool isNotDeliverySemCpf() => !isDeliverySemCpf();

        /// <summary>
        /// Rebuilds the note total from its parts: products minus discount and promotion minus
        /// exempted ICMS, plus ST, freight, insurance, other charges, IPI and FCP ST.
        /// </summary>
        public decimal getTotalFinalByNfe => Total_Produtos
                                    - getTotalDescontoAndPromocao
                                    - Valor_ICMS_Desonerado
                                    + Valor_ICMS_ST
                                    + Valor_Frete
                                    + Valor_Seguro
                                    + Valor_Outro
                                    + Valor_IPI
                                    + vFCPST;

        /// <summary>
        /// True when the gap between Total_Final and the rebuilt total, minus the exempted ICMS,
        /// exceeds 0.05 in size. Example: 100 - 90 - 10 = 0 gives false.
        /// </summary>
        public bool isIcmsDesoneradoDiminuir() => (Total_Final - getTotalFinalByNfe - Valor_ICMS_Desonerado).toPositiveValue() > 0.05m;

        /// <summary>
        /// True unless Total_Final minus the rebuilt total equals ST plus FCP ST exactly.
        /// </summary>
        public bool isIcmsStSomarTotalNota() => !(Total_Final - getTotalFinalByNfe).Equals(Valor_ICMS_ST + vFCPST);

        /// <summary>
        /// Starts an exchange movement with a new Ide and entry type, taking Tipo_Operacao from the
        /// given operation.
        /// </summary>
        public void initMovimentoForTroca(Filial filial, Operacao operacao, Cli_For cliente, Funcionario vendedor)
        {
            Ide = Guid.NewGuid();
            Filial = filial;
            Operacao = operacao;
            Cli_For = cliente;
            Vendedor = vendedor;
            Tipo = Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription();
            Tipo_Operacao = operacao.Tipo;
        }

        /// <summary>
        /// Ide is set before addMDFeCarregamento, so the loading entry links to the new movement.
        /// genCarregamento adds the session branch's city as the loading city.
        /// </summary>
        public void startMDFeMovimento(bool genCarregamento = false)
        {
            Filial = Login.get.copyFilial;
            Ide = Guid.NewGuid();
            Data = DateTime.Now;
            Tipo = Movimento.TIPO_MOVIMENTO.MDFE.toStringDescription();
            Tipo_Operacao = Operacao.TIPO.MDF.toStringDescription();
            setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
            if (genCarregamento)
                addMDFeCarregamento(Login.get.Filial.Cidades);
        }

        private void validAddCidadeMDFe(Cidades cidade)
        {
            // A city is invalid when its code is 0 or its Ide is empty.
            if (cidade.Cod_Cidade.Equals(0) || cidade.Ide.isEmpty()) throw new ExceptionFP("Cidade inválida");
        }

        /// <summary>
        /// Refused once Efetivado. A duplicate is a non-deleted loading entry with the same city
        /// name and UF, compared ignoring case and accents.
        /// </summary>
        private void validAddCidadeCarregamento(Cidades cidade)
        {
            if (Efetivado) throw new ExceptionFP(MOVIMENTO_EFETIVADO);

            validAddCidadeMDFe(cidade);

            if (MovMDFe.Any(i => i.CidadeCarregamento.Cidade.equalsIgnoreCaseAccents(cidade.Cidade) 
                && i.CidadeCarregamento.UF.equalsIgnoreCaseAccents(cidade.UF) 
                && i.Tipo.Equals(MovimentoMDFe.TIPO.CIDADE_CARREGAMENTO.toInt()) && !i.Status.Equals(Registro.Status.Excluido.toInt())))
                throw new ExceptionFP("Cidade já foi adicionada");
        }

        /// <summary>
        /// Validates first, then adds a loading entry with a new Ide linked to this movement's Ide.
        /// </summary>
        public void addMDFeCarregamento(Cidades cidade)
        {
            validAddCidadeCarregamento(cidade);

            MovMDFe.Add(new MovimentoMDFe()
            {
                Ide = Guid.NewGuid(),
                Movimento__Ide = Ide,
                Tipo = MovimentoMDFe.TIPO.CIDADE_CARREGAMENTO.toInt(),
                CidadeCarregamento = cidade,
            });
        }

        /// <summary>
        /// Same rules as loading, but checked against unloading entries.
        /// </summary>
        private void validAddCidadeDescarregamento(Cidades cidade)
        {
            if (Efetivado) throw new ExceptionFP(MOVIMENTO_EFETIVADO);

            validAddCidadeMDFe(cidade);

            if (MovMDFe.Any(i => i.CidadeDescarregamento.Cidade.equalsIgnoreCaseAccents(cidade.Cidade) 
                && i.CidadeDescarregamento.UF.equalsIgnoreCaseAccents(cidade.UF) 
                && i.Tipo.Equals(MovimentoMDFe.TIPO.CIDADE_DESCARREGAMENTO.toInt()) && !i.Status.Equals(Registro.Status.Excluido.toInt())))
                throw new ExceptionFP("Cidade já foi adicionada");
        }
    }
}
