/*
 * Repository for ProducaoProduto behind IFabricacaoInsumo, with only inherited generic members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class FabricacaoInsumoRepository : Repository<ProducaoProduto>, IFabricacaoInsumo
    {

    }
}
