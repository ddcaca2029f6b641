/*
 * Describes a table or tab record and derives the text, colors and totals that screens bind to.
 * The constructor seeds every field with an empty Guid, zero or the default date. It also creates
 * Setor, Funcionario and the delivery list, so the pass-through properties and list queries can
 * read them on a fresh instance. Tipo holds a TIPO_MESA value as an int and drives the isX tests.
 * The delivery members filter ListMovimentoDelivery by delivery status and by payment type to
 * build elapsed time, amounts received and change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity {
    /// <summary>
    /// Data-contract serialization carries only Ide, Numero, Lugares, ReservaData and Tipo; Limite,
    /// Setor, Funcionario, Status and the delivery list are left out of that contract.
    /// </summary>
    [DataContract, Serializable]
    public class Mesa {
        [DataMember]
        public System.Guid Ide { get; set; }
        [DataMember]
        public int Numero { get; set; }
        [DataMember]
        public int Lugares { get; set; }
        [DataMember]
        public DateTime ReservaData { get; set; }
        [DataMember]
        public int Tipo { get; set; }
        public decimal Limite { get; set; }
        public DateTime Data_Alteracao { get; set; }

        public Setor Setor { get; set; }
        public System.Guid Reserva__Ide { get; set; }
        public int Status { get; set; }
        public Funcionario Funcionario { get; set; }


        #region //Props
        /// <summary>
        /// Exposes the employee's Ide as a flat Guid; the setter creates a Funcionario first when
        /// none is set, so an assigned Ide always lands on an object.
        /// </summary>
        public System.Guid Funcionario__Ide {
            get { return Funcionario.Ide; }
            set {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                Funcionario.Ide = value;
            }
        }
        public System.Collections.Generic.List<Movimento> ListMovimentoDelivery { get; set; }
        #endregion //Props


        /// <summary>
        /// Every name after MESA_E_COMANDA is an alias of 1, 2 or 3, so they compare equal and a
        /// switch over this enum can hold only one case label per value.
        /// </summary>
        public enum FILTRO_TIPO_MESA {
            MESA = 1,
            COMANDA = 2,
            MESA_E_COMANDA = 3,
            MESAS_E_COMADAS = MESA_E_COMANDA,
            TODAS_MESAS = MESA_E_COMANDA,
            SOMENTE_COMANDAS = COMANDA,
            MESAS = MESA,
            COMANDAS = COMANDA,
            MESA_COMANDA = MESA_E_COMANDA,
            // Gourmet's table screens.
            Mesa = MESA, Comanda = COMANDA, MESAS_E_COMANDAS = MESA_E_COMANDA
        }
        /// <summary>
        /// PorQuantidade shares SEQUENCIA's value, 1, and its Description, so either name gives the
        /// same label.
        /// </summary>
        public enum TIPO_CADASTRO {
            [Description("Individual")]
            INDIVIDUAL = 0,
            [Description("Sequencia")]
            SEQUENCIA = 1,
            // MibeVio's table set-up: many tables at once, numbered in sequence.
            [Description("Sequencia")] PorQuantidade = SEQUENCIA
        }
        /// <summary>
        /// Values 1 to 4 are the ones stored in Tipo; each alias carries the same Description as
        /// the value it equals, so the label for a stored value does not depend on which name a
        /// lookup lands on.
        /// </summary>
        public enum TIPO_MESA {
            [Description("Mesa")]
            MESA = 1,
            [Description("Comanda")]
            COMANDA = 2,
            [Description("Tela de pedido")]
            PEDIDO = 3,
            [Description("Entregador")]
            ENTREGADOR = 4,
            // Gourmet's spellings: a dining-room table, a tab, and the order screen that a quick
            // or delivery sale opens.
            [Description("Mesa")] DE_SALA = MESA,
            [Description("Comanda")] CMD = COMANDA,
            [Description("Tela de pedido")] VENDA_RAPIDA = PEDIDO,
            [Description("Tela de pedido")] PEDIDO_DELIVERY = PEDIDO
        }

        #region Construtores
        /// <summary>
        /// Seeds neutral values and creates the nested objects and the list before anything reads
        /// them.
        /// </summary>
        public Mesa() {
            Reserva__Ide = Ide = Guid.Empty;
            Tipo = Lugares = Numero = 0;
            Limite = 0.00m;
            Status = Util.Extensions.EnumExtension.toInt(Registro.Status.NORMAL);
            Data_Alteracao = ReservaData = Tool.getDefaultDateTime();

            // These objects must exist before the Ide assignments below, which write through
            // SetorIde and Funcionario__Ide.
            Setor = new Setor();
            Funcionario = new Funcionario();
            Funcionario__Ide = SetorIde = Guid.Empty;
            ListMovimentoDelivery = new List<Movimento>();
        }

        #endregion

        #region Getteres e setteres
        /// <summary>
        /// Same pattern as Funcionario__Ide: the setter creates a Setor when none is set, then
        /// writes its Ide.
        /// </summary>
        public Guid SetorIde {
            get { return this.Setor.Ide; }
            set {
                if (Setor == null)
                    Setor = new Setor();
                this.Setor.Ide = value;
            }
        }
        /// <summary>
        /// Calls ToString on Setor.Nome, so both Setor and its Nome must be non-null when this is
        /// read.
        /// </summary>
        public string SetorNome => Setor.Nome.ToString();
        /// <summary>
        /// Lugares 3 gives "3 pessoas", 1 gives "1 pessoa" and 0 gives an empty string; any value
        /// below 1 other than 0 also takes the singular word. The private setter discards any
        /// value.
        /// </summary>
        public string getLugares {
            get {
                if (Lugares > 1)
                    return this.Lugares.ToString() + " pessoas";
                else if (Lugares == 0)
                    return string.Empty;
                else
                    return this.Lugares.ToString() + " pessoa";

            }
            private set { }
        }
        /// <summary>
        /// Casts the stored int to TIPO_MESA and takes its description text, so a Tipo of 2 yields
        /// the Comanda label.
        /// </summary>
        public string getTipoMesa => ((TIPO_MESA)Tipo).toStringDescription();
        
        public string getFuncionarioCodigoWithNome => Funcionario.getStrCodigoWithNome();

        #endregion

        #region Utilidades
        /// <summary>
        /// Each test compares Tipo with the int of one TIPO_MESA value; the isNot forms are plain
        /// negations, so a Tipo of 0 counts as "not" every kind.
        /// </summary>
        public bool isMesa() => Tipo.Equals(Util.Extensions.EnumExtension.toInt(Entity.Mesa.TIPO_MESA.MESA));
        public bool isNotMesa() => !isMesa();
        public bool isComanda() => Tipo.Equals(Util.Extensions.EnumExtension.toInt(Entity.Mesa.TIPO_MESA.COMANDA));
        public bool isNotComanda() => !isComanda();
        public bool isPedido() => Tipo.Equals(Util.Extensions.EnumExtension.toInt(Entity.Mesa.TIPO_MESA.PEDIDO));
        public bool isNotPedido() => !isPedido();
        public bool isEntregador() => Tipo.Equals(Util.Extensions.EnumExtension.toInt(Entity.Mesa.TIPO_MESA.ENTREGADOR));
        public bool isNotEntregador() => !isEntregador();


        #endregion

        #region // Delivery
        /// <summary>
        /// Set from outside; it switches the delivery-person tile between the fixed selected colors
        /// and the logged-in user's colors.
        /// </summary>
        public bool SelectedForDelivery { get; set; }

        /// <summary>
        /// Returns the TRANSITO label when any delivery movement has SAIU_PARA_ENTREGA status and
        /// the DISPONIVEL label otherwise, including for an empty list.
        /// </summary>
        public string getSituacao {
            get {
                return ListMovimentoDelivery.Any(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA))) ? 
                Entity.Movimento_Delivery_Status.DELIVERY_STATUS_FOR_TILE.TRANSITO.toStringDescription() : 
                Entity.Movimento_Delivery_Status.DELIVERY_STATUS_FOR_TILE.DISPONIVEL.toStringDescription();
            }
        }
        public string getForegroundColorStatus {
            get {
                return "White";
            }
        }
        /// <summary>
        /// Uses the same SAIU_PARA_ENTREGA test as getSituacao, so this background, getDotColor and
        /// the label always switch together.
        /// </summary>
        public string getBackgroundColorStatus {
            get {
                return ListMovimentoDelivery.Any(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA))) ? "#fc605c" : "#34c84a";
            }
        }
        public string getDotColor {
            get { 
                return ListMovimentoDelivery.Any(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA))) ? "#fc605c" : "#34c84a";
            }
        }
        /// <summary>
        /// Returns getTempoDelivery only when a delivery date exists; getTempoDelivery already
        /// returns empty for the default date, so both paths agree.
        /// </summary>
        public string getLastDataDeliveryForGourmet => getLastDataDelivery().isDefaultDate() == false ? getTempoDelivery : string.Empty;
        /// <summary>
        /// With any SAIU_PARA_ENTREGA movement it returns the earliest Delivery.Data among them, so
        /// departures at 10:00 and 10:30 give 10:00. Otherwise it takes the latest Retorno_Data
        /// among BAIXA movements, and with neither it returns the default date. The Any check
        /// before each query keeps FirstOrDefault from returning null.
        /// </summary>
        public DateTime getLastDataDelivery() {
            DateTime retorno = Tool.getDefaultDateTime();
            if (ListMovimentoDelivery.Any(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA))))
                retorno = ListMovimentoDelivery.Where(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA))).OrderBy(i => i.Delivery.Data).FirstOrDefault().Delivery.Data;
            else if (ListMovimentoDelivery.Any(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA))))
                retorno = ListMovimentoDelivery.Where(i => i.Delivery_Status.Equals(Util.Extensions.EnumExtension.toInt(Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA))).OrderByDescending(i => i.Delivery.Retorno_Data).FirstOrDefault().Delivery.Retorno_Data;
            return retorno;
        }
        /// <summary>
        /// Measures elapsed time since getLastDataDelivery against the local clock. Days appear
        /// only from one full day on: 26 h 5 min reads "1 dia(s) 2h:05m", while 2 h 5 min reads
        /// "2h:05m". Minutes are padded to two digits, hours are not.
        /// </summary>
        public string getTempoDelivery {
            get {

                DateTime lastDate = getLastDataDelivery();
                if (lastDate.isDefaultDate())
                    return string.Empty;

                TimeSpan ts = DateTime.Now.Subtract(lastDate);
                if (Math.Truncate(ts.TotalDays) > 0)
                    return string.Format("{0:%d} dia(s) {0:%h}h:{0:mm}m", ts);
                else
                    return string.Format("{0:%h}h:{0:mm}m", ts);
            }
        }
        /// <summary>
        /// Keeps every movement whose status is not BAIXA, CANCELADO or SEM_DELIVERY; each read
        /// builds a new list, and each total below reads it again.
        /// </summary>
        public List<Movimento> listOnlyDeliveryAtivos {
            get {
                List<int> statusIgnorados = new List<int>();
                statusIgnorados.Add(Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA.toInt());
                statusIgnorados.Add(Movimento_Delivery_Status.DELIVERY_STATUS.CANCELADO.toInt());
                statusIgnorados.Add(Movimento_Delivery_Status.DELIVERY_STATUS.SEM_DELIVERY.toInt());

                return ListMovimentoDelivery.Where(i => !statusIgnorados.Contains(i.Delivery_Status)).ToList();
            }
        }
        /// <summary>
        /// Sums Total_Final over active movements and formats it with n2: two decimals with group
        /// separators under the current culture.
        /// </summary>
        public string getStrValorTotalDelivery => this.listOnlyDeliveryAtivos.Sum(i => i.Total_Final).ToString("n2");
        /// <summary>
        /// For each movement, sums the active payments whose Tipo equals the DINHEIRO description
        /// and rounds that subtotal to two places. It then adds the subtotals. The card total below
        /// follows the same steps with CARTAO.
        /// </summary>
        public string getStrDinheiroRecebidoDelivery => this.listOnlyDeliveryAtivos.Sum(i => i.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Financeiro_Conta.TIPO.DINHEIRO.toStringDescription())).Sum(j => j.Valor)
                                .getRound(2, TipoArredondamento.PADRAO)).ToString("n2");
        public string getStrCartaoRecebidoDelivery => this.listOnlyDeliveryAtivos.Sum(i => i.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Financeiro_Conta.TIPO.CARTAO.toStringDescription())).Sum(j => j.Valor)
                                .getRound(2, TipoArredondamento.PADRAO)).ToString("n2");
        /// <summary>
        /// Counts every payment type not on this list, so cash, card, change and the credit kinds
        /// are left out and only the other methods add up.
        /// </summary>
        public string getStrOutrosRecebidoDelivery {
            get {
                List<string> tipoNaoPermitidosNaSoma = new List<string>();
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.DINHEIRO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CARTAO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.TROCO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription());
                
                return this.listOnlyDeliveryAtivos.Sum(i => i.FinanceiroOnlyAtivos.Where(j => !tipoNaoPermitidosNaSoma.Contains(j.Tipo)).Sum(j => j.Valor)
                    .getRound(2, TipoArredondamento.PADRAO)).ToString("n2");
            }
        }

        /// <summary>
        /// Change owed is active payments, minus change and credits, less the delivery totals
        /// reduced by their exchange totals. With 120.00 received against 100.00 due and no
        /// exchanges, that gives 20.00. With no payments, or a shortfall, the result is clamped to 0.
        /// </summary>
        public decimal getTrocoDelivery {
            get {
                // Unlike the "others" sum, cash and card stay in here; only change and the credit
                // kinds are excluded from the amount received.
                List<string> tipoNaoPermitidosNaSoma = new List<string>();
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.TROCO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription());
                decimal totalValorRecebido = this.listOnlyDeliveryAtivos.Sum(i => i.FinanceiroOnlyAtivos.Where(j => !tipoNaoPermitidosNaSoma.Contains(j.Tipo)).Sum(j => j.Valor).getRound(2, TipoArredondamento.PADRAO));
                decimal totalValorDelivery = this.listOnlyDeliveryAtivos.Sum(i => i.Total_Final);
                decimal totalValorTroca = this.listOnlyDeliveryAtivos.Sum(i => i.getTroca__Total_Final);

                // Example: 50.00 received against 80.00 due with a 10.00 exchange total gives 50 -
                // 70 = -20, which the next line returns as 0.
                decimal retorno = totalValorRecebido.isGreaterThanZero() ? (totalValorRecebido - (totalValorDelivery - totalValorTroca)) : 0;
                return retorno.isGreaterThanEqualToZero() ? retorno : 0;
            }
        }
        public string getStrTrocoDelivery => getTrocoDelivery.ToString("n2");
        /// <summary>
        /// "Falta:" while the payments, counted as in getTrocoDelivery, are below the delivery
        /// totals reduced by their exchange totals.
        /// </summary>
        public string getStrTrocoOrFaltaDelivery {
            // There is no zero short-circuit here. With nothing received and nothing due the
            // difference is 0, giving "Troco:". A zero difference also gives "Troco:", and any
            // amount due with nothing received gives "Falta:".
            get {
                List<string> tipoNaoPermitidosNaSoma = new List<string>();
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.TROCO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription());
                tipoNaoPermitidosNaSoma.Add(Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription());
                decimal totalValorRecebido = this.listOnlyDeliveryAtivos.Sum(i => i.FinanceiroOnlyAtivos.Where(j => !tipoNaoPermitidosNaSoma.Contains(j.Tipo)).Sum(j => j.Valor).getRound(2, TipoArredondamento.PADRAO));

                return (totalValorRecebido - this.listOnlyDeliveryAtivos.Sum(i => i.Total_Final - i.getTroca__Total_Final)).isGreaterThanEqualToZero() ? "Troco:" : "Falta:";
            }
        }
        #endregion

        #region Binding Entregador
        /// <summary>
        /// Selected tiles get fixed colors; unselected tiles take the tile colors of the user read
        /// through the static Login.get, and the border below always does.
        /// </summary>
        public string getEntregadorTileBackground => SelectedForDelivery ? "#1b4479" :
                    Login.get.User.getTileBackgroundColor;

        public string getEntregadorTileForeground => SelectedForDelivery ? "#FFFFFF" :
            Login.get.User.getTileForegroundColor;

        public string getEntregadorTileBorderBrush => Login.get.User.getBorderBrushColorLinha;
        #endregion

    }
}
