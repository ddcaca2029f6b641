/*
 * Repository contract for Movimento_NFe, adding upLiberarMovimento, which acts on one entity.
 */
namespace DAL.Interfaces {
    public interface IMovimento_NFe : IRepository<Entity.Movimento_NFe> {
        void upLiberarMovimento(Entity.Movimento_NFe selObj);
    }
}
