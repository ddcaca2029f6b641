/*
 * Gives IMovimento_NFe_Evento the generic Repository operations for Movimento_NFe_Evento entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Movimento_NFe_EventoRepository : Repository<Entity.Movimento_NFe_Evento>, IMovimento_NFe_Evento { }
}
