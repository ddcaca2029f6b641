/*
 * Wraps one entry of a classification tree that can be a class, subclass, group, family, product
 * or favorite, with Tipo saying which. The constructor fills every reference member with a fresh
 * empty object, so callers can dereference any of them without null checks, whatever Tipo is.
 */
namespace EntityDroid
{
    public class ClassificacaoMercadologicaWrapperDroid
    {
        public TIPO Tipo { get; set; }
        public string Nome { get; set; }
        public ClasseDroid Classe { get; set; }
        public SubclasseDroid Subclasse { get; set; }
        public GrupoDroid Grupo { get; set; }
        public FamiliaDroid Familia { get; set; }
        public ProdutoDroid Produto { get; set; }

        public enum TIPO
        {
            CLASSE = 0,
            SUBCLASSE = 1,
            GRUPO = 2,
            FAMILIA = 3,
            PRODUTO = 4,
            FAVORITO = 5
        }

        public ClassificacaoMercadologicaWrapperDroid()
        {
            Nome = string.Empty;
            Classe = new ClasseDroid();
            Subclasse = new SubclasseDroid();
            Grupo = new GrupoDroid();
            Familia = new FamiliaDroid();
            Produto = new ProdutoDroid();
        }
    }
}
