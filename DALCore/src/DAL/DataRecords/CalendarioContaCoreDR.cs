/*
 * Maps rows of a joined calendar query for accounts payable and receivable into
 * ContaPagarReceberCalendario objects. Only the join path works: every table, SQL-building and
 * plain fill member throws NotSupportedException. buildIndexJoin must run first on a reader. It
 * stores column ordinals in this record's int fields and in the nested FinanceiroContaDR, and
 * fillJoin then reads each row through those stored ordinals.
 */
using DALCore.Databases.SqlRecords;
using Entity.Calendario;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class CalendarioContaCoreDR : DALCore.Databases.DataRecord<ContaPagarReceberCalendario>
    {
        /// <summary>
        /// Holds the column ordinals for the account's type and status; buildIndexJoin sets them
        /// and fillJoin reads them.
        /// </summary>
        public DALCore.DataRecords.Financeiro_ContaCoreDR FinanceiroContaDR = new DALCore.DataRecords.Financeiro_ContaCoreDR();

        /// <summary>
        /// Data and Valor hold column ordinals, not values, and they stay at zero until
        /// buildIndexJoin runs.
        /// </summary>
        public int Data;
        public int Valor;
        public int Tipo;

        public override string TABLE_NAME => throw new NotSupportedException();
        public override string TABLE_ALIAS => throw new NotSupportedException();
        public override string PK => throw new NotSupportedException();
        public override SqlParameter[] getParameters(ContaPagarReceberCalendario obj) => throw new NotSupportedException();
        public override string allInsert() => throw new NotSupportedException();
        public override string allInsertValues() => throw new NotSupportedException();
        public override string allUpdateValues() => throw new NotSupportedException();
        public override string allFields(string alias = null) => throw new NotSupportedException();
        public override ContaPagarReceberCalendario fill(SqlDataReader dr) => throw new NotSupportedException();
        public override ContaPagarReceberCalendario fillJoin(SqlDataReader dr)
        {
            var r = new ContaPagarReceberCalendario();
            r.Data = dr.toDateTime(Data);
            r.Valor = dr.toDecimal(Valor);
            r.Tipo = dr.toString(FinanceiroContaDR.Pagar_Receber);
            r.Situacao = dr.toString(FinanceiroContaDR.Situacao);
            return r;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null) => throw new NotSupportedException();
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            // The ordinal is looked up through the account record's Valor member but stored in
            // this record's own Valor, which is the field fillJoin reads.
            Valor = SqlFunction.getIndex(() => FinanceiroContaDR.Valor, dr, alias);
            FinanceiroContaDR.Pagar_Receber = SqlFunction.getIndex(() => FinanceiroContaDR.Pagar_Receber, dr, alias);
            FinanceiroContaDR.Situacao = SqlFunction.getIndex(() => FinanceiroContaDR.Situacao, dr, alias);
        }
    }
}
