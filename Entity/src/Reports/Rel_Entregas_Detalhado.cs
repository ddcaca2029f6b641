/*
 * Holds one row of a detailed delivery report, joining a movement with its delivery, customer and
 * delivery person, and defines a date or date-and-time choice.
 */
using System.ComponentModel;
using Util;
using Util.Extensions;
namespace Entity.Reports {
    public class Rel_Entregas_Detalhado {
        public Movimento Movimento { get; set; }
        public Delivery Delivery { get; set; }
        public Cli_For Cliente { get; set; }
        public Funcionario Entregador { get; set; }
        /// <summary>
        /// Delivery is not built here and may be null.
        /// </summary>
        public Rel_Entregas_Detalhado() {
            Movimento = new Movimento();
            Cliente = new Cli_For();
            Entregador = new Funcionario();
        }

        /// <summary>
        /// DATA_MOVIMENTO and DATA_E_HORA_ENTREGA reuse the values 0 and 1, so converting either
        /// value back to a name may return any of its aliases.
        /// </summary>
        public enum TIPO_DATA {
            [Description("Data")]
            DATA = 0,
            [Description("Data e Hora")]
            DATA_HORA = 1,
            [Description("Data")]
            DATA_MOVIMENTO = DATA,
            [Description("Data e Hora")]
            DATA_E_HORA_ENTREGA = DATA_HORA,
        }
    }
}
