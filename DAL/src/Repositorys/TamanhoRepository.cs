/*
 * Gives ITamanho the generic Repository operations for Tamanho entities, adding nothing.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class TamanhoRepository : Repository<Entity.Tamanho>, ITamanho { }
}
