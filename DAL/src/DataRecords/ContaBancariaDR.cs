/*
 * Extends the bank-account record with one joined query made of two strings. selectForJoinDefault
 * lists the account, FilialDR and BancoDR columns, and joinDefault supplies the two joins that
 * make those columns resolvable, so both strings belong in the same SELECT.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;

namespace DAL.DataRecords
{
    public class ContaBancariaDR : ContaBancariaCoreDR
    {
        public string selectForJoinDefault()
        {
            return allFields() + @", 
                      " + FilialDR.allFields() + @",
                      " + BancoDR.allFields();
        }

        public string joinDefault()
        {
            // Only the first join receives this record's TABLE_ALIAS. Both joins are LEFT, so
            // accounts without a matching Filial or Banco row still come back.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, FilialDR.TABLE_ALIAS, () => Filial__Codigo,
                       () => FilialDR.Codigo, TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, BancoDR.TABLE_ALIAS, () => Banco__Codigo,
                       () => BancoDR.Codigo);
        }
    }
}
