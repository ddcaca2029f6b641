/*
 * Ranking orders for a sales-by-period report; numbering starts at 1, so the default 0 matches no
 * member.
 */
using System.ComponentModel;

namespace Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.VendaPorPeriodoRelatorioEnumerators {
    public enum OrdemVendaPorPeriodoRelatorioEnumerators {
        [Description("Ranking qtde")]
        Qtde = 1,
        [Description("Ranking valor")]
        Valor = 2,
    }
}
