/*
 * Declares a repository for ObrigacaoIcms that relies only on inherited DbRepository members.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class ObrigacaoIcmsDAL : DbRepository<ObrigacaoIcms, ObrigacaoIcmsDR>
    {
    }
}
