/*
 * Repository contract over ContaBancariaCarteira that adds upLastRemessa, which runs inside a
 * caller-supplied UnitOfWork, and a list query over CarteiraWrapper rows.
 */
using System.Linq;
using DAL.Repositorys;
using Entity;

namespace DAL.Interfaces {
    public interface IConta_Corrente_Carteira : IRepository<Entity.ContaBancariaCarteira> {
        void upLastRemessa(ContaBancariaCarteira obj, UnitOfWork unitOfWork);
        IQueryable<CarteiraWrapper> list(System.Linq.Expressions.Expression<System.Func<CarteiraWrapper, bool>> expression);
    }
}
