/*
 * Holds one movement record as a plain data object: header data, totals and tax amounts, transport
 * details, fiscal-document identifiers, audit stamps for each "efetivado" stage, and references to
 * related entities. Most related entities appear twice, as an object property and as flat
 * "__Codigo" or "__Ide" properties that read and write through to that object. The earlier flat
 * accessors create an empty object on first access when the reference is null. The later ones pass
 * straight through and need the object assigned first. Only members marked [DataMember] take part
 * in data-contract serialization; [Serializable] covers every field for formatters that use it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Entity
{
    #region Movimento
    [Serializable]
    [DataContract]
    public partial class Movimento : ICloneable
    {
        /// <summary>
        /// User-facing message texts kept as constants. Because they are const, their values are
        /// copied into any assembly that uses them, so changing one takes effect there only after
        /// that assembly is rebuilt.
        /// </summary>
        public const string EXCEPTION_MOVIMENTO_PRODUTO_FATOR_INCORRETO = "A quantidade informada não condiz com o fator de conversão do produto";
        public const string MOVIMENTO_EFETIVADO = "Movimento já efetivado.";
        public const string MOVIMENTO_MESCLADO = "Movimento mesclado para outra mesa/comanda. Não é possível alterar";
        public const string SELECIONE_ITEM_CANCELAMENTO = "Selecione um item para o cancelamento";
        public const string ITEM_JA_CANCELADO = "O item já se encontra cancelado";
        public const string CARREGUE_TODOS_OS_ITENS = "Carregue todos os itens para cancelar.";
        public const string ITEM_JA_EFETIVADO = "O item já se encontra efetivado, não é possível cancelar";
        public const string MOVIMENTO_MODO_RECEBIMENTO = "Movimento em modo recebimento.";
        /// <summary>
        /// The embedded \n splits this message over two lines wherever it is shown.
        /// </summary>
        public const string MOVIMENTO_MODO_RECEBIMENTO_CLI_TROCA = "Movimento em modo recebimento. \nNão é permitido trocar para cliente que tenha desconto, ou tabela, ou vendedor obrigatório.";
        /// <summary>
        /// Unlike the neighbouring messages, this one and the conference-cancel text below are
        /// worded as yes/no questions rather than as errors.
        /// </summary>
        public const string CANCELAR_MODO_RECEBIMENTO = "Deseja cancelar o modo recebimento?";
        public const string TROCA_VALOR_IGUAL = "Não é permitido recebimento em dinheiro com troco para movimentos com Troca de valores iguais";
        public const string EXCEPTION_MOV_ANTERIOR_NAO_ENCONTRADO = "Não foi encontrado um movimento anterior";
        public const string EXCEPTION_MOV_POSTERIOR_NAO_ENCONTRADO = "Não foi encontrado um movimento posterior";
        public const string LINHA_NAO_ENCONTRADA = "Linha não encontrada, verifique.";
        public const string CANCELAR_MODO_CONFERENCIA_MESA = "Deseja cancelar a conferência de mesa?";
        public const string EXCEPTION_FECHAR_MOVIMENTO_SEM_MESA = "Não é possível fechar mesa de movimentos não relacionados a uma mesa/comanda";
        public const string ENCONTRE_GRAVE_MOV_ANTES = "Encontre ou grave uma Saída antes";
        public const string SEQUENCIA_OBRIGATORIO_BRIDGE = "Sequencia é obrigatório fora do modo Bridge";
        public const string SELECIONE_CLIENTE = "Escolha um cliente/fornecedor antes";

        /// <summary>
        /// The Guid identity sent with the data contract. It stays Guid.Empty until something
        /// assigns it.
        /// </summary>
        [DataMember]
        public Guid Ide { get; set; }
        public Entity.Filial Filial { get; set; }
        /// <summary>
        /// Flat accessor for the branch code. Both getter and setter first put a new Filial in
        /// place when Filial is null, so even a read on a fresh Movimento leaves Filial non-null.
        /// After that, a check such as Filial == null no longer shows whether a branch was ever
        /// set.
        /// </summary>
        public int Filial__Codigo
        {
            get { if (this.Filial == null) this.Filial = new Filial(); return Filial.Codigo; }
            set { if (this.Filial == null) this.Filial = new Filial(); this.Filial.Codigo = value; }
        }
        public int Sequencia { get; set; }
        public string Tipo { get; set; }
        public Entity.Operacao Operacao { get; set; }
        /// <summary>
        /// Same lazy pattern as Filial__Codigo: a read creates an empty Operacao before returning
        /// its Codigo.
        /// </summary>
        public int Operacao__Codigo
        {
            get { if (this.Operacao == null) this.Operacao = new Operacao(); return Operacao.Codigo; }
            set { if (this.Operacao == null) this.Operacao = new Operacao(); this.Operacao.Codigo = value; }
        }
        public string Tipo_Operacao { get; set; }
        /// <summary>
        /// As with every DateTime here that is never assigned, this holds DateTime.MinValue by
        /// default rather than null.
        /// </summary>
        public DateTime Data { get; set; }
        /// <summary>
        /// Cli_For goes out as a whole object in the data contract. Its flat Codigo and Ide
        /// accessors are not data members, so they are not carried separately.
        /// </summary>
        [DataMember]
        public Entity.Cli_For Cli_For { get; set; }
        /// <summary>
        /// The customer/supplier code is typed long, while the other related codes in this class
        /// are int.
        /// </summary>
        public long Cli_For__Codigo
        {
            get { if (this.Cli_For == null) this.Cli_For = new Cli_For(); return Cli_For.Codigo; }
            set { if (this.Cli_For == null) this.Cli_For = new Cli_For(); this.Cli_For.Codigo = value; }
        }
        /// <summary>
        /// Reads and writes the Ide of the same lazily created Cli_For as Cli_For__Codigo, so
        /// setting both fills in one object.
        /// </summary>
        public Guid Cli_For__Ide
        {
            get { if (this.Cli_For == null) this.Cli_For = new Cli_For(); return Cli_For.Ide; }
            set { if (this.Cli_For == null) this.Cli_For = new Cli_For(); this.Cli_For.Ide = value; }
        }
        public Entity.Funcionario Operador { get; set; }
        /// <summary>
        /// The extra parentheses around this.Operador change nothing; this is the same lazy
        /// create-then-forward pattern used for Filial.
        /// </summary>
        public int Operador__Codigo
        {
            get { if ((this.Operador) == null) (this.Operador) = new Funcionario(); return (this.Operador).Codigo; }
            set { if ((this.Operador) == null) (this.Operador) = new Funcionario(); (this.Operador).Codigo = value; }
        }
        /// <summary>
        /// Vendedor is a data member, but, as with Cli_For, its flat Codigo and Ide accessors are
        /// not.
        /// </summary>
        [DataMember]
        public Entity.Funcionario Vendedor { get; set; }
        public int Vendedor__Codigo
        {
            get { if ((this.Vendedor) == null) (this.Vendedor) = new Funcionario(); return (this.Vendedor).Codigo; }
            set { if ((this.Vendedor) == null) (this.Vendedor) = new Funcionario(); (this.Vendedor).Codigo = value; }
        }
        public Guid Vendedor__Ide
        {
            get { if ((this.Vendedor) == null) (this.Vendedor) = new Funcionario(); return (this.Vendedor).Ide; }
            set { if ((this.Vendedor) == null) (this.Vendedor) = new Funcionario(); (this.Vendedor).Ide = value; }
        }
        public int Nota_Entrada { get; set; }
        public DateTime Nota_Entrada_Emissao { get; set; }
        public int Nota_Entrada_Serie { get; set; }
        /// <summary>
        /// A private field outside the data contract. Formatters driven by [Serializable] still
        /// write it along with the property backing fields.
        /// </summary>
        private Movimento_NFe.MODELO tipo_NFe_Emissao;
        public int Nota_Entrada_Modelo { get; set; }
        public string Nota_Entrada_Chave_Acesso { get; set; }
        public string Observacao { get; set; }
        public string Ref_Interna { get; set; }
        public string Tabela_Preco { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public decimal Total_Produtos { get; set; }
        public decimal Total_Desconto { get; set; }
        /// <summary>
        /// Total_Final is the only total marked [DataMember]. Total_Produtos, Total_Desconto and
        /// the tax amounts are left out of the data contract.
        /// </summary>
        [DataMember]
        public decimal Total_Final { get; set; }
        public decimal Base_ICMS { get; set; }
        public decimal Valor_ICMS { get; set; }
        public decimal Base_ICMS_ST { get; set; }
        public decimal Valor_ICMS_ST { get; set; }
        public decimal Valor_PIS { get; set; }
        public decimal Valor_COFINS { get; set; }
        public decimal Valor_Aprox_Trib { get; set; }
        public int Frete_Tipo { get; set; }
        /// <summary>
        /// General confirmation state: a flag, its date, and the employee who confirmed, reachable
        /// by code or Ide through lazily created Funcionario accessors.
        /// </summary>
        public bool Efetivado { get; set; }
        public DateTime Efetivado_Data { get; set; }
        public Entity.Funcionario Funcionario_Efetivacao { get; set; }
        public int Efetivado_Por
        {
            get { if ((this.Funcionario_Efetivacao) == null) (this.Funcionario_Efetivacao) = new Funcionario(); return (this.Funcionario_Efetivacao).Codigo; }
            set { if ((this.Funcionario_Efetivacao) == null) (this.Funcionario_Efetivacao) = new Funcionario(); (this.Funcionario_Efetivacao).Codigo = value; }
        }
        public Guid Efetivado_Por__Ide
        {
            get { if ((this.Funcionario_Efetivacao) == null) (this.Funcionario_Efetivacao) = new Funcionario(); return (this.Funcionario_Efetivacao).Ide; }
            set { if ((this.Funcionario_Efetivacao) == null) (this.Funcionario_Efetivacao) = new Funcionario(); (this.Funcionario_Efetivacao).Ide = value; }
        }
        public bool Desefetivado { get; set; }
        public DateTime Desefetivado_Data { get; set; }
        public Entity.Funcionario Funcionario_Desefetivacao { get; set; }
        /// <summary>
        /// Same lazy pattern as Efetivado_Por, written with block bodies. It reads and writes the
        /// employee on Funcionario_Desefetivacao.
        /// </summary>
        public int Desefetivado_Por
        {
            get
            {
                if ((this.Funcionario_Desefetivacao) == null) (this.Funcionario_Desefetivacao) = new Funcionario();
                return (this.Funcionario_Desefetivacao).Codigo;
            }
            set
            {
                if ((this.Funcionario_Desefetivacao) == null) (this.Funcionario_Desefetivacao) = new Funcionario();
                (this.Funcionario_Desefetivacao).Codigo = value;
            }
        }
        /// <summary>
        /// Shares the Funcionario_Desefetivacao object with Desefetivado_Por, so the code and the
        /// Ide always describe one employee instance.
        /// </summary>
        public Guid Desefetivado_Por__Ide
        {
            get
            {
                if ((this.Funcionario_Desefetivacao) == null) (this.Funcionario_Desefetivacao) = new Funcionario();
                return (this.Funcionario_Desefetivacao).Ide;
            }
            set
            {
                if ((this.Funcionario_Desefetivacao) == null) (this.Funcionario_Desefetivacao) = new Funcionario();
                (this.Funcionario_Desefetivacao).Ide = value;
            }
        }

        /// <summary>
        /// One Guid per fiscal document kind. Each is paired with one of the five Movimento_NFe
        /// properties further down; all five share that same type.
        /// </summary>
        public Guid NFe_Identificador { get; set; }
        public Guid NFCe_Identificador { get; set; }
        public Guid MDFeIdentificador { get; set; }
        public Guid CFeIdentificador { get; set; }
        public Guid NFSeIdentificador { get; set; }
        public string CidadeFimMDFe { get; set; }
        public Entity.Caixa Caixa { get; set; }
        public int Caixa__Codigo
        {
            get { if (this.Caixa == null) this.Caixa = new Caixa(); return Caixa.Codigo; }
            set { if (this.Caixa == null) this.Caixa = new Caixa(); this.Caixa.Codigo = value; }
        }
        /// <summary>
        /// Valor_Frete is a data member, although most other transport and fiscal fields are not.
        /// </summary>
        [DataMember]
        public decimal Valor_Frete { get; set; }
        public long Transportadora_ID { get; set; }
        public string Transp_Por { get; set; }
        public string Transp_Fisica_Juridica { get; set; }
        public string Transp_CNPJ { get; set; }
        public string Transp_Nome { get; set; }
        public string Transp_Tipo_IE { get; set; }
        public string Transp_IE { get; set; }
        public string Transp_Endereco { get; set; }
        public string Transp_Numero { get; set; }
        public string Transp_Complemento { get; set; }
        public string Transp_Bairro { get; set; }
        public string Transp_Cidade { get; set; }
        public string Transp_UF { get; set; }
        public string Transp_Placa { get; set; }
        public string Transp_Placa_UF { get; set; }
        public string Transp_RNTC { get; set; }
        /// <summary>
        /// The volume quantity is kept as a string, not a number, like the other transport text
        /// fields.
        /// </summary>
        public string Transp_Qtde { get; set; }
        public string Transp_Especie { get; set; }
        public string Transp_Marca { get; set; }
        public string Transp_Numeracao { get; set; }
        public decimal Peso_Liquido { get; set; }
        public decimal Peso_Bruto { get; set; }
        public int Pagamento_Frete { get; set; }
        public decimal Valor_ICMS_Desonerado { get; set; }

        /// <summary>
        /// Fiscal-coupon fields: a flag, two integer counters, and the printer model and serial as
        /// text.
        /// </summary>
        public bool Cupom { get; set; }
        public int CCF { get; set; }
        public int COO { get; set; }
        public string CF_Imp_Modelo { get; set; }
        public string CF_Imp_Serial { get; set; }

        public int Troca_Sequencia { get; set; }
        public decimal Valor_Seguro { get; set; }
        [DataMember]
        public decimal Valor_Outro { get; set; }
        public decimal Base_IPI { get; set; }
        public decimal Valor_IPI { get; set; }

        public decimal Base_PIS { get; set; }
        public decimal Base_COFINS { get; set; }

        /// <summary>
        /// Stock confirmation is tracked apart from the general Efetivado state, with its own flag,
        /// date and employee.
        /// </summary>
        public bool EfetivadoEstoque { get; set; }
        public DateTime EfetivadoEstoqueData { get; set; }
        public Funcionario Funcionario_Efetivacao_Estoque { get; set; }
        /// <summary>
        /// Lazy accessor over Funcionario_Efetivacao_Estoque. The name drops the underscores used
        /// by Efetivado_Por, but the behaviour is the same.
        /// </summary>
        public int EfetivadoEstoquePor
        {
            get { if ((this.Funcionario_Efetivacao_Estoque) == null) (this.Funcionario_Efetivacao_Estoque) = new Funcionario(); return (this.Funcionario_Efetivacao_Estoque).Codigo; }
            set { if ((this.Funcionario_Efetivacao_Estoque) == null) (this.Funcionario_Efetivacao_Estoque) = new Funcionario(); (this.Funcionario_Efetivacao_Estoque).Codigo = value; }
        }
        public Guid Efetivado_Estoque_Por__Ide
        {
            get { if ((this.Funcionario_Efetivacao_Estoque) == null) (this.Funcionario_Efetivacao_Estoque) = new Funcionario(); return (this.Funcionario_Efetivacao_Estoque).Ide; }
            set { if ((this.Funcionario_Efetivacao_Estoque) == null) (this.Funcionario_Efetivacao_Estoque) = new Funcionario(); (this.Funcionario_Efetivacao_Estoque).Ide = value; }
        }

        /// <summary>
        /// Financial confirmation follows the same flag, date and employee layout as the stock
        /// confirmation above.
        /// </summary>
        public bool EfetivadoFinanceiro { get; set; }
        public DateTime EfetivadoFinanceiroData { get; set; }
        public Funcionario Funcionario_Efetivacao_Financeiro { get; set; }
        public int EfetivadoFinanceiroPor
        {
            get { if ((this.Funcionario_Efetivacao_Financeiro) == null) (this.Funcionario_Efetivacao_Financeiro) = new Funcionario(); return (this.Funcionario_Efetivacao_Financeiro).Codigo; }
            set { if ((this.Funcionario_Efetivacao_Financeiro) == null) (this.Funcionario_Efetivacao_Financeiro) = new Funcionario(); (this.Funcionario_Efetivacao_Financeiro).Codigo = value; }
        }
        public Guid Efetivado_Financeiro_Por__Ide
        {
            get { if ((this.Funcionario_Efetivacao_Financeiro) == null) (this.Funcionario_Efetivacao_Financeiro) = new Funcionario(); return (this.Funcionario_Efetivacao_Financeiro).Ide; }
            set { if ((this.Funcionario_Efetivacao_Financeiro) == null) (this.Funcionario_Efetivacao_Financeiro) = new Funcionario(); (this.Funcionario_Efetivacao_Financeiro).Ide = value; }
        }

        /// <summary>
        /// Produtos is sent in the data contract; Financeiro is not. Neither list is created here,
        /// so both stay null until assigned, and callers must check before iterating or adding.
        /// </summary>
        [DataMember]
        public List<Entity.Movimento_Produto> Produtos { get; set; }
        public List<Entity.Movimento_Financeiro> Financeiro { get; set; }
        /// <summary>
        /// Five separate document slots of the same type. Each one is null until set, and none of
        /// them has a lazy accessor.
        /// </summary>
        public Entity.Movimento_NFe NFe { get; set; }
        public Entity.Movimento_NFe NFCe { get; set; }
        public Entity.Movimento_NFe MDFe { get; set; }
        public Entity.Movimento_NFe CFe { get; set; }
        public Entity.Movimento_NFe NFSe { get; set; }

        public Guid Caixa_MovIde { get; set; }
        /// <summary>
        /// The table/tab link is a data member. Movimento_Mesa__Ide below creates an empty
        /// Movimento_Mesa on access, the same way Filial__Codigo does.
        /// </summary>
        [DataMember]
        public Movimento_Mesa Movimento_Mesa { get; set; }
        public Guid Movimento_Mesa__Ide
        {
            get { if (this.Movimento_Mesa == null) this.Movimento_Mesa = new Movimento_Mesa(); return Movimento_Mesa.Ide; }
            set { if (this.Movimento_Mesa == null) this.Movimento_Mesa = new Movimento_Mesa(); this.Movimento_Mesa.Ide = value; }
        }
        /// <summary>
        /// A plain Guid with no backing object, unlike the object-backed "__Ide" properties around
        /// it.
        /// </summary>
        public Guid Troca__Ide { get; set; }

        public bool Efetivado_Estoque_Bridge { get; set; }
        public bool Desefetivado_Estoque_Bridge { get; set; }

        /// <summary>
        /// An integer Id kept alongside the Guid Ide; both identifiers exist independently on the
        /// record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Machine name, version and MAC are recorded separately for the save, confirm,
        /// cancel-confirmation and change steps.
        /// </summary>
        public string Save_Machine_Name { get; set; }
        public string Save_Versao { get; set; }
        public string Efetivado_Machine_Name { get; set; }
        public string Efetivado_Versao { get; set; }
        public string Desefetivado_Machine_Name { get; set; }
        public string Desefetivado_Versao { get; set; }
        public Guid Transferencia__Ide { get; set; }

        public int Pedido_Filial { get; set; }
        public DateTime Pedido_Previsao { get; set; }
        public int Pedido_Numero { get; set; }
        public decimal Total_Promocao { get; set; }

        public string Save_Machine_Mac { get; set; }
        public string Efetivado_Machine_Mac { get; set; }
        public string Desefetivado_Machine_Mac { get; set; }
        public string Machine_Name_Alteracao { get; set; }
        public string Machine_Mac_Alteracao { get; set; }
        public string Contagem_Comportamento { get; set; }
        public int Status { get; set; }
        public Fuel_Abastecimento Abastecimento { get; set; }
        /// <summary>
        /// Lazy accessor: reading creates an empty Fuel_Abastecimento when none is set.
        /// </summary>
        public Guid Abastecimento__Ide
        {
            get { if (this.Abastecimento == null) this.Abastecimento = new Fuel_Abastecimento(); return Abastecimento.Ide; }
            set { if (this.Abastecimento == null) this.Abastecimento = new Fuel_Abastecimento(); this.Abastecimento.Ide = value; }
        }
        public decimal Total_Comissao { get; set; }
        public int Delivery_Status { get; set; }
        /// <summary>
        /// Delivery_Status holds the current value as an int, while this list holds past entries.
        /// The list is null until assigned.
        /// </summary>
        public List<Movimento_Delivery_Status> Delivery_Status_History { get; set; }

        public Entity.Delivery Delivery { get; set; }
        /// <summary>
        /// Lazy accessor over Delivery, following the same create-on-access rule.
        /// </summary>
        public Guid Delivery__Ide
        {
            get { if (this.Delivery == null) this.Delivery = new Delivery(); return Delivery.Ide; }
            set { if (this.Delivery == null) this.Delivery = new Delivery(); this.Delivery.Ide = value; }
        }

        public decimal vFCP { get; set; }
        public decimal vFCPST { get; set; }
        public decimal vFCPSTRet { get; set; }

        public int Liberar_Movimento { get; set; }
        public DateTime Data_Saida { get; set; }
        public string xNEmp { get; set; }
        public string xPed { get; set; }
        public string xCont { get; set; }
        public Movimento_OS Movimento_OS { get; set; }
        /// <summary>
        /// Lazy accessor over Movimento_OS. Reading it on a record with no service order leaves an
        /// empty Movimento_OS attached.
        /// </summary>
        public Guid Movimento_OS__Ide
        {
            get { if (this.Movimento_OS == null) this.Movimento_OS = new Movimento_OS(); return Movimento_OS.Ide; }
            set { if (this.Movimento_OS == null) this.Movimento_OS = new Movimento_OS(); this.Movimento_OS.Ide = value; }
        }

        /// <summary>
        /// Transport-manifest data: start and end states, related document count, cargo value, unit
        /// code and total weight.
        /// </summary>
        public string UFIniMDFe { get; set; }
        public string UFFimMDFe { get; set; }
        public int QtdeNFeRelMDFe { get; set; }
        public decimal ValorCargaMDFe { get; set; }
        public int CodUnidMedidaCargaMDFe { get; set; }
        public decimal PesoTotalCargaMDFe { get; set; }

        
        public Entity.Veiculo Veiculo { get; set; }
        /// <summary>
        /// Veiculo__Ide is the last accessor in this class that creates its object when null.
        /// </summary>
        public Guid Veiculo__Ide
        {
            get { if (this.Veiculo == null) this.Veiculo = new Veiculo(); return Veiculo.Ide; }
            set { if (this.Veiculo == null) this.Veiculo = new Veiculo(); this.Veiculo.Ide = value; }
        }
        public Entity.Romaneio Romaneio { get; set; }
        /// <summary>
        /// Unlike the accessors above, this one does not create Romaneio. Both get and set throw
        /// NullReferenceException while Romaneio is null, so Romaneio must be assigned before the
        /// Ide is read or written.
        /// </summary>
        public Guid Romaneio__Ide
        {
            get => Romaneio.Ide;
            set => Romaneio.Ide = value;
        }
        public DateTime DataAcerto { get; set; }
        public Guid TokenBridge { get; set; }
        public DateTime NotaEntradaRecebimento { get; set; }

        /// <summary>
        /// Payment-method interest and discount totals, kept apart from Total_Desconto.
        /// </summary>
        public decimal FormaPagamentoTotalJuros { get; set; }
        public decimal FormaPagamentoTotalDesconto { get; set; }

        public int IdMercos { get; set; }

        /// <summary>
        /// Referenced documents start as null, like the other lists in this class.
        /// </summary>
        public List<MovimentoDocumentoReferenciado> DocumentosReferenciados { get; set; }

        public Guid IdIfood { get; set; }
        public string ReferenceIfood { get; set; }

        public int NroPedidoCcm { get; set; }
        public bool PendenteCcmPedido { get; set; }

        public bool RetiradaLojaIfood { get; set; }

        public int SenhaPedido { get; set; }
        public bool PendenteIfood { get; set; }

        public Cidades CidadePrestacao { get; set; }
        public Guid MovimentoRelacionadoPai__Ide { get; set; }
        /// <summary>
        /// Throws NullReferenceException on get or set while CidadePrestacao is null; it does not
        /// create the object.
        /// </summary>
        public Guid CidadePrestacao__Ide
        {
            get => CidadePrestacao.Ide;
            set => CidadePrestacao.Ide = value;
        }
        public bool RetiradaLoja { get; set; }
        /// <summary>
        /// The cancellation reason is stored as a bare Guid and a bare code, with no object and no
        /// forwarding accessor.
        /// </summary>
        public Guid MotivoCancelamento__Ide { get; set; }
        public int MotivoCancelamento__Codigo { get; set; }

        public Cli_For ClienteComissionado1 { get; set; }
        /// <summary>
        /// Same non-creating pass-through: ClienteComissionado1 must be set before this Ide is read
        /// or written.
        /// </summary>
        public Guid ClienteComissionado1__Ide
        {
            get => ClienteComissionado1.Ide;
            set => ClienteComissionado1.Ide = value;
        }

        public Cli_For ClienteComissionado2 { get; set; }
        /// <summary>
        /// Depends on ClienteComissionado2 in the same way, and is separate from the first
        /// commissioned client.
        /// </summary>
        public Guid ClienteComissionado2__Ide
        {
            get => ClienteComissionado2.Ide;
            set => ClienteComissionado2.Ide = value;
        }

        public int SituacaoMovimento { get; set; }
        public bool SincronizadoScanntech { get; set; }

        /// <summary>
        /// TicketImpressoPor is a data member, but its Ide accessor below throws while the object
        /// is null, including on a record received without it.
        /// </summary>
        [DataMember]
        public Funcionario TicketImpressoPor { get; set; }
        public Guid TicketImpressoPor__Ide
        {
            get => TicketImpressoPor.Ide;
            set => TicketImpressoPor.Ide = value;
        }
        public DateTime TicketImpressoData { get; set; }

        public EnderecoPessoa EnderecoEntrega { get; set; }
        /// <summary>
        /// Reads and writes EnderecoEntrega.Ide directly, so an entry address must already be
        /// assigned.
        /// </summary>
        public Guid EntregaEndereco__Ide
        {
            get => EnderecoEntrega.Ide;
            set => EnderecoEntrega.Ide = value;
        }

        public EnderecoPessoa EnderecoCobranca { get; set; }
        /// <summary>
        /// Same requirement for EnderecoCobranca. The billing and delivery addresses are separate
        /// objects even though they share the type EnderecoPessoa.
        /// </summary>
        public Guid CobrancaEndereco__Ide
        {
            get => EnderecoCobranca.Ide;
            set => EnderecoCobranca.Ide = value;
        }

        public Cli_For_Contato Recebedor { get; set; }
        /// <summary>
        /// The property name mentions a contact receiver, but it forwards to Recebedor, which must
        /// be non-null.
        /// </summary>
        public Guid PessoaContatoRecebedor__Ide
        {
            get => Recebedor.Ide;
            set => Recebedor.Ide = value;
        }

        public string TransportadoraCep { get; set; }

        public string AutorizadoDownloadXmlNfe { get; set; }

        public decimal ValorAproximadoTributosEstadual { get; set; }
        public decimal ValorAproximadoTributosMunicipal { get; set; }

        /// <summary>
        /// A bare Guid reference with no object, like MotivoCancelamento__Ide.
        /// </summary>
        public Guid MotivoDescontoAcrescimo__Ide { get; set; }
        public bool TicketImpresso { get; set; }

        public Funcionario ConferidoPor { get; set; }
        /// <summary>
        /// Forwards to ConferidoPor without creating it, so assign the employee before setting this
        /// Ide.
        /// </summary>
        public Guid ConferidoPor__Ide
        {
            get => ConferidoPor.Ide;
            set => ConferidoPor.Ide = value;
        }
        /// <summary>
        /// Stays DateTime.MinValue until a conference is recorded.
        /// </summary>
        public DateTime DataConferencia { get; set; }
    }
    #endregion
}
