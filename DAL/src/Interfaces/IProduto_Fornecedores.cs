/*
 * Repository contract for Produto_Fornecedores with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IProduto_Fornecedores : IRepository<Entity.Produto_Fornecedores> { }
}
