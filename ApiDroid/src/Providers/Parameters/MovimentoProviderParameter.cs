/*
 * Turns a MovimentoRequest into URI parameters for each MovimentoWS.svc operation;
 * ProviderFactory.makeFactory picks the method from the RequestType and passes in the
 * StringBuilder the provider created. Every method casts the entity with as, so an entity of
 * another type leaves obj null, and the first property read throws NullReferenceException. Each
 * value is converted with ToString before Api.addUriParameter receives it, so a null
 * reference-typed field also throws. The methods return nothing and keep no state; their only
 * effect comes through the addUriParameter calls on the builder they are given.
 */
using System.Text;
using ApiDroid.Providers;
using ApiDroid.Requests;

namespace ApiDroid.Providers.Parameters
{
    public class MovimentoProviderParameter
    {
        /// <summary>
        /// Keyed by table number only: NumeroMesa 5 sends numeroMesa with "5".
        /// </summary>
        public static void addGetMovimentoByMesaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "numeroMesa", obj.NumeroMesa.ToString());
        }
        /// <summary>
        /// Sends IdeMovimento under ideMovimento.
        /// </summary>
        public static void addGetMovimentoByIdeParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
        }
        /// <summary>
        /// Serves the first item of a table: it names the table with numeroMesa and sends
        /// qtdePessoasNaMesa, which no other builder here sends.
        /// </summary>
        public static void addLancaPrimeiroItemParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "numeroMesa", obj.NumeroMesa.ToString());
            Api.addUriParameter(requestUri, "codProduto", obj.CodProduto.ToString());
            Api.addUriParameter(requestUri, "ideVendedor", obj.IdeVendedor.ToString());
            // If Qtde is a floating-point or decimal type, ToString follows the current culture,
            // so the decimal separator can differ between devices.
            Api.addUriParameter(requestUri, "qtde", obj.Qtde.ToString());
            Api.addUriParameter(requestUri, "qtdePessoasNaMesa", obj.QtdePessoasNaMesa.ToString());
            Api.addUriParameter(requestUri, "ideFuncionario", obj.IdeFuncionario.ToString());
            // The same macAddress and hostName pair closes the first-item, later-item, add-on,
            // combo, cancel, remove and note builders.
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// Later items name the order through ideMovimento rather than the table and leave out
        /// qtdePessoasNaMesa; the other fields match the first-item builder, but codProduto and
        /// ideVendedor come in swapped order.
        /// </summary>
        public static void addLancaDemaisItensParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
            Api.addUriParameter(requestUri, "ideVendedor", obj.IdeVendedor.ToString());
            Api.addUriParameter(requestUri, "codProduto", obj.CodProduto.ToString());
            Api.addUriParameter(requestUri, "qtde", obj.Qtde.ToString());
            Api.addUriParameter(requestUri, "ideFuncionario", obj.IdeFuncionario.ToString());
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// The request field IdeMovProd is sent under the longer key ideMovimentoProduto, as in
        /// every builder here that sends it.
        /// </summary>
        public static void addGetMovimentoProdutoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
        }

        /// <summary>
        /// Sends only the item and the add-on type.
        /// </summary>
        public static void addValidIncluirAdicionalParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "tipoAdicional", obj.TipoAdicional.ToString());
        }

        /// <summary>
        /// Sends nine parameters, more than any other builder here; the add-on fields use their own
        /// keys, qtdeAdicional and obsAdicional, rather than qtde.
        /// </summary>
        public static void addIncluirAdicionalParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "codProduto", obj.CodProduto.ToString());
            Api.addUriParameter(requestUri, "ideVendedor", obj.IdeVendedor.ToString());
            Api.addUriParameter(requestUri, "tipoAdicional", obj.TipoAdicional.ToString());
            Api.addUriParameter(requestUri, "qtdeAdicional", obj.QtdeAdicional.ToString());
            // ObsAdicional goes through ToString, so if it is a null string the call throws
            // instead of sending an empty note.
            Api.addUriParameter(requestUri, "obsAdicional", obj.ObsAdicional.ToString());
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// Matches the add-on builder without tipoAdicional, qtdeAdicional or obsAdicional.
        /// </summary>
        public static void addIncluirCombinadoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "codProduto", obj.CodProduto.ToString());
            Api.addUriParameter(requestUri, "ideVendedor", obj.IdeVendedor.ToString());
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// Cancelling sends ideFuncionario, which the add-on, combo, remove and note builders do
        /// not.
        /// </summary>
        public static void addCancelarItemParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "ideFuncionario", obj.IdeFuncionario.ToString());
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// IdeMovProdAdicional, sent as ideMovProdAdicional, is the only key added here beyond the
        /// order and item ides.
        /// </summary>
        public static void addRemoverAdicionalParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "ideMovProdAdicional", obj.IdeMovProdAdicional.ToString());
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// ObsItem passes through ToString like the ids.
        /// </summary>
        public static void addIncluirObsItemParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "obsItem", obj.ObsItem.ToString());
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }

        /// <summary>
        /// Sends the item and ideFuncionario, with no order id and no device pair.
        /// </summary>
        public static void addPrintItemAfterSelecaoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimentoProduto", obj.IdeMovProd.ToString());
            Api.addUriParameter(requestUri, "ideFuncionario", obj.IdeFuncionario.ToString());
        }

        /// <summary>
        /// Needs only the order id.
        /// </summary>
        public static void addPrintItensAfterLeavingMesaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "ideMovimento", obj.IdeMovimento.ToString());
        }

        /// <summary>
        /// Sends numeroMesa with ideVendedor; no order id is sent.
        /// </summary>
        public static void addSetMesaConferenciaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "numeroMesa", obj.NumeroMesa.ToString());
            Api.addUriParameter(requestUri, "ideVendedor", obj.IdeVendedor.ToString());
        }

        /// <summary>
        /// Example: NumeroComanda 40 and NumeroMesa 5 send numeroComanda "40" and then numeroMesa
        /// "5".
        /// </summary>
        public static void addConnectComandaMesaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "numeroComanda", obj.NumeroComanda.ToString());
            Api.addUriParameter(requestUri, "numeroMesa", obj.NumeroMesa.ToString());
        }


        /// <summary>
        /// Only the comanda number is sent, with no table number.
        /// </summary>
        public static void addDisconnectComandaMesaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MovimentoRequest obj = (entity as MovimentoRequest);
            Api.addUriParameter(requestUri, "numeroComanda", obj.NumeroComanda.ToString());
        }






    }
}
