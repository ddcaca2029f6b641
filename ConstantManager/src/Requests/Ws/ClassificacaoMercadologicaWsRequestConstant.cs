/*
 * Defines the classification service's calls: lists for the class, subclass, group and family
 * levels, a product list, and a single lookup. Each call has three constants: the bare function
 * name, that name after ServiceName as a service path, and a relative query template. The template
 * starts from the inherited DefaultParameters and adds one brace placeholder per key. Each deeper
 * level adds the ids of every level above it, so a family list sends class, subclass and group.
 */
namespace ConstantManager.Requests.Ws
{
    public class ClassificacaoMercadologicaWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/ClassificacaoMercadologicaWS.svc/";

        public const string FunctionListClasse = "listClasse";

        public const string FunctionListClasseRequest = ServiceName + FunctionListClasse;

        public const string FunctionListSubclasse = "listSubclasse";

        public const string FunctionListSubclasseRequest = ServiceName + FunctionListSubclasse;

        public const string FunctionListGrupo = "listGrupo";

        public const string FunctionListGrupoRequest = ServiceName + FunctionListGrupo;

        public const string FunctionListFamilia = "listFamilia";

        public const string FunctionListFamiliaRequest = ServiceName + FunctionListFamilia;

        public const string FunctionListProduto = "listProdutoByClassificacaoMercadologica";

        public const string FunctionListProdutoRequest = ServiceName + FunctionListProduto;

        public const string FunctionGetClassMercad = "getClassificacaoMercadologica";

        public const string FunctionGetClassMercadRequest = ServiceName + FunctionGetClassMercad;

        /// <summary>
        /// The top level needs no key beyond the token and version.
        /// </summary>
        public const string ListClasseUriTemplate = FunctionListClasse + "?" + DefaultParameters;

        public const string ListSubclasseUriTemplate = FunctionListSubclasse + "?" + DefaultParameters + "&" + IdClasseParameter + "={" + IdClasseParameter + "}&" + IdeClassificacaoMercadologicaParameter + "={" + IdeClassificacaoMercadologicaParameter + "}";

        public const string ListGrupoUriTemplate = FunctionListGrupo + "?" + DefaultParameters + "&" + IdClasseParameter + "={" + IdClasseParameter + "}&" + IdSubclasseParameter + "={" + IdSubclasseParameter + "}&" + IdeClassificacaoMercadologicaParameter + "={" + IdeClassificacaoMercadologicaParameter + "}";

        public const string ListFamiliaUriTemplate = FunctionListFamilia + "?" + DefaultParameters + "&" + IdClasseParameter + "={" + IdClasseParameter + "}&" + IdSubclasseParameter + "={" + IdSubclasseParameter + "}&" + IdGrupoParameter + "={" + IdGrupoParameter + "}&" + IdeClassificacaoMercadologicaParameter + "={" + IdeClassificacaoMercadologicaParameter + "}";

        /// <summary>
        /// Takes only ideClassMercad and combinado, giving
        /// "listProdutoByClassificacaoMercadologica?token={token}&amp;droidVersion={droidVersion}&amp;ideClassMercad={ideClassMercad}&amp;combinado={combinado}".
        /// </summary>
        public const string ListProdutoUriTemplate = FunctionListProduto + "?" + DefaultParameters + "&" + IdeClassificacaoMercadologicaParameter + "={" + IdeClassificacaoMercadologicaParameter + "}" + "&" + Combinado + "={" + Combinado + "}";

        /// <summary>
        /// Unlike the list templates, this one sends all four level ids, including idFamilia, and
        /// no ideClassMercad.
        /// </summary>
        public const string GetClassMercadUriTemplate = FunctionGetClassMercad + "?" + DefaultParameters + "&" + IdClasseParameter + "={" + IdClasseParameter + "}&" + IdSubclasseParameter + "={" + IdSubclasseParameter + "}&" + IdGrupoParameter + "={" + IdGrupoParameter + "}&" + IdFamiliaParameter + "={" + IdFamiliaParameter + "}";

        public const string IdClasseParameter = "idClasse";

        public const string IdSubclasseParameter = "idSubclasse";

        public const string IdGrupoParameter = "idGrupo";

        public const string IdFamiliaParameter = "idFamilia";

        public const string IdeClassificacaoMercadologicaParameter = "ideClassMercad";

        /// <summary>
        /// Equal in value to CombinadoWsRequestConstant.Combinado but declared separately, so
        /// changing one does not change the other.
        /// </summary>
        public const string Combinado = "combinado";
    }
}
