/*
 * Repository for HorarioFuncionamento records; all behaviour comes from the generic base.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class HorarioFuncionamentoDAL: DbRepository<HorarioFuncionamento, HorarioFuncionamentoDR>
    {
    }
}
