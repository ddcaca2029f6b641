/*
 * Supplies the parameter builders for the mercadological classification lists, one for each
 * matching case in ProviderFactory.makeFactory. Each method casts the entity to
 * ClassificacaoMercadologicaRequest and adds ids through Api.addUriParameter. The subclass, group
 * and family lists send ideClassMercad plus the ids of the levels above the one listed, while the
 * product list sends only ideClassMercad.
 */
using System.Text;
using ApiDroid.Providers;
using ApiDroid.Requests;

namespace ApiDroid.Providers.Parameters
{
    public class ClassificacaoMercadologicaProviderParameter
    {
        /// <summary>
        /// Example: IdClasse 3 and IdeClassMercad 7 give the pairs idClasse with "3" and
        /// ideClassMercad with "7".
        /// </summary>
        public static void addListSubclasseParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            ClassificacaoMercadologicaRequest obj = (entity as ClassificacaoMercadologicaRequest);
            Api.addUriParameter(requestUri, "idClasse", obj.IdClasse.ToString());
            Api.addUriParameter(requestUri, "ideClassMercad", obj.IdeClassMercad.ToString());
        }

        /// <summary>
        /// Adds idSubclasse between idClasse and ideClassMercad, going one level deeper than the
        /// subclass list.
        /// </summary>
        public static void addListGrupoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            ClassificacaoMercadologicaRequest obj = (entity as ClassificacaoMercadologicaRequest);
            Api.addUriParameter(requestUri, "idClasse", obj.IdClasse.ToString());
            Api.addUriParameter(requestUri, "idSubclasse", obj.IdSubclasse.ToString());
            Api.addUriParameter(requestUri, "ideClassMercad", obj.IdeClassMercad.ToString());
        }

        public static void addListFamiliaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            ClassificacaoMercadologicaRequest obj = (entity as ClassificacaoMercadologicaRequest);
            Api.addUriParameter(requestUri, "idClasse", obj.IdClasse.ToString());
            Api.addUriParameter(requestUri, "idSubclasse", obj.IdSubclasse.ToString());
            Api.addUriParameter(requestUri, "idGrupo", obj.IdGrupo.ToString());
            Api.addUriParameter(requestUri, "ideClassMercad", obj.IdeClassMercad.ToString());
        }

        /// <summary>
        /// Sends only ideClassMercad; no level ids are included.
        /// </summary>
        public static void addListProdutoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            ClassificacaoMercadologicaRequest obj = (entity as ClassificacaoMercadologicaRequest);
            Api.addUriParameter(requestUri, "ideClassMercad", obj.IdeClassMercad.ToString());
        }

        /// <summary>
        /// Unlike the list builders, this one sends all four level ids, idClasse through idFamilia,
        /// and no ideClassMercad.
        /// </summary>
        public static void addGetClassificacaoMercadologicaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            ClassificacaoMercadologicaRequest obj = (entity as ClassificacaoMercadologicaRequest);
            Api.addUriParameter(requestUri, "idClasse", obj.IdClasse.ToString());
            Api.addUriParameter(requestUri, "idSubclasse", obj.IdSubclasse.ToString());
            Api.addUriParameter(requestUri, "idGrupo", obj.IdGrupo.ToString());
            Api.addUriParameter(requestUri, "idFamilia", obj.IdFamilia.ToString());
        }
    }
}
