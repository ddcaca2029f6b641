/*
 * Repository contract over ProducaoProduto entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFabricacaoInsumo : IRepository<ProducaoProduto> { }
}
