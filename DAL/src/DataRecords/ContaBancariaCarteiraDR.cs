/*
 * Adds a default query shape: the ContaBancariaCarteira and ContaBancaria columns selected
 * together, with the account joined by an inner join on its id, so a row with no matching account
 * is dropped.
 */
using DALCore;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
    public class ContaBancariaCarteiraDR : ContaBancariaCarteiraCoreDR
    {
        public string selectDefaultJoin() => $"{allFields()}, {ContaBancariaDR.allFields()}";

        public string joinDefault() => $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ContaBancariaDR.TABLE_ALIAS, () => ContaBancaria__Ide, () => ContaBancariaDR.Ide, TABLE_ALIAS)}";
    }
}
