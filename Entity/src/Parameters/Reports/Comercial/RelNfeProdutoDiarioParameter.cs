/*
 * Adds no filters; all six constructor arguments go unchanged to the RelNfeParameter constructor.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelNfeProdutoDiarioParameter : RelNfeParameter
    {
        public RelNfeProdutoDiarioParameter(Filial filial, DateRange dateRange, Movimento.TIPO_MOVIMENTO tipo, Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoData) : base(filial, dateRange, tipo, modelo, status, tipoData) { }
    }
}
