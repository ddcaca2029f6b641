/*
 * Repository for FuncionarioSetor records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using DAL.DataRecords;
using Entity;

namespace DAL
{
    public class FuncionarioSetorDAL: DbRepository<FuncionarioSetor, FuncionarioSetorDR>
    {
    }
}
