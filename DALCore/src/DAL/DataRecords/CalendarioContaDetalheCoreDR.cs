/*
 * Builds ContaPagarReceberCalendarioDetalhe objects, the detail of each account in a calendar,
 * from a joined query reader. Only the join path works, and the other DataRecord members throw
 * NotSupportedException. buildIndexJoin must be called for the reader first so that the nested
 * FinanceiroContaDR and its ClienteDR hold the column ordinals. fillJoin then reads each row
 * through those ordinals alone and does no lookup of its own.
 */
using DALCore.Databases.SqlRecords;
using Entity.Calendario;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class CalendarioContaDetalheCoreDR : DALCore.Databases.DataRecord<ContaPagarReceberCalendarioDetalhe>
    {
        /// <summary>
        /// Carries every ordinal that fillJoin uses, including the client name through its own
        /// nested ClienteDR.
        /// </summary>
        public DALCore.DataRecords.Financeiro_ContaCoreDR FinanceiroContaDR = new DALCore.DataRecords.Financeiro_ContaCoreDR();
        public DALCore.DataRecords.Cli_ForCoreDR ClienteDR = new DALCore.DataRecords.Cli_ForCoreDR();

        public int FinanceiroConta__Ide;
        public int NomeCliente;
        public int Valor;
        public int Sequencia;
        public int Descricao;
        public int NotaEntrada;
        public int DataEmissao;
        public int DataCompetencia;
        public int Desconto;
        public int Juros;
        public int Multa;

        public override string TABLE_NAME => throw new NotSupportedException();
        public override string TABLE_ALIAS => throw new NotSupportedException();
        public override string PK => throw new NotSupportedException();
        public override SqlParameter[] getParameters(ContaPagarReceberCalendarioDetalhe obj) => throw new NotSupportedException();
        public override string allInsert() => throw new NotSupportedException();
        public override string allInsertValues() => throw new NotSupportedException();
        public override string allUpdateValues() => throw new NotSupportedException();
        public override string allFields(string alias = null) => throw new NotSupportedException();
        public override ContaPagarReceberCalendarioDetalhe fill(SqlDataReader dr) => throw new NotSupportedException();
        /// <summary>
        /// Each property is read by an ordinal stored on FinanceiroContaDR, so buildIndexJoin must
        /// already have run against a reader with the same column layout.
        /// </summary>
        public override ContaPagarReceberCalendarioDetalhe fillJoin(SqlDataReader dr)
        {
            var r = new ContaPagarReceberCalendarioDetalhe();
            // The account identifier is read as a Guid, Sequencia and NotaEntrada as integers, the
            // dates as DateTime, and the money fields as decimals.
            r.FinanceiroConta__Ide = dr.toGuid(FinanceiroContaDR.Ide);
            r.NomeCliente = dr.toString(FinanceiroContaDR.ClienteDR.Nome);
            r.Valor = dr.toDecimal(FinanceiroContaDR.Valor);
            r.Sequencia = dr.toInt(FinanceiroContaDR.Sequencia);
            // PagarReceber is filled from the account's payable or receivable column, whose
            // ordinal buildIndexJoin resolves along with the others.
            r.PagarReceber = dr.toString(FinanceiroContaDR.Pagar_Receber);
            r.Descricao = dr.toString(FinanceiroContaDR.Descricao);
            r.NotaEntrada = dr.toInt(FinanceiroContaDR.NotaEntrada);
            r.DataEmissao = dr.toDateTime(FinanceiroContaDR.Emissao);
            r.DataCompetencia = dr.toDateTime(FinanceiroContaDR.DataCompetencia);
            r.Desconto = dr.toDecimal(FinanceiroContaDR.Desconto);
            r.Juros = dr.toDecimal(FinanceiroContaDR.Juros);
            r.Multa = dr.toDecimal(FinanceiroContaDR.Multa);
            return r;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null) => throw new NotSupportedException();
        /// <summary>
        /// Each line stores what SqlFunction.getIndex returns for the member named in the lambda,
        /// passing the reader and the optional alias through. These twelve members are exactly the
        /// twelve ordinals that fillJoin reads, so a column added to one method must also be added
        /// to the other.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            FinanceiroContaDR.Valor = SqlFunction.getIndex(() => FinanceiroContaDR.Valor, dr, alias);
            FinanceiroContaDR.Pagar_Receber = SqlFunction.getIndex(() => FinanceiroContaDR.Pagar_Receber, dr, alias);
            // The client name ordinal lives on the account record's nested ClienteDR, which is
            // where fillJoin looks for it.
            FinanceiroContaDR.ClienteDR.Nome = SqlFunction.getIndex(() => FinanceiroContaDR.ClienteDR.Nome, dr, alias);
            FinanceiroContaDR.Sequencia = SqlFunction.getIndex(() => FinanceiroContaDR.Sequencia, dr, alias);
            FinanceiroContaDR.Descricao = SqlFunction.getIndex(() => FinanceiroContaDR.Descricao, dr, alias);
            FinanceiroContaDR.NotaEntrada = SqlFunction.getIndex(() => FinanceiroContaDR.NotaEntrada, dr, alias);
            FinanceiroContaDR.Emissao = SqlFunction.getIndex(() => FinanceiroContaDR.Emissao, dr, alias);
            FinanceiroContaDR.DataCompetencia = SqlFunction.getIndex(() => FinanceiroContaDR.DataCompetencia, dr, alias);
            FinanceiroContaDR.Desconto = SqlFunction.getIndex(() => FinanceiroContaDR.Desconto, dr, alias);
            FinanceiroContaDR.Juros = SqlFunction.getIndex(() => FinanceiroContaDR.Juros, dr, alias);
            FinanceiroContaDR.Multa = SqlFunction.getIndex(() => FinanceiroContaDR.Multa, dr, alias);
            FinanceiroContaDR.Ide = SqlFunction.getIndex(() => FinanceiroContaDR.Ide, dr, alias);
        }
    }
}
