using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Processo Referenciado.
    /// </summary>
    public class RegistroC111
    {
        /// <summary>
        /// Texto fixo contendo "C111"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Número do processo, ato concessório ou ato declaratório que suspendeu a exigibilidade do IPI, PIS, COFINS.
        /// </summary>
        public string NUM_PROC_002 { get; set; }

        /// <summary>
        /// Indicador da origem do processo: 0- Justiça Federal; 1- Secretaria da Receita Federal do Brasil; 2- Outros órgãos.
        /// </summary>
        public int IND_PROC_003 { get; set; }

        /// <summary>
        /// A leaf record: it counts as one line only when REG_001 holds text, and as zero
        /// otherwise.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
