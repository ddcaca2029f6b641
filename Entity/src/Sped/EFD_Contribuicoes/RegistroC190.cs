using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Registro Analítico das Operações Consolidadas das Notas Fiscais Eletrônicas de Venda a Consumidor.
    /// </summary>
    public class RegistroC190
    {
        /// <summary>
        /// Texto fixo contendo "C190"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a tabela 4.1.1.
        /// O código equivalente a consolidação de documentos deve ser 999.
        /// </summary>
        public string COD_MOD_002 { get; set; } //Número com 3 caracteres. Preencher com zeros os não significativos. Ex.: 002"

        /// <summary>
        /// Data de início do período de consolidação.
        /// </summary>
        public DateTime DT_REF_INI_003 { get; set; }

        /// <summary>
        /// Data final do período de consolidação.
        /// </summary>
        public DateTime DT_REF_FIN_004 { get; set; }

        /// <summary>
        /// Código do item(campo 02 do Registro 0200).
        /// </summary>
        public int COD_ITEM_005 { get; set; }

        /// <summary>
        /// Código NCM.
        /// </summary>
        public string COD_NCM_006 { get; set; } // numero de 8 ou 10 caracteres, preencher com zeros os não significativos. Ex.: 00000002

        /// <summary>
        /// Código EX, conforme a TIPI.
        /// </summary>
        public int EX_IPI_007 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public decimal VL_TOT_ITEM_008 { get; set; }

        /// <summary>
        /// Notas Fiscais Eletrônicas de Venda a Consumidor - Detalhamento da consolidação por situação PIS/PASEP, CFOP e por alíquotas do PIS/PASEP
        /// </summary>
        public List<RegistroC191> C191 { get; set; }

        /// <summary>
        /// Registro
        /// </summary>
        public List<RegistroC195> C195 { get; set; }

        /// <summary>
        /// Informações de Processos Judiciais
        /// </summary>
        public List<RegistroC198> C198 { get; set; }

        /// <summary>
        /// Documentos de Importação Relativos ao Ressarcimento de PIS/PASEP e COFINS na Aquisição de Bens ou Serviços Importados.
        /// </summary>
        public List<RegistroC199> C199 { get; set; }

        /// <summary>
        /// Child lists start empty so the Sum calls below never see null.
        /// </summary>
        public RegistroC190()
        {
            C191 = new List<RegistroC191>();
            C195 = new List<RegistroC195>();
            C198 = new List<RegistroC198>();
            C199 = new List<RegistroC199>();
        }

        /// <summary>
        /// One line for this consolidation plus its C191, C195, C198 and C199 children. With
        /// REG_001 empty none of them are counted.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                // Example: one C191, one C195 and no process or import records give 1 + 1 + 1 = 3.
                return REG_001.isEmpty() ? 0 : 1 + C191.Sum(i => i.QuantRegistros) + C195.Sum(i => i.QuantRegistros) + C198.Sum(i => i.QuantRegistros) + C199.Sum(i => i.QuantRegistros);
            }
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
