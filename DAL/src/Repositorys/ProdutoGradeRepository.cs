/*
 * Gives IProdutoGrade the generic Repository operations for ProdutoGrade entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class ProdutoGradeRepository : Repository<Entity.ProdutoGrade>, IProdutoGrade { }
}
