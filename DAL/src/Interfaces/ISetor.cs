/*
 * Repository contract for Setor with only the inherited IRepository members.
 */
namespace DAL.Interfaces {
    public interface ISetor : IRepository<Entity.Setor> { }
}
