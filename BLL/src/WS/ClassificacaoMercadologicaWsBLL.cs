/*
 * Serves a mobile client the merchandising classification tree one level at a time (class,
 * subclass, group, family), and the products under a chosen node. Each public call first validates
 * the client token, then runs a chain of guard checks on the logged-in Gourmet configuration and
 * the selected ids, and finally wraps the BLL result in a response that carries the caller's
 * token. The guards nest, so a deeper level's check runs every check of the levels above it before
 * its own. A failed guard throws ExceptionFP, and no query runs.
 */
using System;
using Entity;
using ApiWs.Responses;
using Util.Exceptions;
using Util.Extensions;


namespace BLL.WS
{
    public class ClassificacaoMercadologicaWsBLL
    {
       

        /// <summary>
        /// Shared base guard for every list call. The null check on Gourmet must come first,
        /// because the second line dereferences Gourmet to read TabelaPadrao.
        /// </summary>
        private static void validTabelaPadrao()
        {
            if (Login.get.Gourmet == null) throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");
            if (Login.get.Gourmet.TabelaPadrao.isEmpty()) throw new ExceptionFP("Não foi possível definir a tabela de preço padrão.");
        }
        /// <summary>
        /// Listing classes also needs a default sector, because listClasseWS passes SetorPadrao
        /// into the query.
        /// </summary>
        private static void validListClasse()
        {
            validTabelaPadrao();
            if (Login.get.Gourmet.SetorPadrao == null) throw new ExceptionFP("Não foi possível definir o setor padrão.");
        }
       
        /// <summary>
        /// A zero idClasse counts as no class selected.
        /// </summary>
        private static void validListSubClasse(int idClasse, Guid ideClassMercad)
        {
            validTabelaPadrao();
            if (idClasse == 0) throw new ExceptionFP("Não foi possível identificar a classe selecionada");

        }
        /// <summary>
        /// Example: idClasse 3 with idSubclasse 0 passes the table and class checks, then throws on
        /// the subclass.
        /// </summary>
        private static void validListGrupo(int idClasse, int idSubclasse, Guid ideClassMercad)
        {
            validListSubClasse(idClasse, ideClassMercad);
            if (idSubclasse == 0) throw new ExceptionFP("Não foi possível identificar a subclasse selecionada");
        }
        /// <summary>
        /// Deepest guard in the chain: it runs the table, class and subclass checks before testing
        /// idGrupo.
        /// </summary>
        private static void validListFamilia(int idClasse, int idSubclasse, int idGrupo, Guid ideClassMercad)
        {
            validListGrupo(idClasse, idSubclasse, ideClassMercad);
            if (idGrupo == 0) throw new ExceptionFP("Não foi possível identificar o grupo selecionado");
        }
        /// <summary>
        /// Product listing skips the id chain and requires only the default table and a non-empty
        /// classification Guid.
        /// </summary>
        private static void validListProduto(Guid ideClassMercad)
        {
            validTabelaPadrao();
            if (ideClassMercad.isEmpty()) throw new ExceptionFP("Não foi possível identificar a classificação mercadológica selecionada");
        }
        /// <summary>
        /// Token validation runs before the guards. The query is then scoped by the Gourmet default
        /// sector, ordering and default price table.
        /// </summary>
        public static ClassificacaoMercadologicaResponseWs listClasseWS(ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            validListClasse();
            var response = new ClassificacaoMercadologicaResponseWs(paramWS.Token);
            response.Wrapper = Classificacao_MercadologicaBLL.listByClasse(Login.get.Gourmet.SetorPadrao, Login.get.Gourmet.GetOrdem, Login.get.Gourmet.TabelaPadrao);
            return response;
        }

        /// <summary>
        /// Unlike the class list, this query gets the selected ids rather than the Gourmet
        /// defaults, with a false flag that the group and family lists also pass.
        /// </summary>
        public static ClassificacaoMercadologicaResponseWs listSubclasseWS(ParameterWS paramWS, int idClasse, Guid ideClassMercad)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            validListSubClasse(idClasse, ideClassMercad);
            var response = new ClassificacaoMercadologicaResponseWs(paramWS.Token);
            response.Wrapper = Classificacao_MercadologicaBLL.listBySubClasse(idClasse, ideClassMercad, false);
            return response;
        }
        public static ClassificacaoMercadologicaResponseWs listGrupoWS(ParameterWS paramWS, int idClasse, int idSubclasse, Guid ideClassMercad)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            validListGrupo(idClasse, idSubclasse, ideClassMercad);
            var response = new ClassificacaoMercadologicaResponseWs(paramWS.Token);
            response.Wrapper = Classificacao_MercadologicaBLL.listByGrupo(idClasse, idSubclasse, ideClassMercad, false);
            return response;
        }
        public static ClassificacaoMercadologicaResponseWs listFamiliaWS(ParameterWS paramWS, int idClasse, int idSubclasse, int idGrupo, Guid ideClassMercad)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            validListFamilia(idClasse, idSubclasse, idGrupo, ideClassMercad);
            var response = new ClassificacaoMercadologicaResponseWs(paramWS.Token);
            response.Wrapper = Classificacao_MercadologicaBLL.listByFamilia(idClasse, idSubclasse, idGrupo, ideClassMercad, false);
            return response;
        }

        /// <summary>
        /// combinado is passed straight through to the product query, together with the default
        /// price table.
        /// </summary>
        public static ClassificacaoMercadologicaResponseWs listProdutoByClassificacaoMercadologicaWS(ParameterWS paramWS, Guid ideClassMercad, bool combinado)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            validListProduto(ideClassMercad);
            var response = new ClassificacaoMercadologicaResponseWs(paramWS.Token);
            response.Wrapper = Classificacao_MercadologicaBLL.listByProduto(ideClassMercad, Login.get.Gourmet.TabelaPadrao, combinado);
            return response;
        }

        /// <summary>
        /// Unlike the list calls, this one only validates the token; the four ids go straight to
        /// the lookup, and the result is set on ClassificacaoMercadologica instead of Wrapper.
        /// </summary>
        public static ClassificacaoMercadologicaResponseWs getClassificacaoMercadologicaWS(ParameterWS paramWS, int idClasse, int idSubClasse, int idGrupo, int idFamilia)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            var response = new ClassificacaoMercadologicaResponseWs(paramWS.Token);
            response.ClassificacaoMercadologica = Classificacao_MercadologicaBLL.get(idClasse, idSubClasse, idGrupo, idFamilia);
            return response;
        }

    }
}
