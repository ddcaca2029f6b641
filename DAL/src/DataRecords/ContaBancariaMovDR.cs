/*
 * Reads movements together with their bank account. allFieldsJoin lists both column sets, and
 * joinDefault supplies the LEFT join on ContaBancaria__Ide that those columns depend on.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;

namespace DAL.DataRecords
{
    public class ContaBancariaMovDR : ContaBancariaMovCoreDR
    {
        public string allFieldsJoin()
        {
            return allFields() + ", " + ContaBancariaDR.allFields();
        }

        public string joinDefault()
        {
            // A null from SqlJoin.join becomes an empty string, so this method never returns null.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ContaBancariaDR.TABLE_ALIAS, () => ContaBancaria__Ide,
                       () => ContaBancariaDR.Ide, TABLE_ALIAS) ?? "";
        }
    }
}
