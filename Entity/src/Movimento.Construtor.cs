/*
 * Builds a sales or purchase movement with a default for nearly every field, then derives fiscal,
 * shipping and payment figures from it. The constructor gives fields non-null defaults: empty
 * strings, zero totals, Guid.Empty identifiers, a 1900-01-01 date for "not set", and fresh child
 * objects and lists, so the computed properties further down can walk nested members without null
 * checks. The operator and service city come from the logged-in session when one exists. The three
 * set*Properties methods stamp machine, MAC and version data from the session at save,
 * effectivation and de-effectivation time. Computed members filter the MDFe and
 * referenced-document lists by status and type, and combine Total_Final, the active financial
 * entries and an optional exchange movement into remaining, change and credit amounts.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;
using Util.Enumerators;

namespace Entity
{
    public partial class Movimento : ICloneable
    {
        /// <summary>
        /// Dependent objects such as Filial, Cli_For, Caixa, the five Movimento_NFe documents and
        /// Movimento_OS are created empty here rather than left null, because properties like
        /// CliFor__Nome and MovimentoOS__TipoNome dereference them directly.
        /// </summary>
        public Movimento()
        { 
            Filial = new Filial();
            Tipo = String.Empty;
            Data = Tool.getDefaultDateTime();
            Operacao = new Operacao();         
            Tipo_Operacao = String.Empty;
            Cli_For = new Cli_For();
            // When a user is logged in, the operator is taken from Login.get.copyUser; otherwise
            // it is an empty Funcionario.
            Operador = Login.get.User == null ? new Funcionario() : Login.get.copyUser;
            Vendedor__Codigo = 0;
            Nota_Entrada = 0;
            // New DateTime(1900, 1, 1) is used throughout as the "no date" value for note issue,
            // effectivation, de-effectivation, order forecast and similar dates.
            Nota_Entrada_Emissao = new DateTime(1900, 1, 1);
            Nota_Entrada_Serie = 0;
            Nota_Entrada_Modelo = 0;
            Nota_Entrada_Chave_Acesso = String.Empty;
            Observacao = String.Empty;
            Ref_Interna = String.Empty;
            Tabela_Preco = "Custo1";
            Data_Alteracao = DateTime.Now;
            Total_Produtos = 0.00M;
            Total_Desconto = 0.00M;
            Total_Final = 0.00M;
            Base_ICMS = 0.00M;
            Valor_ICMS = 0.00M;
            Base_ICMS_ST = 0.00M;
            Valor_ICMS_ST = 0.00M;
            Valor_PIS = 0.00M;
            Valor_COFINS = 0.00M;
            Valor_Aprox_Trib = 0.00M;
            Frete_Tipo = TIPO_FRETE.SEM_FRETE.toInt();
            Efetivado = false;
            Efetivado_Data = new DateTime(1900,1,1);
            Efetivado_Por = 0;
            Desefetivado = false;
            Desefetivado_Data = new DateTime(1900, 1, 1);
            Funcionario_Desefetivacao = new Funcionario();
            Desefetivado_Por = 0;
            NFe_Identificador = Guid.Empty;
            NFCe_Identificador = Guid.Empty;
            MDFeIdentificador = Guid.Empty;
            CFeIdentificador = Guid.Empty;
            NFSeIdentificador = Guid.Empty;
            CidadeFimMDFe = String.Empty;
            Caixa = new Caixa();
            Valor_Frete = 0.00M;
            Transportadora_ID = 0;
            Transp_Por = String.Empty;
            Transp_Fisica_Juridica = String.Empty;
            Transp_CNPJ = String.Empty;
            Transp_Nome = String.Empty;
            Transp_Tipo_IE = String.Empty;
            Transp_IE = String.Empty;
            Transp_Endereco = String.Empty;
            Transp_Numero = String.Empty;
            Transp_Complemento = String.Empty;
            Transp_Bairro = String.Empty;
            Transp_Cidade = String.Empty;
            Transp_UF = String.Empty;
            Transp_Placa = String.Empty;
            Transp_Placa_UF = String.Empty;
            Transp_RNTC = String.Empty;
            Transp_Qtde = String.Empty;
            Transp_Especie = String.Empty;
            Transp_Marca = String.Empty;
            // The chained assignment sets both Transp_Numeracao and TransportadoraCep to the empty
            // string.
            Transp_Numeracao = TransportadoraCep = String.Empty;
            Peso_Liquido = 0.0000M;
            Peso_Bruto = 0.0000M;
            Pagamento_Frete = 0;
            Valor_ICMS_Desonerado = 0.00m;
            Cupom = false;
            CCF = 0;
            COO = 0;
            CF_Imp_Modelo = string.Empty;
            CF_Imp_Serial = string.Empty;
            Ide = Guid.Empty;
            Troca_Sequencia = 0;
            Valor_Seguro = 0.00M;
            Valor_Outro = 0M;
            Base_IPI = 0M;
            Valor_IPI = 0M;
            Base_PIS = 0M;
            Base_COFINS = 0M;
            EfetivadoEstoque = false;
            EfetivadoEstoqueData = new DateTime(1900,1,1);
            EfetivadoEstoquePor = 0;
            EfetivadoFinanceiro = false;
            EfetivadoFinanceiroData = new DateTime(1900, 1, 1);
            EfetivadoFinanceiroPor = 0;
            Caixa_MovIde = Guid.Empty;
            Troca__Ide = Guid.Empty;
            Efetivado_Estoque_Bridge = false;
            Desefetivado_Estoque_Bridge = false;
            Liberou_Desc = false;
            Usuario_Liberou_Desc = new Funcionario();
            Data_Liberou_Desc = new DateTime(1900, 1, 1);
            Liberou_Saida = false;
            Liberou_User = new Funcionario();
            Produtos = new List<Movimento_Produto>(); 
            Financeiro = new List<Movimento_Financeiro>();            
            // Only the NFe, NFCe and CFe documents get an explicit Modelo; NFCe is also marked as
            // an outgoing document, while MDFe and NFSe keep whatever defaults Movimento_NFe
            // provides.
            NFe = new Movimento_NFe { Modelo = (Int32)Movimento_NFe.MODELO.NFe };
            NFCe = new Movimento_NFe { Modelo = (Int32)Movimento_NFe.MODELO.NFCe, Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt() };
            CFe = new Movimento_NFe { Modelo = (Int32)Movimento_NFe.MODELO.CFe };
            MDFe = new Movimento_NFe();
            NFSe = new Movimento_NFe();
            Movimento_Mesa = new Movimento_Mesa();
            Save_Machine_Name = string.Empty;
            Save_Versao = string.Empty;
            Efetivado_Machine_Name = string.Empty;
            Efetivado_Versao = string.Empty;
            Desefetivado_Machine_Name = string.Empty;
            Desefetivado_Versao = string.Empty;
            Transferencia__Ide = Guid.Empty;
            Status = 0;
            Pedido_Filial = 0;
            Pedido_Previsao = new DateTime(1900, 1, 1);
            Abastecimento = new Fuel_Abastecimento();
            Abastecimento__Ide = Guid.Empty;
            Pedido_Numero = 0;
            Total_Promocao = 0;
            Total_Comissao = 0.00M;
            Delivery_Status = 0;
            Delivery_Status_History = new List<Movimento_Delivery_Status>();
            Save_Machine_Mac = string.Empty;
            Efetivado_Machine_Mac = string.Empty;
            Desefetivado_Machine_Mac = string.Empty;
            Machine_Mac_Alteracao = string.Empty;
            Machine_Name_Alteracao = String.Empty;
            Liberar_Movimento = 0;
            Delivery = new Delivery();
            Delivery__Ide = Guid.Empty;
            vFCP = 0;
            vFCPST = 0;
            vFCPSTRet = 0;
            // Items_Carregados starts as true for a new movement.
            Items_Carregados = true;
            Contagem_Comportamento = String.Empty;
            Data_Saida = new DateTime(1900, 1, 1);
            Vendedor = new Funcionario();
            Funcionario_Efetivacao = new Funcionario();
            Funcionario_Efetivacao_Estoque = new Funcionario();
            Funcionario_Efetivacao_Financeiro = new Funcionario();
            Movimento_OS = new Movimento_OS();
            ModoRecebimento = false;            
            xNEmp = string.Empty;
            xPed = string.Empty;
            xCont = string.Empty;
            UFIniMDFe = String.Empty;
            UFFimMDFe = String.Empty;
            QtdeNFeRelMDFe = 0;
            ValorCargaMDFe = 0;
            CodUnidMedidaCargaMDFe = CODIGO_UNIDADE_MEDIDA_MDFE.KG.toInt();
            PesoTotalCargaMDFe = 0;
            Veiculo = new Veiculo();
            MovMDFe = new List<MovimentoMDFe>();
            Romaneio = new Romaneio();
            DataAcerto = new DateTime(1900, 1, 1);
            TokenBridge = Guid.Empty;
            ModoTroca = false;
            NotaEntradaRecebimento = Tool.getDefaultDateTime();
            ModoTroca = false; 
            // The emission type defaults to the NFe model.
            tipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
            FormaPagamentoTotalJuros = FormaPagamentoTotalDesconto = 0;
            IdMercos = 0;
            DocumentosReferenciados = new List<MovimentoDocumentoReferenciado>();
            IdIfood = Guid.Empty;
            ReferenceIfood = String.Empty;
            NroPedidoCcm = 0;
            PendenteCcmPedido = false;
            RetiradaLojaIfood = false;
            SenhaPedido = 0;
            // The null-conditional on Filial means a missing branch or a branch without Cidades
            // gives an empty Cidades; otherwise the city comes from Login.get.copyFilial.
            CidadePrestacao = Login.get.Filial?.Cidades == null ? new Cidades() : Login.get.copyFilial.Cidades;
            RetiradaLoja = false;
            ClienteComissionado1 = new Cli_For();
            ClienteComissionado2 = new Cli_For();
            // Both commissioned-client identifiers start as Guid.Empty in one chained assignment.
            ClienteComissionado1__Ide = ClienteComissionado2__Ide = Guid.Empty;
            MovimentoRelacionadoPai__Ide = Guid.Empty;
            MotivoCancelamento__Ide = Guid.Empty;
            MotivoCancelamento__Codigo = 0;
            SituacaoMovimento = SITUACAO_MOVIMENTO.NONE.toInt();
            TicketImpressoData = Tool.getDefaultDateTime();
            TicketImpressoPor = new Funcionario();
            SincronizadoScanntech = false;
            Recebedor = new Cli_For_Contato(); 
            EnderecoEntrega = new EnderecoPessoa();
            EnderecoCobranca = new EnderecoPessoa();
            AutorizadoDownloadXmlNfe = String.Empty;
            ValorAproximadoTributosEstadual = 0.00M;
            ValorAproximadoTributosMunicipal = 0.00M;
            MotivoDescontoAcrescimo__Ide = Guid.Empty;
            TicketImpresso = false;
            ConferidoPor = new Funcionario();
            DataConferencia = Tool.getDefaultDateTime();
        }         
        public bool isCfe() => setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe);
        public bool isNotCfe() => !isCfe();
        public bool isNfe() => setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFe);
        public bool isNfce() => setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFCe);
        public bool isMdfe() => setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.MDFE);
        public bool isNotMdfe() => !isMdfe();
        public bool isNFSe() => setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFSe);
        /// <summary>
        /// Stamps audit data before a save. Creation fields are filled only while still empty, so
        /// the first save's machine name, MAC and bridge token stay fixed. The alteration machine
        /// fields, Data_Alteracao and Save_Versao are overwritten on every call.
        /// </summary>
        public void setSaveProperties()
        {
            // Under a sync-bridge session the method returns before touching any field, so
            // existing stamps are kept as they are.
            if (Login.get.IsSyncBridge) return;

            Data_Alteracao = DateTime.Now;
            if (Save_Machine_Name.isEmpty()) Save_Machine_Name = Login.get.Machine_Name;
            if (Save_Machine_Mac.isEmpty()) Save_Machine_Mac = Login.get.Machine_Mac;
            if (TokenBridge.isEmpty()) TokenBridge = Login.get.TokenBridge;

            Machine_Mac_Alteracao = Login.get.Machine_Mac;
            Machine_Name_Alteracao = Login.get.Machine_Name;
            Save_Versao = Login.get.AppVersion;
        }

        /// <summary>
        /// Records the machine name, MAC and application version at effectivation; each call
        /// overwrites the previous values, except under a sync-bridge session, where nothing is
        /// changed.
        /// </summary>
        public void setEffectProperties()
        {
            if (Login.get.IsSyncBridge) return;

            Efetivado_Machine_Name = Login.get.Machine_Name;
            Efetivado_Machine_Mac = Login.get.Machine_Mac;
            Efetivado_Versao = Login.get.AppVersion;
        }

        /// <summary>
        /// Mirror of setEffectProperties for de-effectivation, with the same early return under a
        /// sync-bridge session.
        /// </summary>
        public void setDefectProperties()
        {
            if (Login.get.IsSyncBridge) return;
            
            Desefetivado_Machine_Name = Login.get.Machine_Name;
            Desefetivado_Machine_Mac = Login.get.Machine_Mac;
            Desefetivado_Versao = Login.get.AppVersion;
        }

        public List<MovimentoMDFe> MovMDFe { get; set; }
        /// <summary>
        /// Each MDFe view builds a new list on every read by dropping entries whose Status is
        /// Excluido; the typed variants below also filter on MovimentoMDFe.TIPO.
        /// </summary>
        public List<MovimentoMDFe> MDFeOnlyAtivos => MovMDFe.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido)).ToList();
        public List<MovimentoMDFe> MDFeOnlyAtivosCarregamentos => MovMDFe.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido) && i.Tipo.Equals(MovimentoMDFe.TIPO.CIDADE_CARREGAMENTO.toInt())).ToList();
        public List<MovimentoMDFe> MDFeOnlyAtivosPercursos => MovMDFe.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido) && i.Tipo.Equals(MovimentoMDFe.TIPO.INF_PERCURSO.toInt())).ToList();
        public List<MovimentoMDFe> MDFeOnlyAtivosDescarregamentos => MovMDFe.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido) && i.Tipo.Equals(MovimentoMDFe.TIPO.CIDADE_DESCARREGAMENTO.toInt())).ToList();
        /// <summary>
        /// The notes view keeps two types, INF_NFE and NOTA_AVULSA, so linked electronic notes and
        /// standalone notes are listed together.
        /// </summary>
        public List<MovimentoMDFe> MDFeOnlyAtivosNotas => MovMDFe.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido) && (i.Tipo.Equals(MovimentoMDFe.TIPO.INF_NFE.toInt()) || i.Tipo.Equals(MovimentoMDFe.TIPO.NOTA_AVULSA.toInt()))).ToList();
        public List<MovimentoMDFe> MDFeOnlyAtivosCondutor => MovMDFe.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido) && i.Tipo.Equals(MovimentoMDFe.TIPO.CONDUTOR.toInt())).ToList();
        public List<MovimentoDocumentoReferenciado> DocumentosReferenciadosOnlyAtivos => DocumentosReferenciados.Where(i => !i.Status.Equals((Int32)Registro.Status.Excluido)).ToList();
        /// <summary>
        /// Unlike MDFeOnlyAtivosCondutor, this view does not filter by status, so drivers marked
        /// Excluido are included.
        /// </summary>
        public List<MovimentoMDFe> MDFeCondutor => MovMDFe.Where(i => i.Tipo.Equals(MovimentoMDFe.TIPO.CONDUTOR.toInt())).ToList();
        /// <summary>
        /// These read-only pass-through properties expose nested values of Movimento_OS, Cli_For,
        /// Vendedor and Movimento_Mesa as flat members of the movement.
        /// </summary>
        public DateTime MovimentoOS__DataCadastro { get { return Movimento_OS.Cadastro_Data; } }
        public DateTime MovimentoOS__DataPrevisao { get { return Movimento_OS.Data_Prevista_Conclusao; } }
        public DateTime MovimentoOS__DataConclusao { get { return Movimento_OS.Data_Conclusao; } }
        public Int32 MovimentoOS__NumeroOS { get { return Movimento_OS.Codigo_OS; } }
        public Guid CliFor__Ide { get { return Cli_For.Ide; } }
        public String CliFor__Nome { get { return Cli_For.Nome; } }
        public String MovimentoOS__SituacaoSigla { get { return Movimento_OS.OS_Situacao.Sigla; } }
        public String MovimentoOS__TipoNome { get { return Movimento_OS.OS_Tipo.Nome; } }
        public String MovimentoOS__Campo1 { get { return Movimento_OS.Campo1; } }
        public String MovimentoOS__SiglaPrioridade { get { return Movimento_OS.getSigla_Prioridade; } }
        public Decimal Perc_IPI { get; set; }
        public decimal Total_Lucro_Perc_Mov { get; set; }
        /// <summary>
        /// Net NFSe value is the sum of service totals minus the sum of retained amounts minus the
        /// sum of discounts, all over ServicosOnlyEntradaSaida. For example, services of 100 and 50
        /// with 10 retained and 5 discount give 150 - 10 - 5 = 135.
        /// </summary>
        public Decimal getValorLiquidoNfse() => ServicosOnlyEntradaSaida.Sum(i => i.Valor_Total) - ServicosOnlyEntradaSaida.Sum(i => i.getTotalRetidoValor()) - ServicosOnlyEntradaSaida.Sum(i => i.Desc_Valor);
        public String Vendedor__Apelido { get => Vendedor.Apelido; }   
        public String MovMesa__MesaNumero { get => Movimento_Mesa.getNumMesa; }
        public String MovMesa__SiglaSituacao { get => Movimento_Mesa.getSiglaSituacao; } 
        /// <summary>
        /// The delivery address is used when its Ide is non-empty; otherwise the client's main
        /// address is returned. The next property applies the same rule to the billing address.
        /// </summary>
        public EnderecoPessoa getEnderecoPrincipalOrEntrega { get => EnderecoEntrega.Ide.isNotEmpty() ? EnderecoEntrega : Cli_For.EnderecoPrincipal; }
        public EnderecoPessoa getEnderecoPrincipalOrCobranca { get => EnderecoCobranca.Ide.isNotEmpty() ? EnderecoCobranca : Cli_For.EnderecoPrincipal; }
        public String getTicketImpressoDataHora { get => TicketImpressoData.toStringDateTimeOrEmpty(); }
        /// <summary>
        /// Builds a new list of the three presence-indicator codes (internet, teleservice and home
        /// delivery) on each call.
        /// </summary>
        public static List<Int32> IndicadorPresencialParaEntrega() => new List<Int32>() { Movimento.INDICADOR_PRESENCIAL.NAO_PRESENCIAL_INTERNET.toInt(), Movimento.INDICADOR_PRESENCIAL.NAO_PRESENCIAL_TELEATENDIMENTO.toInt(), Movimento.INDICADOR_PRESENCIAL.ENTREGA_DOMICILIO.toInt() };
        /// <summary>
        /// Picks the date used for the Sintegra/SPED filter from session settings. For movements
        /// whose Tipo equals the ENTRADA description, it uses the note issue date or the receipt
        /// date according to FiltroEntradasSpedSintegra. For any other Tipo, including an empty
        /// one, it uses the NFe authorization or issue date according to FiltroSaidasSpedSintegra.
        /// Any other filter value falls back to Data.
        /// </summary>
        public DateTime getDataForSintegraOrSped
        {
            get
            {
                if (Tipo.Equals(TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                {
                    if (Login.get.FiltroEntradasSpedSintegra.Equals(FiltroDataSpedSintegra.EmissaoNota))
                        return Nota_Entrada_Emissao;
                    else if (Login.get.FiltroEntradasSpedSintegra.Equals(FiltroDataSpedSintegra.AutorizacaoRecebimento))
                        return NotaEntradaRecebimento;
                    else
                        return Data;
                }
                else
                {
                    if (Login.get.FiltroSaidasSpedSintegra.Equals(FiltroDataSpedSintegra.AutorizacaoRecebimento))
                        return Dados_NFe.Data_Autorizacao;
                    else if (Login.get.FiltroSaidasSpedSintegra.Equals(FiltroDataSpedSintegra.EmissaoNota))
                        return Dados_NFe.Data_Emissao;
                    else
                        return Data;
                }
            }
        }
        public Movimento Troca { get; set; }
        /// <summary>
        /// The result is zero when Troca__Ide is empty, even if a Troca object is attached, and
        /// also when Troca is null.
        /// </summary>
        public decimal getTroca__Total_Final => (Troca__Ide.Equals(Guid.Empty)) ? decimal.Zero : Troca?.Total_Final ?? decimal.Zero; 
        public Decimal getTotalAcrescimoForCfe { get => Valor_Outro + Valor_Frete; }
        /// <summary>
        /// Returns 0 when Pedido_Filial is 0, and the POR_FILIAL order type code for any other
        /// value.
        /// </summary>
        public Int32 getTipoPedido() => Pedido_Filial.Equals(0) ? Pedido_Filial : MovimentoPedidoWrapper.TIPO_PEDIDO.POR_FILIAL.toInt();
        /// <summary>
        /// Remaining amount to collect is Total_Final minus the active financial entries whose type
        /// is not listed below. The difference is rounded to two decimals, and then the exchange
        /// total is subtracted. For example, a total of 100 with cash 30, card 50 and a TROCO entry
        /// of 10, plus an exchange of 15, gives 100 - 80 = 20, then 20 - 15 = 5. A negative result
        /// means overpayment.
        /// </summary>
        public Decimal getValorRestanteVenda
        {
            get
            {
                // Change, exchange and return credits, generated credit and incoming cash entries
                // are excluded from the payment sum.
                var tipoNaoPermitidosNaSoma = new List<String>()
                {
                    Financeiro_Conta.TIPO.TROCO.toStringDescription(),
                    Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription(),
                    Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription(),
                    Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription(),
                    Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription(),
                    Financeiro_Conta.TIPO.DINHEIRO_ENTRADA.toStringDescription(),
                    Financeiro_Conta.TIPO.DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR.toStringDescription()
                };

                // The list is rebuilt and the entries are summed again on every read of this
                // property.
                return (Total_Final - (FinanceiroOnlyAtivos.Where(i => !tipoNaoPermitidosNaSoma.Contains(i.Tipo)).Sum(i => i.Valor))).getRound(2) - getTroca__Total_Final;
            }
        }
        /// <summary>
        /// Unlike getValorRestanteVenda, this uses the received totals, chosen by Efetivado: with
        /// Efetivado, RecebidoTotalWithoutTrocaAndTroco, otherwise RecebidoTotalWithoutTroca. The
        /// result is not rounded.
        /// </summary>
        public Decimal getValorRestanteVendaComTroca() => Total_Final - getTroca__Total_Final - (Efetivado ? RecebidoTotalWithoutTrocaAndTroco : RecebidoTotalWithoutTroca);
        /// <summary>
        /// Change is the absolute value of the remaining amount, so -12.50 remaining gives 12.50
        /// and 12.50 stays 12.50.
        /// </summary>
        public Decimal getTrocoValor() => getValorRestanteVenda.isLessThanZero() ? getValorRestanteVenda * -1 : getValorRestanteVenda;
        /// <summary>
        /// When the exchange total exceeds Total_Final, the result is the credit generated in the
        /// exchange's entries minus this movement's CREDITO_DE_TROCA entries. Otherwise this
        /// movement's own generate-credit and CREDITO_DE_DEVOLUCAO entries are added as well. A
        /// null Troca counts as zero. For example, an exchange of 120 against a sale of 100 that
        /// generated 20 credit, with no exchange credit used, gives 20.
        /// </summary>
        public decimal getTotalTrocoEmCredito() => (Troca?.Total_Final ?? decimal.Zero) > Total_Final
                                                ? ((Decimal?)Troca?.FinanceiroOnlyAtivos.Where(i => i.isGerarCredito())?.Sum(i => i.Valor) ?? 0.00M) - (FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription()))?.Sum(i => i.Valor) ?? decimal.Zero)
                                                : ((Decimal?)Troca?.FinanceiroOnlyAtivos.Where(i => i.isGerarCredito())?.Sum(i => i.Valor) ?? 0.00M) - (FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription()))?.Sum(i => i.Valor) ?? decimal.Zero) + (FinanceiroOnlyAtivos.Where(i => i.isGerarCredito())?.Sum(i => i.Valor) ?? decimal.Zero) + (FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription()))?.Sum(i => i.Valor) ?? decimal.Zero);
        /// <summary>
        /// Payments made with customer credit leave the remaining amount unchanged; any other
        /// payment form subtracts valorAPagar. For example, 50 remaining paid with 30 in cash gives
        /// 20.
        /// </summary>
        public Decimal getValorRestanteVendaPreRecebimento(FormaPagamento forma, Decimal valorAPagar) => forma.isNotCreditoCliente() ? getValorRestanteVenda - valorAPagar : getValorRestanteVenda;
    }
}
