/*
 * Models one line of a stock or sale movement: its product, quantity and prices, its tax amounts
 * and bases, and its cancel, print, stock-posting and machine stamps. The short Tipo string is
 * compared with the Description letters of the nested TIPO enum, and that comparison steers many
 * computed members, from which lines count as active to what the item labels display. Add-ons,
 * combination parts and kit items sit in their own lists on the parent, while getRelacionados and
 * its siblings search a given Movimento for lines whose Relacionado__Ide points back at this one.
 * Amounts are stored fields filled by callers; the get-prefixed members derive unit values,
 * percentages, tax bases, XML group tags and display strings from them on each read. Several flat
 * key properties create a missing Filial, grade, Funcionario or other object when read or written,
 * so even their getters can change the line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Util;
using Entity.Enumerators;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Two serialization schemes apply: [DataContract] limits DataContractSerializer to the
    /// [DataMember] members, such as Ide, Tipo, Produto, Valor_Total, Desc_Valor and the child
    /// lists, while [Serializable] lets field-based formatters take every field not marked
    /// NonSerialized.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Movimento_Produto : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Message text for callers that refuse to work on a cancelled line; nothing in this class
        /// throws it.
        /// </summary>
        public const string EXCEPTION_MOVIMENTO_PRODUTO_CANCELADO = "Este item está cancelado";

        //Static
        public static int CasasDecimaisValorUnit = 10;

        //Instancias
        [DataMember]
        public Guid Ide { get; set; }
        /// <summary>
        /// Holds the line's status as a short string, normally the Description letter of a TIPO
        /// member, "S" for SAIDA or "C" for CANCELADO. The constructor starts it empty, so a new
        /// line matches none of isSaida, isCancelado, isKit or the display checks until a caller
        /// sets it.
        /// </summary>
        [DataMember]
        public String Tipo { get; set; }
        public Filial Filial { get; set; }
        /// <summary>
        /// Flat key over Filial: reading or writing it first creates an empty Filial when none is
        /// set, so even the getter can replace a null Filial with a new object. Produto__Codigo,
        /// Tabela_Preco__Ide, Vendedor__Codigo, Delivery__Ide, Movimento_Origem__Ide and the
        /// cancel-operator keys follow the same pattern.
        /// </summary>
        public int Filial__Codigo
        {
            get
            {
                if (Filial == null) Filial = new Filial();
                return Filial.Codigo;
            }
            set
            {
                if (Filial == null) Filial = new Filial();
                Filial.Codigo = value;
            }
        }

        public int Sequencia { get; set; }
        /// <summary>
        /// Key of the parent Movimento; it stays Guid.Empty from the constructor until a caller
        /// links the line.
        /// </summary>
        public Guid Movimento__Ide { get; set; }
        /// <summary>
        /// Line number printed as "#Linha" in the labels built by getQtde_strToGourmet.
        /// </summary>
        public Int32 Linha { get; set; }

        /// <summary>
        /// The product this line moves. Many members dereference it without a null check, among
        /// them Produto__Ide, Produto__Tipo, the grade keys and the mask and name getters, so it
        /// has to stay non-null; the constructor assigns a new Produto.
        /// </summary>
        [DataMember]
        public Produto Produto { get; set; }
        /// <summary>
        /// Creates an empty Produto when none is set, unlike Produto__Ide and Produto__Tipo, which
        /// read Produto directly.
        /// </summary>
        public String Produto__Codigo
        {
            get
            {
                if (Produto == null) Produto = new Produto();
                return Produto.Codigo;
            }
            set
            {
                if (Produto == null) Produto = new Produto();
                Produto.Codigo = value;
            }
        }
        public Guid Produto__Ide
        {
            get { return Produto.Ide; }
            set { Produto.Ide = value; }
        }

        /// <summary>
        /// Quantity of the line. A plain assignment recomputes nothing: calcAnaliseLucro sets
        /// Valor_Total to Qtde times Valor_Unit, and recalculaValoresByNewQtde scales stored
        /// amounts to a new quantity. It can turn negative when setContagemDigitado writes a stock
        /// adjustment.
        /// </summary>
        public decimal Qtde { get; set; }
        public decimal Valor_Unit { get; set; }
        [DataMember]
        public decimal Valor_Total { get; set; }
        /// <summary>
        /// Manual discount amount for the whole line. getValorDescontoTotal adds Valor_Promocao and
        /// FormaPagamentoDesconto to it, and Desc_Perc, Total_Liquido, the tax bases and the profit
        /// getters use that sum, while getDescontoUnitario and getValorTotalMenosDesconto use this
        /// field alone.
        /// </summary>
        [DataMember]
        public decimal Desc_Valor { get; set; }
        /// <summary>
        /// Final line amount as stored; calcAnaliseLucro, ajustePrecos_ImportXML and
        /// resetValorUnitarioParaUmCentavo each compute it their own way, and getValor_Unit_Final
        /// divides it by getQtde.
        /// </summary>
        public decimal Valor_Final { get; set; }
        public decimal Base_ICMS { get; set; }
        public decimal Valor_ICMS { get; set; }
        public decimal Base_ICMS_ST { get; set; }
        public decimal Valor_ICMS_ST { get; set; }
        public decimal Valor_PIS { get; set; }
        public decimal Valor_COFINS { get; set; }
        public decimal Valor_Aprox_Trib { get; set; }
        /// <summary>
        /// ICMS situation code kept as a string; whenever CSOSN is filled, getCSOorCST,
        /// getCstOrCsosn and getICMS_CST_Tag_Grupo use CSOSN instead of this field.
        /// </summary>
        public String ICMS_CST { get; set; }
        public String PIS_COFINS_ST { get; set; }
        /// <summary>
        /// Operation code as an integer; getCfopCorrigido moves a code below 5000 up by 4000 for
        /// any line that is not ENTRADA.
        /// </summary>
        public int CFOP { get; set; }
        public int CFOP_Original { get; set; }
        /// <summary>
        /// Cost for the whole quantity, not per unit: getCusto_Unit divides it by Qtde and the
        /// profit getters subtract it from the net amount.
        /// </summary>
        public decimal Total_Custo { get; set; }
        //Campos usados na Base de Calculo ICMS
        public decimal ICMS_Perc { get; set; }
        public decimal Perc_Cred_ICMS { get; set; }
        /// <summary>
        /// An explicit ICMS credit; when positive, getValorCreditoIcmsForSintegra returns it
        /// instead of deriving one from Base_ICMS.
        /// </summary>
        public decimal Valor_Cred_ICMS { get; set; }
        public decimal ICMS_BCST_MVA { get; set; }
        public decimal ICMS_Perc_ST { get; set; }
        /// <summary>
        /// Freight, insurance and other charges are line totals. getFrete_Perc, getSeguro_Perc and
        /// getOutro_Perc turn them into percentages of Valor_Total, which Valor_Final_Unitario then
        /// applies back to Valor_Unit.
        /// </summary>
        public decimal Valor_Frete { get; set; }
        public decimal Valor_Seguro { get; set; }
        public decimal Valor_Outro { get; set; }
        public decimal Base_IPI { get; set; }
        public decimal Valor_IPI { get; set; }
        public decimal Base_PIS { get; set; }
        public decimal Base_COFINS { get; set; }
        /// <summary>
        /// Reads and writes Produto.Tipo directly, with no empty-object fallback, so it needs
        /// Produto to be set first.
        /// </summary>
        public String Produto__Tipo
        {
            get { return Produto.Tipo; }
            set { Produto.Tipo = value; }
        }
        /// <summary>
        /// Creates an empty SelectedGrade on the product when none is set before reading or writing
        /// its code. The constructor calls this setter before Produto__Tamanho, Produto__Cor and
        /// ProdutoGrade__Ide, and those rely on the grade it creates.
        /// </summary>
        public String Produto__Codigo_Grade
        {
            get
            {
                if (Produto.SelectedGrade == null)
                    Produto.SelectedGrade = new ProdutoGrade();
                return Produto.SelectedGrade.Codigo;
            }
            set
            {
                if (Produto.SelectedGrade == null)
                    Produto.SelectedGrade = new ProdutoGrade();
                Produto.SelectedGrade.Codigo = value;
            }
        }
        /// <summary>
        /// When a grade exists but has no Tamanho, an empty Tamanho is created first so its code
        /// can be read or set.
        /// </summary>
        public Int32 Produto__Tamanho
        {
            get
            {
                if (Produto.SelectedGrade == null)
                    Produto.SelectedGrade = new ProdutoGrade();
                else if (Produto.SelectedGrade.Tamanho == null)
                    Produto.SelectedGrade.Tamanho = new Tamanho();
                return Produto.SelectedGrade.Tamanho.Codigo;
            }
            set
            {
                if (Produto.SelectedGrade == null)
                    Produto.SelectedGrade = new ProdutoGrade();
                else if (Produto.SelectedGrade.Tamanho == null)
                    Produto.SelectedGrade.Tamanho = new Tamanho();
                Produto.SelectedGrade.Tamanho.Codigo = value;
            }
        }
        /// <summary>
        /// Same pattern as Produto__Tamanho, applied to the grade's Cor.
        /// </summary>
        public Int32 Produto__Cor
        {
            get
            {
                if (Produto.SelectedGrade == null)
                    Produto.SelectedGrade = new ProdutoGrade();
                else if (Produto.SelectedGrade.Cor == null)
                    Produto.SelectedGrade.Cor = new Cor();
                return Produto.SelectedGrade.Cor.Codigo;
            }
            set
            {
                if (Produto.SelectedGrade == null)
                    Produto.SelectedGrade = new ProdutoGrade();
                else if (Produto.SelectedGrade.Cor == null)
                    Produto.SelectedGrade.Cor = new Cor();
                Produto.SelectedGrade.Cor.Codigo = value;
            }
        }
        /// <summary>
        /// Commission amount filled by calcComissao; while SomaComissao is set it is also added
        /// into getValorOutro and, spread per unit, into getValor_UnitToNFCe.
        /// </summary>
        [DataMember]
        public decimal Comissao { get; set; }
        /// <summary>
        /// Free text attached to the item: it is appended to the display names, it keeps a line out
        /// of grouping in isEnabelForAgrupado, and it closes the getInfAdProd text.
        /// </summary>
        [DataMember]
        public String Complemento { get; set; }
        public ProdutoComposicao Composicao { get; set; }

        //Partilha ICMS - Trata Emenda 49 - ICMS Difal
        public decimal vBCUFDest { get; set; }
        public decimal vBCFCPUFDest { get; set; }
        public decimal pFCPUFDest { get; set; }
        /// <summary>
        /// A positive pICMSUFDest on a line flagged AlteradoXml makes checkExigeGrupoPartilhaICMS
        /// true whatever the model and CST.
        /// </summary>
        public decimal pICMSUFDest { get; set; }
        public decimal pICMSInter { get; set; }
        public decimal pICMSInterPart { get; set; }
        public decimal vFCPUFDest { get; set; }
        public decimal vICMSUFDest { get; set; }
        public decimal vICMSUFRemet { get; set; }

        /// <summary>
        /// Ide of the parent line this one belongs to, Guid.Empty for a top-level line.
        /// getRelacionados, getInsumos, getCombinacoesRelacionados and isEnabelForAgrupado search a
        /// movement's lines by this key.
        /// </summary>
        public Guid Relacionado__Ide { get; set; }

        //Tabela de Preco
        public TabelaPreco Tabela_Preco { get; set; }
        /// <summary>
        /// Lazy like the other flat keys; getValor_UnitByTabela and Tabela_Preco__Nome read
        /// Tabela_Preco directly, so they depend on the object the constructor creates.
        /// </summary>
        public Guid Tabela_Preco__Ide
        {
            get
            {
                if (Tabela_Preco == null)
                    Tabela_Preco = new TabelaPreco();
                return Tabela_Preco.Ide;
            }
            set
            {
                if (Tabela_Preco == null)
                    Tabela_Preco = new TabelaPreco();
                Tabela_Preco.Ide = value;
            }
        }

        //Vendedor
        public Funcionario Vendedor { get; set; }
        /// <summary>
        /// Creates an empty Funcionario when Vendedor is null; getPercComissaoByProdutoTipo reads
        /// Vendedor directly and needs it present.
        /// </summary>
        public int Vendedor__Codigo
        {
            get
            {
                if (Vendedor == null)
                    Vendedor = new Funcionario();
                return Vendedor.Codigo;
            }
            set
            {
                if (Vendedor == null)
                    Vendedor = new Funcionario();
                Vendedor.Codigo = value;
            }
        }

        //Comissao
        public bool SomaComissao { get; set; }


        //Cancelamento
        public DateTime Cancelado_Data { get; set; }
        public Funcionario Cancelado_FuncionarioObj { get; set; }
        /// <summary>
        /// Code of the operator who cancelled the line, through the same lazy Funcionario;
        /// setCancelar replaces the whole object and undoCancelar resets it to an empty one.
        /// </summary>
        public int Cancelado_Funcionario
        {
            get
            {
                if (Cancelado_FuncionarioObj == null)
                    Cancelado_FuncionarioObj = new Funcionario();
                return Cancelado_FuncionarioObj.Codigo;
            }
            set
            {
                if (Cancelado_FuncionarioObj == null)
                    Cancelado_FuncionarioObj = new Funcionario();
                Cancelado_FuncionarioObj.Codigo = value;
            }
        }
        public String Cancelado_Comentario { get; set; }

        //Campos de registro de salvamento do Produto
        public String Save_Machine_Name { get; set; }
        public String Save_Versao { get; set; }

        //ID
        public int Id { get; set; }

        // Impressao Cozinha
        public DateTime Impressao_Data { get; set; }
        /// <summary>
        /// Impressao_Data keeps the year 1900 from the constructor until a print is recorded;
        /// getQtde_strToGourmet adds "(imp)" to the label as soon as the year differs from 1900.
        /// </summary>
        public int Impressao_Por { get; set; }

        //Tipo Adicional
        [DataMember]
        public int Adicional__Tipo { get; set; }

        //Adicionais
        [DataMember]
        public List<Movimento_Produto> Adicionais { get; set; }

        //Filial do Pedido
        public int Pedido_Filial { get; set; }

        //Campo utilizado para evitar carregar varias vezes os dados do produto
        [NotMapped]
        public bool ProdutoCarregado { get; set; }

        /// <summary>
        /// Raised only by the getQtde_Caixas_Com setter; the other properties are plain
        /// auto-properties and notify nothing. NonSerialized keeps subscribers out of field-based
        /// serialization of the line.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        //Valor promocao
        [DataMember]
        public decimal Valor_Promocao { get; set; }

        //Calcula Comissao
        public bool Calcula_Comissao { get; set; }

        //Campo para controle de MachineMac na Gravacao do Produto
        public string Save_Machine_Mac { get; set; }

        //Libera Movimento
        public int Liberar_Movimento { get; set; }

        //Campo para validar se o movimento não é duplicado dentro do banco
        public string Machine_Name_Alteracao { get; set; }
        public string Machine_Mac_Alteracao { get; set; }
        /// <summary>
        /// Stock on hand when a count is made; setContagemDigitado subtracts it from the typed
        /// count to get the adjustment quantity.
        /// </summary>
        public decimal Qtde_Estoque_Atual { get; set; }

        //Fundo de Combate a Pobreza
        public decimal vBCFCP { get; set; }
        public decimal pFCP { get; set; }
        public decimal vFCP { get; set; }
        public decimal vBCFCPST { get; set; }
        public decimal pFCPST { get; set; }
        public decimal vFCPST { get; set; }
        public decimal vBCFCPSTRet { get; set; }
        public decimal pFCPSTRet { get; set; }
        public decimal vFCPSTRet { get; set; }
        public int CodEnqIPI { get; set; }
        public decimal Base_ICMS_ST_Ret { get; set; }
        public decimal Valor_ICMS_ST_Ret { get; set; }
        public decimal ICMS_Perc_ST_Ret { get; set; }
        public string IPI_CST { get; set; }
        public string PIS_CST { get; set; }
        public string COFINS_CST { get; set; }
        public decimal PIS_Perc { get; set; }
        public decimal COFINS_Perc { get; set; }
        /// <summary>
        /// Merchandise origin of this line, NACIONAL from the constructor. getCstOrCsosnForSintegra
        /// prefixes it to a short CST, while getCSOorCST uses the product's Origem_Mercadoria
        /// instead.
        /// </summary>
        public int Origem_Mercadoria { get; set; }
        public string CSOSN { get; set; }
        public int modBC { get; set; }
        public int modBCST { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pRedBCST { get; set; }
        public string xPed { get; set; }
        /// <summary>
        /// Exempted ICMS amount; getTotal_Com_Impostos subtracts it while DiminuirIcmsDesonerado is
        /// true, and getInfAdProd prints it when positive.
        /// </summary>
        public decimal vICMSDeson { get; set; }
        public int motDesICMS { get; set; }
        public decimal vICMSOp { get; set; }
        public decimal pDif { get; set; }
        public decimal vICMSDif { get; set; }
        public decimal ICMS_BC_MVA { get; set; }
        public decimal Base_ICMS_ST_Ret_UF_Dest { get; set; }
        public decimal Valor_ICMS_ST_Ret_UF_Dest { get; set; }
        public decimal ICMS_Perc_ST_Ret_UF_Dest { get; set; }
        public string DctfNatRecPIS { get; set; }
        public string DctfNatRecCofins { get; set; }
        /// <summary>
        /// Quantity typed during a stock count; setContagemDigitado replaces or accumulates it and
        /// derives Qtde from it, and setCancelar resets it to 0.
        /// </summary>
        public decimal Contagem_Digitado { get; set; }

        //Empresa Entrega
        public Delivery Delivery { get; set; }
        public Guid Delivery__Ide
        {
            get
            {
                if (this.Delivery == null) this.Delivery = new Delivery();
                return this.Delivery.Ide;
            }
            set
            {
                if (this.Delivery == null) this.Delivery = new Delivery();
                this.Delivery.Ide = value;
            }
        }

        //Vendedor
        public Guid Vendedor__Ide
        {
            get
            {
                if (Vendedor == null)
                    Vendedor = new Funcionario();
                return Vendedor.Ide;
            }
            set
            {
                if (Vendedor == null)
                    Vendedor = new Funcionario();
                Vendedor.Ide = value;
            }
        }
        //Cancelamento
        public Guid Cancelado_Funcionario__Ide
        {
            get
            {
                if (Cancelado_FuncionarioObj == null)
                    Cancelado_FuncionarioObj = new Funcionario();
                return Cancelado_FuncionarioObj.Ide;
            }
            set
            {
                if (Cancelado_FuncionarioObj == null)
                    Cancelado_FuncionarioObj = new Funcionario();
                Cancelado_FuncionarioObj.Ide = value;
            }
        }

        //Movimento Mesa (Transferência)
        [DataMember]
        public Movimento Movimento_Origem { get; set; }
        /// <summary>
        /// Ide of the movement a transferred line came from, over a lazily created Movimento.
        /// getQtde_strToGourmet reads this getter, so building that label creates an empty
        /// Movimento_Origem when none is set.
        /// </summary>
        public Guid Movimento_Origem__Ide
        {
            get
            {
                if (Movimento_Origem == null)
                    Movimento_Origem = new Movimento();
                return Movimento_Origem.Ide;
            }
            set
            {
                if (Movimento_Origem == null)
                    Movimento_Origem = new Movimento();
                Movimento_Origem.Ide = value;
            }
        }


        //Data Movimento
        public DateTime Data_Lancamento { get; set; }

        //Combinacoes
        [DataMember]
        public List<Movimento_Produto> Combinacoes { get; set; }

        /// <summary>
        /// Status codes for Tipo. The first members carry their own char values; the later ones are
        /// aliases that reuse an earlier value, so several names share one enum value and
        /// Enum.ToString may return any of them. Most code turns a member into Tipo through its
        /// Description text, but undoCancelar uses the char value, where SAIDA = 'S' gives "S".
        /// </summary>
        public enum TIPO
        {
            [System.ComponentModel.Description("E")]
            ENTRADA = 'E',
            [System.ComponentModel.Description("I")]
            INDUSTRIA = 'I',
            [System.ComponentModel.Description("S")]
            SAIDA = 'S',
            [System.ComponentModel.Description("P")]
            PERDA = 'P',
            [System.ComponentModel.Description("C")]
            CANCELADO = 'C',
            [System.ComponentModel.Description("A")]
            ADICIONAL = 'A',
            [System.ComponentModel.Description("D")]
            INDUSTRIA_CANCELADO = 'D',
            [System.ComponentModel.Description("M")]
            MOVIDO = 'M',
            [System.ComponentModel.Description("L")]
            INDUSTRIA_MOVIDO = 'L',
            [System.ComponentModel.Description("O")]
            ADICIONAL_CANCELADO = 'O',
            [System.ComponentModel.Description("N")]
            ADICIONAL_MOVIDO = 'N',
            [System.ComponentModel.Description("T")]
            ENTRADA_ESTORNADO = 'T',
            [System.ComponentModel.Description("B")]
            SAIDA_BAIXA_MANUAL = 'B',
            [System.ComponentModel.Description("K")]
            COMBINADO = 'K',
            [System.ComponentModel.Description("Q")]
            COMBINADO_CANCELADO = 'Q',
            [System.ComponentModel.Description("Y")]
            COMBINADO_MOVIDO = 'Y',
            [System.ComponentModel.Description("J")]
            KIT = 'J',
            [System.ComponentModel.Description("X")]
            KIT_CANCELADO = 'X',
            [System.ComponentModel.Description("W")]
            KIT_MOVIDO = 'W',
            [System.ComponentModel.Description("B")]
            BUG_EXCEPTION = 'B',

            /******Tipos do Movimento de Acerto de Estoque*****/
            [System.ComponentModel.Description("R")]
            MedicaoEmprestimo = 'R',
            [System.ComponentModel.Description("V")]
            ConferenciaEntrada = 'V',
            [System.ComponentModel.Description("U")]
            ConferenciaSaida = 'U',
            [System.ComponentModel.Description("K")]
            CanceladoConferenciaEntrada = 'K',
            [System.ComponentModel.Description("F")]
            CanceladoConferenciaSaida = 'F',
            // Letter codes and the item spellings used by the sale screens.
            [System.ComponentModel.Description("S")] S = SAIDA,
            [System.ComponentModel.Description("S")] ITEM = SAIDA,
            [System.ComponentModel.Description("S")] PRODUCTS = SAIDA,
            [System.ComponentModel.Description("C")] C = CANCELADO,
            // The PDV's name for an item the operator cancels.
            [System.ComponentModel.Description("C")] CANCELADO_OPERADOR = CANCELADO,
            /// <summary>
            /// Each alias repeats its target's Description letter, so whichever member name a
            /// description lookup resolves for the shared value, it yields the same Tipo string.
            /// </summary>
            [System.ComponentModel.Description("S")]
            VENDA = SAIDA,
            [System.ComponentModel.Description("S")]
            Venda = SAIDA,
            [System.ComponentModel.Description("S")]
            VENDA_NORMAL = SAIDA,
            [System.ComponentModel.Description("S")]
            VENDA_CONSUMIDOR = SAIDA,
            [System.ComponentModel.Description("S")]
            VENDA_PRODUTO = SAIDA,
            [System.ComponentModel.Description("S")]
            Saida = SAIDA,
            [System.ComponentModel.Description("S")]
            SAIDA_MERCADORIA = SAIDA,
            [System.ComponentModel.Description("S")]
            PRODUTO = SAIDA,
            [System.ComponentModel.Description("S")]
            MATERIAL = SAIDA,
            [System.ComponentModel.Description("S")]
            Venda_Composicao = SAIDA,
            [System.ComponentModel.Description("S")]
            PEDIDO_VENDA = SAIDA,
            [System.ComponentModel.Description("S")]
            MEMORIA = SAIDA,
            [System.ComponentModel.Description("S")]
            MANUAL_FISCAL = SAIDA,
            [System.ComponentModel.Description("S")]
            TRANSFERENCIA = SAIDA,
            [System.ComponentModel.Description("S")]
            Entrada_Saida = SAIDA,
            [System.ComponentModel.Description("E")]
            E = ENTRADA,
            [System.ComponentModel.Description("E")]
            Entrada = ENTRADA,
            [System.ComponentModel.Description("E")]
            ENTRADA_MERCADORIA_PARA_INDUSTRIALIZACAO_RETORNANDO = ENTRADA,
            [System.ComponentModel.Description("E")]
            DEVOLUCAO = ENTRADA,
            [System.ComponentModel.Description("R")]
            MedicaoReal = MedicaoEmprestimo,
            [System.ComponentModel.Description("C")] Cancelado = CANCELADO,
            [System.ComponentModel.Description("C")] Cancelada = CANCELADO,
            [System.ComponentModel.Description("C")] ITEM_CANCELADO = CANCELADO,
            [System.ComponentModel.Description("S")] Itens = SAIDA,
            [System.ComponentModel.Description("S")] Normal = SAIDA,
            [System.ComponentModel.Description("A")] A = ADICIONAL,
            [System.ComponentModel.Description("D")] D = INDUSTRIA_CANCELADO,
            [System.ComponentModel.Description("K")] K = COMBINADO,
            [System.ComponentModel.Description("L")] L = INDUSTRIA_MOVIDO,
            [System.ComponentModel.Description("M")] M = MOVIDO,
            [System.ComponentModel.Description("N")] N = ADICIONAL_MOVIDO,
            [System.ComponentModel.Description("O")] O = ADICIONAL_CANCELADO,
            [System.ComponentModel.Description("Q")] Q = COMBINADO_CANCELADO,
            [System.ComponentModel.Description("Y")] Y = COMBINADO_MOVIDO,
            [System.ComponentModel.Description("J")] ITEM_KIT = KIT,
            [System.ComponentModel.Description("K")] COMBINACAO = COMBINADO,
            [System.ComponentModel.Description("C")] ORC_CANCELADO = CANCELADO,
            // No system bonus or discount lines in this model: they are plain sale lines, cancelled or returned ones cancelled lines.
            [System.ComponentModel.Description("C")] CANCELAMENTO = CANCELADO,
            [System.ComponentModel.Description("C")] DEVOLVIDO = CANCELADO,
            [System.ComponentModel.Description("S")] ATIVO = SAIDA,
            [System.ComponentModel.Description("S")] BONIFICACAO_SISTEMA = SAIDA,
            [System.ComponentModel.Description("S")] DESCONTO_SISTEMA = SAIDA,
            [System.ComponentModel.Description("S")] BONIFICACAO_DIGITADA = SAIDA,
            [System.ComponentModel.Description("C")] BONIFICACAO_SISTEMA_CANCELADO = CANCELADO,
            [System.ComponentModel.Description("C")] BONIFICACAO_SISTEMA_DEVOLVIDO = CANCELADO,
            [System.ComponentModel.Description("C")] DESCONTO_SISTEMA_CANCELADO = CANCELADO,
            [System.ComponentModel.Description("C")] DESCONTO_SISTEMA_DEVOLVIDO = CANCELADO,
            [System.ComponentModel.Description("K")] ITEM_INSUMO_COMBINADO = COMBINADO,
            [System.ComponentModel.Description("S")] ITEM_INSUMO = SAIDA,
            [System.ComponentModel.Description("S")] Produto = PRODUTO,
            [System.ComponentModel.Description("I")] PRODUCAO = INDUSTRIA,
            [System.ComponentModel.Description("S")] SERVICO = SAIDA,
            // Sale lines launched by iFood, the Mercos order import and the transfer notes of a romaneio.
            [System.ComponentModel.Description("S")] FOOD_DELIVERY = SAIDA,
            [System.ComponentModel.Description("S")] VENDA_CONSUMO = SAIDA,
            [System.ComponentModel.Description("S")] NotaFiscalDeTransferenciaSaida = SAIDA,
            [System.ComponentModel.Description("E")] NotaFiscalDeTransferenciaEntrada = ENTRADA,
            // Kit children and ingredient lines ('I', as adicionaInsumos stores them).
            [System.ComponentModel.Description("J")] Adicional_Kit = KIT,
            // The PDV's sale lines (a line launched with a discount or surcharge, a line added from the product search).
            [System.ComponentModel.Description("S")] Pedido = SAIDA,
            [System.ComponentModel.Description("S")] ALMOXARIFADO_SUCATA = SAIDA,
            [System.ComponentModel.Description("I")] INSUMO = INDUSTRIA,
            // Reasons handed to cancelaItem/setCancelar: the line is stored as cancelled.
            [System.ComponentModel.Description("C")] COUVERT_CANCELADO = CANCELADO,
            [System.ComponentModel.Description("C")] DESMEMBRAMENTO = CANCELADO,
            [System.ComponentModel.Description("C")] EXCLUIDO_MANUALMENTE = CANCELADO,
            [System.ComponentModel.Description("C")] EXCLUSAO_INTERNA = CANCELADO,
            [System.ComponentModel.Description("C")] Cancelado_Motivo = CANCELADO,
            // Gourmet's names of a combination's and a kit's child lines.
            [System.ComponentModel.Description("K")] Combinado = COMBINADO,
            [System.ComponentModel.Description("J")] KitItem = KIT,
            // Lines included or removed during a stock conference.
            [System.ComponentModel.Description("V")] EntradaIncluida = ConferenciaEntrada,
            [System.ComponentModel.Description("U")] SaidaIncluida = ConferenciaSaida,
            [System.ComponentModel.Description("K")] EntradaExcluida = CanceladoConferenciaEntrada,
            [System.ComponentModel.Description("F")] SaidaExcluida = CanceladoConferenciaSaida,
            // Codes that nothing in this model creates: they only keep such lines out of a list, so each has a value of its own.
            [System.ComponentModel.Description("ENTR_DEV_TROC")] ENTR_DEV_TROC = 1,
            [System.ComponentModel.Description("INCLUIDO_REMOTAMENTE")] INCLUIDO_REMOTAMENTE = 2,
            [System.ComponentModel.Description("IFT")] IFT = 3,
            [System.ComponentModel.Description("IFV")] IFV = 4,
            [System.ComponentModel.Description("IRT")] IRT = 5,
            [System.ComponentModel.Description("IRV")] IRV = 6,
            [System.ComponentModel.Description("IDT")] IDT = 7,
            [System.ComponentModel.Description("CombinadoPrincipal")] CombinadoPrincipal = 8,
            [System.ComponentModel.Description("MovimentoDesmembrado")] MovimentoDesmembrado = 9,
            // MibeVio's sale window: an item the user adds is a sale item; the exchange cancels an item as a plain cancel.
            [System.ComponentModel.Description("S")] USUARIO = SAIDA, [System.ComponentModel.Description("C")] OTHERS = CANCELADO,
            // The stock windows: an item removed from a count, the items an imported XML brings into an entry.
            [System.ComponentModel.Description("C")] COD_EXCLU_PRODUTO = CANCELADO,
            [System.ComponentModel.Description("E")] ENTRADA_SAIDA = ENTRADA
        }

        /// <summary>
        /// Each member's value equals the code at the start of its Description, so getCod_Cont_PIS
        /// and getCod_Cont_COFINS return the code itself by casting the member to int; COD_51 gives
        /// 51.
        /// </summary>
        public enum COD_CONT_SOCIAL_APURADA
        {
            [System.ComponentModel.Description("01 - Contribuição não-cumulativa apurada a alíquota básica")]
            COD_01 = 1,
            [System.ComponentModel.Description("02 - Contribuição não-cumulativa apurada a alíquotas diferenciadas")]
            COD_02 = 2,
            [System.ComponentModel.Description("03 - Contribuição não-cumulativa apurada a alíquota por unidade de medida de produto")]
            COD_03 = 3,
            [System.ComponentModel.Description("04 - Contribuição não-cumulativa apurada a alíquota básica – Atividade Imobiliária")]
            COD_04 = 4,
            [System.ComponentModel.Description("31 - Contribuição apurada por substituição tributária")]
            COD_31 = 31,
            [System.ComponentModel.Description("32 - Contribuição apurada por substituição tributária – Vendas à Zona Franca de Manaus")]
            COD_32 = 32,
            [System.ComponentModel.Description("51 - Contribuição cumulativa apurada a alíquota básica")]
            COD_51 = 51,
            [System.ComponentModel.Description("52 - Contribuição cumulativa apurada a alíquotas diferenciadas")]
            COD_52 = 52,
            [System.ComponentModel.Description("53 - Contribuição cumulativa apurada a alíquota por unidade de medida de produto")]
            COD_53 = 53,
            [System.ComponentModel.Description("54 - Contribuição cumulativa apurada a alíquota básica – Atividade Imobiliária")]
            COD_54 = 54,
            [System.ComponentModel.Description("70 - Contribuição apurada da Atividade Imobiliária - RET")]
            COD_70 = 70,
            [System.ComponentModel.Description("71 - Contribuição apurada de SCP – Incidência Não Cumulativa")]
            COD_71 = 71,
            [System.ComponentModel.Description("72 - Contribuição apurada de SCP – Incidência Cumulativa")]
            COD_72 = 72,
            [System.ComponentModel.Description("99 - Contribuição para o PIS/Pasep – Folha de Salários")]
            COD_99 = 99
        }

        //Pedido do XML
        public string CodigoPedidoXml { get; set; }
        public string nItemPed { get; set; }

        /// <summary>
        /// Defaults to true in the constructor; while true, getValorICMSDesonerado returns
        /// vICMSDeson and getTotal_Com_Impostos subtracts it.
        /// </summary>
        public bool DiminuirIcmsDesonerado { get; set; }

        //ICMS Efetivo
        public decimal IcmsEfetivoPercRedBc { get; set; }
        public decimal IcmsEfetivoBc { get; set; }
        public decimal IcmsEfetivoPerc { get; set; }
        public decimal IcmsEfetivoValor { get; set; }

        public DateTime DataAcerto { get; set; }

        /// <summary>
        /// Serve para fazer a contagem de quanto existe pendente na devolução e somente é preenchido no MedicaoEmprestimo.
        /// </summary>
        public decimal EmprestimoTotalPendente { get; set; }
        /// <summary>
        /// Quantity converted by a factor; getQtdeOuQtdeViaFator falls back to Qtde while it is 0.
        /// </summary>
        public decimal QtdeConvertida { get; set; }

        /// <summary>
        /// Caso for preenchido False chama o repositorio do Web Service para pegar o novo Xml
        /// </summary>
        public bool AlteradoXml { get; set; }
        public Guid AlteradoXmlPor { get; set; }
        /// <summary>
        /// setSaveProperties copies Login.get.TokenBridge here only while this is still empty, so
        /// the first token stays.
        /// </summary>
        public Guid TokenBridge { get; set; }

        public Guid MotivoCancelamento__Ide { get; set; }
        public string NatRecPisCofins { get; set; }
        /// <summary>
        /// Payment-method surcharge and discount spread onto the line: the surcharge joins
        /// Valor_Outro in getValorOutro and the tax bases, the discount joins
        /// getValorDescontoTotal.
        /// </summary>
        public decimal FormaPagamentoJuros { get; set; }
        public decimal FormaPagamentoDesconto { get; set; }
        public int IdMercos { get; set; }

        //Promocao
        public ProdutoPromocao ProdutoPromocao { get; set; }
        /// <summary>
        /// Reads and writes ProdutoPromocao directly, so it needs the ProdutoPromocao the
        /// constructor creates.
        /// </summary>
        public Guid ProdutoPromocao__Ide
        {
            get { return this.ProdutoPromocao.Ide; }
            set { this.ProdutoPromocao.Ide = value; }
        }

        //ISS
        public int IssCst { get; set; }
        public int IssExigibilidade { get; set; }
        /// <summary>
        /// Switch for every get...RetidoValor method: while false they all return 0, and so does
        /// getTotalRetidoValor.
        /// </summary>
        public bool IssRetido { get; set; }
        public decimal IssPerc { get; set; }
        public decimal IssValor { get; set; }
        public string IssProcessoSuspensao { get; set; }
        public int IssCodigoDeducao { get; set; }
        public string IssDeducao { get; set; }
        public decimal IssPisPerc { get; set; }
        public decimal IssCofinsPerc { get; set; }
        public decimal IssInssPerc { get; set; }
        public decimal IssIrPerc { get; set; }
        public decimal IssCsllPerc { get; set; }
        public decimal IssCppPerc { get; set; }
        public decimal IssOutrasPerc { get; set; }
        public decimal IssPisValor { get; set; }
        public decimal IssCofinsValor { get; set; }
        public decimal IssInssValor { get; set; }
        public decimal IssIrValor { get; set; }
        public decimal IssCsllValor { get; set; }
        public decimal IssCppValor { get; set; }
        public decimal IssOutrasValor { get; set; }

        public decimal CustoMedio { get; set; }
        /// <summary>
        /// Amounts for the two commissioned clients, computed by calcComissaoComissionado from
        /// ClienteComissionado1 and ClienteComissionado2 and summed by
        /// incrementarValoresAoItemJaAdicionado.
        /// </summary>
        public decimal ValorComissaoComissionado1 { get; set; }
        public decimal ValorComissaoComissionado2 { get; set; }
        /// <summary>
        /// Link to a movement generated from this line; hasMovimentoGerado turns true once it is no
        /// longer empty.
        /// </summary>
        public Guid MovimentoRelacionado__Ide { get; set; }
        /// <summary>
        /// No fallback here: it needs Produto.SelectedGrade to exist, and isMesmoItemCompativel
        /// reads it on both lines it compares.
        /// </summary>
        public Guid ProdutoGrade__Ide
        {
            get { return this.Produto.SelectedGrade.Ide; }
            set { this.Produto.SelectedGrade.Ide = value; }
        }
        /// <summary>
        /// DIFAL and ICMS anticipation amounts are added to unit prices as stored, without dividing
        /// by the quantity, in Valor_Final_Unitario when AdicionarDifalAntecipacaoIcmsCusto is set
        /// and in getValor_Unit_Final when the caller asks.
        /// </summary>
        public decimal ValorDifal { get; set; }
        public decimal ValorAntecipacaoIcms { get; set; }
        public decimal ValorAproximadoTributosEstadual { get; set; }
        public decimal ValorAproximadoTributosMunicipal { get; set; }
        public string MotivoCancelamento { get; set; }
        public string MotivoDescontoAcrescimo { get; set; }
        public Guid MotivoDescontoAcrescimo__Ide { get; set; }
        /// <summary>
        /// When true, Valor_ICMS_ST and vFCPST enter getTotal_Com_Impostos and vFCPST per unit
        /// enters Valor_Final_Unitario; when false both count as 0 in those sums.
        /// </summary>
        public bool IcmsStSomaTotal { get; set; }
        /// <summary>
        /// Quantity found during a conference; getConferenciaStatusCor compares it with Qtde.
        /// </summary>
        public decimal QtdeConferencia { get; set; }

        //Venda por Dimensao
        public decimal DimensaoLargura { get; set; }
        public decimal DimensaoAltura { get; set; }
        public decimal DimensaoProfundidade { get; set; }

        /// <summary>
        /// Record status, set to Registro.Status.Ativo by the constructor.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Starts amounts at zero, texts empty, keys at Guid.Empty and dates at the year 1900, and
        /// creates the related objects and child lists, so the flat keys and the getters that
        /// dereference Produto, Vendedor, Tabela_Preco, Delivery, ProdutoPromocao or the
        /// commissioned clients work on a fresh line. Order matters where wrapper properties are
        /// used: Produto must exist before Produto__Tipo and the grade keys, Vendedor before
        /// Vendedor__Codigo and Delivery before Delivery__Ide.
        /// </summary>
        public Movimento_Produto()
        {
            Ide = Guid.Empty;
            Movimento__Ide = Guid.Empty;
            Filial = new Filial();
            Tipo = string.Empty;
            Produto = new Produto();
            Qtde = 0m;
            Valor_Unit = 0.00m;
            Valor_Total = 0.00m;
            Desc_Valor = 0.00m;
            Valor_Final = 0.00m;
            Base_ICMS = 0.00m;
            Valor_ICMS = 0.00m;
            Base_ICMS_ST = 0.00m;
            Valor_ICMS_ST = 0.00m;
            Valor_PIS = 0.00m;
            Valor_COFINS = 0.00m;
            Valor_Aprox_Trib = 0.00m;
            ICMS_CST = string.Empty;
            PIS_COFINS_ST = string.Empty;
            CFOP = 0;
            CFOP_Original = 0;
            Total_Custo = 0.00m;
            ICMS_Perc = 0.00m;
            Perc_Cred_ICMS = 0.00m;
            Valor_Cred_ICMS = 0.00m;
            ICMS_BCST_MVA = 0.00m;
            ICMS_Perc_ST = 0.00m;
            Valor_Frete = 0.00m;
            Valor_Seguro = 0.00m;
            Valor_Outro = 0.00m;
            Valor_IPI = 0.00m;
            Base_PIS = 0.00m;
            Base_COFINS = 0.00m;
            Base_IPI = 0.00m;
            Perc_IPI = 0.00m;
            // XML import data: the XML's own product and a candidate list, with Qtde_Caixas_Com at
            // 1 so getQtde and getQtdeXml multiply by one until a box count is known.
            ProdutoXML = new Produto();
            listProdutosXML = new List<Produto>();
            Produto__Nome_XML = string.Empty;
            Produto__Codigo_XML = string.Empty;
            Qtde_Caixas_Com = 1m;
            Qtde_XML = 0m;
            Produto__Tipo = string.Empty;
            // Goes through the wrapper setter, which creates Produto.SelectedGrade; the Tamanho
            // and Cor setters that follow then find the grade and create a missing Tamanho or Cor.
            Produto__Codigo_Grade = string.Empty;
            Produto__Tamanho = 0;
            Produto__Cor = 0;
            Comissao = 0.00m;
            Complemento = string.Empty;
            vBCUFDest = 0m;
            vBCFCPUFDest = 0m;
            pFCPUFDest = 0m;
            pICMSUFDest = 0m;
            pICMSInter = 0m;
            pICMSInterPart = 0m;
            vFCPUFDest = 0m;
            vICMSUFDest = 0m;
            vICMSUFRemet = 0m;
            Relacionado__Ide = Guid.Empty;
            Composicao = new ProdutoComposicao();
            Vendedor = new Funcionario();
            Vendedor__Codigo = 0;
            Tabela_Preco = new TabelaPreco();
            Custo_Atual = 0m;
            Custo_Novo = 0m;
            SomaComissao = false;
            // The year 1900 marks an unset date on this line; getQtde_strToGourmet and the
            // getStr...Estoque_Data getters test for it.
            Cancelado_Data = new DateTime(1900, 1, 1);
            Cancelado_FuncionarioObj = new Funcionario();
            Cancelado_Comentario = string.Empty;
            Save_Machine_Name = string.Empty;
            Save_Versao = string.Empty;
            Impressao_Data = new DateTime(1900, 1, 1);
            Impressao_Por = 0;
            Adicional__Tipo = 0;
            Adicionais = new List<Movimento_Produto>();
            Pedido_Filial = 0;
            ProdutoCarregado = true;
            Valor_Promocao = 0m;
            // With this default, calcComissao computes a commission unless a caller turns it off.
            Calcula_Comissao = true;
            Save_Machine_Mac = string.Empty;
            Machine_Mac_Alteracao = string.Empty;
            Machine_Name_Alteracao = string.Empty;
            Liberar_Movimento = 0;
            this.Delivery = new Delivery();
            Delivery__Ide = Guid.Empty;
            vBCFCP = 0m;
            pFCP = 0m;
            vFCP = 0m;
            vBCFCPST = 0m;
            pFCPST = 0m;
            vFCPST = 0m;
            vBCFCPSTRet = 0m;
            pFCPSTRet = 0m;
            vFCPSTRet = 0m;
            CodEnqIPI = 0;
            Contagem_Digitado = 0.00m;
            Base_ICMS_ST_Ret = 0.00m;
            Valor_ICMS_ST_Ret = 0.00m;
            ICMS_Perc_ST_Ret = 0.00m;
            Base_ICMS_ST_Ret_UF_Dest = 0.00m;
            Valor_ICMS_ST_Ret_UF_Dest = 0.00m;
            ICMS_Perc_ST_Ret_UF_Dest = 0.00m;
            DctfNatRecPIS = string.Empty;
            DctfNatRecCofins = string.Empty;
            IPI_CST = string.Empty;
            PIS_CST = string.Empty;
            PIS_Perc = 0.00m;
            COFINS_CST = string.Empty;
            COFINS_Perc = 0.00m;
            Origem_Mercadoria = Produto.ORIGEM_MERCADORIA.NACIONAL.toInt();
            CSOSN = string.Empty;
            modBC = Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ModalidadeBcIcms.Mva.toInt();
            modBCST = Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ModalidadeBcIcmsSt.Mva.toInt();
            pRedBC = 0.00m;
            pRedBCST = 0.00m;
            vICMSDeson = 0.00m;
            motDesICMS = Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.MotivoDesoneracao.Outros.toInt();
            vICMSOp = 0.00m;
            pDif = 0.00m;
            vICMSDif = 0.00m;
            ICMS_BC_MVA = 0.00m;
            // Created here so Movimento_Origem__Ide reads Guid.Empty for a line that was never
            // transferred, which lets getQtde_strToGourmet leave out the origin text.
            Movimento_Origem = new Movimento();
            Efetivado_Estoque = false;
            Efetivado_Estoque_Data = new DateTime(1900, 1, 1);
            Efetivado_Estoque_Por = Guid.Empty;
            Efetivado_Estoque_Machine_Mac = string.Empty;
            Efetivado_Estoque_Machine_Name = string.Empty;
            Efetivado_Estoque_Versao = string.Empty;
            Desefetivado_Estoque = false;
            Desefetivado_Estoque_Data = new DateTime(1900, 1, 1);
            Desefetivado_Estoque_Por = Guid.Empty;
            Desefetivado_Estoque_Machine_Mac = string.Empty;
            Desefetivado_Estoque_Machine_Name = string.Empty;
            Desefetivado_Estoque_Versao = string.Empty;
            Efetivado_Estoque_Bridge = false;
            Desefetivado_Estoque_Bridge = false;
            Data_Lancamento = new DateTime(1900, 1, 1);
            Tipo_Baixa_Composicao = 0;
            Combinacoes = new List<Movimento_Produto>();
            Qtd_Combinacoes_Atual = 0;
            CodigoPedidoXml = string.Empty;
            nItemPed = string.Empty;
            IcmsEfetivoBc = 0m;
            IcmsEfetivoPerc = 0m;
            IcmsEfetivoPercRedBc = 0m;
            IcmsEfetivoValor = 0m;
            ItensKit = new List<Movimento_Produto>();
            DiminuirIcmsDesonerado = true;
            DataAcerto = new DateTime(1900, 1, 1);
            EmprestimoTotalPendente = 0m;
            QtdeConvertida = 0m;
            TokenBridge = Guid.Empty;
            AlteradoXml = false;
            AlteradoXmlPor = Guid.Empty;
            MotivoCancelamento__Ide = Guid.Empty;
            NatRecPisCofins = string.Empty;
            FormaPagamentoDesconto = 0m;
            FormaPagamentoJuros = 0m;
            IdMercos = 0;
            this.ProdutoPromocao = new ProdutoPromocao();
            IssCst = IssExigibilidade = IssCodigoDeducao = 0;
            IssRetido = false;
            IssProcessoSuspensao = IssDeducao = string.Empty;
            ValorComissaoComissionado2 = 0.00m;
            ValorComissaoComissionado1 = 0.00m;
            CustoMedio = 0.00m;
            IssOutrasValor = 0.00m;
            IssCppValor = 0.00m;
            IssCsllValor = 0.00m;
            IssIrValor = 0.00m;
            IssInssValor = 0.00m;
            IssCofinsValor = 0.00m;
            IssPisValor = 0.00m;
            IssOutrasPerc = 0.00m;
            IssCppPerc = 0.00m;
            IssCsllPerc = 0.00m;
            IssIrPerc = 0.00m;
            IssInssPerc = 0.00m;
            IssCofinsPerc = 0.00m;
            IssPisPerc = 0.00m;
            IssValor = 0.00m;
            IssPerc = 0.00m;
            this.ProdutoPromocao = new ProdutoPromocao();
            ClienteComissionado1 = new Cli_For();
            ClienteComissionado2 = new Cli_For();
            // The chained assignment writes the grade Ide through ProdutoGrade__Ide, so it relies
            // on the SelectedGrade created earlier by Produto__Codigo_Grade.
            MovimentoRelacionado__Ide = ProdutoGrade__Ide = Guid.Empty;
            ValorDifal = 0m;
            ValorAntecipacaoIcms = 0m;
            ValorAproximadoTributosEstadual = 0.00m;
            ValorAproximadoTributosMunicipal = 0.00m;
            this.MotivoCancelamento = string.Empty;
            MotivoDescontoAcrescimo = string.Empty;
            MotivoDescontoAcrescimo__Ide = Guid.Empty;
            IcmsStSomaTotal = false;
            Adicional__PermiteRemover = false;
            QtdeConferencia = 0m;
            DimensaoProfundidade = 0m;
            DimensaoAltura = 0m;
            DimensaoLargura = 0m;
            Status = Util.Enumerators.Registro.Status.Ativo.toInt();
        }

        /// <summary>
        /// Stamps the line with the current session before it is saved. While
        /// Login.get.IsSyncBridge is true it changes nothing. Otherwise the creator fields (machine
        /// name, MAC, token) and Data_Lancamento are filled only while still empty or default,
        /// whereas the alteration machine fields and Save_Versao are overwritten on every call.
        /// </summary>
        public void setSaveProperties()
        {
            if (!Login.get.IsSyncBridge)
            {
                if (Save_Machine_Name.isEmpty()) Save_Machine_Name = Login.get.Machine_Name;
                if (Save_Machine_Mac.isEmpty()) Save_Machine_Mac = Login.get.Machine_Mac;
                if (TokenBridge.isEmpty()) TokenBridge = Login.get.TokenBridge;
                Machine_Mac_Alteracao = Login.get.Machine_Mac;
                Machine_Name_Alteracao = Login.get.Machine_Name;
                Save_Versao = Login.get.AppVersion;
                if (Data_Lancamento.isDefaultDate()) Data_Lancamento = DateTime.Now;
            }
        }

        /// <summary>
        /// Each get...RetidoValor method returns its stored amount only while IssRetido is set, and
        /// 0 otherwise.
        /// </summary>
        public decimal getIssRetidoValor()
        {
            return IssRetido ? IssValor : 0;
        }
        public decimal getPisRetidoValor()
        {
            return IssRetido ? IssPisValor : 0;
        }
        public decimal getCofinsRetidoValor()
        {
            return IssRetido ? IssCofinsValor : 0;
        }
        public decimal getInssRetidoValor()
        {
            return IssRetido ? IssInssValor : 0;
        }
        public decimal getIrRetidoValor()
        {
            return IssRetido ? IssIrValor : 0;
        }
        public decimal getCsllRetidoValor()
        {
            return IssRetido ? IssCsllValor : 0;
        }
        public decimal getCppRetidoValor()
        {
            return IssRetido ? IssCppValor : 0;
        }
        public decimal getOutrasRetidoValor()
        {
            return IssRetido ? IssOutrasValor : 0;
        }
        public decimal getRetidoValor()
        {
            return IssRetido ? IssValor : 0;
        }
        /// <summary>
        /// Sums the eight retained amounts: ISS, PIS, COFINS, INSS, IR, CSLL, CPP and others. With
        /// IssRetido set, IssValor 10, IssPisValor 2, IssCofinsValor 3 and the rest 0 give 15; with
        /// IssRetido clear the result is 0.
        /// </summary>
        public decimal getTotalRetidoValor()
        {
            return
            getIssRetidoValor() +
            getPisRetidoValor() +
            getCofinsRetidoValor() +
            getInssRetidoValor() +
            getIrRetidoValor() +
            getCsllRetidoValor() +
            getCppRetidoValor() +
            getOutrasRetidoValor();
        }

        // Lista de adicionais do Kit
        public List<Movimento_Produto> ItensKit { get; set; }
        /// <summary>
        /// Keeps only kit items whose Tipo is exactly the KIT code, so KIT_CANCELADO and KIT_MOVIDO
        /// lines drop out.
        /// </summary>
        public List<Movimento_Produto> ItensKitNaoCancelados
        {
            get
            {
                return ItensKit.Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription())).ToList();
            }
        }
        public int Indice_Complemento { get; set; }
        public Cli_For ClienteComissionado1 { get; set; }
        public Cli_For ClienteComissionado2 { get; set; }
        public Produto ProdutoXML { get; set; }
        public List<Produto> listProdutosXML { get; set; }
        public int QtdeListProdutoXml => listProdutosXML.Count;
        public string Produto__Nome_XML { get; set; }
        public string Produto__Codigo_XML { get; set; }
        public decimal Qtde_Caixas_Com { get; set; }
        public decimal Qtde_XML { get; set; }
        /// <summary>
        /// XML quantity in units: Qtde_XML times the box count, with a box count of 0 treated as 1,
        /// so three boxes of 12 give 36.
        /// </summary>
        public decimal getQtdeXml => Qtde_XML * (Qtde_Caixas_Com == 0m ? 1m : Qtde_Caixas_Com);
        /// <summary>
        /// Current and new cost for the comparisons below: Dif_Valor measures the final unit cost
        /// against Custo_Atual and DifValorMedio against Custo_Novo.
        /// </summary>
        public decimal Custo_Atual { get; set; }
        public decimal Custo_Novo { get; set; }

        /// <summary>
        /// Caso seja TRUE - o valor do desconto será desconsiderado do custo médio ponderado simples
        /// </summary>
        public bool Ignorar_Desconto_Custo { get; set; }

        /// <summary>
        /// Caso seja TRUE - o valor do Difal e da Antecipação do ICMS será somado ao valor final unitário
        /// </summary>
        public bool AdicionarDifalAntecipacaoIcmsCusto { get; set; }

        /// <summary>
        /// Calcula o valor final unitário do Movimento produto
        /// </summary>
        public decimal Valor_Final_Unitario
        {
            // Builds a unit cost from Valor_Unit: each charge percentage (ICMS ST, IPI, freight,
            // other, insurance) is applied to Valor_Unit and rounded to Produto.Preco_Decimal on
            // its own, FCP ST is spread per unit, and the discount percentage comes off unless
            // Ignorar_Desconto_Custo. Valor_Unit 10, Valor_Total 100, Valor_IPI 5 on Base_IPI 100
            // and Desc_Valor 10, with two price decimals, give 10 + 0.50 - 1.00 = 9.50. A quantity
            // of 0 or less gives 0.
            get
            {
                if (Qtde.isGreaterThanZero())
                {
                    decimal Valor_Final_Unit_Local = 0m;
                    Valor_Final_Unit_Local += decimal.Round(Valor_Unit, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    Valor_Final_Unit_Local += decimal.Round((this.getICMS_ST_Perc * Valor_Unit) / 100m, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    Valor_Final_Unit_Local += decimal.Round((this.getIPI_Perc * Valor_Unit) / 100m, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    Valor_Final_Unit_Local += decimal.Round((this.getFrete_Perc * Valor_Unit) / 100m, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    Valor_Final_Unit_Local += decimal.Round((this.getOutro_Perc * Valor_Unit) / 100m, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    Valor_Final_Unit_Local += decimal.Round((this.getSeguro_Perc * Valor_Unit) / 100m, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    // getValorFcpSt is 0 unless IcmsStSomaTotal, and this division runs only
                    // inside the positive-quantity branch.
                    Valor_Final_Unit_Local += DecimalExtensions.getRound(getValorFcpSt() / Qtde, this.Produto.Preco_Decimal);
                    if (!Ignorar_Desconto_Custo)
                        Valor_Final_Unit_Local -= decimal.Round((this.Desc_Perc * Valor_Unit) / 100m, this.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                    // The DIFAL and anticipation values are added unrounded and are not divided by
                    // the quantity.
                    if (AdicionarDifalAntecipacaoIcmsCusto)
                        Valor_Final_Unit_Local += ValorDifal + ValorAntecipacaoIcms;
                    return Valor_Final_Unit_Local;
                }
                else
                    return 0m;
            }
        }

        /// <summary>
        /// Campo usado na tela Lote, não deve ser utilizado para cálculos
        /// </summary>
        public decimal Dif_Perc
        {
            // Margin over the final unit cost, not over the cost: a final unit of 9.50 against
            // Custo_Atual 7.60 gives Dif_Valor 1.90 and 20. A final unit of 0 returns 0 instead of
            // dividing.
            get
            {
                if (Valor_Final_Unitario != 0)
                {
                    decimal perc = (Dif_Valor / Valor_Final_Unitario) * 100;
                    return perc;
                }
                else
                {
                    return 0;
                }
            }
            private set
            {
            }
        }

        /// <summary>
        /// Campo usado na tela Lote, não deve ser utilizado para cálculos
        /// </summary>
        public decimal Dif_Valor { get { return Valor_Final_Unitario - Custo_Atual; } }

        /// <summary>
        /// Porcentagem do Preço x Custo Médio
        /// </summary>
        public decimal DifPercMedio => Valor_Final_Unitario.isNotZero() ? (DifValorMedio / Valor_Final_Unitario) * 100 : 0;

        /// <summary>
        /// Valor do Preço x Custo Médio
        /// </summary>
        public decimal DifValorMedio => Valor_Final_Unitario - Custo_Novo;

        /// <summary>
        /// Product prices outside cost tables, rebuilt on each read; getValor_UnitByTabela and
        /// ProdutoPrecoUnico search this list.
        /// </summary>
        public List<ProdutoPreco> Produto__Precos => Produto.Precos.Where(i => !i.TabelaPreco.Custo).ToList();

        /// <summary>
        /// Never null: a product without any non-cost price yields a new ProdutoPreco.
        /// </summary>
        public ProdutoPreco ProdutoPrecoUnico => Produto__Precos.FirstOrDefault() ?? new ProdutoPreco();

        /// <summary>
        /// Campo para novo Método de Salvar do Produto
        /// </summary>
        public bool Efetivado_Estoque { get; set; }
        /// <summary>
        /// Stock posting and unposting stamps; resetFieldsEfetivacao clears them all together with
        /// the save machine fields.
        /// </summary>
        public DateTime Efetivado_Estoque_Data { get; set; }
        public Guid Efetivado_Estoque_Por { get; set; }
        public string Efetivado_Estoque_Machine_Mac { get; set; }
        public string Efetivado_Estoque_Machine_Name { get; set; }
        public string Efetivado_Estoque_Versao { get; set; }
        public bool Desefetivado_Estoque { get; set; }
        public DateTime Desefetivado_Estoque_Data { get; set; }
        public Guid Desefetivado_Estoque_Por { get; set; }
        public string Desefetivado_Estoque_Machine_Mac { get; set; }
        public string Desefetivado_Estoque_Machine_Name { get; set; }
        public string Desefetivado_Estoque_Versao { get; set; }
        public bool Efetivado_Estoque_Bridge { get; set; }
        public bool Desefetivado_Estoque_Bridge { get; set; }

        /// <summary>
        /// Campo para forçar baixa da composição no caso de movimentos manuais c/ perda (pasta de comida)
        /// Campo agora será utilizado para informar o tipo na Baixa/Perda do Movimento do Perfil PI
        /// Todas as opções são:
        /// Nenhum,
        /// BaixaComposicao, 
        /// MovimentoPerdaAutomatico,
        /// MovimentarEntradaEIndustria
        /// </summary>
        public int Tipo_Baixa_Composicao { get; set; }
        /// <summary>
        /// Shallow copy: the clone shares Produto, Filial, Vendedor, the child lists and every
        /// other reference with this line, so changing one of those objects through the clone
        /// changes the original as well.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Copies through Converter.Clone, then replaces Vendedor, Adicionais and Combinacoes on
        /// the copy with their own Converter.Clone results; ItensKit and the other references stay
        /// as the first call produced them.
        /// </summary>
        public object NewClone()
        {
            var clone = (Movimento_Produto)Util.CustomClasses.Converter.Clone(this);
            clone.Vendedor = (Funcionario)Util.CustomClasses.Converter.Clone(Vendedor);
            clone.Adicionais = (List<Movimento_Produto>)Util.CustomClasses.Converter.Clone(Adicionais);
            clone.Combinacoes = (List<Movimento_Produto>)Util.CustomClasses.Converter.Clone(Combinacoes);
            return clone;
        }

        /// <summary>
        /// Marks the line cancelled with the code the caller chooses, so the same method serves
        /// CANCELADO, KIT_CANCELADO, COMBINADO_CANCELADO and the other cancelled codes. It stamps
        /// the current time and operator, zeroes the typed count and records the reason; leaving
        /// motivoIde out stores Guid.Empty, and Cancelado_Comentario is left as it was.
        /// </summary>
        public void setCancelar(Funcionario funcionarioCancelou, Movimento_Produto.TIPO tipoMovimentoProduto, Guid motivoIde = new Guid(), string MotivoObs = "")
        {
            Tipo = tipoMovimentoProduto.toStringDescription();
            Cancelado_Data = DateTime.Now;
            Cancelado_FuncionarioObj = funcionarioCancelou;
            Contagem_Digitado = 0m;
            MotivoCancelamento__Ide = motivoIde;
            this.MotivoCancelamento = MotivoObs;
        }
        /// <summary>
        /// Restores a status from the member's char value rather than its Description, so
        /// TIPO.SAIDA gives "S", and resets the cancel date to 1900, the operator to an empty
        /// Funcionario and the comment to empty. MotivoCancelamento__Ide and MotivoCancelamento
        /// keep what setCancelar wrote.
        /// </summary>
        public void undoCancelar(Movimento_Produto.TIPO tipo)
        {
            Tipo = ((char)tipo).ToString();
            Cancelado_Data = new DateTime(1900, 1, 1);
            Cancelado_FuncionarioObj = new Funcionario();
            Cancelado_Comentario = string.Empty;
        }

        /// <summary>
        /// The print area of the item's product, as the ticket printers compare it.
        /// </summary>
        public string getArea => Produto.getAreaImpressao.Area;

        /// <summary>
        /// Uses the XML product's name, removes CRLF pairs outright and passes the result through
        /// formatMaxLenght(120); the " - " separator appears even when Complemento is empty.
        /// </summary>
        public string getProdutoXmlNomeWithComplemento
        {
            get
            {
                return (ProdutoXML.Nome + " - " + Complemento).Replace("\r\n", string.Empty).formatMaxLenght(120);
            }
        }

        /// <summary>
        /// Joins the product name and complement with a space and turns each CRLF into "|".
        /// </summary>
        public string getProdutoNomeWithComplemento
        {
            get
            {
                return (this.Produto.getNome + " " + Complemento).Replace("\r\n", "|");
            }
        }

        /// <summary>
        /// Prefixes the product's origin, not this line's Origem_Mercadoria, to CSOSN when it is
        /// filled and to ICMS_CST otherwise: origin 0 with CST "00" gives "000".
        /// </summary>
        public string getCSOorCST
        {
            get
            {
                return CSOSN.isEmpty() ?
                    $"{this.Produto.Origem_Mercadoria}{ICMS_CST}" :
                    $"{this.Produto.Origem_Mercadoria}{CSOSN}";
            }
        }

        /// <summary>
        /// Profit in money: Valor_Total 100, discounts 10 and Total_Custo 60 give 30.
        /// </summary>
        public decimal getLucro_val
        {
            get
            {
                return Valor_Total - getValorDescontoTotal - Total_Custo;
            }
        }

        /// <summary>
        /// Adjustments use the pending loan quantity when there is one, otherwise the full Qtde.
        /// </summary>
        public decimal getQtdeForAcerto => EmprestimoTotalPendente.isZero() ? Qtde : EmprestimoTotalPendente;

        /// <summary>
        /// Profit as a share of the amount after discounts: 30 over 100 - 10 gives 33.33. It
        /// returns 0 when Valor_Total is not positive or the discounts reach the total, so the
        /// divisor stays positive.
        /// </summary>
        public decimal getLucro_Perc
        {
            get
            {
                if (Valor_Total > 0)
                {
                    if (getValorDescontoTotal < Valor_Total)
                        return getLucro_val / (Valor_Total - getValorDescontoTotal) * 100;
                    else
                        return 0;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Total discount from the three sources, rounded through getRound(2); Desc_Perc,
        /// Total_Liquido, TotalBaseImposto and the profit getters all use this sum.
        /// </summary>
        public decimal getValorDescontoTotal => (Desc_Valor + Valor_Promocao + FormaPagamentoDesconto).getRound(2);

        /// <summary>
        /// An explicit credit wins. Without one, Simples filiais get 0 and the others get the base
        /// times the filial's use percentage divided by 100.
        /// </summary>
        public decimal getValorCreditoIcmsForSintegra => Valor_Cred_ICMS > 0 ? Valor_Cred_ICMS : (Login.get.Filial.OptanteSimples ? 0 : Base_ICMS * Login.get.Filial.Simples_Perc_Aprov / 100);

        /// <summary>
        /// True for a kit or combination child line in any of its active, cancelled or moved codes
        /// whose product carries a classification reference without its name: a class, subclass,
        /// group or family with a positive code and an empty name, or a brand with an Ide and an
        /// empty name. An objGrupo.Codigo of 5 with an empty objGrupo.Nome makes it true.
        /// </summary>
        public bool isInsumoCombinadoOrKitAndClassificacaoNaoPreenchida()
        {
            return
                isInsumoKitOuCombinado()
                && (!((!this.Produto.objClasse.Codigo.isGreaterThanZero() || !this.Produto.objClasse.Nome.isEmpty())
                && (!this.Produto.objSubclasse.Codigo.isGreaterThanZero() || !this.Produto.objSubclasse.Nome.isEmpty())
                && (!this.Produto.objGrupo.Codigo.isGreaterThanZero() || !this.Produto.objGrupo.Nome.isEmpty())
                && (!this.Produto.objFamilia.Codigo.isGreaterThanZero() || !this.Produto.objFamilia.Nome.isEmpty()))
                || (this.Produto.objMarca.Ide.isNotEmpty() && this.Produto.objMarca.Nome.isEmpty()));
        }


        #region Novos Calculos de Valores

        /// <summary>
        /// Combination children whose Tipo is exactly COMBINADO;
        /// getVisibilityTiles_CombinacoesGourmet shows the combination tiles only when this has
        /// items.
        /// </summary>
        public List<Movimento_Produto> CombinacoesNaoCanceladas
        {
            get
            {
                return Combinacoes.Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription())).ToList();
            }
        }

        /// <summary>
        /// Reading this list also writes: it first stores on every combination child, cancelled
        /// ones included, the number of active combinations, which the "1/n" labels print. It then
        /// joins add-ons, combinations and kit items, keeps only the active add-on, combination and
        /// kit codes, and orders them by Tipo descending, then by Data_Lancamento. Since it is a
        /// DataMember, serializing the line runs it too.
        /// </summary>
        [DataMember]
        public List<Movimento_Produto> AdicionaisKitECombinadosNaoCancelados
        {
            get
            {
                Combinacoes.ForEach(i => i.Qtd_Combinacoes_Atual = Combinacoes.Where(j => j.Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription())).Count());
                return (from i in Adicionais.Concat(Combinacoes).Concat(ItensKit)
                        where i.Tipo.Equals(Movimento_Produto.TIPO.ADICIONAL.toStringDescription()) || i.Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()) || i.Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription())
                        orderby i.Tipo descending, i.Data_Lancamento
                        select i).ToList();
            }
        }
        /// <summary>
        /// Subset of the list above whose add-on type is COM or COM_SEM; reading it has the same
        /// counting side effect.
        /// </summary>
        public List<Movimento_Produto> AdicionaisKitCombinadosNaoCanceladosTipoCom => AdicionaisKitECombinadosNaoCancelados.Where(i => i.isAdicionalTipoComOuComSem()).ToList();

        /// <summary>
        /// Add-ons with exactly the ADICIONAL code; cancelled (O) and moved (N) add-ons drop out.
        /// </summary>
        public List<Movimento_Produto> AdicionaisNaoCancelados
        {
            get
            {
                return Adicionais.Where(i => i.Tipo.Equals(TIPO.ADICIONAL.toStringDescription())).ToList();
            }
        }
        /// <summary>
        /// Tests the literal "A" and Adicional__Tipo 1 directly rather than through the TIPO and
        /// TIPO_ADICIONAL enums that isAdicionalTipoCom uses.
        /// </summary>
        public List<Movimento_Produto> AdicionaisTipoComNaoCancelados
        {
            get
            {
                return Adicionais.Where(i => i.Tipo.Equals('A'.ToString()) && i.Adicional__Tipo.Equals(1)).ToList();
            }
        }

        public bool isAdicionalTipoCom() => this.Adicional__Tipo.Equals(Adicional.TIPO_ADICIONAL.COM.toInt());
        public bool isAdicionalTipoComOuSem() => this.Adicional__Tipo.Equals(Adicional.TIPO_ADICIONAL.COM_SEM.toInt());
        public bool isAdicionalTipoSem() => this.Adicional__Tipo.Equals(Adicional.TIPO_ADICIONAL.SEM.toInt());
        public bool isAdicionalTipoComOuComSem() => isAdicionalTipoCom() || isAdicionalTipoComOuSem();

        /// <summary>
        /// A line can be grouped only when its product is not manufactured and has Fator 0, the
        /// line has no complement, and no line in the given list names it as parent through
        /// Relacionado__Ide, so a line with active children stays separate.
        /// </summary>
        public bool isEnabelForAgrupado(List<Movimento_Produto> ProdutosNaoCancelados)
        {
            return !this.Produto.Fabricado &&
                   this.Produto.Fator == 0 &&
                   Complemento.isEmpty() &&
                   !ProdutosNaoCancelados.Any(j => j.Relacionado__Ide.Equals(this.Ide));
        }

        public bool isNotEnabelForAgrupado(List<Movimento_Produto> ProdutosNaoCancelados) => !isEnabelForAgrupado(ProdutosNaoCancelados);


        public bool isNotCombinado()
        {
            return !Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription());
        }

        /// <summary>
        /// Cost per unit; 0 unless both Total_Custo and Qtde are positive.
        /// </summary>
        public decimal getCusto_Unit
        {
            get
            {
                if (Total_Custo > 0 && Qtde > 0)
                {
                    return Total_Custo / Qtde;
                }
                else
                {
                    return 0;
                }
            }
        }



        /// <summary>
        /// Unit price minus the manual discount per unit; the siblings below subtract the
        /// promotion, payment-method or combined discount per unit instead. All of them divide by
        /// getQtde, so an XML quantity changes the divisor.
        /// </summary>
        public decimal ValorUnitarioComDesconto => Valor_Unit - getDescontoUnitario;

        public decimal ValorUnitarioComDescontoPromocao => Valor_Unit - getDescontoPromocaoUnitario;

        public decimal ValorUnitarioComDescontoFormaPagamento => Valor_Unit - getDescontoFormaPagamentoUnitario;

        public decimal ValorUnitarioComDescontoTotal => Valor_Unit - getDescontoTotalUnitario;

        /// <summary>
        /// Unlike isCombinadoOuKit, this also counts the cancelled and moved codes of combinations
        /// and kits.
        /// </summary>
        public bool isInsumoKitOuCombinado() => new List<string> { TIPO.COMBINADO.toStringDescription(), TIPO.COMBINADO_CANCELADO.toStringDescription(), TIPO.COMBINADO_MOVIDO.toStringDescription(), TIPO.KIT.toStringDescription(), TIPO.KIT_CANCELADO.toStringDescription(), TIPO.KIT_MOVIDO.toStringDescription() }.Contains(Tipo);

        /// <summary>
        /// Picks the ICMS group tag name. For the CFe model, CSOSN 102/300/400/500 share ICMSSN102,
        /// CST 00/20/90 share ICMS00 and 40/41/60 share ICMS40. For other models the checks run in
        /// order, so CST 40/41/50 wins over the partilha and repasse tests: NFe with CST "10" and
        /// partilha gives ICMSPart, CST "60" with a listed ANP code gives ICMSST, and otherwise
        /// "ICMS" plus the CST, such as "ICMS60".
        /// </summary>
        public string getICMS_CST_Tag_Grupo(int modelo, bool partilha)
        {
            if (modelo.Equals(Movimento_NFe.MODELO.CFe.toInt()))
            {
                if (CSOSN.isNotEmpty())
                {
                    if (new List<string> { "102", "300", "400", "500" }.Contains(CSOSN))
                        return "ICMSSN102";
                    else if (CSOSN.Equals("900"))
                        return "ICMSSN900";
                    else
                        return "ICMSSN" + CSOSN;
                }
                else if (new List<string> { "00", "20", "90" }.Contains(ICMS_CST))
                    return "ICMS00";
                else if (new List<string> { "40", "41", "60" }.Contains(ICMS_CST))
                    return "ICMS40";
                else
                    return "ICMS" + ICMS_CST;
            }
            else
            {
                // Outside CFe, a CSOSN missing from both lists is appended as it is, so "900"
                // gives "ICMSSN900".
                if (CSOSN.isNotEmpty())
                {
                    if (new List<string> { "102", "103", "300", "400" }.Contains(CSOSN))
                        return "ICMSSN102";
                    else if (new List<string> { "202", "203" }.Contains(CSOSN))
                        return "ICMSSN202";
                    else
                        return "ICMSSN" + CSOSN;
                }
                else if (new List<string> { "40", "41", "50" }.Contains(ICMS_CST))
                    return "ICMS40";
                else if (checkExigeGrupoPartilhaICMS(partilha, modelo))
                    return "ICMSPart";
                else if (checkExigeGrupoRepasseST(modelo))
                    return "ICMSST";
                else
                    return "ICMS" + ICMS_CST;
            }
        }

        /// <summary>
        /// Classifies IPI_CST through ClasseImpostoOperacao; a CST in neither group yields the
        /// marker "ErroTagIPI" instead of a tag.
        /// </summary>
        public string getGrupo_IPI_Tipo
        {
            get
            {
                if (ClasseImpostoOperacao.isCstIpiTributado(IPI_CST))
                    return "IPITrib";
                else if (ClasseImpostoOperacao.isCstIpiNaoTributado(IPI_CST))
                    return "IPINT";
                else
                    return "ErroTagIPI";
            }
        }

        /// <summary>
        /// The lists are tried in order and the first match decides, so a CST present in two lists
        /// takes the earlier tag; no match yields "ErroTagPIS".
        /// </summary>
        public String getGrupo_PIS_Tipo
        {
            get
            {
                if (ClasseImpostoOperacao.cstPISCOFINSOUTROS.Any(i => i.Equals(PIS_CST)))
                    return "PISOutr";
                else if (ClasseImpostoOperacao.cstPISCOFINSNT.Any(i => i.Equals(PIS_CST)))
                    return "PISNT";
                else if (ClasseImpostoOperacao.cstPISCOFINSTrib.Any(i => i.Equals(PIS_CST)))
                    return "PISAliq";
                else if (ClasseImpostoOperacao.cstPISCOFINSQtde.Any(i => i.Equals(PIS_CST)))
                    return "PISQtde";
                else
                    return "ErroTagPIS";
            }
        }

        /// <summary>
        /// SAT variant with its own lists, adding the PISSN and PISST groups; same first-match
        /// order and error marker.
        /// </summary>
        public string getGrupo_PIS_TipoSat
        {
            get
            {
                if (ClasseImpostoOperacao.cstPISCOFINS_Outros_Sat.Any(i => i.Equals(PIS_CST)))
                    return "PISOutr";
                else if (ClasseImpostoOperacao.cstPISCOFINS_NT_Sat.Any(i => i.Equals(PIS_CST)))
                    return "PISNT";
                else if (ClasseImpostoOperacao.cstPISCOFINS_Aliq_Sat.Any(i => i.Equals(PIS_CST)))
                    return "PISAliq";
                else if (ClasseImpostoOperacao.cstPISCOFINS_Qtde_Sat.Any(i => i.Equals(PIS_CST)))
                    return "PISQtde";
                else if (ClasseImpostoOperacao.cstPISCOFINS_SN_Sat.Any(i => i.Equals(PIS_CST)))
                    return "PISSN";
                else if (ClasseImpostoOperacao.cstPISCOFINS_ST_Sat.Any(i => i.Equals(PIS_CST)))
                    return "PISST";
                else
                    return "ErroTagPIS";
            }
            private set
            {
            }
        }

        /// <summary>
        /// Maps PIS_CST and the incidence regime of Login.get.Filial, not this line's Filial, to a
        /// contribution code. CST 01 gives 01 for non-cumulative, 51 for cumulative, and under
        /// AMBOS 51 only when PIS_Perc equals 0.65; CST 02 and 03 give 52 and 53 under cumulative,
        /// else 02 and 03; CST 05 gives 31 at 0.65 and 32 otherwise; any other CST gives 01.
        /// Decimal equality ignores trailing zeros, so 0.650 matches too.
        /// </summary>
        public int getCod_Cont_PIS
        {
            get
            {
                if (PIS_CST.Equals("01"))
                {
                    if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.NAO_CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_01;
                    else if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_51;
                    else if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.AMBOS.toInt()))
                        if (this.PIS_Perc.Equals(0.65m))
                            return (int)COD_CONT_SOCIAL_APURADA.COD_51;
                        else
                            return (int)COD_CONT_SOCIAL_APURADA.COD_01;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_01;
                }
                else if (PIS_CST.Equals("02"))
                {
                    if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_52;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_02;
                }
                else if (PIS_CST.Equals("03"))
                {
                    if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_53;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_03;
                }
                else if (PIS_CST.Equals("05"))
                {
                    if (this.PIS_Perc.Equals(0.65m))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_31;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_32;
                }
                else
                    return (int)COD_CONT_SOCIAL_APURADA.COD_01;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Same classification and order as getGrupo_PIS_Tipo, applied to COFINS_CST.
        /// </summary>
        public String getGrupo_COFINS_Tipo
        {
            get
            {
                if (ClasseImpostoOperacao.cstPISCOFINSOUTROS.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSOutr";
                else if (ClasseImpostoOperacao.cstPISCOFINSNT.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSNT";
                else if (ClasseImpostoOperacao.cstPISCOFINSTrib.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSAliq";
                else if (ClasseImpostoOperacao.cstPISCOFINSQtde.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSQtde";
                else
                    return "ErroTagCOFINS";
            }
            private set
            {
            }
        }

        public string getGrupo_COFINS_TipoSat
        {
            get
            {
                if (ClasseImpostoOperacao.cstPISCOFINS_Outros_Sat.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSOutr";
                else if (ClasseImpostoOperacao.cstPISCOFINS_NT_Sat.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSNT";
                else if (ClasseImpostoOperacao.cstPISCOFINS_Aliq_Sat.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSAliq";
                else if (ClasseImpostoOperacao.cstPISCOFINS_Qtde_Sat.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSQtde";
                else if (ClasseImpostoOperacao.cstPISCOFINS_SN_Sat.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSSN";
                else if (ClasseImpostoOperacao.cstPISCOFINS_ST_Sat.Any(i => i.Equals(COFINS_CST)))
                    return "COFINSST";
                else
                    return "ErroTagCOFINS";
            }
            private set
            {
            }
        }

        /// <summary>
        /// Same decision table as getCod_Cont_PIS, using COFINS_CST and a COFINS_Perc of exactly
        /// 3.0 where the PIS version tests 0.65.
        /// </summary>
        public int getCod_Cont_COFINS
        {
            get
            {
                if (COFINS_CST.Equals("01"))
                {
                    if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.NAO_CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_01;
                    else if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_51;
                    else if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.AMBOS.toInt()))
                        if (this.COFINS_Perc.Equals(3.0m))
                            return (int)COD_CONT_SOCIAL_APURADA.COD_51;
                        else
                            return (int)COD_CONT_SOCIAL_APURADA.COD_01;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_01;
                }
                else if (COFINS_CST.Equals("02"))
                {
                    if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_52;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_02;
                }
                else if (COFINS_CST.Equals("03"))
                {
                    if (Login.get.Filial.CodIncidenciaTrib.Equals(Filial.REGIME_INCIDENCIA_TRIBUTARIA.CUMULATIVO.toInt()))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_53;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_03;
                }
                else if (COFINS_CST.Equals("05"))
                {
                    if (this.COFINS_Perc.Equals(3.0m))
                        return (int)COD_CONT_SOCIAL_APURADA.COD_31;
                    else
                        return (int)COD_CONT_SOCIAL_APURADA.COD_32;
                }
                else
                    return (int)COD_CONT_SOCIAL_APURADA.COD_01;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Discount percentage of the line: total discounts of 10 on a Valor_Total of 100 give 10,
        /// which Valor_Final_Unitario applies to Valor_Unit. A non-positive total gives 0.
        /// </summary>
        public decimal Desc_Perc
        {
            get
            {
                if (Valor_Total > 0)
                    return (getValorDescontoTotal / Valor_Total) * 100;
                else
                    return 0;
            }
            private set
            {
            }
        }

        public string getCstOrCsosn => CSOSN.isEmpty() ? ICMS_CST : CSOSN;

        /// <summary>
        /// A Simples filial returns CSOSN as it is; otherwise a three-character ICMS_CST passes
        /// through and a shorter one gets this line's Origem_Mercadoria in front, so origin 0 with
        /// CST "60" gives "060".
        /// </summary>
        public string getCstOrCsosnForSintegra => Login.get.Filial.OptanteSimples ?
                    CSOSN : ICMS_CST.Length.Equals(3) ?
                    ICMS_CST : Origem_Mercadoria + ICMS_CST;

        /// <summary>
        /// ENTRADA lines go through Cfop.getCfopForMovimentoEntrada; any other line with a CFOP
        /// below 5000 gets 4000 added, so 1102 becomes 5102 while 5102 stays.
        /// </summary>
        public int getCfopCorrigido => Tipo.Equals(TIPO.ENTRADA.toStringDescription()) ? Cfop.getCfopForMovimentoEntrada(CFOP) : CFOP < 5000 ? CFOP + 4000 : CFOP;

        /// <summary>
        /// A CST listed in ClasseImposto.listCST_Isenta_Com_ST reports the ST base, any other the
        /// ST value.
        /// </summary>
        public decimal getValorIsencaoSintegra => ClasseImposto.listCST_Isenta_Com_ST.Contains(getCstOrCsosnForSintegra) ?
                        Base_ICMS_ST : Valor_ICMS_ST;

        /// <summary>
        /// Box count as shown and edited; reading never returns 0, since a stored 0 reads as 1.
        /// </summary>
        public decimal getQtde_Caixas_Com
        {
            get
            {
                //Validação para não perder a divisão
                if (Qtde_Caixas_Com == 0)
                    return 1;
                else
                    return Qtde_Caixas_Com;
            }
            // Storing a box count also rewrites Qtde and Valor_Unit: with Qtde_XML 3, a count of
            // 12 gives Qtde 36, and a Valor_Total of 72 then gives Valor_Unit 2. A count of 0 is
            // stored as 1.
            set
            {
                if (string.IsNullOrEmpty(value.ToString()) || value == 0)
                    Qtde_Caixas_Com = 1;
                else
                    Qtde_Caixas_Com = value;

                // getQtde already sees the new count here, so the divisor below equals the Qtde
                // just set and the positive check keeps it away from zero.
                Qtde = getQtde;
                if (Qtde > 0)
                    Valor_Unit = Valor_Total / getQtde;
                else
                    Valor_Unit = 0;
                // Notifies the bound names that depend on the box count, so quantity and unit
                // price shown on screen refresh together.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("getQtde_Caixas_Com"));
                    PropertyChanged(this, new PropertyChangedEventArgs("getQtde"));
                    PropertyChanged(this, new PropertyChangedEventArgs("getStrQtde"));
                    PropertyChanged(this, new PropertyChangedEventArgs("getValor_Unit_Final"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Valor_Unit"));
                }
            }
        }

        /// <summary>
        /// Quantity in units: Qtde_XML times the stored box count when an XML quantity is present,
        /// else Qtde. It reads the raw field, which the constructor sets to 1 and the wrapper
        /// setter never leaves at 0.
        /// </summary>
        public decimal getQtde
        {
            get
            {
                if (Qtde_XML > 0)
                    return (Qtde_XML * Qtde_Caixas_Com);
                else
                    return Qtde;
            }
        }

        /// <summary>
        /// Discount per unit; with a quantity of 0 or less the whole discount is returned instead
        /// of dividing.
        /// </summary>
        public decimal getDescontoUnitario => getQtde.isGreaterThanZero() ? Desc_Valor / getQtde : Desc_Valor;

        public decimal getDescontoPromocaoUnitario => getQtde.isGreaterThanZero() ? Valor_Promocao / getQtde : Valor_Promocao;

        public decimal getDescontoFormaPagamentoUnitario => getQtde.isGreaterThanZero() ? FormaPagamentoDesconto / getQtde : FormaPagamentoDesconto;

        public decimal getDescontoTotalUnitario => getQtde.isGreaterThanZero() ? getValorDescontoTotal / getQtde : getValorDescontoTotal;

        /// <summary>
        /// Service products take the seller's service commission rate, everything else the sale
        /// rate.
        /// </summary>
        public decimal getPercComissaoByProdutoTipo => this.Produto.isServico() ? Vendedor.ComissaoServico : Vendedor.ComissaoVenda;

        /// <summary>
        /// Retorna o Valor Unitário Final que será utilizado em Documentos Fiscais
        /// </summary>
        public decimal getValor_Unit_Final(bool ignorarDescontos, bool adicionarDifalAntecipacaoIcms)
        {
            // Derives the unit price from Valor_Final, which already has discounts taken off, so
            // ignorarDescontos adds back only the manual discount per unit: Valor_Final 90 over 10
            // units with Desc_Valor 10 gives 10. Promotion and payment discounts stay deducted.
            // The optional DIFAL and anticipation are added and the sum is rounded to
            // Produto.Preco_Decimal.
            decimal segura = 0;
            if (getQtde.isGreaterThanZero()) segura = Valor_Final / getQtde;

            if (ignorarDescontos) segura += getDescontoUnitario;

            segura += getValorDifalAntecipacaoIcms(adicionarDifalAntecipacaoIcms);
            return DecimalExtensions.getRound(segura, this.Produto.Preco_Decimal);
        }

        private decimal getValorDifalAntecipacaoIcms(bool adicionarDifalAntecipacaoIcms) => adicionarDifalAntecipacaoIcms ? ValorDifal + ValorAntecipacaoIcms : 0m;

        public decimal getValorUnitFinal => getValor_Unit_Final(false, false);

        /// <summary>
        /// Valor_Outro plus the payment surcharge, plus Comissao while SomaComissao is set;
        /// getValorOutroSemComissao leaves the commission out.
        /// </summary>
        public decimal getValorOutro => Valor_Outro + FormaPagamentoJuros + (SomaComissao ? Comissao : 0);

        public decimal getValorOutroSemComissao => Valor_Outro + FormaPagamentoJuros;

        /// <summary>
        /// For a delivery without a CPF, freight is folded into the other charges and
        /// getValorFreteNfe returns 0, so freight is counted once.
        /// </summary>
        public decimal getValorOutroNfe(bool isDeliverySemCpf) => isDeliverySemCpf ? getValorFreteAndValorOutrosNfe : getValorOutro;

        public decimal getValorFreteNfe(bool isDeliverySemCpf) => isDeliverySemCpf ? 0m : Valor_Frete;

        public decimal getValorFreteAndValorOutrosNfe => Valor_Frete + getValorOutro;

        /// <summary>
        /// When the box count is above 1, divides Valor_Unit by getQtde: Valor_Unit 72 with a
        /// getQtde of 36 gives 2.
        /// </summary>
        public decimal getValor_Unit
        {
            get
            {
                if (Qtde_Caixas_Com > 1)
                    return Valor_Unit / getQtde;
                else
                    return Valor_Unit;
            }
        }

        /// <summary>
        /// With SomaComissao the commission is spread over the units and added: Valor_Unit 10,
        /// Comissao 5 and Qtde 5 give 11. Qtde must then be non-zero, since decimal division by
        /// zero throws.
        /// </summary>
        public decimal getValor_UnitToNFCe => SomaComissao ? Valor_Unit + (Comissao / Qtde) : Valor_Unit;

        /// <summary>
        /// Price of the line's own price table among the non-cost prices, 0 when the product has
        /// none for that table.
        /// </summary>
        public decimal getValor_UnitByTabela
        {
            get
            {
                var obj = Produto__Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(Tabela_Preco.Ide));
                return obj != null ? obj.Preco : 0;
            }
        }

        public decimal getValorTotalMenosDesconto => Valor_Total - Desc_Valor;

        public decimal getValorTotalMenosDescontoPromocao => Valor_Total - Valor_Promocao;

        public decimal getValorTotalMenosDescontoFormaPagamento => Valor_Total - FormaPagamentoDesconto;

        public decimal getValorTotalMenosDescontoTotal => Valor_Total - getValorDescontoTotal;

        /// <summary>
        /// Pending loan quantity valued at the final unit cost, with two decimals.
        /// </summary>
        public string getStrValorTotalPendente => (EmprestimoTotalPendente * Valor_Final_Unitario).ToString("n2");

        /// <summary>
        /// Cancelled ("C") and cancelled-industry ("D") lines show "0,00" whatever price is stored;
        /// other lines use the product's price mask.
        /// </summary>
        public string getStrValor_Unit
        {
            get
            {
                if (!Tipo.Equals('C'.ToString()) && !Tipo.Equals('D'.ToString()))
                    return Valor_Unit.ToString(this.Produto.getMaskValor);
                else
                    return "0,00";
            }
        }

        public string getStrValorFinal
        {
            get
            {
                if (Tipo.Equals(TIPO.CANCELADO.toStringDescription()) || Tipo.Equals(TIPO.INDUSTRIA_CANCELADO.toStringDescription()))
                    return "0,00";
                else
                    return Valor_Final.ToString(this.Produto.getMaskValor);
            }
        }

        /// <summary>
        /// Uses the purchase mask when the product is bought by price, with the same "C" and "D"
        /// rule as getStrValor_Unit.
        /// </summary>
        public string getStrValor_UnitCompra
        {
            get
            {
                if (!Tipo.Equals('C'.ToString()))
                    if (!Tipo.Equals('D'.ToString()))
                        return Valor_Unit.ToString(this.Produto.Compra_Por_Preco ? this.Produto.getMaskValorCompra : this.Produto.getMaskValor);
                    else
                        return "0,00";
                else
                    return "0,00";
            }
        }

        /// <summary>
        /// Combination children show no price text; other lines show "qty x price", with 0,00 for
        /// the "C" and "D" codes.
        /// </summary>
        [DataMember]
        public string getStrValor_UnitToGourmet
        {
            get
            {
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return string.Empty;
                else
                {
                    if (!Tipo.Equals('C'.ToString()) && !Tipo.Equals('D'.ToString()))
                        return getQtde_str + " x " + Valor_Unit.ToString(this.Produto.getMaskValor);
                    else
                        return getQtde_str + " x 0,00";
                }
            }
        }

        public string getStrValor_Total
        {
            get
            {
                if (Tipo.Equals('C'.ToString()) || Tipo.Equals('D'.ToString()))
                    return "0,00";
                else
                    return Valor_Total.ToString("n2");
            }
        }

        /// <summary>
        /// Shows Total_Liquido rather than Valor_Total, so discounts are taken off and, with
        /// SomaComissao, Valor_Outro is added.
        /// </summary>
        [DataMember]
        public string getStrValor_TotalGourmet
        {
            get
            {
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return string.Empty;
                else if (Tipo.Equals('C'.ToString()) || Tipo.Equals('D'.ToString()))
                    return "0,00";
                else
                    return Total_Liquido.ToString("n2");
            }
        }

        /// <summary>
        /// Adds " - Complemento" only when there is one and passes the result through
        /// formatMaxLenght(50); getNomeAndComplementoFull skips that limit.
        /// </summary>
        public string getNomeAndComplemento => (this.Produto.getNome + (Complemento.isEmpty() ? string.Empty : " - " + Complemento)).formatMaxLenght(50);
        public string getNomeAndComplementoFull() => (this.Produto.getNome + (Complemento.isEmpty() ? string.Empty : " - " + Complemento));

        /// <summary>
        /// Cuts the name to 26 characters before any combination prefix, so with three active
        /// combinations a child shows "1/3 " followed by at most 26 characters. The count comes
        /// from Qtd_Combinacoes_Atual as last stored.
        /// </summary>
        [DataMember]
        public string getProdutoNomeToGourmet => getProdutoNomeComplementoCombinado(getNomeAndComplemento.Length > 26 ? getNomeAndComplemento.Substring(0, 26) : getNomeAndComplemento);

        private string getProdutoNomeComplementoCombinado(string nomeAndComplemento) => Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()) ? $"1/{Qtd_Combinacoes_Atual} {nomeAndComplemento}" : nomeAndComplemento;
        public string getFullNomeComplementoCombinado() => getProdutoNomeComplementoCombinado(getNomeAndComplementoFull());

        /// <summary>
        /// Sale lines get an empty prefix and other lines the tag of getStringTipoAdicional; the
        /// name is cut to 30 characters and joined with a space, so a sale line's text starts with
        /// that space.
        /// </summary>
        public string getStrNome_ProdutoForHistoricoGourmet
        {
            get
            {
                var o_str = Tipo.Equals(TIPO.SAIDA.toStringDescription()) ? "" : getStringTipoAdicional;
                var n_str = this.Produto.Nome.Length > 30 ? this.Produto.Nome.Substring(0, 30) : this.Produto.Nome;
                return o_str + " " + n_str;
            }
        }

        public string getNome => this.Produto.getNome;

        public string getNomeWithDimensao => this.Produto.getNome + getVendaPorDimensao;

        /// <summary>
        /// Appends the dimensions only for products sold by dimension, giving " - L:2 A:3 " for
        /// width 2 and height 3, and adds the depth only when it is not zero.
        /// </summary>
        private string getVendaPorDimensao => this.Produto.isVendaPorDimensao() ? $" - L:{DimensaoLargura} A:{DimensaoAltura} {(DimensaoProfundidade.isNotZero() ? $"P:{DimensaoProfundidade}" : string.Empty)}" : string.Empty;

        public string getDimensaoLargura=> DimensaoLargura.ToString("n3");

        public string getDimensaoAltura=> DimensaoAltura.ToString("n3");

        public string getDimensaoProfundidade => DimensaoProfundidade.ToString("n3");

        /// <summary>
        /// Quantity per dimensioned piece: Qtde divided by width times height times depth, each
        /// non-positive dimension counted as 1, so Qtde 6 at 2 by 3 with no depth gives 1.
        /// </summary>
        public string getDimensaoQuantidade => (Qtde / ((DimensaoLargura.isGreaterThanZero() ? DimensaoLargura : 1m) * (DimensaoAltura.isGreaterThanZero() ? DimensaoAltura : 1m) * (DimensaoProfundidade.isGreaterThanZero() ? DimensaoProfundidade : 1m))).ToString(this.Produto.getMaskQtde);

        public string getCodigo_PadraoFilial => this.Produto.getCodigo_PadraoFilial;

        public string getCodigoPadraoAndNome => getCodigo_PadraoFilial + " - " + getNome;

        /// <summary>
        /// Any line that is neither a combination nor an add-on, sale lines included, is labelled
        /// "Insumo".
        /// </summary>
        public string getStrTipo_ProdutoForHistoricoGourmet
        {
            get
            {
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return "Combinado";
                else if (Tipo.Equals(Movimento_Produto.TIPO.ADICIONAL.toStringDescription()))
                    return "Adicional";
                else
                    return "Insumo";

            }
        }

        public bool isCombinadoOuKit() => isCombinado() || isKit();

        public bool isCombinado() => Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription());

        public bool isKit() => Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription());

        public bool isNotKit() => !isKit();

        /// <summary>
        /// Combination children are indented further than other items.
        /// </summary>
        public Thickness getMarginForNome_ProdutoGourmet
        {
            get
            {
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return new Thickness(20, 0, 0, 0);
                else
                    return new Thickness(10, 0, 0, 0);
            }
        }

        public Visibility getVisibilityTiles_CombinacoesGourmet
        {
            get
            {
                if (CombinacoesNaoCanceladas.Any())
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Blank rather than 0 when there is no positive base, so the cell stays empty;
        /// getValor_ICMS and getValor_IPI follow the same rule.
        /// </summary>
        public string getBase_ICMS
        {
            get
            {
                if (Base_ICMS > 0)
                    return Base_ICMS.ToString("n");
                else
                    return string.Empty;
            }
        }

        public string getValor_ICMS
        {
            get
            {
                if (Valor_ICMS > 0)
                    return Valor_ICMS.ToString("n");
                else
                    return string.Empty;
            }
        }

        public string getIcmsPercentual => ICMS_Perc.isNotZero() ? ICMS_Perc.ToString("n4") : string.Empty;

        public string getIpiPercentual => Perc_IPI.isNotZero() ? Perc_IPI.ToString("n4") : string.Empty;

        /// <summary>
        /// Sum of the retained ST rate and its FCP rate.
        /// </summary>
        public decimal getPst => ICMS_Perc_ST_Ret + pFCPSTRet;

        /// <summary>
        /// Retorna o valor percentual do ICMS
        /// </summary>
        public decimal getICMS_Perc
        {
            // Prefers the stored rate; otherwise derives it from value over base, so Valor_ICMS 18
            // on Base_ICMS 100 gives 18.00. Without either it is 0.
            get
            {
                if (ICMS_Perc > 0)
                    return ICMS_Perc;
                else if (Valor_ICMS > 0 && Base_ICMS > 0)
                    return decimal.Round((Valor_ICMS / Base_ICMS) * 100, 2, MidpointRounding.AwayFromZero);
                else
                    return 0;
            }
        }

        public string getValor_IPI
        {
            get
            {
                if (Valor_IPI > 0)
                    return Valor_IPI.ToString("n");
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same rule as getICMS_Perc for IPI, using Perc_IPI or Valor_IPI over Base_IPI.
        /// </summary>
        public decimal getIPI_Perc
        {
            get
            {
                if (Perc_IPI > 0)
                    return Perc_IPI;
                else if (Valor_IPI > 0 && Base_IPI > 0)
                    return decimal.Round((Valor_IPI / Base_IPI) * 100, 2, MidpointRounding.AwayFromZero);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Freight as a percentage of Valor_Total, rounded to two places: 5 on 200 gives 2.50.
        /// getOutro_Perc and getSeguro_Perc do the same for other charges and insurance, and all
        /// three feed Valor_Final_Unitario.
        /// </summary>
        public decimal getFrete_Perc
        {
            get
            {
                if (Valor_Frete > 0 && Valor_Total > 0)
                    return decimal.Round((Valor_Frete / Valor_Total) * 100, 2, MidpointRounding.AwayFromZero);
                else
                    return 0;
            }
        }

        public decimal getOutro_Perc
        {
            get
            {
                if (Valor_Outro > 0 && Valor_Total > 0)
                    return decimal.Round((Valor_Outro / Valor_Total) * 100, 2, MidpointRounding.AwayFromZero);
                else
                    return 0;
            }
        }

        public decimal getSeguro_Perc
        {
            get
            {
                if (Valor_Seguro > 0 && Valor_Total > 0)
                    return decimal.Round((Valor_Seguro / Valor_Total) * 100, 2, MidpointRounding.AwayFromZero);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Net line amount: Valor_Total minus all discounts, plus Valor_Outro only while
        /// SomaComissao is set. calcComissao, calcComissaoComissionado and getStrValor_TotalGourmet
        /// use it.
        /// </summary>
        public decimal Total_Liquido
        {
            get
            {
                return Valor_Total - getValorDescontoTotal + (SomaComissao ? Valor_Outro : 0);
            }
        }


        /// <summary>
        /// Each flag adds one component to the shared base: a total of 100 with discounts 10 and no
        /// insurance, freight 5 and IPI 5 both flagged, gives 100. getValorOutro, commission
        /// included while SomaComissao is set, joins only when its flag is set.
        /// </summary>
        public decimal TotalBaseIcms(bool bcIcmsSomaFrete, bool bcIcmsSomaIpi,bool bcIcmsSomaDespesaAcessorias) => TotalBaseImposto + (bcIcmsSomaFrete ? this.Valor_Frete : 0) + (bcIcmsSomaIpi ? this.Valor_IPI : 0) + (bcIcmsSomaDespesaAcessorias ? this.getValorOutro : 0);

        public decimal TotalBaseIcmsSt(bool bcIcmsStSomaFrete, bool bcIcmsStSomaIpi,bool bcIcmsStSomaDespesaAcessorias) => TotalBaseImposto + (bcIcmsStSomaFrete ? Valor_Frete : 0) + (bcIcmsStSomaIpi ? Valor_IPI : 0) + (bcIcmsStSomaDespesaAcessorias ? this.getValorOutro : 0);

        /// <summary>
        /// The IPI base always includes other charges and adds freight only on request; the
        /// PIS/COFINS base always includes other charges and never freight.
        /// </summary>
        public decimal TotalBaseIpi(bool bcIpiSomaFrete) => TotalBaseImposto + (bcIpiSomaFrete ? Valor_Frete : 0) + getValorOutro;

        public decimal TotalBasePisCofins() => TotalBaseImposto + getValorOutro;

        /// <summary>
        /// Starting point of every tax base: Valor_Total net of all discounts, plus insurance.
        /// </summary>
        public decimal TotalBaseImposto => Valor_Total - getValorDescontoTotal + Valor_Seguro;

        public decimal getValorIcmsSt() => IcmsStSomaTotal ? Valor_ICMS_ST :0m;

        public decimal getValorICMSDesonerado() => DiminuirIcmsDesonerado ? vICMSDeson : 0m;

        public decimal getValorFcpSt() => IcmsStSomaTotal ? vFCPST : 0m;

        /// <summary>
        /// Retorna o valor percentual do ICMS ST
        /// </summary>
        public decimal getICMS_ST_Perc
        {
            // The stored rate wins only while no ST value exists; once Valor_ICMS_ST is positive
            // the rate is derived from it over Valor_Total, not over the ST base, so 12 on 100
            // gives 12.
            get
            {
                if (ICMS_Perc_ST > 0 && Valor_ICMS_ST == 0)
                    return ICMS_Perc_ST;
                else if (Valor_ICMS_ST > 0 && Valor_Total > 0)
                    return decimal.Round((Valor_ICMS_ST / Valor_Total) * 100, 2, MidpointRounding.AwayFromZero);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Line total with taxes: total 100, discounts 10, freight 5, other 2, ST 12 counted
        /// through IcmsStSomaTotal, IPI 5 and exempted ICMS 3 subtracted give 111.
        /// getValorOutroSemComissao keeps the commission out of it.
        /// </summary>
        public decimal getTotal_Com_Impostos
        {
            get
            {
                return
                   TotalBaseImposto +
                    Valor_Frete +
                    getValorOutroSemComissao +
                    getValorIcmsSt()+
                    Valor_IPI +
                    getValorFcpSt()-
                    getValorICMSDesonerado();
            }
        }

        /// <summary>
        /// Unit price before discounts, recovered from Valor_Final as (Valor_Final + discounts) /
        /// Qtde; 0 without a positive quantity.
        /// </summary>
        public decimal getValor_Unit_CF
        {
            get
            {
                if (Qtde > 0)
                {
                    decimal valorUnit_Local = (Valor_Final + getValorDescontoTotal) / Qtde;
                    return valorUnit_Local;
                }
                else
                {
                    return 0;
                }
            }
            private set
            {
            }
        }

        [DataMember]
        public string getValorUnitToStringMask => Valor_Unit.ToString(this.Produto.getMaskValor);

        /// <summary>
        /// Quantity text in the product's quantity mask; the setter parses with toDecimal and
        /// writes Qtde directly, leaving the totals untouched.
        /// </summary>
        public string getQtde_str
        {
            get { return Qtde.ToString(this.Produto.getMaskQtde); }
            set { Qtde = value.toDecimal(); }
        }

        [DataMember]
        public string getEmprestimoTotalPendente_str => EmprestimoTotalPendente.ToString(this.Produto.getMaskQtde);

        public string getStrQtdeConferencia
        {
            get { return QtdeConferencia.ToString(this.Produto.getMaskQtde); }
        }

        /// <summary>
        /// The checks run in order: a line with Qtde 0 is NaoConfere whatever was counted;
        /// otherwise an equal count is Confere, a larger one Passou, a smaller non-zero one Faltou
        /// and a count of 0 None. Expected 10 and counted 7 gives Faltou.
        /// </summary>
        public string getConferenciaStatusCor
        {
            get
            {
                if (Qtde.isZero())
                    return Enumerators.MovimentoProdutoEnumerators.CoresConferencia.NaoConfere.toStringDescription();
                else if (QtdeConferencia.Equals(Qtde))
                    return Enumerators.MovimentoProdutoEnumerators.CoresConferencia.Confere.toStringDescription();
                else if (QtdeConferencia > Qtde)
                    return Enumerators.MovimentoProdutoEnumerators.CoresConferencia.Passou.toStringDescription();
                else if (QtdeConferencia.isNotZero())
                    return Enumerators.MovimentoProdutoEnumerators.CoresConferencia.Faltou.toStringDescription();
                return Enumerators.MovimentoProdutoEnumerators.CoresConferencia.None.toStringDescription();
            }
        }

        public string getQtdeFormatInteiro => Qtde.ToString("n0");

        /// <summary>
        /// Shows "qty x unit = total" only for COM add-ons (type 1) and kit items with a positive
        /// total; any other line gets an empty string.
        /// </summary>
        [DataMember]
        public string getQtdeXValorAdicional => ((Tipo.Equals(Movimento_Produto.TIPO.ADICIONAL.toStringDescription()) && Adicional__Tipo.Equals(1)) || Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription())) && Valor_Total > 00 ? (Qtde.ToString(this.Produto.getMaskQtde) + " x " + Valor_Unit.ToString(this.Produto.getMaskValor) + " = " + Valor_Total.ToString("n2")) : string.Empty;

        [DataMember]
        public string getQtde_strToGourmet
        {
            get
            {
                // Adds "(imp) " once the print date has moved off the year 1900.
                var imp = !Impressao_Data.Year.Equals(1900) ? "(imp) " : "";
                // Combination children show only "Combinado"; cancelled codes show the product
                // code with CANCELADO; a line with an origin movement shows its table number
                // through Movimento_Origem; the rest show the line number and product code.
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return "Combinado";
                else if (Tipo.Equals(Movimento_Produto.TIPO.CANCELADO.toStringDescription()) || Tipo.Equals(Movimento_Produto.TIPO.INDUSTRIA_CANCELADO.toStringDescription()))
                    return "Cod: " + this.Produto.Codigo + " " + imp + "- CANCELADO";
                else if (!Movimento_Origem__Ide.Equals(Guid.Empty))
                    return $"#{Linha} - Cod: {this.Produto.Codigo} {imp}- Origem: " + Movimento_Origem.Movimento_Mesa.Mesa.Numero;

                return $"#{Linha} - Cod: {this.Produto.Codigo} {imp}";
            }
        }

        public decimal getIPIDevol
        {
            get { return Valor_IPI; }
            private set { }
        }

        /// <summary>
        /// True only for an NFe line with CST 41 or 60 whose product's CProdANP is in the fixed
        /// list below; any other model returns false.
        /// </summary>
        public bool checkExigeGrupoRepasseST(int modelo)
        {
            List<string> cstRepasseST = new List<string>() { "41", "60" };
            List<string> list_CProdAnp = new List<string>() { "210203001", "320101001", "320101002", "320102002", "320102001", "320102003", "320102005", "320201001", "320103001", "220102001", "320301001", "320103002", "820101032", "820101026", "820101027", "820101004", "820101005", "820101022", "820101031", "820101030", "820101014", "820101006", "820101016", "820101015", "820101025", "820101017", "820101018", "820101019", "820101020", "820101021", "420105001", "420101005", "420101004", "420102005", "420102004", "420104001", "820101033", "820101034", "420106001", "820101011", "820101003", "820101013", "820101012", "420106002", "830101001", "420301004", "420202001", "420301001", "420301002", "410103001", "410101001", "410102001", "430101004", "510101001", "510101002", "510102001", "510102002", "510201001", "510201003", "510301003", "510103001", "510301001" };
            return cstRepasseST.Contains(ICMS_CST) && list_CProdAnp.Contains(this.Produto.CProdANP) && modelo.Equals(Movimento_NFe.MODELO.NFe.toInt());
        }

        /// <summary>
        /// Two routes lead to the partilha group: NFe with partilha requested and CST 10 or 90, or
        /// a line flagged AlteradoXml with a positive pICMSUFDest, which needs no particular model
        /// or CST.
        /// </summary>
        public bool checkExigeGrupoPartilhaICMS(bool partilha, int modelo)
        {
            return (partilha && modelo.Equals(Movimento_NFe.MODELO.NFe.toInt()) && (ICMS_CST.Equals("10") || ICMS_CST.Equals("90"))) || (AlteradoXml && pICMSUFDest.isGreaterThanZero());
        }

        /// <summary>
        /// Builds the item's additional text from optional pieces, each present only when its value
        /// is positive: FCP, FCP ST, retained FCP ST, exempted ICMS and the product's
        /// MedPrecoMaximoConsumidor as PMC, followed by Complemento as it is. The FCP pieces end
        /// with ";", the others do not.
        /// </summary>
        public string getInfAdProd
        {
            get => $"{(vFCP > 0 ? $"F.C.P BC. R$ {vBCFCP.ToString("n")} Perc. % {pFCP.ToString("n2")} Valor R$ {vFCP.ToString("n")};" : string.Empty)}" +
                   $"{(vFCPST > 0 ? $"F.C.P BC. R$ {vBCFCPST.ToString("n")} Perc. % {pFCPST.ToString("n2")} Valor R$ {vFCPST.ToString("n")};" : string.Empty)}" +
                   $"{(vFCPSTRet > 0 ? "F.C.P BC. R$ " + vBCFCPSTRet.ToString("n") + " Perc. % " + pFCPSTRet.ToString("n2") + " Valor R$ " + vFCPSTRet.ToString("n") + ";" : string.Empty)}" +
                   $"{(vICMSDeson > 0 ? $"Valor do ICMS Desonerado: R$ {vICMSDeson.ToString("n")}" : string.Empty)}" +
                   $"{(this.Produto.MedPrecoMaximoConsumidor > 0 ? $" PMC:{this.Produto.MedPrecoMaximoConsumidor.ToString(this.Produto.getMaskValor)}" : string.Empty)}" +
                   $"{Complemento}";
            private set { }
        }

        public decimal getQtdeOuQtdeViaFator => QtdeConvertida.Equals(0m) ? Qtde : QtdeConvertida;
        public decimal getQtdeViaFator => QtdeConvertida;
        public decimal getQtdeTributavel => this.Produto.getQtdeTributavel(Qtde);
        /// <summary>
        /// Uses the product's tributable quantity only when UnidadeTributavelFator is positive;
        /// getValorUnitOuValorUnitTributavel divides the price by that factor, so 24 with a factor
        /// of 12 gives 2.
        /// </summary>
        public decimal getQtdeOuQtdeTributavel => this.Produto.UnidadeTributavelFator.isGreaterThanZero() ? this.Produto.getQtdeTributavel(Qtde) : Qtde;
        public decimal getValorUnitOuValorUnitTributavel => this.Produto.UnidadeTributavelFator.isGreaterThanZero() ? Valor_Unit / this.Produto.UnidadeTributavelFator : Valor_Unit;

        #endregion

        /// <summary>
        /// Number of active combination siblings, written by AdicionaisKitECombinadosNaoCancelados
        /// and printed as "1/n"; it stays 0 until that list is read.
        /// </summary>
        [DataMember]
        public int Qtd_Combinacoes_Atual { get; set; }

        /// <summary>
        /// Two separate steps: tipoLancar ATUALIZAR replaces the typed count and INCREMENTAR adds
        /// to it; tipoEfetivar ATUALIZAR sets Qtde to the difference from Qtde_Estoque_Atual and
        /// INCREMENTAR sets Qtde to the count. Typing 8 against stock 10 with both ATUALIZAR gives
        /// Qtde -2; typing 3 then 5 with INCREMENTAR gives a count of 8. Other enum values leave
        /// their field unchanged.
        /// </summary>
        public void setContagemDigitado(decimal qtde, Movimento.TIPO_ATUALIZACAO_ITEM tipoLancar, Movimento.TIPO_CONTAGEM tipoEfetivar)
        {
            if (tipoLancar.Equals(Movimento.TIPO_ATUALIZACAO_ITEM.ATUALIZAR))
                Contagem_Digitado = qtde;
            else if (tipoLancar.Equals(Movimento.TIPO_ATUALIZACAO_ITEM.INCREMENTAR))
                Contagem_Digitado += qtde;

            if (tipoEfetivar.Equals(Movimento.TIPO_CONTAGEM.ATUALIZAR))
                Qtde = Contagem_Digitado - Qtde_Estoque_Atual;
            else if (tipoEfetivar.Equals(Movimento.TIPO_CONTAGEM.INCREMENTAR))
                Qtde = Contagem_Digitado;
        }

        /// <summary>
        /// Children of this line among the movement's non-cancelled lines, matched by
        /// Relacionado__Ide; getAllRelacionados searches every line of the movement instead.
        /// </summary>
        public List<Movimento_Produto> getRelacionados(Movimento o)
        {
            return o.ProdutosNaoCancelados.Where(i => i.Relacionado__Ide.Equals(this.Ide)).ToList();
        }

        public List<Movimento_Produto> getAllRelacionados(Movimento o) => o.Produtos.Where(i => i.Relacionado__Ide.Equals(this.Ide)).ToList();


        /// <summary>
        /// Includes combination children in all three codes: active, cancelled and moved.
        /// </summary>
        public List<Movimento_Produto> getCombinacoesRelacionados(Movimento o)
        {
            var listTipoCombinacoes = new List<string>
            {
                Movimento_Produto.TIPO.COMBINADO.toStringDescription(),
                Movimento_Produto.TIPO.COMBINADO_CANCELADO.toStringDescription(),
                Movimento_Produto.TIPO.COMBINADO_MOVIDO.toStringDescription()
            };

            return o.Produtos.Where(i => i.Relacionado__Ide.Equals(this.Ide) && listTipoCombinacoes.Contains(i.Tipo)).ToList();
        }

        /// <summary>
        /// Ingredient children: the active related lines whose Tipo is the INDUSTRIA code.
        /// </summary>
        public List<Movimento_Produto> getInsumos(Movimento o)
        {
            return getRelacionados(o).Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.INDUSTRIA.toStringDescription())).ToList();
        }

        /// <summary>
        /// Does nothing while Calcula_Comissao is false. The product's commission type picks the
        /// rule: NAO_DEFINIDO applies percComissao to Total_Liquido through calcValorDesconto, FIXA
        /// applies the product's rate plus its fixed value per unit, and VARIAVEL takes the first
        /// band whose inclusive margin range holds the margin over cost. Any other type leaves
        /// Comissao unchanged, yet the commissioned clients are still recalculated.
        /// </summary>
        public void calcComissao(decimal percComissao)
        {
            if (this.Calcula_Comissao)
            {
                //Comissão Baseado na Tabela
                if (this.Produto.Tipo_Comissao.Equals(Produto.TIPO_COMISSAO.NAO_DEFINIDO.toInt()))
                    Comissao = Total_Liquido.calcValorDesconto(percComissao);
                else if (this.Produto.Tipo_Comissao.Equals(Produto.TIPO_COMISSAO.FIXA.toInt()))//Comissão Fixa
                    Comissao = Total_Liquido.calcValorDesconto(this.Produto.Comissao_Perc) + (this.Produto.Comissao_Valor * Qtde).getRound(2);
                else if (this.Produto.Tipo_Comissao.Equals(Produto.TIPO_COMISSAO.VARIAVEL.toInt()))//Comissão Variavel
                {
                    // Margin over cost. For example, a net 150 with a cost of 100 gives 50.
                    // A zero Total_Custo gives a margin of 0, since decimal division by zero throws.
                    decimal margem = Total_Custo == 0 ? 0 : ((Total_Liquido - Total_Custo) / Total_Custo) * 100;
                    // A margin that falls in no band uses a new Produto_Comissao, whose rate and
                    // value then apply.
                    var prod = this.Produto.Comissoes.FirstOrDefault(i => i.Margem_Inicial <= margem && i.Margem_Final >= margem) ?? new Produto_Comissao();
                    Comissao = Total_Liquido.calcValorDesconto(prod.Comissao_Perc) + (prod.Comissao_Valor * Qtde).getRound(2);
                }
                //Calcula comissao do Comissionado
                calcComissaoComissionado();
            }
        }

        /// <summary>
        /// Each commissioned client with a positive rate gets that percentage of Total_Liquido
        /// rounded to two places, so 4 on 150 gives 6.00; a client without a rate keeps its
        /// previous amount.
        /// </summary>
        public void calcComissaoComissionado()
        {
            //Comissionado 1
            if (ClienteComissionado1.Comissao.isGreaterThanZero())
                ValorComissaoComissionado1 = (Total_Liquido * (ClienteComissionado1.Comissao / 100)).getRound(2);
            if (ClienteComissionado2.Comissao.isGreaterThanZero())
                ValorComissaoComissionado2 = (Total_Liquido * (ClienteComissionado2.Comissao / 100)).getRound(2);
        }

        /// <summary>
        /// Recomputes for the profit analysis: Valor_Total from quantity times unit price,
        /// Valor_Final adding IPI and ST without the IcmsStSomaTotal switch, and Lucro_valor. 10
        /// units at 10 with discounts 10, IPI 5, no ST and cost 60 give 100, 95 and 30.
        /// </summary>
        public void calcAnaliseLucro()
        {
            decimal qtde = this.Qtde;
            decimal valorUnit = this.Valor_Unit;
            Valor_Total = qtde * valorUnit;

            Valor_Final = Valor_Total - getValorDescontoTotal + Valor_IPI + Valor_ICMS_ST;
            Lucro_valor = Valor_Total - getValorDescontoTotal - Total_Custo;
        }

        /// <summary>
        /// The five cancelled codes of lines, add-ons, combinations, industry and kits.
        /// </summary>
        public static List<string> listTiposCancelados()
        {
            return new List<string>() {
                Movimento_Produto.TIPO.CANCELADO.toStringDescription(),
                Movimento_Produto.TIPO.ADICIONAL_CANCELADO.toStringDescription(),
                Movimento_Produto.TIPO.COMBINADO_CANCELADO.toStringDescription(),
                Movimento_Produto.TIPO.INDUSTRIA_CANCELADO.toStringDescription(),
                Movimento_Produto.TIPO.KIT_CANCELADO.toStringDescription() };
        }

        public static List<string> listTipoEntradaSaida() => new List<string> { Movimento_Produto.TIPO.ENTRADA.toStringDescription(), Movimento_Produto.TIPO.SAIDA.toStringDescription() };

        /// <summary>
        /// Campo utilizado na gravação do XML para corrigir o valor unitário do item
        /// </summary>
        public void ajustePrecos_ImportXML()
        {
            // Overwrites Valor_Final with the total including freight, other charges, IPI and the
            // switched ST and FCP amounts, minus exempted ICMS.
            Valor_Final = getTotal_Com_Impostos;
        }

        public bool Adicional__PermiteRemover { get; set; }

        /// <summary>
        /// Short tag before a child's name: "1/n" for a combination, "K -" for a kit item, and for
        /// other lines the first letter of the add-on type's description in upper case followed by
        /// "/".
        /// </summary>
        [DataMember]
        public string getStringTipoAdicional
        {
            get
            {
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return $"1/{Qtd_Combinacoes_Atual}";
                else if (Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription()))
                    return "K -";
                else
                    return ((Adicional.TIPO_ADICIONAL)Adicional__Tipo).toStringDescription().ToUpper().Substring(0, 1) + "/";
            }
        }

        /// <summary>
        /// Wider column for the longer combination tag.
        /// </summary>
        public string getWidthTipoAdicional
        {
            get
            {
                if (Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    return "15";
                else
                    return "10";
            }
        }

        /// <summary>
        /// Add-on type in upper case, only for add-on codes in any state (A, O, N); any other line
        /// gets an empty string.
        /// </summary>
        public string getTipoAdicional
        {
            get
            {
                var Lista = new List<string> { TIPO.ADICIONAL.toStringDescription(), TIPO.ADICIONAL_CANCELADO.toStringDescription(), TIPO.ADICIONAL_MOVIDO.toStringDescription() };
                if (Lista.Contains(this.Tipo))
                    return ((Adicional.TIPO_ADICIONAL)Adicional__Tipo).toStringDescription().ToUpper();
                else
                    return string.Empty;
            }
        }

        public string Tabela_Preco__Nome => Tabela_Preco.Nome;

        public decimal getTotal_Adicionais
        {
            get
            {
                var cancelado = 'C'.ToString();

                // Adds the final values of "com" add-ons (type 1). Tipo "C" and add-ons cancelled
                // as "O" are excluded.
                return Adicionais.Where(i => i.Adicional__Tipo.Equals(1) && !i.Tipo.Equals(cancelado) && !i.Tipo.Equals(TIPO.ADICIONAL_CANCELADO.toStringDescription())).Sum(i => i.Valor_Final);
            }
        }

        /// <summary>
        /// Display rows for the line summary in a fixed order; quantity and unit price use the
        /// product masks, the money rows two decimals.
        /// </summary>
        public List<Totais_Movimento_Produto> getTotais()
        {
            var totais = new List<Totais_Movimento_Produto> {
                 new Totais_Movimento_Produto { Descricao = "Valor Unitário", Valor = Valor_Unit.ToString(this.Produto.getMaskValor) },
                 new Totais_Movimento_Produto { Descricao = "Quantidade", Valor = Qtde.ToString(this.Produto.getMaskQtde) },
                 new Totais_Movimento_Produto { Descricao = "Valor Total", Valor = Valor_Total.ToString("n2") },
                 new Totais_Movimento_Produto { Descricao = "Valor Desconto", Valor = Desc_Valor.ToString("n2") },
                 new Totais_Movimento_Produto { Descricao = "Valor Comissão", Valor = Comissao.ToString("n2") },
                 new Totais_Movimento_Produto { Descricao = "Total Adicionais", Valor = getTotal_Adicionais.ToString("n2") },
                 new Totais_Movimento_Produto { Descricao = "Total Final", Valor = Valor_Final.ToString("n2") } };
            return totais;
        }

        /// <summary>
        /// Covers only CANCELADO and INDUSTRIA_CANCELADO; the kit, combination and add-on cancelled
        /// codes of listTiposCancelados count as not cancelled here.
        /// </summary>
        public bool isCancelado() => Tipo.Equals(TIPO.CANCELADO.toStringDescription()) || Tipo.Equals(TIPO.INDUSTRIA_CANCELADO.toStringDescription());

        public bool isNotCancelado() => !isCancelado();

        public string getStrQtde_Estoque_Atual
        {
            get
            {
                return Qtde_Estoque_Atual.ToString(this.Produto.getMaskQtde);
            }
            private set
            {
            }
        }

        public string getStrContagem_Digitado
        {
            get
            {
                return Contagem_Digitado.ToString(this.Produto.getMaskQtde);
            }
            private set
            {
            }
        }

        /// <summary>
        /// Blank while the posting date still holds 1900-01-01, else day/month/year; the unposting
        /// date follows the same rule.
        /// </summary>
        public string getStrEfetivado_Estoque_Data
        {
            get
            {
                if (Efetivado_Estoque_Data.Equals(new DateTime(1900, 1, 1)))
                    return string.Empty;
                else
                    return Efetivado_Estoque_Data.ToString("dd/MM/yyyy");
            }
        }

        public string getStrDesefetivado_Estoque_Data
        {
            get
            {
                if (Desefetivado_Estoque_Data.Equals(new DateTime(1900, 1, 1)))
                    return string.Empty;
                else
                    return Desefetivado_Estoque_Data.ToString("dd/MM/yyyy");
            }
        }

        /// <summary>
        /// Clears the save machine stamps and all posting and unposting fields, with
        /// Tool.getDefaultDateTime for the dates; the next setSaveProperties call outside the sync
        /// bridge refills the machine fields because they are empty.
        /// </summary>
        public void resetFieldsEfetivacao()
        {
            Save_Machine_Name = string.Empty;
            Save_Machine_Mac = string.Empty;
            Efetivado_Estoque = false;
            Efetivado_Estoque_Data = Tool.getDefaultDateTime();
            Efetivado_Estoque_Por = Guid.Empty;
            Efetivado_Estoque_Machine_Mac = string.Empty;
            Efetivado_Estoque_Machine_Name = string.Empty;
            Efetivado_Estoque_Versao = string.Empty;
            Desefetivado_Estoque = false;
            Desefetivado_Estoque_Data = Tool.getDefaultDateTime();
            Desefetivado_Estoque_Por = Guid.Empty;
            Desefetivado_Estoque_Machine_Mac = string.Empty;
            Desefetivado_Estoque_Machine_Name = string.Empty;
            Desefetivado_Estoque_Versao = string.Empty;
            Efetivado_Estoque_Bridge = false;
            Desefetivado_Estoque_Bridge = false;
        }

        /// <summary>
        /// Scales the stored amounts, bases and charges in proportion to a new quantity, each
        /// rounded to two places; equal quantities leave everything as is. Taking 2 of a line of 4
        /// with Valor_Total 100 and Desc_Valor 3 gives 50 and 1.50. Qtde, Valor_Unit,
        /// Valor_Promocao, Total_Custo and Comissao are not touched, and qtdeAntiga must not be 0.
        /// </summary>
        public void recalculaValoresByNewQtde(decimal qtdeNova, decimal qtdeAntiga)
        {
            if (!qtdeAntiga.Equals(qtdeNova))
            {
                Valor_Total = recalculeByNewQtde(Valor_Total, qtdeAntiga, qtdeNova);
                Desc_Valor = recalculeByNewQtde(Desc_Valor, qtdeAntiga, qtdeNova);
                Valor_Final = recalculeByNewQtde(Valor_Final, qtdeAntiga, qtdeNova);
                Base_ICMS = recalculeByNewQtde(Base_ICMS, qtdeAntiga, qtdeNova);
                Valor_ICMS = recalculeByNewQtde(Valor_ICMS, qtdeAntiga, qtdeNova);
                Base_ICMS_ST = recalculeByNewQtde(Base_ICMS_ST, qtdeAntiga, qtdeNova);
                Valor_ICMS_ST = recalculeByNewQtde(Valor_ICMS_ST, qtdeAntiga, qtdeNova);
                Valor_PIS = recalculeByNewQtde(Valor_PIS, qtdeAntiga, qtdeNova);
                Base_PIS = recalculeByNewQtde(Base_PIS, qtdeAntiga, qtdeNova);
                Valor_COFINS = recalculeByNewQtde(Valor_COFINS, qtdeAntiga, qtdeNova);
                Base_COFINS = recalculeByNewQtde(Base_COFINS, qtdeAntiga, qtdeNova);
                Valor_IPI = recalculeByNewQtde(Valor_IPI, qtdeAntiga, qtdeNova);
                Base_IPI = recalculeByNewQtde(Base_IPI, qtdeAntiga, qtdeNova);
                vFCP = recalculeByNewQtde(vFCP, qtdeAntiga, qtdeNova);
                vFCPST = recalculeByNewQtde(vFCPST, qtdeAntiga, qtdeNova);
                vFCPSTRet = recalculeByNewQtde(vFCPSTRet, qtdeAntiga, qtdeNova);
                Valor_Outro = recalculeByNewQtde(Valor_Outro, qtdeAntiga, qtdeNova);
                Valor_Seguro = recalculeByNewQtde(Valor_Seguro, qtdeAntiga, qtdeNova);
                Valor_Frete = recalculeByNewQtde(Valor_Frete, qtdeAntiga, qtdeNova);
            }
        }

        //Recalcula os valores na proporção da nova Qtde selecionada
        private decimal recalculeByNewQtde(decimal valor, decimal qtdeAntiga, decimal qtdeNova, int qtdeDecimal = 2)
        {
            //primeiro calcula o valor unitario
            var valorUnit = valor / qtdeAntiga;
            //depois calcula o valor total do item que foi selecionado
            var valorNovo = valorUnit * qtdeNova;
            // Rounding happens once, after the unit value is scaled up: 10 over 3 units taken for
            // 2 gives 6.67.
            return valorNovo.getRound(qtdeDecimal);
        }

        //Verifica se os campos preenchidos sao do tipo entrada ou saida
        public static List<string> getTipoEntradaSaida() => new List<string> { Movimento_Produto.TIPO.ENTRADA.toStringDescription(), Movimento_Produto.TIPO.SAIDA.toStringDescription() };

        /// <summary>
        /// True only for the plain ENTRADA and SAIDA codes, so add-ons, kits, combinations and
        /// cancelled lines are excluded.
        /// </summary>
        public bool isEntradaOuSaida() => getTipoEntradaSaida().Contains(Tipo);

        public bool isNotEntradaOuSaida() => !isEntradaOuSaida();

        public bool isSaida() => Tipo.Equals(Movimento_Produto.TIPO.SAIDA.toStringDescription());

        public bool isEntrada() => Tipo.Equals(Movimento_Produto.TIPO.ENTRADA.toStringDescription());

        public string getMaskQtdeLimitCasas => this.Produto.getMaskQtdeLimitCasas;

        public string getStrQtde => getQtde.ToString(this.Produto.getMaskQtde);

        public string getStrQtdeCaixasCom => getQtde_Caixas_Com.ToString(this.Produto.getMaskQtde);

        public string getStrDescricaoServico => $"{getStrQtde} - {getProdutoNomeWithComplemento} - R$ {getStrValor_Total}";

        /// <summary>
        /// Promotions for a line not yet stamped with a launch date are judged at the current time.
        /// </summary>
        public DateTime getDataLancamentoForPromo => Data_Lancamento.isDefaultDate() ? DateTime.Now : Data_Lancamento;

        public bool hasMovimentoGerado => MovimentoRelacionado__Ide.isNotEmpty();

        /// <summary>
        /// Translates the stored ISS CST into the web-service code: Isento and NaoTributavel both
        /// become Isento, Imune and TributavelForaMunicipio map to their namesakes, NaoIncidencia
        /// depends on the exigibility (administrative or judicial suspension, else inside the
        /// municipality), and any other value becomes TributavelDentroMunicipio.
        /// </summary>
        public int getIssCstWebService()
        {
            if (IssCst.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIss.Isento.toInt()) || IssCst.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIss.NaoTributavel.toInt()))
                return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.Isento;
            else if (IssCst.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIss.Imune.toInt()))
                return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.Imune;
            else if (IssCst.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIss.TributavelForaMunicipio.toInt()))
                return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.TributavelForaMunicipio;
            else if (IssCst.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIss.NaoIncidencia.toInt()))
            {
                if (IssExigibilidade.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ExigibilidadeIss.SuspensoAcaoAdministrativa.toInt()))
                    return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.SuspensoAcaoAdministrativa;
                else if (IssExigibilidade.Equals(Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ExigibilidadeIss.SuspensoAcaoJudicial.toInt()))
                    return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.SuspensoAcaoJudicial;
                else
                    return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.TributavelDentroMunicipio;
            }
            else
                return (int)Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIssWebservice.TributavelDentroMunicipio;
        }

        /// <summary>
        /// Serve para comparar 2 itens Movimento_Produto
        /// </summary>
        /// <param name="movimentoProdutoComparar">movimentoProdutoComparar</param>
        public bool isMesmoItemCompativel(Movimento_Produto movimentoProdutoComparar)
        {
            // Two lines match when product, grade, unit price, seller and both commissioned
            // clients agree; quantity, complement and discounts do not count. ProdutoGrade__Ide is
            // read on both lines, so each needs a SelectedGrade.
            return movimentoProdutoComparar.Produto.Ide.Equals(this.Produto.Ide) &&
                        movimentoProdutoComparar.ProdutoGrade__Ide.Equals(this.ProdutoGrade__Ide) &&
                        movimentoProdutoComparar.Valor_Unit.Equals(this.Valor_Unit) &&
                        movimentoProdutoComparar.Vendedor__Ide.Equals(this.Vendedor__Ide) &&
                        movimentoProdutoComparar.ClienteComissionado1.Ide.Equals(this.ClienteComissionado1.Ide) &&
                        movimentoProdutoComparar.ClienteComissionado2.Ide.Equals(this.ClienteComissionado2.Ide);
        }

        /// <summary>
        /// Serve para validar se o item a ser incluido já não existe no Movimento de Destino
        /// </summary>
        /// <param name="movimentoDestino">Movimento de Destino</param>
        public bool existsItemNoMovimentoDestino(Movimento movimentoDestino) => movimentoDestino.ProdutosOnlyEntradaSaida.Any(i => isMesmoItemCompativel(i));

        /// <summary>
        /// Faz o incremento dos valores que somam durante o lancamento do pedido
        /// </summary>
        /// <param name="movimentoProdutoSerIncrementado">Movimento Produto que será incrementado ao atual</param>
        public void incrementarValoresAoItemJaAdicionado(Movimento_Produto movimentoProdutoSerIncrementado)
        {
            // Adds the other line's quantity and amounts into this one while Valor_Unit stays as
            // it is, which holds because isMesmoItemCompativel requires equal unit prices. Lines
            // of 2 and 3 units at 10 end as 5 units with a Valor_Total of 50.
            this.Qtde += movimentoProdutoSerIncrementado.Qtde;
            this.Desc_Valor += movimentoProdutoSerIncrementado.Desc_Valor;
            this.Valor_Promocao += movimentoProdutoSerIncrementado.Valor_Promocao;
            this.Valor_Frete += movimentoProdutoSerIncrementado.Valor_Frete;
            this.Valor_Outro += movimentoProdutoSerIncrementado.Valor_Outro;
            this.Valor_Total += movimentoProdutoSerIncrementado.Valor_Total;
            this.Total_Custo += movimentoProdutoSerIncrementado.Total_Custo;
            this.Valor_Aprox_Trib += movimentoProdutoSerIncrementado.Valor_Aprox_Trib;
            this.Valor_Seguro += movimentoProdutoSerIncrementado.Valor_Seguro;
            this.Comissao += movimentoProdutoSerIncrementado.Comissao;
            this.ValorComissaoComissionado1 += movimentoProdutoSerIncrementado.ValorComissaoComissionado1;
            this.ValorComissaoComissionado2 += movimentoProdutoSerIncrementado.ValorComissaoComissionado2;
            this.ICMS_BC_MVA += movimentoProdutoSerIncrementado.ICMS_BC_MVA;
            this.Base_ICMS += movimentoProdutoSerIncrementado.Base_ICMS;
            this.Valor_ICMS += movimentoProdutoSerIncrementado.Valor_ICMS;
            this.ICMS_BCST_MVA += movimentoProdutoSerIncrementado.ICMS_BCST_MVA;
            this.Base_ICMS_ST += movimentoProdutoSerIncrementado.Base_ICMS_ST;
            this.Base_ICMS_ST_Ret += movimentoProdutoSerIncrementado.Base_ICMS_ST_Ret;
            this.Base_ICMS_ST_Ret_UF_Dest += movimentoProdutoSerIncrementado.Base_ICMS_ST_Ret_UF_Dest;
            this.Valor_ICMS_ST += movimentoProdutoSerIncrementado.Valor_ICMS_ST;
            this.Valor_ICMS_ST_Ret += movimentoProdutoSerIncrementado.Valor_ICMS_ST_Ret;
            this.Valor_ICMS_ST_Ret_UF_Dest += movimentoProdutoSerIncrementado.Valor_ICMS_ST_Ret_UF_Dest;
            this.Base_COFINS += movimentoProdutoSerIncrementado.Base_COFINS;
            this.Valor_COFINS += movimentoProdutoSerIncrementado.Valor_COFINS;
            this.Base_PIS += movimentoProdutoSerIncrementado.Base_PIS;
            this.Valor_IPI += movimentoProdutoSerIncrementado.Valor_IPI;
            this.Valor_PIS += movimentoProdutoSerIncrementado.Valor_PIS;
            this.Base_IPI += movimentoProdutoSerIncrementado.Base_IPI;
            this.Valor_Final += movimentoProdutoSerIncrementado.Valor_Final;
        }

        /// <summary>
        /// Reseta o Valor unitário e o total para um centavo
        /// </summary>
        public void resetValorUnitarioParaUmCentavo()
        {
            // Chooses a unit price that leaves one cent per unit after discounts: discounts of
            // 2.00 on 4 units give (2.00 + 0.04) / 4 = 0.51, a total of 2.04 and a net of 0.04.
            // Qtde must not be 0. Valor_Final is then recomputed with taxes.
            this.Valor_Unit = ((this.getValorDescontoTotal + 0.01m * Qtde) / Qtde).getRound(2);
            this.Valor_Total = Valor_Unit * Qtde;
            this.Valor_Final = this.getTotal_Com_Impostos.getRound(2);
        }

        /// <summary>
        /// Stored IPI rate; getIPI_Perc prefers it over a derived rate and getIpiPercentual
        /// displays it.
        /// </summary>
        public decimal Perc_IPI { get; set; }

        /// <summary>
        /// Variaveis usadas na Tela de Analise de Lucro
        /// </summary>
        public decimal Lucro_valor { get; set; }
    }
}
