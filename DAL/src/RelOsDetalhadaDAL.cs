/*
 * Declares a repository for RelOsDetalhada with RelOsDetalhadaDR and adds no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Entity.Reports;

namespace DAL
{
    public class RelOsDetalhadaDAL : DbRepository<RelOsDetalhada, RelOsDetalhadaDR>
    {
    }
}
