/*
 * Repository contract for Filial, adding two updates, upLastSequencia and upLastCodigo_OS, each
 * run within a caller-supplied UnitOfWork.
 */
using DAL.Repositorys;
using Entity;

namespace DAL.Interfaces {
    public interface IFilial : IRepository<Filial> {
        void upLastSequencia(Filial obj, UnitOfWork unitOfWork);
        void upLastCodigo_OS(Filial obj, UnitOfWork unitOfWork);
    }
}
