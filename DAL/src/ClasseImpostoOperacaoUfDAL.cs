/*
 * ClasseImpostoOperacaoUf repository that adds a check for whether no row matches the repository's
 * current join and where clauses.
 */
using DAL.DataRecords;
using DALCore.Databases;
using System;
using System.Data.SqlClient;
using System.Linq;
using Util;

namespace DAL
{
    public class ClasseImpostoOperacaoUfDAL : DbRepository<Entity.ClasseImpostoOperacaoUf, ClasseImpostoOperacaoUfDR>
    {

        #region METODOS AVULSOS


        public bool notExistsJoin()
        {
            try
            {
                // The caller must set join, where and param first; COUNT(*) still yields one row,
                // so TOP 1 does not change the count.
                string sql = "SELECT TOP 1 COUNT(*) FROM " + this.join + "  WHERE " + this.where;

                int qnt = Int32.Parse(DataWorker.db.executeScalar(sql, this.param.ToArray()).ToString());

                // Returns true only when the count is zero.
                return qnt.Equals(0);
            }
            catch
            {
                throw;
            }


        }
        #endregion




    }
}
