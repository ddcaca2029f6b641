using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Informações de Processos Judiciais/Administrativos Relacionados à NF-e Consolidado no Registro C190.
    /// </summary>
    public class RegistroC198
    {
        /// <summary>
        ///Texto fixo contendo "C198"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Número do processo, ato concessório ou ato declaratório que suspendeu a exigibilidade do PIS/PASEP.
        /// </summary>
        public string NUM_PROC_002 { get; set; }

        /// <summary>
        /// Indicador da origem do processo:
        /// 0- Justiça Federal 
        /// 1- Secretaria da Receita Federal do Brasil 
        /// 2- Outros Órgãos
        /// </summary>
        public string IND_PROC_003 { get; set; }

        /// <summary>
        /// A leaf record counted as one line only when REG_001 is filled.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
