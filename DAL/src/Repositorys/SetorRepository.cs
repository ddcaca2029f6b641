/*
 * Gives ISetor the generic Repository operations for Setor entities, adding nothing.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class SetorRepository : Repository<Entity.Setor>, ISetor { }
}
