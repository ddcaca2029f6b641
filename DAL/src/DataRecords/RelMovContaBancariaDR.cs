/*
 * Pairs a bank account with one of its movements from a single joined row. buildIndexJoin has the
 * two nested records resolve their column indexes, and fillJoin fills both from the current row
 * into one RelMovContaBancaria. The nested records carry all column indexes, so buildIndexJoin
 * must run before fillJoin on the same reader.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class RelMovContaBancariaDR : DataRecord<RelMovContaBancaria>
    {
        public override string TABLE_NAME
        {
            get; 
        } = "RelMovContaBancaria";
        public override string TABLE_ALIAS { get; } = "RelMovContaBancaria AS RelMovContaBancariaDR";

        /// <summary>
        /// The key filter is built from the bank account's Ide column, not from the movement.
        /// </summary>
        public override string PK => @SqlFilter.equalOnlyField(() => ContaBancariaDR.Ide);
        
        /// <summary>
        /// These instances keep the column indexes between buildIndexJoin and fillJoin, so they
        /// must not be shared across readers.
        /// </summary>
        public ContaBancariaDR ContaBancariaDR = new ContaBancariaDR();
        public ContaBancariaMovDR ContaBancariaMovDR = new ContaBancariaMovDR();

        public override SqlParameter[] getParameters(RelMovContaBancaria obj)
        {
            throw new NotImplementedException();
        }

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        public override RelMovContaBancaria fillJoin(SqlDataReader dr)
        {
            // Both entities are read from the same current row, so each result line pairs the
            // account with that row's movement.
            RelMovContaBancaria obj = new RelMovContaBancaria()
            {
                ContaBancaria = ContaBancariaDR.fill(dr),
                ContaBancariaMov = ContaBancariaMovDR.fill(dr)
            };

            return obj;
        }
        public override RelMovContaBancaria fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The alias parameter is not forwarded; both nested records look up their columns
            // without it.
            ContaBancariaDR.buildIndex(dr);
            ContaBancariaMovDR.buildIndex(dr);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
