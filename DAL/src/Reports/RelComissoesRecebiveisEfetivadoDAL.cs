/*
 * Closes DbRepository over RelComissaoRecebiveisEfetivado and RelComissoesRecebiveisEfetivadoDR;
 * the constructor only chains to the base.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelComissoesRecebiveisEfetivadoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelComissaoRecebiveisEfetivado, DataRecords.Reports.RelComissoesRecebiveisEfetivadoDR>
    {
        public RelComissoesRecebiveisEfetivadoDAL() : base()
        {
        }
    }
}
