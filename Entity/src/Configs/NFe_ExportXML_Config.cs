/*
 * Holds the NFe XML export screen's settings: a TELA name, a default path that starts empty, and a
 * report date type kept as an int.
 */
using Util.Extensions;

namespace Entity.Configs
{
    public class NFe_ExportXML_Config
    {
        public string TELA = "NFE_EXPORTXML";
        public string CaminhoPadrao { get; set; }

        /// <summary>
        /// Holds a Movimento_NFe.TIPO_DATA_RELATORIO value, converted to an int with toInt.
        /// </summary>
        public int TipoRelatorioData { get; set; }

        public NFe_ExportXML_Config()
        {
            this.CaminhoPadrao = string.Empty;
            // The report filters on authorization date by default.
            this.TipoRelatorioData = Movimento_NFe.TIPO_DATA_RELATORIO.DATA_AUTORIZACAO.toInt();
        }
    }
}
