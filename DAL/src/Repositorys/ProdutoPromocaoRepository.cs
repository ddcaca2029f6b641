/*
 * Gives IProduto_Promocao the generic Repository operations for ProdutoPromocao entities.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class ProdutoPromocaoRepository : Repository<Entity.ProdutoPromocao>, IProduto_Promocao { }
}
