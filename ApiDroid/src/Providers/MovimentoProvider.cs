/*
 * Calls the MovimentoWS.svc operations on an order: each public method builds a new StringBuilder
 * from the inherited URL and a fixed operation path, passes it to addRequestParameters with one
 * RequestType and the MovimentoRequest, then returns request<MovimentoResponseDroid> on it. The
 * RequestType decides which request fields become parameters; ProviderFactory.makeFactory maps
 * every type used here to a MovimentoProviderParameter builder. Because each call makes its own
 * builder, parameters from one request never leak into the next. The class keeps no fields of its
 * own.
 */
using System.Text;
using ApiDroid.Responses;
using ApiDroid.Providers.Parameters;
using ApiDroid.Requests;

namespace ApiDroid.Providers
{
    public class MovimentoProvider : Api
    {
        public MovimentoProvider() { }

        public MovimentoResponseDroid getMovimentoByMesa(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/getMovimentoByMesa");
        
            // MOVIMENTO_ABERTO_BY_MESA_E_FILIAL sends only numeroMesa; its builder adds no other
            // field.
            addRequestParameters(uri, RequestType.MOVIMENTO_ABERTO_BY_MESA_E_FILIAL, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid getMovimentoByIde(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/getMovimentoByIde");
        
            // Looks the order up by ideMovimento alone.
            addRequestParameters(uri, RequestType.MOVIMENTO_BY_IDE, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid addPrimeiroItem(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/addPrimeiroItem");

            // The first item is keyed by numeroMesa and also sends qtdePessoasNaMesa; unlike
            // addDemaisItens it sends no ideMovimento.
            addRequestParameters(uri, RequestType.LANCAR_PRIMEIRO_ITEM, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid addDemaisItens(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/addDemaisItens");

            // Later items are keyed by ideMovimento instead of numeroMesa, so IdeMovimento has to
            // be filled on the request for this path.
            addRequestParameters(uri, RequestType.LANCAR_DEMAIS_ITENS, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid getMovimentoProduto(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/getMovimentoProduto");
        
            // Sends only IdeMovProd, under the key ideMovimentoProduto.
            addRequestParameters(uri, RequestType.GET_MOVIMENTO_PRODUTO, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid validIncluirAdicional(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/validIncluirAdicional");

            // Sends just ideMovimentoProduto and tipoAdicional, while incluirAdicional below sends
            // those plus seven more fields.
            addRequestParameters(uri, RequestType.VALID_INCLUIR_ADICIONAL, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid incluirAdicional(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/incluirAdicional");

            addRequestParameters(uri, RequestType.INCLUIR_ADICIONAL, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid incluirCombinado(MovimentoRequest movimentoRequest)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/incluirCombinado");
            // Its builder sends the order, item, product and seller ids and the device pair, with
            // no quantity.
            addRequestParameters(uri, RequestType.IncluirCombinado, movimentoRequest);
            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid cancelarItem(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/cancelarItem");

            // Cancelling carries ideFuncionario along with the order and item ides.
            addRequestParameters(uri, RequestType.CANCELAR_ITEM, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid removerAdicional(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/removerAdicional");

            // Names the add-on by IdeMovProdAdicional, sent together with the order and item ides.
            addRequestParameters(uri, RequestType.REMOVER_ADICIONAL, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid incluirObsItem(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/incluirObsItem");

            // Sends ObsItem as text together with the order and item ides.
            addRequestParameters(uri, RequestType.IncluirObsItem, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid printItemAfterSelecao(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/printItemAfterSelecao");
            // Sends the item's ideMovimentoProduto and ideFuncionario.
            addRequestParameters(uri, RequestType.IMPRIME_ITEM_APOS_SELECAO, obj);
            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid printItensAfterLeavingMesa(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/printItensAfterLeavingMesa");
            // Sends only ideMovimento.
            addRequestParameters(uri, RequestType.IMPRIME_ITENS_APOS_SAIR_DA_MESA, obj);
            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid setModoConferencia(MovimentoRequest obj)
        {
            // The method is named setModoConferencia, but the path and RequestType are
            // setMesaConferencia and SET_MESA_CONFERENCIA; the builder sends numeroMesa and
            // ideVendedor.
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/setMesaConferencia");

            addRequestParameters(uri, RequestType.SET_MESA_CONFERENCIA, obj);

            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid connectComandaMesa(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/connectComandaMesa");

            // Connecting sends numeroComanda and numeroMesa; disconnectComandaMesa sends only
            // numeroComanda.
            addRequestParameters(uri, RequestType.CONNECT_COMANDA_MESA, obj);
            return this.request<MovimentoResponseDroid>(uri);
        }

        public MovimentoResponseDroid disconnectComandaMesa(MovimentoRequest obj)
        {
            var uri = new StringBuilder(URL + "/MovimentoWS.svc/disconnectComandaMesa");
            addRequestParameters(uri, RequestType.DISCONNECT_COMANDA_MESA, obj);
            return this.request<MovimentoResponseDroid>(uri);
        }
    }
}
