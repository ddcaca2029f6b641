/*
 * Repository for FuncionarioFuncao records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using DAL.DataRecords;
using Entity;

namespace DAL
{
    public class FuncionarioFuncaoDAL: DbRepository<FuncionarioFuncao, FuncionarioFuncaoDR>
    {
    }
}
