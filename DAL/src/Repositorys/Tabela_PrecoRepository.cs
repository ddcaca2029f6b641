/*
 * Gives ITabela_Preco the generic Repository operations over the TabelaPreco entity.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Tabela_PrecoRepository : Repository<Entity.TabelaPreco>, ITabela_Preco { }
}
