/*
 * Carries the filters for an electronic-invoice report. Movement type, document model, numeric
 * status and date kind come in through the constructor, and branch and date range go into
 * ReportBase. Ordering, the bot flag and the skip-validation flag start empty or false, and Source
 * starts null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelNfeParameter : ParameterReportBase
    {
        /// <summary>
        /// Only NONE through PENDENTE, numbered 0 to 5, have values of their own. Every later
        /// member is an alias of one of them, so NOTAS_AUTORIZADAS and SoAutorizadas both equal 3.
        /// </summary>
        public enum STATUS_NFE
        {
            NONE = 0,
            CANCELADA,
            INUTILIZADA,
            AUTORIZADA,
            CONTIGENCIA,
            PENDENTE,
            SoAutorizadas = AUTORIZADA,
            SoAutorizadasREJeitadasEOutroTipoEmissao = PENDENTE,
            SomenteOutroTipoEmissao = CONTIGENCIA,
            // listNFeBySituacao's spellings, by what each filters: cancelled, voided, authorised, issued in contingency
            // (emission type 9) and not authorised, pending (status 0).
            NOTAS_CANCELADAS = CANCELADA,
            NOTAS_INUTILIZADAS = INUTILIZADA,
            NOTAS_AUTORIZADAS = AUTORIZADA,
            NOTAS_EXCETO_CAN = CONTIGENCIA,
            NOTAS_CAN_NO_MES = PENDENTE,
        }
        public Movimento.TIPO_MOVIMENTO TipoMovimento { get; set; }
        public Movimento_NFe.MODELO ModeloDfe { get; set; }
        /// <summary>
        /// Stored as int rather than STATUS_NFE, so a comparison with the enum needs a cast; for
        /// example, (int)STATUS_NFE.CANCELADA is 1.
        /// </summary>
        public int Status { get; set; }
        public Movimento_NFe.TIPO_DATA_RELATORIO TipoData { get; set; }
        public enum ORDERBY
        {
            [Description("Data")]
            DATA,
            [Description("Número NFe")]
            NUM_NFE,
            [Description("Data")] DATA_DE_MOVIMENTO = DATA,
            [Description("Número NFe")] NUMERO_DE_IDENTIFICACAO = NUM_NFE
        }

        /// <summary>
        /// Held as text, apart from the ORDERBY enum, and starts as an empty string.
        /// </summary>
        public string OrderBy { get; set; }

        public bool ForBot { get; set; }
        public IEnumerable<Movimento> Source { get; set; }
        public bool SkipValidacao { get; set; }
        public RelNfeParameter(Entity.Filial filial, Util.Collections.DateRange dateRange, Movimento.TIPO_MOVIMENTO tipo,
            Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoData)
        {
            this.ReportBase = new Entity.Collections.ReportBaseColletion(filial, dateRange);
            this.TipoMovimento = tipo;
            this.ModeloDfe = modelo;
            this.Status = status;
            this.TipoData = tipoData;
            OrderBy = string.Empty;
            ForBot = false;
            SkipValidacao = false;
        }
    }
}
