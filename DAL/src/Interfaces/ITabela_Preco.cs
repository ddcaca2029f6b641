/*
 * Repository contract for TabelaPreco with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ITabela_Preco : IRepository<Entity.TabelaPreco> { }
}
