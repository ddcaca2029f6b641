using System.Collections.Generic;
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    /// <summary>
    /// Repository for the P7 model report; the parameterless constructor implicitly calls base().
    /// </summary>
    public class RelModeloP7DAL : DbRepository<RelModeloP7, DataRecords.Reports.RelModeloP7DR>
    {
        public RelModeloP7DAL()
        {
        }  

        /// <summary>
        /// The grouped join; the GROUP BY clause carries the HAVING condition when one is set.
        /// </summary>
        public List<RelModeloP7> listJoinGroupHaving() => listJoinGroupBy();
    }
}
