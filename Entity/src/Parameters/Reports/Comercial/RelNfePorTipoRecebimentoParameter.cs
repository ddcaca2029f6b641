/*
 * Passes branch, date range, movement type, model, status and date type straight to
 * RelNfeParameter without additions.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelNfePorTipoRecebimentoParameter : RelNfeParameter
    {
        public RelNfePorTipoRecebimentoParameter(Filial filial, DateRange dateRange, Movimento.TIPO_MOVIMENTO tipo, Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoData) : base(filial, dateRange, tipo, modelo, status, tipoData) { }
    }
}
