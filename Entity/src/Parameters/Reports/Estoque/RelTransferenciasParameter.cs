/*
 * Filter for stock transfer reports between branches: an origin branch, a destination branch and a
 * status. The origin branch and the date range are also wrapped in the ReportBase collection.
 */
using System.ComponentModel;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelTransferenciasParameter : ParameterReportBase
    {
        /// <summary>
        /// Each Description is the digit of its own value, and TODAS, NUM_ENTRADAS, EM_TRANSITO and
        /// CANCELADAS are aliases of 0 to 3 in that order.
        /// </summary>
        public enum STATUS_TRANSFERENCIA
        {
            [Description("0")]
            TODOS = 0,
            [Description("1")]
            EFETIVADAS = 1,
            [Description("2")]
            NaoEfetivada = 2,
            [Description("3")]
            Desefetivada = 3,
            [Description("0")]
            TODAS = TODOS,
            [Description("1")]
            NUM_ENTRADAS = EFETIVADAS,
            [Description("2")]
            EM_TRANSITO = NaoEfetivada,
            [Description("3")]
            CANCELADAS = Desefetivada,
        }

        public STATUS_TRANSFERENCIA Status
        {
            get;set;
        }

        public Filial FilialOrigem
        {
            get;set;
        }

        public Filial FilialDestino
        {
            get; set;
        }

        public RelTransferenciasParameter(Filial filialOrigem, DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filialOrigem,
                                                 dateRange);
            FilialOrigem = filialOrigem;

            FilialDestino = new Filial();

            Status = STATUS_TRANSFERENCIA.TODOS;
        }
    }
}
