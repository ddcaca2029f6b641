/*
 * Request model for the classification calls, with one factory per call. Each factory fills only
 * the ids its call needs and leaves the rest at 0 or Guid.Empty.
 */
using System;
using EntityDroid;

namespace ApiDroid.Requests
{
    public class ClassificacaoMercadologicaRequest : ModelBaseDroid
    {
        public int IdSubclasse { get; set; }
        public int IdGrupo { get; set; }
        public int IdFamilia { get; set; }
        public int IdClasse { get; set; }
        public Guid IdeClassMercad { get; set; }

        #region Factories

        /// <summary>
        /// classe is required and dereferenced, so a null classe throws, while missing optional
        /// levels become 0. Example: classe Codigo 3 and grupo Codigo 7 give IdClasse 3,
        /// IdSubclasse 0, IdGrupo 7, IdFamilia 0 and IdeClassMercad Guid.Empty.
        /// </summary>
        public static ClassificacaoMercadologicaRequest fillForGetClassificacaoMercadologica(ClasseDroid classe, SubclasseDroid subclasse = null,
            GrupoDroid grupo = null, FamiliaDroid familia = null)
        {
            return new ClassificacaoMercadologicaRequest
            {
                IdClasse = classe.Codigo,
                IdSubclasse = subclasse != null ? subclasse.Codigo : 0,
                IdGrupo = grupo != null ? grupo.Codigo : 0,
                IdFamilia = familia != null ? familia.Codigo : 0
            };
        }
        /// <summary>
        /// Each list factory passes the ids of the levels above the one it lists. This one passes
        /// the classe, fillForListGrupo adds the subclasse, and fillForListFamilia adds the grupo;
        /// all of them also carry IdeClassMercad.
        /// </summary>
        public static ClassificacaoMercadologicaRequest fillForListSubClasse(int idClasse, Guid ideClasseMercad)
        {
            return new ClassificacaoMercadologicaRequest
            {
                IdClasse = idClasse,
                IdeClassMercad = ideClasseMercad
            };
        }

        public static ClassificacaoMercadologicaRequest fillForListGrupo(int idClasse, int idSubClasse, Guid ideClasseMercad)
        {
            return new ClassificacaoMercadologicaRequest
            {
                IdClasse = idClasse,
                IdSubclasse = idSubClasse,
                IdeClassMercad = ideClasseMercad
            };
        }

        public static ClassificacaoMercadologicaRequest fillForListFamilia(int idClasse, int idSubClasse, int idGrupo, Guid ideClasseMercad)
        {
            return new ClassificacaoMercadologicaRequest
            {
                IdClasse = idClasse,
                IdSubclasse = idSubClasse,
                IdGrupo = idGrupo,
                IdeClassMercad = ideClasseMercad
            };
        }

        /// <summary>
        /// Only IdeClassMercad is set here; every int id stays 0.
        /// </summary>
        public static ClassificacaoMercadologicaRequest fillForListProduto(Guid ideClasseMercad)
        {
            return new ClassificacaoMercadologicaRequest
            {
                IdeClassMercad = ideClasseMercad
            };
        }
        #endregion
    }
}
