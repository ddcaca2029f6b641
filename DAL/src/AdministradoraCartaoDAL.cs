/*
 * Repository for AdministradoraCartao records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class AdministradoraCartaoDAL: DbRepository<AdministradoraCartao, AdministradoraCartaoDR>
    {
    }
}
