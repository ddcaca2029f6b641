using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Registro ECF – Cupom Fiscal - Consolidação do Resumo Diário de Documentos
    /// </summary>
    public class RegistroC380
    {
        /// <summary>
        /// Texto fixo contendo "C380"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        public string COD_MOD_002 { get; set; }

        /// <summary>
        /// Data de início do período de consolidação.
        /// </summary>
        public DateTime DT_DOC_INI_003 { get; set; }

        /// <summary>
        /// Data final do período de consolidação
        /// </summary>
        public DateTime DT_DOC_FIN_004 { get; set; }

        /// <summary>
        /// Número do documento fiscal inicial.
        /// </summary>
        public int NUM_DOC_INI_005 { get; set; }

        /// <summary>
        /// Número do documento fiscal final
        /// </summary>
        public int NUM_DOC_FIN_006 { get; set; }

        /// <summary>
        /// Valor total do documento fiscal.
        /// </summary>
        public decimal VL_DOC_007 { get; set; }

        /// <summary>
        /// Valor total cancelado (cupons cancelados)
        /// </summary>
        public decimal VL_DOC_CANC_008 { get; set; }

        /// <summary>
        /// Registro
        /// </summary>
        public List<RegistroC381> C381 { get; set; }

        /// <summary>
        /// Registro
        /// </summary>
        public List<RegistroC385> C385 { get; set; }

        /// <summary>
        /// Child lists start empty so the Sum calls below never see null.
        /// </summary>
        public RegistroC380()
        {
            C381 = new List<RegistroC381>();
            C385 = new List<RegistroC385>();
        }

        /// <summary>
        /// One line for this consolidation plus its C381 and C385 children; an empty REG_001 zeroes
        /// the whole group.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1 + C381.Sum(i => i.QuantRegistros) + C385.Sum(i => i.QuantRegistros); }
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
