/*
 * Exposes the ClassificacaoMercadologica lookups as endpoints that return strings. Each method
 * converts its text arguments with toInt, toGuid or toBool and builds a ParameterWS from the token
 * and droidVersion. It then passes the BLL call to responde, which hands it to
 * ServicoWS.executaAcao.
 */
using System;
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class ClassificacaoMercadologicaWS : IClassificacaoMercadologicaWS
    {
        public string listClasse(string token, string droidVersion)
        {
            // All conversions sit inside the lambda, so they run only when, and if, executaAcao
            // invokes the action.
            return responde(token, () => ClassificacaoMercadologicaWsBLL.listClasseWS(new ParameterWS(token.toGuid(), droidVersion)));
        }

        public string listSubclasse(string token, string droidVersion, string idClasse, string ideClassMercad)
        {
            return responde(token, () => ClassificacaoMercadologicaWsBLL.listSubclasseWS(new ParameterWS(token.toGuid(), droidVersion), idClasse.toInt(), ideClassMercad.toGuid()));
        }

        public string listGrupo(string token, string droidVersion, string idClasse, string idSubclasse, string ideClassMercad)
        {
            // Each deeper list takes the ids of every level above it, Classe, Subclasse and then
            // Grupo, plus ideClassMercad.
            return responde(token, () => ClassificacaoMercadologicaWsBLL.listGrupoWS(new ParameterWS(token.toGuid(), droidVersion), idClasse.toInt(), idSubclasse.toInt(), ideClassMercad.toGuid()));
        }

        public string listFamilia(string token, string droidVersion, string idClasse, string idSubclasse, string idGrupo, string ideClassMercad)
        {
            return responde(token, () => ClassificacaoMercadologicaWsBLL.listFamiliaWS(new ParameterWS(token.toGuid(), droidVersion), idClasse.toInt(), idSubclasse.toInt(), idGrupo.toInt(), ideClassMercad.toGuid()));
        }

        public string listProdutoByClassificacaoMercadologica(string token, string droidVersion, string ideClassMercad, string combinado)
        {
            return responde(token, () => ClassificacaoMercadologicaWsBLL.listProdutoByClassificacaoMercadologicaWS(new ParameterWS(token.toGuid(), droidVersion), ideClassMercad.toGuid(), combinado.toBool()));
        }

        public string getClassificacaoMercadologica(string token, string droidVersion, string idClasse, string idSubclasse, string idGrupo, string idFamilia)
        {
            // Unlike the list methods, this lookup takes the four integer levels and no
            // ideClassMercad.
            return responde(token, () => ClassificacaoMercadologicaWsBLL.getClassificacaoMercadologicaWS(new ParameterWS(token.toGuid(), droidVersion), idClasse.toInt(), idSubclasse.toInt(), idGrupo.toInt(), idFamilia.toInt()));
        }

        /// <summary>
        /// Keeps the response factory in one place, so every endpoint here answers through the same
        /// ClassificacaoMercadologicaResponseWs construction.
        /// </summary>
        private static string responde(string token, Func<ClassificacaoMercadologicaResponseWs> acao)
        {
            return ServicoWS.executaAcao(token, acao, (t, erro) => new ClassificacaoMercadologicaResponseWs(t, erro));
        }
    }
}
