/*
 * Derives from RelNfeParameter and forwards its six arguments unchanged, declaring nothing of its
 * own.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelNfseParameter : RelNfeParameter 
    {
        public RelNfseParameter(Filial filial, DateRange dateRange, Movimento.TIPO_MOVIMENTO tipo, Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoData) : base(filial, dateRange, tipo, modelo, status, tipoData) { }
    }
}
