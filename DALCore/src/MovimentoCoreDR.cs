/*
 * Describes the Movimento record to the data layer as a partial DataRecord over Entity.Movimento,
 * holding one int field per column name, two fields referring to other record types, and a primary
 * key. The PK override is the only logic here: it passes the Ide field to SqlFilter to build the
 * key filter, so Ide alone identifies a row. Every column field is declared int, whatever its name
 * suggests, and as plain fields they start at zero until something sets them.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords{ 

    public partial class MovimentoCoreDR : DataRecord<Entity.Movimento> {

        /// <summary>
        /// Ide is the one field PK reads, so it must be set before the key is used; an unset Ide
        /// stays 0 and the key is built from that 0.
        /// </summary>
        public int Ide;
        public int Filial__Codigo;
        public int Sequencia;
        public int Tipo;
        public int Operacao__Codigo;
        public int Tipo_Operacao;
        /// <summary>
        /// Data is an int even though its name reads as a date, as are text-like names such as
        /// Observacao and the Transp_ fields, so none of these fields can hold a date or free text
        /// themselves; each holds only an integer for its column.
        /// </summary>
        public int Data;
        public int Cli_For__Codigo;
        public int Cli_For__Ide;
        public int Operador__Codigo;
        public int Vendedor__Codigo;
        public int Vendedor__Ide;
        public int Nota_Entrada;
        public int Nota_Entrada_Emissao;
        public int Nota_Entrada_Serie;
        public int Nota_Entrada_Modelo;
        public int Nota_Entrada_Chave_Acesso;
        public int Observacao;
        public int Ref_Interna;
        public int Tabela_Preco;
        public int Data_Alteracao;
        public int Total_Produtos;
        public int Total_Desconto;
        public int Total_Final;
        public int Base_ICMS;
        public int Valor_ICMS;
        public int Base_ICMS_ST;
        public int Valor_ICMS_ST;
        public int Valor_PIS;
        public int Valor_COFINS;
        public int Valor_Aprox_Trib;
        public int Frete_Tipo;
        /// <summary>
        /// Efetivado comes with date, user and Ide fields, and the Desefetivado, EfetivadoEstoque
        /// and EfetivadoFinanceiro groups repeat that shape; each is an independent int, so nothing
        /// here keeps the groups consistent with one another.
        /// </summary>
        public int Efetivado;
        public int Efetivado_Data;
        public int Efetivado_Por;
        public int Efetivado_Por__Ide;
        public int Desefetivado;
        public int Desefetivado_Data;
        public int Desefetivado_Por;
        public int Desefetivado_Por__Ide;
        public int NFe_Identificador;
        public int NFCe_Identificador;
        public int MDFeIdentificador;
        public int CidadeFimMDFe;
        public int Caixa__Codigo;
        public int Valor_Frete;
        public int Transportadora_ID;
        public int Transp_Por;
        public int Transp_Fisica_Juridica;
        public int Transp_CNPJ;
        public int Transp_Nome;
        public int Transp_Tipo_IE;
        public int Transp_IE;
        public int Transp_Endereco;
        public int Transp_Numero;
        public int Transp_Complemento;
        public int Transp_Bairro;
        public int Transp_Cidade;
        public int Transp_UF;
        public int Transp_Placa;
        public int Transp_Placa_UF;
        public int Transp_RNTC;
        public int Transp_Qtde;
        public int Transp_Especie;
        public int Transp_Marca;
        public int Transp_Numeracao;
        public int Peso_Liquido;
        public int Peso_Bruto;
        public int Pagamento_Frete;
        public int Valor_ICMS_Desonerado;
        public int Cupom;
        public int CCF;
        public int COO;
        public int CF_Imp_Modelo;
        public int CF_Imp_Serial;
        public int Troca_Sequencia;
        public int Valor_Seguro;
        public int Valor_Outro;
        public int Base_IPI;
        public int Valor_IPI;
        public int Base_PIS;
        public int Base_COFINS;
        public int EfetivadoEstoque;
        public int EfetivadoEstoqueData;
        public int EfetivadoEstoquePor;
        public int Efetivado_Estoque_Por__Ide;
        public int EfetivadoFinanceiro;
        public int EfetivadoFinanceiroData;
        public int EfetivadoFinanceiroPor;
        public int Efetivado_Financeiro_Por__Ide;
        public int Caixa_MovIde;
        public int Movimento_Mesa__Ide;
        public int Troca__Ide;
        public int Efetivado_Estoque_Bridge;
        public int Desefetivado_Estoque_Bridge;
        /// <summary>
        /// Id is a separate field from Ide; since PK reads only Ide, changing Id has no effect on
        /// the key filter.
        /// </summary>
        public int Id;
        public int Save_Machine_Name;
        public int Save_Versao;
        public int Efetivado_Machine_Name;
        public int Efetivado_Versao;
        public int Desefetivado_Machine_Name;
        public int Desefetivado_Versao;
        public int Transferencia__Ide;
        public int Pedido_Filial;
        public int Pedido_Previsao;
        public int Pedido_Numero;
        public int Total_Promocao;
        public int Save_Machine_Mac;
        public int Efetivado_Machine_Mac;
        public int Desefetivado_Machine_Mac;
        public int Machine_Name_Alteracao;
        public int Machine_Mac_Alteracao;
        public int Contagem_Comportamento;
        public int Status;
        public int Abastecimento__Ide;
        public int Total_Comissao;
        public int Delivery_Status;
        public int Delivery__Ide;
        public int vFCP;
        public int vFCPST;
        public int vFCPSTRet;
        public int Liberar_Movimento;
        public int Data_Saida;
        public int xNEmp;
        public int xPed;
        public int xCont;
        public int Movimento_OS__Ide;
        public int MovimentoRelacionadoPai__Ide;
        public int UFIniMDFe;
        public int UFFimMDFe;
        public int QtdeNFeRelMDFe;
        public int ValorCargaMDFe;
        public int CodUnidMedidaCargaMDFe;
        public int PesoTotalCargaMDFe;
        public int Veiculo__Ide;
        public int CFeIdentificador;
        public int Romaneio__Ide;
        public int DataAcerto;
        public int TokenBridge;
        public int NotaEntradaRecebimento;
        public int FormaPagamentoTotalJuros;
        public int FormaPagamentoTotalDesconto;
        public int IdMercos;
        public int IdIfood;
        public int ReferenceIfood;
        public int NroPedidoCcm;
        public int PendenteCcmPedido;
        public int SenhaPedido;
        public int CidadePrestacao__Ide;
        public int NFSeIdentificador;
        public int RetiradaLoja;
        public int ClienteComissionado1__Ide;
        public int ClienteComissionado2__Ide;
        public int MotivoCancelamento__Ide;
        public int MotivoCancelamento__Codigo;
        public int SituacaoMovimento;
        public int TicketImpressoData;
        public int TicketImpressoPor__Ide;
        public int SincronizadoScanntech;
        public int EntregaEndereco__Ide;
        public int CobrancaEndereco__Ide;
        public int PessoaContatoRecebedor__Ide;
        public int TransportadoraCep;
        public int AutorizadoDownloadXmlNfe;
        public int ValorAproximadoTributosEstadual;
        public int ValorAproximadoTributosMunicipal;
        public int MotivoDescontoAcrescimo__Ide;
        public int TicketImpresso;
        public int ConferidoPor__Ide;
        public int DataConferencia;

        /// <summary>
        /// A field typed as another record class rather than an int; being a reference field, it is
        /// null until assigned, so code reaching through it must set or check it first.
        /// </summary>
        public Movimento_ProdutoCoreDR Movimento_ProdutoDR;
        /// <summary>
        /// Same pattern as Movimento_ProdutoDR: a reference to a MovimentoMDFeCoreDR that stays
        /// null until assigned, with a field name that differs from its type name.
        /// </summary>
        public MovimentoMDFeCoreDR MovMDFeDR;

        /// <summary>
        /// Expression-bodied, so equalOnlyField is called again on each read of PK rather than once
        /// when the record is built. The lambda refers to this instance's Ide field, so each call
        /// is given the field itself and not a value copied earlier.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide, null);

    }

}
