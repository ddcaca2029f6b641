/*
 * Repository contract for Movimento_Financeiro, adding upLiberarMovimento, which acts on one
 * entity.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IMovimento_Financeiro : IRepository<Entity.Movimento_Financeiro> {
        void upLiberarMovimento(Movimento_Financeiro selObj);
    }
}
