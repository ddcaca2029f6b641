/*
 * Holds Guid references to a default report and six price tables, all Guid.Empty until assigned.
 */
using System;

namespace Entity.Configs
{
    public class Etiqueta_Report_Config
    {
        /// <summary>
        /// Static and not readonly, so it belongs to the type, is read as
        /// Etiqueta_Report_Config.TELA, and an assignment changes it for every instance.
        /// </summary>
        public static string TELA = "ETIQUETA_REPORT_CONFIG";

        public Guid DefaultReport { get; set; }

        public Guid TabelaPreco1 { get; set; }

        public Guid TabelaPreco2 { get; set; }

        public Guid TabelaPreco3 { get; set; }

        public Guid TabelaPreco4 { get; set; }

        public Guid TabelaPreco5 { get; set; }

        public Guid TabelaPreco6 { get; set; }

        public Etiqueta_Report_Config()
        {
            DefaultReport = Guid.Empty;
            TabelaPreco1 = Guid.Empty;
            TabelaPreco2 = Guid.Empty;
            TabelaPreco3 = Guid.Empty;
            TabelaPreco4 = Guid.Empty;
            TabelaPreco5 = Guid.Empty;
            TabelaPreco6 = Guid.Empty;
        }
    }
}
