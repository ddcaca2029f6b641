/*
 * Repository contract for Funcionario, adding upCodigo, which acts on one given entity.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFuncionario : IRepository<Funcionario> {
        void upCodigo(Funcionario selObj);
    }
}
