/*
 * Implements IMovimentoWS by turning each URL-text argument into a Guid, int or decimal and
 * calling the matching MovimentoWsBLL method. Every endpoint goes through responde, which runs the
 * call in ServicoWS.executaAcao with a MovimentoResponseWs factory, and builds its ParameterWS
 * with parametro. The conversions sit inside the lambda, so they run only when executaAcao invokes
 * it, and any exception they raise arises within that call rather than before it. Which of
 * macAddress, hostName, ideFuncionario and ideVendedor reach parametro differs from one endpoint
 * to the next.
 */
using System;
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class MovimentoWS : IMovimentoWS
    {
        public string getMovimentoByMesa(string token, string droidVersion, string numeroMesa)
        {
            // The read calls pass ParameterWS first; the add, include, cancel, remove, observation
            // and print calls below pass it last.
            return responde(token, () => MovimentoWsBLL.getMovimentoByMesaWS(parametro(token, droidVersion), numeroMesa.toInt()));
        }

        public string getMovimentoByIde(string token, string droidVersion, string ideMovimento)
        {
            return responde(token, () => MovimentoWsBLL.getMovimentoByIdeWS(parametro(token, droidVersion), ideMovimento.toGuid()));
        }

        public string addPrimeiroItem(string token, string droidVersion, string numeroMesa, string codProduto, string ideVendedor, string qtde, string qtdePessoasNaMesa, string ideMesaAssociada, string ideFuncionario, string macAddress, string hostName)
        {
            // ideVendedor goes in twice, as its own Guid argument and inside ParameterWS as
            // Vendedor__Ide, while ideFuncionario reaches the BLL only through User__Ide.
            return responde(token, () => MovimentoWsBLL.addPrimeiroItemWS(numeroMesa.toInt(), codProduto, ideVendedor.toGuid(), qtde.toDecimal(), qtdePessoasNaMesa.toInt(), ideMesaAssociada.toGuid(), parametro(token, droidVersion, macAddress, hostName, ideFuncionario, ideVendedor)));
        }

        public string addDemaisItens(string token, string droidVersion, string ideMovimento, string ideVendedor, string codProduto, string qtde, string ideFuncionario, string macAddress, string hostName)
        {
            return responde(token, () => MovimentoWsBLL.addDemaisItensWS(ideMovimento.toGuid(), ideVendedor.toGuid(), codProduto, qtde.toDecimal(), parametro(token, droidVersion, macAddress, hostName, ideFuncionario, ideVendedor)));
        }

        public string getMovimentoProduto(string token, string droidVersion, string ideMovimentoProduto)
        {
            return responde(token, () => MovimentoWsBLL.getMovimentoProdutoWS(parametro(token, droidVersion), ideMovimentoProduto.toGuid()));
        }

        public string validIncluirAdicional(string token, string droidVersion, string ideMovimentoProduto, string tipoAdicional)
        {
            return responde(token, () => MovimentoWsBLL.validIncluirAdicionalWS(parametro(token, droidVersion), ideMovimentoProduto.toGuid(), tipoAdicional.toInt()));
        }

        public string incluirAdicional(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string codProduto, string ideVendedor, string tipoAdicional, string qtdeAdicional, string obsAdicional, string macAddress, string hostName)
        {
            // ideFuncionario is passed as null here, so User__Ide holds whatever toGuid gives for
            // null; qtdeAdicional is parsed as an int, unlike qtde in the add calls, which is a
            // decimal.
            return responde(token, () => MovimentoWsBLL.incluirAdicionalWS(ideMovimento.toGuid(), ideMovimentoProduto.toGuid(), codProduto, ideVendedor.toGuid(), tipoAdicional.toInt(), qtdeAdicional.toInt(), obsAdicional, parametro(token, droidVersion, macAddress, hostName, null, ideVendedor)));
        }

        public string incluirCombinado(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string codProduto, string ideVendedor, string macAddress, string hostName)
        {
            return responde(token, () => MovimentoWsBLL.incluirCombinadoOuKit(ideMovimento.toGuid(), ideMovimentoProduto.toGuid(), codProduto, ideVendedor.toGuid(), parametro(token, droidVersion, macAddress, hostName, null, ideVendedor)));
        }

        public string cancelarItem(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string ideFuncionario, string macAddress, string hostName)
        {
            // ideFuncionario goes both as a BLL argument and as User__Ide, while ideVendedor is
            // left out, so Vendedor__Ide holds whatever toGuid gives for null.
            return responde(token, () => MovimentoWsBLL.cancelarItemWS(ideMovimento.toGuid(), ideMovimentoProduto.toGuid(), ideFuncionario.toGuid(), parametro(token, droidVersion, macAddress, hostName, ideFuncionario)));
        }

        public string removerAdicional(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string ideMovProdAdicional, string macAddress, string hostName)
        {
            // This endpoint has neither ideFuncionario nor ideVendedor, so both ParameterWS ids
            // come from toGuid on null; incluirObsItem below does the same.
            return responde(token, () => MovimentoWsBLL.removerAdicionalOuCombinadoWS(ideMovimento.toGuid(), ideMovimentoProduto.toGuid(), ideMovProdAdicional.toGuid(), parametro(token, droidVersion, macAddress, hostName)));
        }

        public string incluirObsItem(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string obsItem, string macAddress, string hostName)
        {
            return responde(token, () => MovimentoWsBLL.incluirObsItemWS(ideMovimento.toGuid(), ideMovimentoProduto.toGuid(), obsItem, parametro(token, droidVersion, macAddress, hostName)));
        }

        public string printItemAfterSelecao(string token, string droidVersion, string ideMovimentoProduto, string ideFuncionario)
        {
            // Sets User__Ide but leaves macAddress and hostName null; printItensAfterLeavingMesa
            // below passes only token and droidVersion.
            return responde(token, () => MovimentoWsBLL.printItemAfterSelecao(ideMovimentoProduto.toGuid(), parametro(token, droidVersion, null, null, ideFuncionario)));
        }

        public string printItensAfterLeavingMesa(string token, string droidVersion, string ideMovimento)
        {
            return responde(token, () => MovimentoWsBLL.printItensAfterLeavingMesa(ideMovimento.toGuid(), parametro(token, droidVersion)));
        }

        public string setMesaConferencia(string token, string droidVersion, string numeroMesa, string ideVendedor)
        {
            // ideVendedor appears as Vendedor__Ide and again as its own argument after numeroMesa,
            // while ParameterWS comes first.
            return responde(token, () => MovimentoWsBLL.setMesaConferencia(parametro(token, droidVersion, null, null, null, ideVendedor), numeroMesa.toInt(), ideVendedor.toGuid()));
        }

        public string connectComandaMesa(string token, string droidVersion, string numeroComanda, string numeroMesa)
        {
            // Both comanda calls convert their numbers with toInt and put no macAddress, hostName
            // or ids into ParameterWS.
            return responde(token, () => MovimentoWsBLL.connectComandaMesa(parametro(token, droidVersion), numeroComanda.toInt(), numeroMesa.toInt()));
        }

        public string disconnectComandaMesa(string token, string droidVersion, string numeroComanda)
        {
            return responde(token, () => MovimentoWsBLL.disconnectComandaMesa(parametro(token, droidVersion), numeroComanda.toInt()));
        }

        /// <summary>
        /// The employee and the seller sent with a call are the ones validTokenDroid logs in (User__Ide, Vendedor__Ide).
        /// </summary>
        private static ParameterWS parametro(string token, string droidVersion, string macAddress = null, string hostName = null, string ideFuncionario = null, string ideVendedor = null)
        {
            // toGuid is an extension method, so calling it on a null ideFuncionario or ideVendedor
            // is legal, and the null defaults reach User__Ide and Vendedor__Ide as whatever toGuid
            // returns for null. The object initializer runs after the four-argument constructor
            // and overwrites anything that constructor set on those two properties.
            return new ParameterWS(token.toGuid(), droidVersion, macAddress, hostName) { User__Ide = ideFuncionario.toGuid(), Vendedor__Ide = ideVendedor.toGuid() };
        }

        private static string responde(string token, Func<MovimentoResponseWs> acao)
        {
            // Func<MovimentoResponseWs> makes every MovimentoWsBLL call here return that type, and
            // the factory builds the same type from the two values executaAcao gives it.
            return ServicoWS.executaAcao(token, acao, (t, erro) => new MovimentoResponseWs(t, erro));
        }
    }
}
