/*
 * Holds one occupancy of a table: its status, opening and closing dates, waiter, head count,
 * linked tab movements and save metadata. The Mesa and Garcom objects are created on demand by the
 * Guid and code properties, so those ids can be set or read before either object is assigned.
 * setSaveProperties stamps audit fields from Login.get before a save. The read-only get properties
 * turn status, table number and elapsed time into text for screens, treating 1900-01-01 as an
 * unset date.
 */
using System;
using Util;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Util.Extensions;
using Util.CustomClasses;
using System.Xml.Serialization;
using System.Windows.Documents;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    [DataContract]
    public class Movimento_Mesa
    {

        #region Enumeradores
        /// <summary>
        /// StatusMesa stores these values as ints. Every alias below equals one of the first seven
        /// values, so comparing StatusMesa against either spelling matches the same int.
        /// </summary>
        public enum STATUS_MESA
        {
            [Description("")]
            NENHUM,

            [Description("Aberta")]
            ABERTA,

            [Description("Conferência")]
            CONFERENCIA,

            /// <summary>
            /// A closed occupancy is described as "Disponível", so it shows as a free table rather
            /// than as closed.
            /// </summary>
            [Description("Disponível")]
            FECHADA,

            [Description("Mesclada")]
            MESCLADA,

            [Description("Cancelada")]
            CANCELADA,

            [Description("Reservada")]
            RESERVADA,

            // Other spellings callers use (the set of values is the one above, as the waiter app's
            // copy of this enum shows); each carries the Description of the member it stands for.
            [Description("Aberta")]
            EM_ABERTO = ABERTA,
            [Description("Aberta")]
            CHAMANDO_GARCOM = ABERTA,
            [Description("Conferência")]
            EM_FECHAMENTO = CONFERENCIA,
            [Description("Conferência")]
            _2 = CONFERENCIA,
            [Description("Disponível")]
            FECHADO = FECHADA,
            [Description("Disponível")]
            FINALIZADA = FECHADA,
            [Description("Disponível")]
            PAGO = FECHADA,
            [Description("Mesclada")]
            MESCLADO = MESCLADA,
            [Description("Cancelada")]
            CANCELADO = CANCELADA,
            [Description("Reservada")]
            ESPERA = RESERVADA,
            // Gourmet's table screens.
            [Description("Aberta")]
            Aberta = ABERTA,
            [Description("Conferência")]
            Ocupada_e_fechada = CONFERENCIA,
            [Description("Conferência")]
            EM_CONFERENCIA = CONFERENCIA,
            [Description("Conferência")]
            CONFERENCIA_EM_ANDAMENTO = CONFERENCIA
        }
        #endregion Enumeradores


        #region Atributos 
        [DataMember]
        public Guid Ide { get; set; }

        [DataMember]
        public Mesa Mesa { get; set; }
        /// <summary>
        /// Reading or writing this id creates an empty Mesa when Mesa is null, so even a getter
        /// call can assign Mesa.
        /// </summary>
        public Guid Mesa__Ide
        {
            get { if (Mesa == null) Mesa = new Mesa(); return Mesa.Ide; }
            set { if (Mesa == null) Mesa = new Mesa(); Mesa.Ide = value; }
        }

        public DateTime Data_Abertura { get; set; }
        public DateTime Data_Fechamento { get; set; }
        public Guid Movimento_Pai__Ide { get; set; }
        /// <summary>
        /// Holds a STATUS_MESA value as an int. The constructor starts it at FECHADA.
        /// </summary>
        public Int32 StatusMesa { get; set; }
        [DataMember]
        public Int32 Qtde_Pessoas { get; set; }

        public string Save_Machine_Name { get; set; }
        public string Save_Versao { get; set; }
        public Int32 Id { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Guid Movimento_Destino__Ide { get; set; }
        public DateTime Data_Abertura_Original { get; set; }
        public string Save_Machine_Mac { get; set; }
        public string Machine_Name_Alteracao { get; set; }
        public string Machine_Mac_Alteracao { get; set; }
        public int Liberar_Movimento { get; set; }



        public Funcionario Garcom { get; set; }

        /// <summary>
        /// Uses the same lazy Funcionario creation as Garcom_Abertura__Ide, so setting the code and
        /// the Ide in either order fills the same Garcom.
        /// </summary>
        public int Garcom_Abertura
        {
            get
            {
                if (Garcom == null) Garcom = new Funcionario();
                return Garcom.Codigo;
            }
            set
            {
                if (Garcom == null) Garcom = new Funcionario();
                Garcom.Codigo = value;
            }
        }
        public Guid Garcom_Abertura__Ide
        {
            get { if (Garcom == null) Garcom = new Funcionario(); return Garcom.Ide; }
            set { if (Garcom == null) Garcom = new Funcionario(); Garcom.Ide = value; }
        }

        public Movimento_Mesa Mesa_Associada { get; set; }
        [DataMember]
        public Guid Mesa_Associada__Ide { get; set; }

        [DataMember]
        public List<Movimento> ListaComandasAssocidas { get; set; }

        /// <summary>
        /// Needs ListaComandasAssocidas to be non-null, because Any() on a null list throws. The
        /// constructor sets an empty list.
        /// </summary>
        public Boolean HasComandasAssociadas { get => ListaComandasAssocidas.Any(); }
        public Guid TokenBridge { get; set; }

        #endregion

        #region Status Harmonic

        public int Status { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Unset dates get the 1900-01-01 sentinel that getMov_Mesa_Nao_Fechada compares against.
        /// Status FECHADA makes a new instance read as an available table, and Status starts as
        /// Registro.Status.Novo.
        /// </summary>
        public Movimento_Mesa()
        {
            Ide = Guid.Empty;
            Mesa = new Mesa();
            // This runs after Mesa is assigned, so it sets the Ide of the new Mesa.
            Mesa__Ide = Guid.Empty;
            Data_Abertura = new DateTime(1900, 1, 1);
            Data_Fechamento = new DateTime(1900, 1, 1);
            Movimento_Pai__Ide = Guid.Empty;
            StatusMesa = Movimento_Mesa.STATUS_MESA.FECHADA.toInt();
            Qtde_Pessoas = 0;
            Save_Machine_Name = string.Empty;
            Save_Versao = string.Empty;
            Data_Alteracao = new DateTime(1900, 1, 1);
            Movimento_Destino__Ide = Guid.Empty;
            Data_Abertura_Original = new DateTime(1900, 1, 1);
            Save_Machine_Mac = string.Empty;
            Machine_Mac_Alteracao = string.Empty;
            Machine_Name_Alteracao = string.Empty;
            Liberar_Movimento = 0;
            Garcom = new Funcionario();
            Mesa_Associada__Ide = Guid.Empty;
            ListaComandasAssocidas = new List<Movimento>();
            TokenBridge = Guid.Empty;
            Status = Registro.Status.Novo.toInt();
        }

        #endregion Construtor

        #region Funções
        /// <summary>
        /// Does nothing while Login.get.IsSyncBridge is true, so records saved during a bridge sync
        /// keep the values they already carry. The Save_ fields and TokenBridge are filled only
        /// when empty, which keeps the first saver's values. The Alteracao fields and the version
        /// are overwritten on every call.
        /// </summary>
        public void setSaveProperties()
        {
            if (!Login.get.IsSyncBridge)
            {
                Data_Alteracao = DateTime.Now;
                if (Save_Machine_Name.isEmpty()) Save_Machine_Name = Login.get.Machine_Name;
                if (Save_Machine_Mac.isEmpty()) Save_Machine_Mac = Login.get.Machine_Mac;
                if (TokenBridge.isEmpty()) TokenBridge = Login.get.TokenBridge;
                Machine_Mac_Alteracao = Login.get.Machine_Mac;
                Machine_Name_Alteracao = Login.get.Machine_Name;
                Save_Versao = Login.get.AppVersion;

            }
        }

        //**** data de abertura diferente de vazia e data de fechamento vazia então não fechada *****
        public bool getMov_Mesa_Nao_Fechada
        {
            get
            {
                // For example, opened at 2024-05-03 19:00 with a closing date still at 1900-01-01
                // gives true. Once either date changes from its sentinel in the other direction,
                // the result is false.
                if (Data_Abertura != new DateTime(1900, 1, 1) && Data_Fechamento == new DateTime(1900, 1, 1)) return true;
                else return false;
            }
        }

        //Retorna o número da mesa associada (em caso de unificação de mesas), caso contrário, 0("(zero)")
        public string getMesaAssociada
        {
            // Returns "0" when there is no associated movement or its Ide is empty. Otherwise it
            // returns the number of the associated movement's table.
            get { if (Mesa_Associada == null || Mesa_Associada.Ide.Equals(Guid.Empty)) return "0"; else return Mesa_Associada.Mesa.Numero.ToString(); }
        }

        /// <summary>
        /// Delegates the copy to Converter.Clone and casts the result back. It is typed as object,
        /// so callers must cast again.
        /// </summary>
        public object Clone()
        {
            var movimento_Mesa = (Movimento_Mesa)Converter.Clone(this);
            return movimento_Mesa;
        }

        public string getTempoPermanencia
        {
            get
            {
                // Measures from Data_Abertura, while getTempoMesaAberta measures from
                // Data_Abertura_Original. For example, 1 day 2 h 3 min 4 s formats as "1 dia(s)
                // 02:03:04", and anything under a day formats as "02:03:04".
                TimeSpan ts = DateTime.Now.Subtract(Data_Abertura);
                return Math.Truncate(ts.TotalDays) > 0 ? string.Format("{0:%d} dia(s) {0:hh}:{0:mm}:{0:ss}", ts) : string.Format("{0:hh}:{0:mm}:{0:ss}", ts);
            }
        }

        public string getSiglaSituacao
        {
            get
            {
                // FECHADA is checked first, so its "Disponível" description never produces "D". A
                // table number of 0 gives an empty string for any status. Otherwise the result is
                // the first letter of the description: CONFERENCIA gives "C", RESERVADA gives "R".
                // The NENHUM check also keeps Substring away from its empty description.
                if (StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.FECHADA.toInt()) && !Mesa.Numero.Equals(0)) return "F";
                else
                if (StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.NENHUM.toInt()) || Mesa.Numero.Equals(0)) return string.Empty;
                else return ((Movimento_Mesa.STATUS_MESA)StatusMesa).toStringDescription().Substring(0, 1).ToUpper();
            }
        }

        public string getStrSituacaoComanda
        {
            get
            {
                // Any status other than ABERTA or CONFERENCIA, including CANCELADA, MESCLADA and
                // RESERVADA, shows as "Disponível".
                if (StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.ABERTA.toInt())) return Movimento_Mesa.STATUS_MESA.ABERTA.toStringDescription();
                else
                if (StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.CONFERENCIA.toInt())) return Movimento_Mesa.STATUS_MESA.CONFERENCIA.toStringDescription();
                else return Movimento_Mesa.STATUS_MESA.FECHADA.toStringDescription();
            }
        }

        /// <summary>
        /// Table number 0 is shown as an empty string.
        /// </summary>
        public string getNumMesa { get => Mesa.Numero != 0 ? Mesa.Numero.ToString() : string.Empty; }

        /// <summary>
        /// Formats, for example, 3 May at 14:07 as "03/05 - 14:07".
        /// </summary>
        public string getHoraAbertura { get => this.Data_Abertura_Original.ToString("dd/MM - HH:mm"); }

        public string getTempoMesaAberta
        {
            get
            {
                // Only an occupancy that is open and not closed gets a duration. For example, 30 h
                // 5 min since Data_Abertura_Original formats as "1 dia(s) 6h:05m", and 2 h 5 min
                // formats as "2h:05m".
                if (this.getMov_Mesa_Nao_Fechada)
                {
                    TimeSpan ts = DateTime.Now.Subtract(Data_Abertura_Original);
                    return Math.Truncate(ts.TotalDays) > 0 ? string.Format("{0:%d} dia(s) {0:%h}h:{0:mm}m", ts) : string.Format("{0:%h}h:{0:mm}m", ts);
                }
                return string.Empty;
            }
        }
        #endregion Funções

    }
}
