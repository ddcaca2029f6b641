/*
 * Builds a delivery report line from one joined row by delegating to four nested records:
 * movement, client, delivery and courier. buildIndexJoin lets each nested record resolve its own
 * column indexes on the reader, and fillJoin then has each one fill its entity from the same
 * current row. Those two calls must happen in that order on the same reader.
 */
using DALCore.Databases;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class RelEntregaDetalhadoDR : DataRecord<Rel_Entregas_Detalhado>
    {
        /// <summary>
        /// Each nested record keeps the indexes from its own buildIndex call, so one instance of
        /// this class belongs to one reader at a time.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();
        public DeliveryDR DeliveryDR = new DeliveryDR();
        public FuncionarioDR FuncionarioDR = new FuncionarioDR();

        public override string TABLE_NAME => throw new NotImplementedException();

        public override string TABLE_ALIAS => throw new NotImplementedException();

        public override string PK => throw new NotImplementedException();

        public override string allFields(string alias = null)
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

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // No alias is passed to the nested records, so the alias argument has no effect here.
            MovimentoDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            DeliveryDR.buildIndex(dr);
            FuncionarioDR.buildIndex(dr);
        }

        public override Rel_Entregas_Detalhado fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override Rel_Entregas_Detalhado fillJoin(SqlDataReader dr)
        {
            // The Cli_ForDR result becomes Cliente and the FuncionarioDR result becomes
            // Entregador; each fill reads by its own stored indexes.
            Rel_Entregas_Detalhado obj = new Rel_Entregas_Detalhado()
            {
                Movimento = MovimentoDR.fill(dr),
                Cliente = Cli_ForDR.fill(dr),
                Delivery = DeliveryDR.fill(dr),
                Entregador = FuncionarioDR.fill(dr),
            };

            return obj;
        }

        public override SqlParameter[] getParameters(Rel_Entregas_Detalhado obj)
        {
            throw new NotImplementedException();
        }
    }
}
