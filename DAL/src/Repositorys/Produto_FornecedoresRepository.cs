/*
 * Gives IProduto_Fornecedores the generic Repository operations for Produto_Fornecedores entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Produto_FornecedoresRepository : Repository<Entity.Produto_Fornecedores>, IProduto_Fornecedores { }
}
