/*
 * Posts option group link requests through the inherited requestPost helper. One method starts its
 * path from the product URI and the other from the option group URI; each then adds the given
 * external code and a link segment, in that order.
 */
using ApiIfood.Requests;
using ApiIfood.Responses;
using System;
using System.Text;

namespace ApiIfood.Providers
{
    public class OptionGroupLinkProvider : API
    {
        public OptionGroupLinkProvider()
        {

        }

        public OptionGroupLinkResponse postOptionGroupLinkWithProdutoPai(OptionGroupLinkWithPaiRequest categoria, String externalCode)
        {
            // Because the path starts from the product URI, the external code here sits in a
            // product path.
            StringBuilder uri = new StringBuilder(ProdutoRequest.produtoUri);
            addUriPathParameter(uri, externalCode);
            addUriPathParameter(uri, OptionGroupLinkWithPaiRequest.linkEndPoint);
            return requestPost<OptionGroupLinkResponse, OptionGroupLinkWithPaiRequest>(uri, categoria);
        }

        public OptionGroupLinkResponse postOptionGroupLinkWithComplementos(OptionGroupLinkComplementoRequest categoria, String externalCode)
        {
            StringBuilder uri = new StringBuilder(OptionGroupRequest.optionGroupUri);
            addUriPathParameter(uri, externalCode);
            addUriPathParameter(uri, ProdutoRequest.linkEndPoint);
            return requestPost<OptionGroupLinkResponse,OptionGroupLinkComplementoRequest>(uri, categoria);
        }


    }
}
