/*
 * Gives IOperacao the generic Repository operations for Operacao entities, unchanged.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class OperacaoRepository : Repository<Entity.Operacao>, IOperacao { }
}
