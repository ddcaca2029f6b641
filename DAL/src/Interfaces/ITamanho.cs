/*
 * Repository contract for Tamanho with only the inherited IRepository members.
 */
namespace DAL.Interfaces {
    public interface ITamanho : IRepository<Entity.Tamanho> { }
}
