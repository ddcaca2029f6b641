/*
 * Wraps one Movimento record and exposes its related records (service order, table, customer,
 * branch, fiscal documents, delivery and seller) as flat properties. Most getters create an empty
 * child object on first read and store it in Mov. Reading a property can therefore change the
 * underlying graph, and later reads return that same instance. Setters write through to Mov,
 * creating Mov itself when it is null. Totals, wrapper lists and Modo_Consumo live only on the
 * wrapper. Read-only strings format fiscal numbers, the consumption mode, how long a table has
 * been open and the ticket status.
 */
namespace Entity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Util.Extensions;

    [Serializable]
    public class MovimentoWrapper
    {
        /// <summary>
        /// Consumption modes reported by getModo_Consumo; each member carries a Description
        /// attribute with its Portuguese label.
        /// </summary>
        public enum MODO_CONSUMO
        {
            [System.ComponentModel.Description("Mesa")]
            MESA,
            [System.ComponentModel.Description("Delivery")]
            DELIVERY,
            [System.ComponentModel.Description("Balcão")]
            BALCAO
        }

        /// <summary>
        /// Mov is created here, which is what lets most getters below dereference Mov without a
        /// null check; if Mov is later set to null, those getters throw.
        /// </summary>
        public MovimentoWrapper() { Mov = new Movimento(); }


        /// <summary>
        /// Held on the wrapper itself and not read from or written to Mov.
        /// </summary>
        public Guid Ide { get; set; }
        public Movimento Mov { get; set; }
        /// <summary>
        /// The getter replaces a null child with a new empty instance and stores it in Mov, so
        /// callers never receive null, but an empty Movimento_OS is attached even on a plain read.
        /// </summary>
        public Movimento_OS Movimento_OS { get { if (Mov.Movimento_OS == null) Mov.Movimento_OS = new Movimento_OS(); return Mov.Movimento_OS; } set { if (Mov == null) Mov = new Movimento(); Mov.Movimento_OS = value; } }
        /// <summary>
        /// Creates neither Movimento_OS nor OS_Situacao, so Movimento_OS must already exist (a read
        /// of Movimento_OS ensures it) and the result may be null.
        /// </summary>
        public OS_Situacao OS_Situacao { get { return Mov.Movimento_OS.OS_Situacao; } set { Mov.Movimento_OS.OS_Situacao = value; } }
        /// <summary>
        /// Creates only OS_Tipo on read; Mov.Movimento_OS is expected to exist already, for example
        /// after a read of Movimento_OS.
        /// </summary>
        public OS_Tipo OS_Tipo { get { if (Mov.Movimento_OS.OS_Tipo == null) Mov.Movimento_OS.OS_Tipo = new OS_Tipo(); return Mov.Movimento_OS.OS_Tipo; } set { if (Mov.Movimento_OS == null) Mov.Movimento_OS = new Movimento_OS(); Mov.Movimento_OS.OS_Tipo = value; } }
        public Movimento_Mesa Mov_Mesa { get { if (Mov.Movimento_Mesa == null) Mov.Movimento_Mesa = new Movimento_Mesa(); return Mov.Movimento_Mesa; } set { if (Mov == null) Mov = new Movimento(); Mov.Movimento_Mesa = value; } }
        /// <summary>
        /// The setter turns null into a new Mesa, so Mesa is non-null after any assignment; the
        /// getter needs Mov.Movimento_Mesa to exist, which a prior read of Mov_Mesa guarantees.
        /// </summary>
        public Mesa Mesa { get { if (Mov.Movimento_Mesa.Mesa == null) Mov.Movimento_Mesa.Mesa = new Mesa(); return Mov.Movimento_Mesa.Mesa; } set { if (Mov.Movimento_Mesa == null) Mov.Movimento_Mesa = new Movimento_Mesa(); Mov.Movimento_Mesa.Mesa = value == null ? new Mesa() : value; } }
        /// <summary>
        /// Reaches through Mesa without creating it, so the same order applies: Mov_Mesa and Mesa
        /// first, then Setor.
        /// </summary>
        public Setor Setor { get { if (Mov.Movimento_Mesa.Mesa.Setor == null) Mov.Movimento_Mesa.Mesa.Setor = new Setor(); return Mov.Movimento_Mesa.Mesa.Setor; } set { if (Mov.Movimento_Mesa.Mesa == null) Mov.Movimento_Mesa.Mesa = new Mesa(); Mov.Movimento_Mesa.Mesa.Setor = value == null ? new Setor() : value; } }

        public Cli_For Cli_For { get { if (Mov.Cli_For == null) Mov.Cli_For = new Cli_For(); return Mov.Cli_For; } set { if (Mov == null) Mov = new Movimento(); Mov.Cli_For = value; } }
        public Filial Filial { get { if (Mov.Filial == null) Mov.Filial = new Filial(); return Mov.Filial; } set { if (Mov == null) Mov = new Movimento(); Mov.Filial = value; } }
        public Operacao Operacao { get { if (Mov.Operacao == null) Mov.Operacao = new Operacao(); return Mov.Operacao; } set { if (Mov == null) Mov = new Movimento(); Mov.Operacao = value; } }
        public Caixa Caixa { get { if (Mov.Caixa == null) Mov.Caixa = new Caixa(); return Mov.Caixa; } set { if (Mov == null) Mov = new Movimento(); Mov.Caixa = value; } }

        /// <summary>
        /// Retorna o numero da serie ou cupom fiscal (NFe)
        /// </summary>
        public string getStrNfceOrCfe { get { if (Dados_NFe.Numero_Nota > 0) return string.Format("{0}-{1}", Dados_NFe.Serie, Dados_NFe.Numero_Nota); else return string.Empty; } }
        /// <summary>
        /// Builds "Serie-Numero" from the fallback-aware NFCe__ properties: series 1 with number
        /// 250 gives "1-250", and a number of 0 or less gives an empty string. The NFe, MDFe and
        /// CFe variants below work the same way.
        /// </summary>
        public string getStr_NFCe { get { return NFCe__Numero_Nota > 0 ? string.Format("{0}-{1}", NFCe__Serie, NFCe__Numero_Nota) : string.Empty; } }
        public string getStr_NFe { get { return NFe__Numero_Nota > 0 ? string.Format("{0}-{1}", NFe__Serie, NFe__Numero_Nota) : string.Empty; } }
        public string getStr_MDFe { get { return MDFe__Numero_Nota > 0 ? string.Format("{0}-{1}", MDFe__Serie, MDFe__Numero_Nota) : string.Empty; } }
        public string getStr_CFe { get { return CFe__Numero_Nota > 0 ? string.Format("{0}-{1}", CFe__Serie, CFe__Numero_Nota) : string.Empty; } }

        /// <summary>
        /// For an entry movement (Tipo "E") whose NFCe record has no number yet, falls back to the
        /// entry note when its model is 65, the NFC-e model code. E.g. NFCe.Numero_Nota 0, Tipo
        /// "E", model 65, Nota_Entrada 1234 returns 1234; with model 55 the result stays 0.
        /// </summary>
        public int NFCe__Numero_Nota { get {
                if (NFCe.Numero_Nota == 0 && Mov.Tipo == 'E'.ToString() && Mov.Nota_Entrada_Modelo == 65)
                    return Mov.Nota_Entrada;
                else
                    return NFCe.Numero_Nota;
            }
            // Writes only NFCe.Numero_Nota, so setting 0 on such an entry movement still reads
            // back Nota_Entrada.
            set { NFCe.Numero_Nota = value; } }
        /// <summary>
        /// Same fallback as NFCe__Numero_Nota, keyed on model 55 (NF-e).
        /// </summary>
        public int NFe__Numero_Nota { get {
                if (NFe.Numero_Nota == 0 && Mov.Tipo == 'E'.ToString() && Mov.Nota_Entrada_Modelo == 55)
                    return Mov.Nota_Entrada;
                else return NFe.Numero_Nota;
            } 
            set { NFe.Numero_Nota = value; } }
        /// <summary>
        /// Formatted from the entry note's own series and number, not from any Movimento_NFe
        /// record.
        /// </summary>
        public string getNotaEntrada
        {
            get => Mov.Nota_Entrada > 0 ? string.Format("{0}-{1}", Mov.Nota_Entrada_Serie, Mov.Nota_Entrada) : string.Empty;
        }
        /// <summary>
        /// Reads NFe directly, without the entry-note fallback of NFe__Numero_Nota, so an entry
        /// whose number is only in Nota_Entrada gives an empty string here.
        /// </summary>
        public string getNfeEntrada
        {
            get => NFe.Numero_Nota > 0 ? string.Format("{0}-{1}", NFe.Serie, NFe.Numero_Nota) : string.Empty;
        }
        /// <summary>
        /// Same fallback, keyed on model 58 (MDF-e).
        /// </summary>
        public int MDFe__Numero_Nota { get {
                if (MDFe.Numero_Nota == 0 && Mov.Tipo == 'E'.ToString() && Mov.Nota_Entrada_Modelo == 58)
                    return Mov.Nota_Entrada;
                else
                    return MDFe.Numero_Nota;
            }
            set { MDFe.Numero_Nota = value; } }
        /// <summary>
        /// Same fallback, keyed on model 59 (CF-e).
        /// </summary>
        public int CFe__Numero_Nota { get {
                if(CFe.Numero_Nota == 0 && Mov.Tipo == 'E'.ToString() && Mov.Nota_Entrada_Modelo == 59)
                    return Mov.Nota_Entrada;
                else
                    return CFe.Numero_Nota;
            }
            set { CFe.Numero_Nota = value; } }
        /// <summary>
        /// Series accessors create the Movimento_NFe record on demand, so reading from a new
        /// movement returns the record's default series and attaches the record to Mov.
        /// </summary>
        public int NFe__Serie { get { if (Mov.NFe == null) Mov.NFe = new Movimento_NFe(); return Mov.NFe.Serie; } set { if (Mov.NFe == null) Mov.NFe = new Movimento_NFe(); Mov.NFe.Serie = value; } }
        public int NFCe__Serie { get { if (Mov.NFCe == null) Mov.NFCe = new Movimento_NFe(); return Mov.NFCe.Serie; } set { if (Mov.NFCe == null) Mov.NFCe = new Movimento_NFe(); Mov.NFCe.Serie = value; } }
        public int MDFe__Serie { get { if (Mov.MDFe == null) Mov.MDFe = new Movimento_NFe(); return Mov.MDFe.Serie; } set { if (Mov.MDFe == null) Mov.MDFe = new Movimento_NFe(); Mov.MDFe.Serie = value; } }
        public int CFe__Serie { get { if (Mov.CFe == null) Mov.CFe = new Movimento_NFe(); return Mov.CFe.Serie; } set { if (Mov.CFe == null) Mov.CFe = new Movimento_NFe(); Mov.CFe.Serie = value; } }
        public Movimento_NFe Dados_NFe { get { if (Mov.Dados_NFe == null) Mov.Dados_NFe = new Movimento_NFe(); return Mov.Dados_NFe; } set { if (Mov == null) Mov = new Movimento(); Mov.Dados_NFe = value; } }
        public Movimento_NFe.MODELO setTipo_NFe_Emissao { get { return Mov.setTipo_NFe_Emissao; } set { Mov.setTipo_NFe_Emissao = value; } }
        /// <summary>
        /// A null assignment is replaced by an empty Movimento_NFe, so the NFe, NFCe, MDFe and CFe
        /// records stay non-null once they have been set.
        /// </summary>
        public Movimento_NFe NFe { get { if (Mov.NFe == null) Mov.NFe = new Movimento_NFe(); return Mov.NFe; } set { if (Mov == null) Mov = new Movimento(); Mov.NFe = value == null ? new Movimento_NFe() : value; } }
        public Movimento_NFe NFCe { get { if (Mov.NFCe == null) Mov.NFCe = new Movimento_NFe(); return Mov.NFCe; } set { if (Mov == null) Mov = new Movimento(); Mov.NFCe = value == null ? new Movimento_NFe() : value; } }
        public Movimento_NFe MDFe { get { if (Mov.MDFe == null) Mov.MDFe = new Movimento_NFe(); return Mov.MDFe; } set { if (Mov == null) Mov = new Movimento(); Mov.MDFe = value == null ? new Movimento_NFe() : value; } }
        public Movimento_NFe CFe { get { if (Mov.CFe == null) Mov.CFe = new Movimento_NFe(); return Mov.CFe; } set { if (Mov == null) Mov = new Movimento(); Mov.CFe = value == null ? new Movimento_NFe() : value; } }
        /// <summary>
        /// Not created lazily: returns whatever Mov.Produtos holds, null included.
        /// </summary>
        public List<Movimento_Produto> Mov_Produtos { get { return Mov.Produtos; } set { Mov.Produtos = value; } }
        /// <summary>
        /// The getter substitutes an empty list for null; the setter stores the assigned value as
        /// given.
        /// </summary>
        public List<Movimento_Financeiro> Financeiro { get { if (Mov.Financeiro == null) Mov.Financeiro = new List<Movimento_Financeiro>(); return Mov.Financeiro; } set { if (Mov.Financeiro == null) Mov.Financeiro = new List<Movimento_Financeiro>(); Mov.Financeiro = value; } }
        public List<Movimento_Delivery_Status> Delivery_Status_History { get { if (Mov.Delivery_Status_History == null) Mov.Delivery_Status_History = new List<Movimento_Delivery_Status>(); return Mov.Delivery_Status_History; } set { if (Mov == null) Mov = new Movimento(); Mov.Delivery_Status_History = value; } }
        /// <summary>
        /// This property and the three lists below live only on the wrapper and are not copied into
        /// Mov.
        /// </summary>
        public Movimento_Produto movProd_OS { get; set; }
        public List<Movimento_ProdutoWrapper> Mov_ProdWrapper { get; set; }
        public List<Movimento_FinanceiroWrapper> Mov_FinanceiroWrapper { get; set; }
        public List<Financeiro_Conta> Financeiro_Conta { get; set; }
        /// <summary>
        /// Counted from Mov.ProdutosOnlyEntradaSaida on every read; the empty setter discards
        /// assignments, so the count cannot be overridden.
        /// </summary>
        public int Numero_Itens { get { return Mov.ProdutosOnlyEntradaSaida.Count(); } set { } }
        /// <summary>
        /// Sums Qtde over the same items that Numero_Itens counts: quantities 2, 0.5 and 1 give
        /// 3.5, while Numero_Itens gives 3. Assignments are discarded.
        /// </summary>
        public decimal Quant_Itens { get { decimal qtda = 0; foreach (var item in Mov.ProdutosOnlyEntradaSaida) { qtda += item.Qtde; } return qtda; } set { } }
        public Delivery Delivery { get { if (Mov.Delivery == null) Mov.Delivery = new Delivery(); return Mov.Delivery; } set { if (Mov == null) Mov = new Movimento(); Mov.Delivery = value; } }

        /// <summary>
        /// Needs Mov.Delivery to exist, which a prior read of Delivery ensures; Veiculo in turn
        /// needs Entregador.
        /// </summary>
        public Funcionario Entregador { get { if (Mov.Delivery.Entregador == null) Mov.Delivery.Entregador = new Funcionario(); return Mov.Delivery.Entregador; } set { if (Mov.Delivery == null) Mov.Delivery = new Delivery(); Mov.Delivery.Entregador = value; } }
        public Veiculo Veiculo { get { if (Mov.Delivery.Entregador.Veiculo == null) Mov.Delivery.Entregador.Veiculo = new Veiculo(); return Mov.Delivery.Entregador.Veiculo; } set { if (Mov.Delivery.Entregador == null) Mov.Delivery.Entregador = new Funcionario(); Mov.Delivery.Entregador.Veiculo = value; } }
        /// <summary>
        /// Both city accessors reach through Mov.Filial or Mov.Cli_For without creating them.
        /// </summary>
        public Cidades Filial__Cidade { get { if (Mov.Filial.Cidades == null) Mov.Filial.Cidades = new Cidades(); return Mov.Filial.Cidades; } set { if (Mov.Filial == null) Mov.Filial = new Filial(); Mov.Filial.Cidades = value; } }
        public Cidades Cliente__Cidade { get { if (Mov.Cli_For.Cidades == null) Mov.Cli_For.Cidades = new Cidades(); return Mov.Cli_For.Cidades; } set { if (Mov.Cli_For == null) Mov.Cli_For = new Cli_For(); Mov.Cli_For.Cidades = value; } }
        public TabelaPreco Cliente__Tabela_Obrigatoria { get { if (Mov.Cli_For.Tabela_Obrigatoria == null) Mov.Cli_For.Tabela_Obrigatoria = new TabelaPreco(); return Mov.Cli_For.Tabela_Obrigatoria; } set { if (Mov.Cli_For == null) Mov.Cli_For = new Cli_For(); Mov.Cli_For.Tabela_Obrigatoria = value == null ? new TabelaPreco() : value; } }
        public Funcionario Vendedor { get { if (Mov.Vendedor == null) Mov.Vendedor = new Funcionario(); return Mov.Vendedor; } set { if (Mov == null) Mov = new Movimento(); Mov.Vendedor = value; } }
        public Caixa Vendedor__Caixa_Padrao { get { if (Mov.Vendedor.CaixaPadrao == null) Mov.Vendedor.CaixaPadrao = new Caixa(); return Mov.Vendedor.CaixaPadrao; } set { if (Mov.Vendedor == null) Mov.Vendedor = new Funcionario(); Mov.Vendedor.CaixaPadrao = value; } }
        /// <summary>
        /// Stored on the wrapper and independent of the computed getModo_Consumo below.
        /// </summary>
        public String Modo_Consumo { get; set; }
        public decimal Total_Venda { get; set; }
        public decimal Total_Comissao { get; set; }
        public DateTime Data { get; set; }
        public Funcionario Funcionario_Desefetivacao { get { if (Mov.Funcionario_Desefetivacao == null) Mov.Funcionario_Desefetivacao = new Funcionario(); return Mov.Funcionario_Desefetivacao; } set { if (Mov.Funcionario_Desefetivacao == null) Mov.Funcionario_Desefetivacao = new Funcionario(); Mov.Funcionario_Desefetivacao = value; } }

        public String getModo_Consumo
        {
            get
            {
                // A table with a non-empty Ide takes priority, so a movement with both a table and
                // delivery data reports Mesa; otherwise Mov.isNotDelivery decides between Delivery
                // and Balcão. Nothing is created on this path, so Mov.Movimento_Mesa and its Mesa
                // must be non-null.
                if (!Mov.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty))
                    return MODO_CONSUMO.MESA.toStringDescription();
                else
                if(!Mov.isNotDelivery())
                    return MODO_CONSUMO.DELIVERY.toStringDescription();              
                else
                    return MODO_CONSUMO.BALCAO.toStringDescription();
            }


        }

        public String getTempoMesaAberta { get {
                // Only a table that is not yet closed gets a duration; any other table gives an
                // empty string.
                if (Mov_Mesa.getMov_Mesa_Nao_Fechada)
                {
                    // Measured from the original opening time against the local clock.
                    var t = DateTime.Now.Subtract(Mov_Mesa.Data_Abertura_Original);

                    // %h is the hours part (0 to 23) and mm the two-digit minutes; days appear
                    // once a full day has passed. E.g. 1 day 3 h 5 min gives "1 dia(s) 3h:05m",
                    // and 2 h 7 min gives "2h:07m".
                    return Math.Truncate(t.TotalDays) > 0 ? string.Format("{0:%d} dia(s) {0:%h}h:{0:mm}m", t) : string.Format("{0:%h}h:{0:mm}m", t);
                }
                else
                {                    
                    return string.Empty;
                }
           } }

        public String getSituacaoComanda { get {
                // StatusMesa is an int compared with the enum's integer values; any value other
                // than ABERTA or CONFERENCIA, unknown values included, reports FECHADA.
                if (Mov_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.ABERTA))
                    return Movimento_Mesa.STATUS_MESA.ABERTA.toStringDescription();
                else
                if (Mov_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.CONFERENCIA))
                    return Movimento_Mesa.STATUS_MESA.CONFERENCIA.toStringDescription();
                else
                    return Movimento_Mesa.STATUS_MESA.FECHADA.toStringDescription();
            } }
    }
}
