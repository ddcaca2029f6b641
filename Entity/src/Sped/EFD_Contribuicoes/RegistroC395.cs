using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Registro analítico do resumo diário dos documentos fiscais (código 2D) relativos à ECF.
    /// </summary>
    public class RegistroC395
    {
        /// <summary>
        /// Texto fixo contendo "C395"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme o Ato Cotepe/ICMS 44, de
        /// 18/11/2008. Ex.: ‘01’, ’1B’, ‘04’ etc.
        /// </summary>
        public string COD_MOD_002 { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do Registro 0150), quando houver.
        /// </summary>
        public string COD_PART_003 { get; set; }

        /// <summary>
        /// Série do documento fiscal.
        /// </summary>
        public string SER_004 { get; set; }

        /// <summary>
        /// Subsérie do documento fiscal.
        /// </summary>
        public string SUB_SER_005 { get; set; }

        /// <summary>
        /// Número do documento fiscal.
        /// </summary>
        public string NUM_DOC_006 { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal.
        /// </summary>
        public DateTime DT_DOC_007 { get; set; }

        /// <summary>
        /// Valor total do documento fiscal.
        /// </summary>
        public decimal VL_DOC_008 { get; set; }

        /// <summary>
        /// Registro
        /// </summary>
        public List<RegistroC396> C396 { get; set; }

        /// <summary>
        /// The C396 list starts empty so the Sum call below never sees null.
        /// </summary>
        public RegistroC395()
        {
            C396 = new List<RegistroC396>();
        }

        /// <summary>
        /// One line for this document plus one per C396 child that has REG_001 set. Example: three
        /// filled C396 give 4.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1 + C396.Sum(i => i.QuantRegistros); }
        }

        /// <summary>
        /// Only this record's own line, without its children.
        /// </summary>
        public int QuantRegistroUnico
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
