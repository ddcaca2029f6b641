/*
 * Routes each RequestType to the parameter builder that reads the matching request fields.
 * makeFactory switches on the type and calls one static builder with the StringBuilder and entity
 * it was given; that builder's cast decides which request class the entity must be. The switch has
 * no default, so LISTA_MESAS, LIST_CLASSE and ListAreasImpressao, which have no case, return
 * without touching the URI. Any enum value added later without a case would do the same.
 */
using System.Text;
using ApiDroid.Providers.Parameters;


namespace ApiDroid.Providers
{
    public class ProviderFactory
    {
        /// <summary>
        /// Each case pairs a RequestType with a builder whose request class has to match what
        /// callers pass: MOVIMENTO_BY_IDE needs a MovimentoRequest, and passing a MesaRequest there
        /// makes the builder's as-cast null, so its property read throws.
        /// </summary>
        public static void makeFactory(StringBuilder requestUri, RequestType requestType, ModelBaseDroid entity)
        {

            // Matching goes by enum value only, and every case ends in break, so the order of the
            // cases does not change the result.
            switch (requestType)
            {
                case RequestType.LIST_GARCONS:
                    FuncionarioProviderParameter.addListGarconsParameters(requestUri, entity);
                    break;
                case RequestType.START_LOGIN:
                    // START_LOGIN expects a LoginRequest, and LIST_GARCONS above expects a
                    // FuncionarioRequest.
                    LoginProviderParameter.addStartLoginParameters(requestUri, entity);
                    break;
                case RequestType.MOVIMENTO_ABERTO_BY_MESA_E_FILIAL:
                    MovimentoProviderParameter.addGetMovimentoByMesaParameters(requestUri, entity);
                    break;
                case RequestType.MOVIMENTO_BY_IDE:
                    MovimentoProviderParameter.addGetMovimentoByIdeParameters(requestUri, entity);
                    break;
                // The first-item and later-item types go to different builders, keyed by table
                // number and by order id respectively.
                case RequestType.LANCAR_PRIMEIRO_ITEM:
                    MovimentoProviderParameter.addLancaPrimeiroItemParameters(requestUri, entity);
                    break;
                case RequestType.LANCAR_DEMAIS_ITENS:
                    MovimentoProviderParameter.addLancaDemaisItensParameters(requestUri, entity);
                    break;
                // The four classification list types and GET_CLASS_MERCAD all expect a
                // ClassificacaoMercadologicaRequest.
                case RequestType.LIST_SUBCLASSE:
                    ClassificacaoMercadologicaProviderParameter.addListSubclasseParameters(requestUri, entity);
                    break;
                case RequestType.LIST_GRUPO:
                    ClassificacaoMercadologicaProviderParameter.addListGrupoParameters(requestUri, entity);
                    break;
                case RequestType.LIST_FAMILIA:
                    ClassificacaoMercadologicaProviderParameter.addListFamiliaParameters(requestUri, entity);
                    break;
                case RequestType.LIST_PRODUTO:
                    ClassificacaoMercadologicaProviderParameter.addListProdutoParameters(requestUri, entity);
                    break;
                case RequestType.GET_CLASS_MERCAD:
                    ClassificacaoMercadologicaProviderParameter.addGetClassificacaoMercadologicaParameters(requestUri, entity);
                    break;
                case RequestType.GET_MOVIMENTO_PRODUTO:
                    MovimentoProviderParameter.addGetMovimentoProdutoParameters(requestUri, entity);
                    break;
                // LIST_ADICIONAIS_BY_PRODUTO expects an AdicionalRequest, while
                // VALID_INCLUIR_ADICIONAL and INCLUIR_ADICIONAL below expect a MovimentoRequest.
                case RequestType.LIST_ADICIONAIS_BY_PRODUTO:
                    AdicionalProviderParameter.addListAdicionaisByProdutoParameters(requestUri, entity);
                    break;
                case RequestType.VALID_INCLUIR_ADICIONAL:
                    MovimentoProviderParameter.addValidIncluirAdicionalParameters(requestUri, entity);
                    break;
                case RequestType.INCLUIR_ADICIONAL:
                    MovimentoProviderParameter.addIncluirAdicionalParameters(requestUri, entity);
                    break;
                case RequestType.CANCELAR_ITEM:
                    MovimentoProviderParameter.addCancelarItemParameters(requestUri, entity);
                    break;
                case RequestType.GET_MESA_BY_NUMERO:
                    MesaProviderParameter.addGetMesaByNumeroParameters(requestUri, entity);
                    break;
                case RequestType.REMOVER_ADICIONAL:
                    MovimentoProviderParameter.addRemoverAdicionalParameters(requestUri, entity);
                    break;
                case RequestType.IMPRIME_ITEM_APOS_SELECAO:
                    MovimentoProviderParameter.addPrintItemAfterSelecaoParameters(requestUri, entity);
                    break;
                case RequestType.IMPRIME_ITENS_APOS_SAIR_DA_MESA:
                    MovimentoProviderParameter.addPrintItensAfterLeavingMesaParameters(requestUri, entity);
                    break;
                case RequestType.SET_MESA_CONFERENCIA:
                    MovimentoProviderParameter.addSetMesaConferenciaParameters(requestUri, entity);
                    break;

                // LISTA_COMANDAS_ASSOCIADAS is handled, but LISTA_MESAS, used by the table list,
                // has no case and adds nothing.
                case RequestType.LISTA_COMANDAS_ASSOCIADAS:
                    MesaProviderParameter.addListComandasAssociadasParameters(requestUri, entity);
                    break;
                case RequestType.CONNECT_COMANDA_MESA:
                    MovimentoProviderParameter.addConnectComandaMesaParameters(requestUri, entity);
                    break;
                case RequestType.DISCONNECT_COMANDA_MESA:
                    MovimentoProviderParameter.addDisconnectComandaMesaParameters(requestUri, entity);
                    break;
                // ListCombinadosByProduto expects a CombinadoRequest and PrintMessagemCozinha an
                // AreaImpressaoRequest; ListAreasImpressao has no case here.
                case RequestType.ListCombinadosByProduto:
                    CombinadoProviderParameter.addListCombinadosByProdutoParameters(requestUri, entity);
                    break;
                case RequestType.IncluirCombinado:
                    MovimentoProviderParameter.addIncluirCombinadoParameters(requestUri, entity);
                    break;
                case RequestType.PrintMessagemCozinha:
                    AreaImpressaoProviderParameter.addPrintMensagemCozinhaParameters(requestUri, entity);
                    break;
                case RequestType.IncluirObsItem:
                    MovimentoProviderParameter.addIncluirObsItemParameters(requestUri, entity);
                    break;

            }

        }
    }
}
