using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Produtos_RemarcaPrecoRepository : Repository<Entity.Produto_RemarcaPreco>, IProdutos_RemarcaPreco { }
}
