using DAL.Interfaces;
using Entity;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Util.Enumerators;
using Util.Extensions;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IClassificacao_Mercadologica
    /// </summary>
    public class Classificacao_MercadologicaRepository : Repository<Entity.Classificacao_Mercadologica>, IClassificacao_Mercadologica
    {
        #region Listar
        public IQueryable<Entity.Classificacao_Mercadologica> listByJoin(Expression<System.Func<Entity.Classificacao_Mercadologica, bool>> expression)
        {

            Context = new dbEntities();

            var status_apagado = Registro.Status.Deletado.toInt();

            // AsEnumerable loads every row of these tables, so the joins and the status filter run
            // in memory, not in the database.
            var retorno = (from cm in Context.Classificacao_Mercadologica.AsEnumerable()
                           join c in Context.Classes.AsEnumerable() on cm.ClasseId equals c.Codigo
                           join sc in Context.Subclasses.AsEnumerable() on cm.SubclasseId equals sc.Codigo into r_sc
                           from sc in r_sc.DefaultIfEmpty()
                           join g in Context.Grupo.AsEnumerable() on cm.GrupoId equals g.Codigo into r_g
                           from g in r_g.DefaultIfEmpty()
                           join f in Context.Familias.AsEnumerable() on cm.FamiliaId equals f.Codigo into r_f
                           from f in r_f.DefaultIfEmpty()
                           where cm.Status != status_apagado
                           select new Entity.Classificacao_Mercadologica
                           {
                               // Only Ide, the class code and name, and the three names are
                               // filled; filters on any other field see default values.
                               Ide = cm.Ide,
                               Classe = new Entity.Classe
                               {
                                    Codigo = c.Codigo,
                                    Nome = c.Nome
                               },
                               Subclasse = new Entity.Subclasse { Nome = (sc != null && !sc.Codigo.Equals(0)) ? sc.Nome : string.Empty},
                               Grupo = new Entity.Grupo { Nome = (g != null && !g.Codigo.Equals(0)) ?g.Nome : string.Empty },
                               Familia = new Entity.Familia { Nome = (f != null && !f.Codigo.Equals(0)) ?f.Nome : string.Empty }
                           });

            // The expression runs in memory over these projected objects, so it is never
            // translated to SQL.
            return retorno.AsQueryable().Where(expression);
        }
        #endregion
    }
}
