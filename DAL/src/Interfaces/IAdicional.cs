/*
 * Repository contract for Adicional, adding no members to the generic IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IAdicional : IRepository<Entity.Adicional> { }
}
