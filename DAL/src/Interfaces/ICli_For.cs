/*
 * Repository contract for Cli_For, adding upCodigo, which acts on one given entity.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ICli_For : IRepository<Entity.Cli_For> {
        void upCodigo(Entity.Cli_For selObj);
    }
}
