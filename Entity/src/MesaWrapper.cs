/*
 * Pairs a table with its current movement, reservation and waiter, and derives the status labels,
 * colors, counts and timers a table tile shows. The label and color properties test, in the same
 * order, StatusMesa 1, StatusMesa 2, a reservation, and otherwise the free state. Whether a
 * movement is open comes from its two dates, not from StatusMesa. Idle timing reads the static
 * Login.get.Gourmet settings, so isIdle and getTempoMesaAberta depend on the logged-in session.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Util;
using Util.Extensions;

namespace Entity {
    /// <summary>
    /// Only Mesa and the computed properties marked DataMember belong to the data contract, so the
    /// serialized form carries display text rather than the movement and reservation objects.
    /// </summary>
    [DataContract, Serializable]
    public class MesaWrapper {
        public System.Guid mesaIde { get; set; }
        [DataMember]
        public Mesa Mesa { get; set; }
        public Mesa Mesa_Associada { get; set; }
        public DateTime Data_Abertura_Original { get; set; }
        public DateTime Data_Fechamento { get; set; }
        public Funcionario Garcom { get; set; }
        public int StatusMesa { get; set; }
        public int Qtde_Pessoas { get; set; }

        public Movimento Movimento { get; set; }
        public MesaReserva MesaReserva { get; set; }
        public string ObservacaoReserva { get; set; }
        public Movimento_Mesa MovimentoMesa { get; set; }

        #region Props
        /// <summary>
        /// StatusMesa 1 and 2 are checked before any reservation, so an open table that also has a
        /// reservation shows as ABERTA.
        /// </summary>
        public string getSituacao {
            get {
                if (StatusMesa.Equals(1))
                    return Movimento_Mesa.STATUS_MESA.ABERTA.toStringDescription();
                else if (StatusMesa.Equals(2))
                    return Movimento_Mesa.STATUS_MESA.CONFERENCIA.toStringDescription();
                else if (getMesaIsReservada)
                    return Movimento_Mesa.STATUS_MESA.RESERVADA.toStringDescription();
                else
                    return Movimento_Mesa.STATUS_MESA.FECHADA.toStringDescription();
            }
        }
        public string getColorDotStatus {
            get {
                if (StatusMesa.Equals(1))
                    return "#fc605c";
                else if (StatusMesa.Equals(2))
                    return "#FFF3E33E";
                else if (getMesaIsReservada)
                    return "Black";
                else
                    return "#34c84a";
            }
        }
        [DataMember]
        public string getLugares {
            get {
                // Only plain tables get text. An open movement shows the people seated, a
                // reservation shows the booked party size, and otherwise the seat count: Lugares 4
                // with nothing open gives "4 lugares disponíveis" and Lugares 0 gives empty.
                if (this.Mesa.Tipo.Equals(Entity.Mesa.TIPO_MESA.MESA.toInt())) {
                    if (getMov_Mesa_Nao_Fechada)
                        return Qtde_Pessoas.ToString() + " pessoas na mesa";
                    else if (getMesaIsReservada)
                        return string.Format("para {0} pessoas", this.MesaReserva.QtdePessoa);
                    return this.Mesa.Lugares > 0 ? this.Mesa.Lugares.ToString() + " lugares disponíveis" : string.Empty;
                }
                return string.Empty;
            }
        }
        public string getColorForegroundStatus {
            get {
                if (StatusMesa.Equals(1))
                    return "#fc605c";
                else if (StatusMesa.Equals(2))
                    return "#1b4478";
                else if (getMesaIsReservada)
                    return "White";
                else
                    return "White";
            }
        }
        /// <summary>
        /// Uses the same precedence as getLugares, but for every Tipo and without the wording.
        /// </summary>
        public string getStrQtdeLugares {
            get {
                if (getMov_Mesa_Nao_Fechada)
                    return Qtde_Pessoas.ToString();
                else if (getMesaIsReservada)
                    return this.MesaReserva.QtdePessoa.ToString();
                return this.Mesa.Lugares > 0 ? this.Mesa.Lugares.ToString() : string.Empty;
            }
        }
        /// <summary>
        /// Shows the waiter's nickname while a movement is open, else the reservation note
        /// upper-cased; an open movement with no Garcom falls through to the reservation check.
        /// </summary>
        public string getStrGarcom {
            get {
                if (getMov_Mesa_Nao_Fechada && Garcom != null)
                    return Garcom.Apelido;
                else if (getMesaIsReservada)
                    return this.MesaReserva.Obs.ToUpper();
                return string.Empty;
            }
        }
        /// <summary>
        /// Reads Movimento.Cli_For.Nome only while a movement is open, so Movimento and its client
        /// must be set then.
        /// </summary>
        public string getStrCliente => getMov_Mesa_Nao_Fechada ? this.Movimento.Cli_For.Nome : string.Empty;
        public string getColorDashStatus {
            get {
                if (getMov_Mesa_Nao_Fechada || getSituacao.Equals("C"))
                    return "#fc605c";
                return "White";
            }
        }
        public string getColorBackgroundStatus {
            get {
                if (StatusMesa.Equals(1))
                    return "White";
                else if (StatusMesa.Equals(2))
                    return "#FFF3E33E";
                else if (getMesaIsReservada)
                    return "Black";
                else
                    return "#34c84a";
            }
        }
        /// <summary>
        /// Same chain as getColorBackgroundStatus; only the color for StatusMesa 1 differs.
        /// </summary>
        [DataMember]
        public string getColorBackgroundStatusDroid {
            get {
                if (StatusMesa.Equals(1))
                    return "#ff1111";
                else if (StatusMesa.Equals(2))
                    return "#FFF3E33E";
                else if (getMesaIsReservada)
                    return "Black";
                else
                    return "#34c84a";
            }
        }
        [DataMember]
        public string getApelidoGarcom => getMov_Mesa_Nao_Fechada && Garcom != null ? Garcom.Apelido : string.Empty;
        /// <summary>
        /// 1 Jan 1900 marks an unset date: an open movement has a real opening date and a closing
        /// date still at that mark.
        /// </summary>
        public bool getMov_Mesa_Nao_Fechada => Data_Abertura_Original.Equals(new DateTime(1900, 1, 1)) == false && Data_Fechamento.Equals(new DateTime(1900, 1, 1));
        /// <summary>
        /// Any year other than 1900 in the table's ReservaData counts as a reservation, whatever
        /// the day or time.
        /// </summary>
        public bool getMesaIsReservada => Mesa.ReservaData.Year.Equals(1900) == false;

        public string Data_AberturaBotao => getMov_Mesa_Nao_Fechada ? Data_Abertura_Original.ToString("dd/MM/yy HH:mm") : string.Empty;
        [DataMember]
        public string getTempoMesaAberta {
            get {

                TimeSpan ts;
                DateTime dt;
                if (getMov_Mesa_Nao_Fechada) {
                    dt = DateTime.Now;
                    // When idle, the timer counts from the moment idleness began, the last change
                    // plus the idle limit, rather than from the opening date. For example, a last
                    // change at 10:00 with a 15-minute limit, read at 10:40, shows "0h:25m".
                    ts = dt.Subtract(isIdle ? DataAlteracaoOciosidade.AddMinutes(Login.get.Gourmet.TempoOciosidadeMesa) : Data_Abertura_Original);
                    if (Math.Truncate(ts.TotalDays) > 0)
                        return string.Format("{0:%d} dia(s) {0:%h}h:{0:mm}m", ts);
                    return string.Format("{0:%h}h:{0:mm}m", ts);
                } else if (getMesaIsReservada) {
                    // A reservation without an open movement shows the reservation's date and time
                    // instead of a duration.
                    dt = this.MesaReserva.Data;
                    return dt.ToString("dd/MM HH:mm");
                }
                return string.Empty;
            }

        }
        /// <summary>
        /// The movement's last change time counts only while the Movimento_Mesa status is ABERTA or
        /// CONFERENCIA; otherwise the default date is returned, which turns isIdle off.
        /// </summary>
        private DateTime DataAlteracaoOciosidade {
            get {
                var StatusMesaOutrosTerminais = new int[] { Movimento_Mesa.STATUS_MESA.ABERTA.toInt(), Movimento_Mesa.STATUS_MESA.CONFERENCIA.toInt() };
                return (StatusMesaOutrosTerminais.Contains(MovimentoMesa.StatusMesa)) ? this.Movimento.Data_Alteracao : Tool.getDefaultDateTime();
            }
        }
        /// <summary>
        /// True when an idle limit above zero is set, a last-change time exists, and that time plus
        /// the limit in minutes is already past; it is recomputed on each read.
        /// </summary>
        public bool isIdle => (Login.get.Gourmet != null && Login.get.Gourmet.TempoOciosidadeMesa.isGreaterThanZero() &&
                    DataAlteracaoOciosidade.isNotDefaultDate() &&
                    DataAlteracaoOciosidade.AddMinutes(Login.get.Gourmet.TempoOciosidadeMesa) < DateTime.Now);
        public string getForegroundMesaTile => isIdle ? "#fc605c" : "#4e4d4d";
        #endregion

        #region // Utilidades
        /// <summary>
        /// One-letter codes in the same precedence: A for status 1, C for 2, R for reserved, D
        /// otherwise.
        /// </summary>
        public string getSituacaoComanda {
            get {
                if (StatusMesa.Equals(1))
                    return "A";
                else if (StatusMesa.Equals(2))
                    return "C";
                else if (getMesaIsReservada)
                    return "R";
                return "D";
            }
        }
        public string getCodigoMesa => Mesa.Numero.ToString();
        public System.Guid getIdeMesa => Mesa.Ide;
        public string getCodigoMesaAssociada => Mesa_Associada == null ? string.Empty : Mesa_Associada.Numero.ToString();
        public decimal getTotalFinalMovimento => this.Movimento.Total_Final;
        [DataMember]
        public string getClienteNome => this.MovimentoMesa?.Data_Fechamento.isDefaultDate() == true ? this.Movimento?.Cli_For.Nome ?? string.Empty : string.Empty;
        [DataMember]
        public string getTotalComandaAssociada => Mesa.isComanda() ? string.Format("Total: {0}", this.Movimento?.Total_Final ?? 0.0M) : string.Empty;

        #endregion
    }
}
