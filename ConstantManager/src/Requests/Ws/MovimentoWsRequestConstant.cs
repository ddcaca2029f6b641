/*
 * Defines the calls of the movement service. These cover opening a movement with its first item,
 * adding further items, additionals, combinados and notes, cancelling items and removing
 * additionals, printing, and linking comandas to tables. Each call has a bare function name, a
 * service path prefixed with ServiceName, and a relative query template. Every template starts
 * with the inherited DefaultParameters. The seven templates that add, cancel or remove items,
 * additionals, combinados or notes also end with the inherited macAddress and hostName keys. The
 * key constants sit at the bottom and are used before their declarations, which const allows.
 */
namespace ConstantManager.Requests.Ws
{
    public class MovimentoWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/MovimentoWS.svc/";

        public const string FunctionGetMovimentoByMesa = "getMovimentoByMesa";

        public const string FunctionGetMovimentoByMesaRequest = ServiceName + FunctionGetMovimentoByMesa;

        public const string FunctionGetMovimentoByIde = "getMovimentoByIde";

        public const string FunctionGetMovimentoByIdeRequest = ServiceName + FunctionGetMovimentoByIde;

        public const string FunctionAddDemaisItens = "addDemaisItens";

        public const string FunctionAddDemaisItensRequest = ServiceName + FunctionAddDemaisItens;

        public const string FunctionAddPrimeiroItem = "addPrimeiroItem";

        public const string FunctionAddPrimeiroItemResquest = ServiceName + FunctionAddPrimeiroItem;

        public const string FunctionGetMovimentoProduto = "getMovimentoProduto";

        public const string FunctionGetMovimentoProdutoRequest = ServiceName + FunctionGetMovimentoProduto;

        public const string FunctionValidIncluirAdicional = "validIncluirAdicional";

        public const string FunctionValidIncluirAdicionalRequest = ServiceName + FunctionValidIncluirAdicional;

        public const string FunctionIncluirAdicional = "incluirAdicional";

        public const string FunctionIncluirAdicionalRequest = ServiceName + FunctionIncluirAdicional;

        public const string FunctionIncluirCombinado = "incluirCombinado";

        public const string FunctionIncluirCombinadoRequest = ServiceName + FunctionIncluirCombinado;

        public const string FunctionCancelarItem = "cancelarItem";

        public const string FunctionCancelarItemRequest = ServiceName + FunctionCancelarItem;

        public const string FunctionRemoverAdicional = "removerAdicional";

        public const string FunctionIncluirObsItem = "incluirObsItem";

        public const string FunctionIncluirObsItemRequest = ServiceName + FunctionIncluirObsItem;

        /// <summary>
        /// This service path is declared after the notes call rather than beside its function name;
        /// const values are unaffected by that order.
        /// </summary>
        public const string FunctionRemoverAdicionalRequest = ServiceName + FunctionRemoverAdicional;

        public const string FunctionPrintItemAfterSelecao = "printItemAfterSelecao";

        public const string FunctionPrintItemAfterSelecaoRequest = ServiceName + FunctionPrintItemAfterSelecao;

        public const string FunctionPrintItensAfterLeavingMesa = "printItensAfterLeavingMesa";

        public const string FunctionPrintItensAfterLeavingMesaRequest = ServiceName + FunctionPrintItensAfterLeavingMesa;

        public const string FunctionSetMesaConferencia = "setMesaConferencia";

        public const string FunctionSetMesaConferenciaRequest = ServiceName + FunctionSetMesaConferencia;

        public const string FunctionConnectComandaMesa = "connectComandaMesa";

        public const string FunctionConnectComandaMesaRequest = ServiceName + FunctionConnectComandaMesa;

        public const string FunctionDisconnectComandaMesa = "disconnectComandaMesa";

        public const string FunctionDisconnectComandaMesaRequest = ServiceName + FunctionDisconnectComandaMesa;

        /// <summary>
        /// Expands to
        /// "getMovimentoByMesa?token={token}&amp;droidVersion={droidVersion}&amp;numeroMesa={numeroMesa}".
        /// It looks up by table number, while the next template uses the movement id.
        /// </summary>
        public const string GetMovimentoByMesaUriTemplate = FunctionGetMovimentoByMesa + "?" + DefaultParameters + "&" + NumeroMesaParameter + "={" + NumeroMesaParameter + "}";

        public const string GetMovimentoByIdeUriTemplate = FunctionGetMovimentoByIde + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}";

        /// <summary>
        /// The first-item call takes no ideMovimento and sends the table number, people count and
        /// associated table instead. Its placeholders come in this order: numeroMesa, codProduto,
        /// ideVendedor, qtde, qtdePessoasNaMesa, ideMesaAssociada, ideFuncionario, macAddress,
        /// hostName.
        /// </summary>
        public const string AddPrimeiroItemUriTemplate = FunctionAddPrimeiroItem + "?" + DefaultParameters + "&" + NumeroMesaParameter + "={" + NumeroMesaParameter + "}&" + CodProdutoParameter + "={" + CodProdutoParameter + "}&" + IdeVendedorParameter + "={" + IdeVendedorParameter + "}&" + QtdeParameter + "={" + QtdeParameter + "}&" + QtdePessoasNaMesaParameter + "={" + QtdePessoasNaMesaParameter + "}&" + IdeMesaAssociadaParameter + "={" + IdeMesaAssociadaParameter + "}&" + IdeFuncionarioParameter + "={" + IdeFuncionarioParameter + "}&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Later items target an existing movement by ideMovimento, so no table number or people
        /// count is sent. Order: ideMovimento, ideVendedor, codProduto, qtde, ideFuncionario, then
        /// macAddress and hostName.
        /// </summary>
        public const string AddDemaisItensUriTemplate = FunctionAddDemaisItens + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}&" + IdeVendedorParameter + "={" + IdeVendedorParameter + "}&" + CodProdutoParameter + "={" + CodProdutoParameter + "}&" + QtdeParameter + "={" + QtdeParameter + "}&" + IdeFuncionarioParameter + "={" + IdeFuncionarioParameter + "}&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Fetches one item by ideMovimentoProduto alone.
        /// </summary>
        public const string GetMovimentoProdutoUriTemplate = FunctionGetMovimentoProduto + "?" + DefaultParameters + "&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}";

        /// <summary>
        /// The validation call sends only the item id and tipoAdicional, without the device keys
        /// that the inclusion call below adds.
        /// </summary>
        public const string ValidIncluirAdicionalUriTemplate = FunctionValidIncluirAdicional + "?" + DefaultParameters + "&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + TipoAdicionalParameter + "={" + TipoAdicionalParameter + "}";

        /// <summary>
        /// Carries the most keys: ideMovimento, ideMovimentoProduto, codProduto, ideVendedor,
        /// tipoAdicional, qtdeAdicional and obsAdicional, then macAddress and hostName. The split
        /// "}" + "&amp;" gives the same text as "}&amp;".
        /// </summary>
        public const string IncluirAdicionalUriTemplate = FunctionIncluirAdicional + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + CodProdutoParameter + "={" + CodProdutoParameter + "}&" + IdeVendedorParameter + "={" + IdeVendedorParameter + "}&" + TipoAdicionalParameter + "={" + TipoAdicionalParameter + "}&" + QtdeAdicionalParameter + "={" + QtdeAdicionalParameter + "}&" + ObsAdicionalParameter + "={" + ObsAdicionalParameter + "}" + "&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Cancels by both movement and item ids, and sends ideFuncionario along with the device
        /// keys.
        /// </summary>
        public const string CancelarItemUriTemplate = FunctionCancelarItem + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + IdeFuncionarioParameter + "={" + IdeFuncionarioParameter + "}&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Needs three ids, for the movement, the item and the additional (ideMovProdAdicional), to
        /// pick the additional to remove.
        /// </summary>
        public const string RemoverAdicionalUriTemplate = FunctionRemoverAdicional + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + IdeMovProdAdicionalParameter + "={" + IdeMovProdAdicionalParameter + "}&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Printing after selection works per item and carries ideFuncionario. Printing on leaving
        /// the table, below, works per movement and carries only ideMovimento.
        /// </summary>
        public const string PrintItemAfterSelecaoUriTemplate = FunctionPrintItemAfterSelecao + "?" + DefaultParameters + "&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + IdeFuncionarioParameter + "={" + IdeFuncionarioParameter + "}";

        public const string PrintItensAfterLeavingMesaUriTemplate = FunctionPrintItensAfterLeavingMesa + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}";

        /// <summary>
        /// Sends numeroMesa with ideVendedor rather than a movement id.
        /// </summary>
        public const string SetMesaConferenciaUriTemplate = FunctionSetMesaConferencia + "?" + DefaultParameters + "&" + NumeroMesaParameter + "={" + NumeroMesaParameter + "}&" + IdeVendedorParameter + "={" + IdeVendedorParameter + "}";

        /// <summary>
        /// Expands to
        /// "connectComandaMesa?token={token}&amp;droidVersion={droidVersion}&amp;numeroComanda={numeroComanda}&amp;numeroMesa={numeroMesa}".
        /// The disconnect template below drops numeroMesa and keeps only numeroComanda.
        /// </summary>
        public const string ConnectComandaMesaUriTemplate = FunctionConnectComandaMesa + "?" + DefaultParameters + "&" + NumeroComandaParameter + "={" + NumeroComandaParameter + "}" + "&" + NumeroMesaParameter + "={" + NumeroMesaParameter + "}";

        public const string DisconnectComandaMesaUriTemplate = FunctionDisconnectComandaMesa + "?" + DefaultParameters + "&" + NumeroComandaParameter + "={" + NumeroComandaParameter + "}";

        /// <summary>
        /// Same keys as IncluirAdicionalUriTemplate, minus tipoAdicional, qtdeAdicional and
        /// obsAdicional.
        /// </summary>
        public const string IncluirCombinadoUriTemplate = FunctionIncluirCombinado + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + CodProdutoParameter + "={" + CodProdutoParameter + "}&" + IdeVendedorParameter + "={" + IdeVendedorParameter + "}&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Sends the note under the key obsItem, for the item named by ideMovimentoProduto.
        /// </summary>
        public const string IncluirObsItemUriTemplate = FunctionIncluirObsItem + "?" + DefaultParameters + "&" + IdeMovimentoParameter + "={" + IdeMovimentoParameter + "}&" + IdeMovimentoProdutoParameter + "={" + IdeMovimentoProdutoParameter + "}&" + ObsItemParameter + "={" + ObsItemParameter + "}&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";

        /// <summary>
        /// Each value below is both the literal query key and its own placeholder name. Renaming a
        /// value changes the key sent and the placeholder a caller must fill.
        /// </summary>
        public const string NumeroMesaParameter = "numeroMesa";

        public const string IdeMovimentoParameter = "ideMovimento";

        public const string IdeMovimentoProdutoParameter = "ideMovimentoProduto";

        /// <summary>
        /// Names one additional inside an item, while ideMovimentoProduto names the item itself.
        /// </summary>
        public const string IdeMovProdAdicionalParameter = "ideMovProdAdicional";

        public const string TipoAdicionalParameter = "tipoAdicional";

        public const string CodProdutoParameter = "codProduto";

        public const string IdeVendedorParameter = "ideVendedor";

        public const string QtdeParameter = "qtde";

        /// <summary>
        /// Separate from qtde: qtde is the item quantity in the add calls, and qtdeAdicional is the
        /// additional's quantity.
        /// </summary>
        public const string QtdeAdicionalParameter = "qtdeAdicional";

        public const string ObsAdicionalParameter = "obsAdicional";

        public const string QtdePessoasNaMesaParameter = "qtdePessoasNaMesa";

        public const string IdeMesaAssociadaParameter = "ideMesaAssociada";

        /// <summary>
        /// Sent by the first-item, further-items, cancel and print-after-selection calls.
        /// </summary>
        public const string IdeFuncionarioParameter = "ideFuncionario";

        public const string NumeroComandaParameter = "numeroComanda";

        public const string ObsItemParameter = "obsItem";
    }
}
