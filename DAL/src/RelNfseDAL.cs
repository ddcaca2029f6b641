/*
 * Declares a repository for RelNfse with RelNfseDR and adds no members.
 */
using Entity.Reports;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class RelNfseDAL : DbRepository<RelNfse, RelNfseDR>
    {
    }
}
