/*
 * Clients for the Mercos resources, built on the base Api. The generic CadastroProvider holds the
 * create-and-update pattern once. Each subclass supplies only its resource path, and its public
 * insert and put methods forward to the shared ones, taking the record id from the request itself.
 * Read-only resources go straight to requestGetList with a path and a date.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ApiMercos.Requests;
using ApiMercos.Responses;

namespace ApiMercos.Providers
{
    /// <summary>
    /// A record is created by POST on its resource and changed by PUT on resource/id.
    /// </summary>
    public abstract class CadastroProvider<TResponse, TRequest> : Api where TResponse : ModelBaseMercos, new() where TRequest : ModelBaseMercos
    {
        /// <summary>
        /// The resource's relative path, read on every call; subclasses return the static path of
        /// their request type.
        /// </summary>
        protected abstract string resourceUri { get; }

        /// <summary>
        /// Sends the request body to the bare resource path, with no id.
        /// </summary>
        protected TResponse insert(TRequest request) => requestPost<TResponse, TRequest>(new StringBuilder(resourceUri), request);

        /// <summary>
        /// The id becomes one path segment after the resource: id 42 on clientes gives clientes
        /// then 42, and 0 is appended like any other value.
        /// </summary>
        protected TResponse put(TRequest request, int id)
        {
            var uri = new StringBuilder(resourceUri);
            addUriPathParameter(uri, id.ToString());
            return requestPut<TResponse, TRequest>(uri, request);
        }
    }

    public class ClienteProvider : CadastroProvider<ClienteResponse, ClienteRequest>
    {
        protected override string resourceUri => ClienteRequest.clienteUri;

        public ClienteResponse insertCliente(ClienteRequest request) => insert(request);

        /// <summary>
        /// The path id comes from request.id, so a request built by createClienteRequest targets
        /// the customer's IdMercos.
        /// </summary>
        public ClienteResponse putCliente(ClienteRequest request) => put(request, request.id);

        public ClienteResponse getClienteMercos(global::Entity.Cli_For cliente)
        {
            var uri = new StringBuilder(resourceUri);
            // Reads one customer by the local record's IdMercos, without building any request
            // object.
            addUriPathParameter(uri, cliente.IdMercos.ToString());
            return requestGet<ClienteResponse>(uri);
        }

        /// <summary>
        /// Unlike getClienteMercos, this passes the path as a string together with alteradoApos,
        /// using the requestGetList overload that takes a date.
        /// </summary>
        public List<ClienteResponse> listClienteMercos(DateTime alteradoApos) => requestGetList<ClienteResponse>(resourceUri, alteradoApos);
    }

    public class TransportadoraProvider : CadastroProvider<TransportadoraResponse, TransportadoraRequest>
    {
        protected override string resourceUri => TransportadoraRequest.transportadoraUri;

        public TransportadoraResponse insertTransportadora(TransportadoraRequest request) => insert(request);

        public TransportadoraResponse putTransportadora(TransportadoraRequest request) => put(request, request.id);
    }

    public class TabelaPrecoProvider : CadastroProvider<TabelaPrecoResponse, TabelaPrecoRequest>
    {
        protected override string resourceUri => TabelaPrecoRequest.tabelaPrecoUri;

        public TabelaPrecoResponse insertTabelaPreco(TabelaPrecoRequest request) => insert(request);

        public TabelaPrecoResponse putTabelaPreco(TabelaPrecoRequest request) => put(request, request.id);
    }

    public class ProdutoProvider : CadastroProvider<ProdutoResponse, ProdutoRequest>
    {
        protected override string resourceUri => ProdutoRequest.produtoUri;

        public ProdutoResponse insertProduto(ProdutoRequest request) => insert(request);

        public ProdutoResponse putProduto(ProdutoRequest request) => put(request, request.id);
    }

    public class ProdutoPrecoProvider : CadastroProvider<ProdutoPrecoResponse, ProdutoPrecoRequest>
    {
        protected override string resourceUri => ProdutoPrecoRequest.produtoPrecoUri;

        public ProdutoPrecoResponse insertProdutoPreco(ProdutoPrecoRequest request) => insert(request);

        public ProdutoPrecoResponse putProdutoPreco(ProdutoPrecoRequest request) => put(request, request.id);
    }

    public class FinanceiroContaProvider : CadastroProvider<FinanceiroContaResponse, FinanceiroContaRequest>
    {
        protected override string resourceUri => FinanceiroContaRequest.financeiroContaUri;

        public FinanceiroContaResponse insertFinanceiroConta(FinanceiroContaRequest request) => insert(request);

        public FinanceiroContaResponse putFinanceiroConta(FinanceiroContaRequest request) => put(request, request.id);
    }

    public class MovimentoProvider : Api
    {
        /// <summary>
        /// Reads the pedidos resource, using the same date-taking requestGetList.
        /// </summary>
        public List<MovimentoResponse> getMovimento(DateTime alteradoApos) => requestGetList<MovimentoResponse>(MovimentoRequest.movimentoUri, alteradoApos);
    }

    public class UsuarioProvider : Api
    {
        public List<UsuarioResponse> getUsuario(DateTime alteradoApos) => requestGetList<UsuarioResponse>(UsuarioRequest.usuarioUri, alteradoApos);
    }
}
