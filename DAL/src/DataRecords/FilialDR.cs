/*
 * Extends the branch's standard join mapping with its photo record, so a filled Filial also
 * carries its logo; buildIndexJoinFull and fillJoinFull are used as a pair on the same reader.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DAL.Properties;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using System.Transactions;


namespace DAL.DataRecords
{
    /// <summary>
    /// Esta classe representa a  tabela "filial" e é referente a entidade 'Filial'
    /// </summary>
    public class FilialDR : DALCore.DataRecords.FilialCoreDR
    {

        #region JOINS
        #endregion

        #region ForJoins
        public void buildIndexJoinFull(SqlDataReader dr, string alias = null)
        {
            buildIndexJoin(dr, alias);
            Filial_FotoDR.buildIndex(dr);
        }

        public Entity.Filial fillJoinFull(SqlDataReader dr)
        {
            Entity.Filial objFilial = fillJoin(dr);
            // Only the Foto value of the photo record is kept, stored as the branch's Logo.
            objFilial.Logo = Filial_FotoDR.fill(dr).Foto;
            return objFilial;
        }


        #endregion

    }
}
