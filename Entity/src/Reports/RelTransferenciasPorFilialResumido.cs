/*
 * Holds one row of the per-branch transfer summary: the owning branch with its total quantity and
 * value. The constructor creates a Filial instance and zeroes both totals. getFilial_Completa
 * builds the display label from the branch.
 */
using System;

namespace Entity.Reports 
{
    public class RelTransferenciasPorFilialResumido
    {
        #region Propriedades

        /// <summary>
        /// Filial Dona [ORIGEM]
        /// </summary>
        public Filial Filial { get; set; }

        public Decimal Qtde_Total { get; set; }
        public Decimal Valor_Total { get; set; }
        #endregion

        #region Construtores

        public RelTransferenciasPorFilialResumido()
        {
            this.Filial = new Filial();
            Valor_Total = Qtde_Total = 0;
        }
        #endregion

        /// <summary>
        /// Formats the branch as "code - name". For example, code 3 and name Centro give "3 -
        /// Centro".
        /// </summary>
        public String getFilial_Completa { get { return String.Format("{0} - {1}",Filial.Codigo, Filial.Nome); } }
    }
}
