/*
 * Gives IFoto the generic Repository operations over the Foto entity.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Produto_FotoRepository : Repository<Entity.Foto>, IFoto { }
}
