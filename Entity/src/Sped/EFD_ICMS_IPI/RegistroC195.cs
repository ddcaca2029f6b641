using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C195: OBSERVAÇÕES DO LANÇAMENTO FISCAL (CÓDIGO 01, 1B, 04 e 55)
    /// </summary>
    public class RegistroC195
    {
        /// <summary>
        /// Texto fixo contendo "C195".
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Typed as int, unlike COD_OBS_012 in C190, which is a string.
        /// </summary>
        public int COD_OBS_002 { get; set; }
        /// <summary>
        /// Descrição complementar do código de observação.
        /// </summary>
        public string TXT_COMPL_003 { get; set; }
        /// <summary>
        /// REGISTRO C197: Outras Obrigações Tributárias, Ajustes e Informações de valores provenientes de 
        /// Documento Fiscal.
        /// </summary>
        public List<RegistroC197> C197 { get; set; }

        /// <summary>
        /// The constructor always creates the C197 list, so the count can sum it without a null
        /// check.
        /// </summary>
        public RegistroC195()
        {
            C197 = new List<RegistroC197>();
        }

        /// <summary>
        /// Counts this observation plus each filled C197. A blank REG_001 gives zero and hides all
        /// children. Example: a filled C195 with two filled C197 gives 3.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + C197.Sum(i => i.QuantRegistros);        
    }
}
