/*
 * Gives a mobile client its tables and tabs; each call validates the token first. listMesasWS and
 * listComandasAssociadasWS share one query in the Gourmet default sector and differ only in the
 * associated-table Guid and the filter (all tables versus tabs only). getByNumeroWS loads and
 * validates a single table by number and wraps it.
 */
using ApiWs.Responses;
using BLL;
using Entity;

namespace BLL.WS
{
    public class MesaWsBLL
    {

        public static MesaResponseWS listMesasWS(ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            var response = new MesaResponseWS(paramWS.Token);
            response.Mesas = MesaBLL.listMesasComandas(Login.get.Gourmet.setorPadraoObj.Ide, "", System.Guid.Empty, 0, 0, Entity.Mesa.FILTRO_TIPO_MESA.TODAS_MESAS, 0);
            return response;
        }

        public static MesaResponseWS listComandasAssociadasWS(ParameterWS paramWS, System.Guid ideMesaAssociada)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            var response = new MesaResponseWS(paramWS.Token);
            // Same query as the full table list, but with the given table's Guid and the tabs-only
            // filter.
            response.Mesas = MesaBLL.listMesasComandas(Login.get.Gourmet.setorPadraoObj.Ide, "", ideMesaAssociada, 0, 0, Entity.Mesa.FILTRO_TIPO_MESA.SOMENTE_COMANDAS, 0);
            return response;
        }

        public static MesaResponseWS getByNumeroWS(ParameterWS paramWS, int numeroMesa)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            // The table goes inside a MesaWrapper on Mesa rather than into the Mesas list used by
            // the other calls.
            return new MesaResponseWS(paramWS.Token)
            {
                Mesa = new MesaWrapper
                {
                    Mesa = MesaBLL.getAndValidMesa(numeroMesa)
                }
            };
        }
    }
}
