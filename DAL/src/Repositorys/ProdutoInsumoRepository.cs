/*
 * Gives IProdutoInsumo the generic Repository operations for ProdutoInsumo entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class ProdutoInsumoRepository : Repository<Entity.ProdutoInsumo>, IProdutoInsumo {

    }
}
