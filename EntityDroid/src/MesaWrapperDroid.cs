/*
 * Pairs a table with preformatted text values for its seats, open time, background color, waiter
 * nickname, tab total and customer name. The class also derives a font size from the digit count
 * of the table number, and STATUS_MESA lists table states with Portuguese labels.
 */
using System.ComponentModel;

namespace EntityDroid
{
    public class MesaWrapperDroid
    {
        public MesaDroid Mesa { get; set; }
        public string getLugares { get; set; }
        public string getTempoMesaAberta { get; set; }
        public string getColorBackgroundStatusDroid { get; set; }
        public string getApelidoGarcom { get; set; }
        public string getTotalComandaAssociada { get; set; }
        public string getClienteNome { get; set; }

        public MesaWrapperDroid()
        {
            Mesa = new MesaDroid();
            getLugares = string.Empty;
            getTempoMesaAberta = string.Empty;
            getColorBackgroundStatusDroid = string.Empty;
            getApelidoGarcom = string.Empty;
            getTotalComandaAssociada = string.Empty;
            getClienteNome = string.Empty;
        }

        public float getTextSize
        {
            // Counts the characters of Numero as text: 7 or 42 give 50, 125 gives 35 and 1234
            // gives 22. A minus sign counts as a character, so -5 gives 50.
            get => Mesa.Numero.ToString().Length <= 2 ? 50 : Mesa.Numero.ToString().Length <= 3 ? 35 : 22;
        }

        public enum STATUS_MESA
        {
            [Description("Aberta")]
            ABERTA = 1,
            [Description("Conferência")]
            CONFERENCIA = 2,
            /// <summary>
            /// toStringDescription on FECHADA returns Disponível.
            /// </summary>
            [Description("Disponível")]
            FECHADA = 3,
            [Description("Mesclada")]
            MESCLADA = 4,
            [Description("Cancelada")]
            CANCELADA = 5,
            [Description("Reservada")]
            RESERVADA = 6
        }
    }
}
