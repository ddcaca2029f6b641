/*
 * Holds the scale-export settings: last saved path, scale type text, price table, interval and the
 * Filizola layout. The layout is stored as an int rather than as the enum. The constructor starts
 * the texts empty, the table at Guid.Empty, the interval at 0 and the layout at NONE.
 */
using Util.Extensions;
using System;
using System.ComponentModel;

namespace Entity.Configs
{
    public class Exportar_Balanca
    {
        /// <summary>
        /// NONE, RDC_39_40 and RDC_360 take 0, 1 and 2. The two aliases reuse 1 and 2, so a stored
        /// int can't tell them apart from their bases.
        /// </summary>
        public enum LAYOUT_FILIZOLA
        {
            NONE,
            RDC_39_40,
            RDC_360,
            // Nutrition blocks of ProdutoExportarBalancaBLL: RDC 39/40 adds cholesterol, calcium
            // and iron, RDC 360 adds trans fat.
            TORVETIX = RDC_39_40,
            _1IN = RDC_360
        }

        public enum TIPO_BALANCA
        {
            [Description("F")]
            FILIZOLA = 1,

            [Description("T")]
            TOLEDO = 2,
            /// <summary>
            /// TOLETO equals TOLEDO (2) and carries the same "T" description, so both names give
            /// the same letter.
            /// </summary>
            [Description("T")] TOLETO = TOLEDO
        }

        public string TELA = "EXPORTAR_PRODUTO_BALANCA";
        public string UltimoCaminhoSalvo { get; set; }
        public string TipoBalanca { get; set; }
        public int LayoutFilizola { get; set; }

        public Guid TabelaPreco__Ide { get; set; }
        public int Intervalo { get; set; }

        public Exportar_Balanca()
        {
            this.UltimoCaminhoSalvo = string.Empty;
            this.TipoBalanca = string.Empty;
            this.TabelaPreco__Ide = Guid.Empty;
            this.Intervalo = 0;
            this.LayoutFilizola = Exportar_Balanca.LAYOUT_FILIZOLA.NONE.toInt();
        }
    }
}
