/*
 * Repository for Variacao records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using DAL.DataRecords;
using Entity;

namespace DAL
{
    public class VariacaoDAL: DbRepository<Variacao, VariacaoDR>
    {
    }
}
