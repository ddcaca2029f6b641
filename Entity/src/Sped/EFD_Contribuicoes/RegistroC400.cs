using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Fiscal printer record; its C405 and C489 children are counted through their own
    /// QuantRegistros.
    /// </summary>
    public class RegistroC400
    {
        /// <summary>
        /// Texto fixo contendo "C400"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme o Ato Cotepe/ICMS 44/2008. Ex.: ‘02’, ‘2D’.
        /// </summary>
        public string COD_MOD_002 { get; set; }

        /// <summary>
        /// Modelo do equipamento ECF (cf. Tabela do subitem 4.2.6 do Guia Prático da EFD).
        /// </summary>
        public string ECF_MOD_003 { get; set; }

        /// <summary>
        /// Número de série de fabricação do ECF.
        /// </summary>
        public string ECF_FAB_004 { get; set; }

        /// <summary>
        /// Número do caixa atribuído pelo estabelecimento usuário.
        /// </summary>
        public string ECF_CX_005 { get; set; }

        /// <summary>
        /// Detalhe do ECF
        /// </summary>
        public List<RegistroC405> C405 { get; set; }

        /// <summary>
        /// Registro dos Totalizadores Parciais da Redução Z.
        /// </summary>
        public List<RegistroC489> C489 { get; set; }

        /// <summary>
        /// Child lists start empty so the Sum calls below never see null.
        /// </summary>
        public RegistroC400()
        {
            C405 = new List<RegistroC405>();
            C489 = new List<RegistroC489>();
        }

        /// <summary>
        /// One line for this equipment plus the lines of its C405 and C489 subtrees; an empty
        /// REG_001 makes the total zero.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1 + C405.Sum(i => i.QuantRegistros) + C489.Sum(i => i.QuantRegistros);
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
