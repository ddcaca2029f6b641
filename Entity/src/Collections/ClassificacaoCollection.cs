/*
 * Groups the five objects Classe, Subclasse, Grupo, Familia and Marca that report parameters carry
 * as one classification filter. The constructor creates an empty instance of each, so a new
 * collection starts with no null level.
 */
using Entity.Interfaces;

namespace Entity.Collections
{
    /// <summary>
    /// Collection responsável por consultas de classificações agrupadas.
    /// </summary>
    public class ClassificacaoCollection : IClassificacaoCollection 
    {
        public Classe Classe { get; set; }
        public Subclasse Subclasse { get; set; }
        public Grupo Grupo { get; set; }
        public Familia Familia { get; set; }
        public Marca Marca { get; set; }

        public ClassificacaoCollection()
        {
            this.Classe = new Classe();
            this.Subclasse = new Subclasse();
            this.Grupo = new Grupo();
            this.Familia = new Familia();
            this.Marca = new Marca();
        }
    }
}
