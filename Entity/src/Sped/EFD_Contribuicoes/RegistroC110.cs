using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Informação Proveniente de Documento Fiscal.
    /// </summary>
    public class RegistroC110
    {
        /// <summary>
        /// Texto fixo contendo "C110"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código da informação complementar do documento fiscal (tabela indicada no item 4.5.1)
        /// </summary>
        public int COD_INF_002 { get; set; }

        /// <summary>
        /// Descrição do campo 02 do Registro 0450
        /// </summary>
        public string TXT_COMPL_003 { get; set; }

        /// <summary>
        /// A leaf record: one line when REG_001 is filled, none when it is null or empty.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
