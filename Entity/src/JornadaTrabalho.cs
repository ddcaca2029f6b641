/*
 * Holds a weekly work schedule as plain settable values: four times and two decimal totals for
 * each weekday, plus a periodicity, a break type and a linked schedule type. The constructor puts
 * every member into a known state: times at the shared default date, totals at zero, break type
 * Fixo and a fresh linked type object so JornadaTipo__Ide can be read and written at once.
 * isIntervaloFixo and isIntervaloFlexivel read only TipoIntervalo and never look at the times.
 * Nothing here checks that exit follows entry or that a break falls inside the working day.
 */
using System;
using Entity.Enumerators.ConfiguracaoEnumerators;
using Util.Extensions;
using static Util.Enumerators.Registro;
using static Util.Tool;
using JornadaTrabalhoEnumerators = Entity.Enumerators.ConfiguracaoEnumerators.JornadaTrabalhoEnumerators;

namespace Entity
{
    /// <summary>
    /// Weekly work schedule holding entry, exit and break times plus totals for each day from
    /// Sunday to Saturday.
    /// </summary>
    [Serializable]
    public class JornadaTrabalho
    {
        #region /PROPERTIES/
        public Guid Ide { get; set; }

        public int Id { get; set; }

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// Each day repeats the same six members: entry, exit, break start, break end, total hours
        /// and total break, so a change to one day's shape has to be repeated for the other six
        /// days.
        /// </summary>
        public DateTime EntradaDomingo { get; set; }

        public DateTime SaidaDomingo { get; set; }

        public DateTime IntervaloInicioDomingo { get; set; }

        public DateTime IntervaloFimDomingo { get; set; }

        /// <summary>
        /// The totals are stored values; nothing here recomputes them from the times.
        /// </summary>
        public decimal TotalHorasDomingo { get; set; }

        public decimal TotalIntervaloDomingo { get; set; }



        public DateTime EntradaSegunda { get; set; }

        public DateTime SaidaSegunda { get; set; }

        public DateTime IntervaloInicioSegunda { get; set; }

        public DateTime IntervaloFimSegunda { get; set; }

        public decimal TotalHorasSegunda { get; set; }

        public decimal TotalIntervaloSegunda { get; set; }



        public DateTime EntradaTerca { get; set; }

        public DateTime SaidaTerca { get; set; }

        public DateTime IntervaloInicioTerca { get; set; }

        public DateTime IntervaloFimTerca { get; set; }

        public decimal TotalHorasTerca { get; set; }

        public decimal TotalIntervaloTerca { get; set; }



        public DateTime EntradaQuarta { get; set; }

        public DateTime SaidaQuarta { get; set; }

        public DateTime IntervaloInicioQuarta { get; set; }

        public DateTime IntervaloFimQuarta { get; set; }

        public decimal TotalHorasQuarta { get; set; }

        public decimal TotalIntervaloQuarta { get; set; }



        public DateTime EntradaQuinta { get; set; }

        public DateTime SaidaQuinta { get; set; }

        public DateTime IntervaloInicioQuinta { get; set; }

        public DateTime IntervaloFimQuinta { get; set; }

        public decimal TotalHorasQuinta { get; set; }

        public decimal TotalIntervaloQuinta { get; set; }



        public DateTime EntradaSexta { get; set; }

        public DateTime SaidaSexta { get; set; }

        public DateTime IntervaloInicioSexta { get; set; }

        public DateTime IntervaloFimSexta { get; set; }

        public decimal TotalHorasSexta { get; set; }

        public decimal TotalIntervaloSexta { get; set; }



        public DateTime EntradaSabado { get; set; }

        public DateTime SaidaSabado { get; set; }

        public DateTime IntervaloInicioSabado { get; set; }

        public DateTime IntervaloFimSabado { get; set; }

        public decimal TotalHorasSabado { get; set; }

        public decimal TotalIntervaloSabado { get; set; }

        /// <summary>
        /// Periodicidade and TipoIntervalo hold enum values as int, so any int can be assigned, and
        /// one outside the enum compares unequal to every named value.
        /// </summary>
        public int Periodicidade { get; set; }

        public int TipoIntervalo { get; set; }

        /// <summary>
        /// The linked schedule type; JornadaTipo__Ide has no storage of its own and reads and
        /// writes this object's Ide.
        /// </summary>
        public TipoJornadaTrabalho objTipoJornadaTrabalho { get; set; }
        /// <summary>
        /// The getter creates the type object when null, but the setter does not and throws if it
        /// is null.
        /// </summary>
        public Guid JornadaTipo__Ide { get { if (objTipoJornadaTrabalho == null) objTipoJornadaTrabalho = new TipoJornadaTrabalho(); return objTipoJornadaTrabalho.Ide; } set { objTipoJornadaTrabalho.Ide = value; } }

        public DateTime DataAlteracao { get; set; }

        /// <summary>
        /// Holds a Registro.Status value as int; the constructor starts it at ATIVO.
        /// </summary>
        public int Status { get; set; }

        #endregion

        public JornadaTrabalho()
        {
            Ide = Guid.Empty;
            Id = 0;
            Codigo = 0;
            Descricao = string.Empty;
            // A chained assignment gives entry, exit and both break times of a day the one value
            // returned by that line's getDefaultDateTime call.
            EntradaDomingo = SaidaDomingo = IntervaloInicioDomingo = IntervaloFimDomingo = getDefaultDateTime();
            EntradaSegunda = SaidaSegunda = IntervaloInicioSegunda = IntervaloFimSegunda = getDefaultDateTime();
            EntradaTerca = SaidaTerca = IntervaloInicioTerca = IntervaloFimTerca = getDefaultDateTime();
            EntradaQuarta = SaidaQuarta = IntervaloInicioQuarta = IntervaloFimQuarta = getDefaultDateTime();
            EntradaQuinta = SaidaQuinta = IntervaloInicioQuinta = IntervaloFimQuinta = getDefaultDateTime();
            EntradaSexta = SaidaSexta = IntervaloInicioSexta = IntervaloFimSexta = getDefaultDateTime();
            EntradaSabado = SaidaSabado = IntervaloInicioSabado = IntervaloFimSabado = getDefaultDateTime();
            // Every daily total, hours and break alike, starts at zero.
            TotalHorasDomingo = TotalIntervaloDomingo = TotalHorasSegunda = TotalIntervaloSegunda = TotalHorasTerca = TotalIntervaloTerca = TotalHorasQuarta = TotalIntervaloQuarta = TotalHorasQuinta = TotalIntervaloQuinta = TotalHorasSexta = TotalIntervaloSexta = TotalHorasSabado = TotalIntervaloSabado = 0;
            // A new schedule starts with no periodicity chosen, while the break type starts at
            // Fixo, so isIntervaloFixo returns true and isIntervaloFlexivel false on a fresh
            // object.
            Periodicidade = JornadaTrabalhoEnumerators.TipoPeriodicidade.None.toInt();
            TipoIntervalo = (int)JornadaTrabalhoEnumerators.IntervaloTipo.Fixo;
            // Must come before JornadaTipo__Ide is set, because its setter writes into this
            // object.
            objTipoJornadaTrabalho = new TipoJornadaTrabalho();
            // Goes through the setter and so writes into the object created just above, whose own
            // constructor has already set its Ide to Guid.Empty.
            JornadaTipo__Ide = Guid.Empty;
            DataAlteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }

        /// <summary>
        /// The two checks compare TipoIntervalo against one value each, so a value outside both
        /// makes both false.
        /// </summary>
        public bool isIntervaloFixo()
        {
            return TipoIntervalo.Equals(JornadaTrabalhoEnumerators.IntervaloTipo.Fixo.toInt());
        }

        /// <summary>
        /// Compares TipoIntervalo with the int of IntervaloFlexivel; for example, the constructor's
        /// Fixo gives false here.
        /// </summary>
        public bool isIntervaloFlexivel()
        {
            return TipoIntervalo.Equals(JornadaTrabalhoEnumerators.IntervaloTipo.IntervaloFlexivel.toInt());
        }
    }
}
