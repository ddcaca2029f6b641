/*
 * Adds nothing to RelNfeParameter: the constructor hands all six arguments straight to it, so only
 * the type differs.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelNfePorCfopParameter : RelNfeParameter
    {
        public RelNfePorCfopParameter(Entity.Filial filial, Util.Collections.DateRange dateRange, Movimento.TIPO_MOVIMENTO tipo, Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoData)
            : base(filial, dateRange, tipo, modelo, status, tipoData)
        {
        }
    }
}
