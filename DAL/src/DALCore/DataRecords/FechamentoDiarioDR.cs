/*
 * Produces a daily closing summary per register from Movimento rows. selectFechamentoDiario,
 * groupByFechamentoDiario and orderByFechamentoDiario supply the SELECT list, GROUP BY and ORDER
 * BY fragments of one aggregate query, and fill turns each resulting row into a FechamentoDiario.
 * The int fields of this class serve as column positions: buildIndex finds the query's columns in
 * the reader and stores their positions, and fill reads by them.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Entity;
using Entity.Scanntech;
using Util.Extensions;

using DALCore;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;

namespace DALCore.DataRecords
{
    public class FechamentoDiarioDR : DataRecord<FechamentoDiario>
    {
        public MovimentoDR MovimentoDR = new MovimentoDR();
        /// <summary>
        /// These six ints are column positions set by buildIndex, not summary values; the four
        /// aggregate ones also name the computed columns in selectFechamentoDiario.
        /// </summary>
        public int IdCaixa;
        public int Data;
        public int QtdeMovimentos;
        public int ValorFinalMovimentos;
        public int QtdeCancelamentos;
        public int ValorCancelamentos;


        public override string TABLE_NAME { get; } = "Movimento";

        public override string TABLE_ALIAS { get; } = "Movimento AS MovimentoCoreDR";

        /// <summary>
        /// The key filter uses IdCaixa, whose position buildIndex takes from the register code
        /// column.
        /// </summary>
        public override string PK { get { return SqlFilter.equalOnlyField(() => this.IdCaixa); } }


        #region DataRecord - Metodos Abstratos models

        public override SqlParameter[] getParameters(FechamentoDiario obj)
        {
            throw new NotImplementedException();
        }

        #endregion


        #region DataRecord - Metodos Abstratos SQL Table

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

        #endregion


        #region DataRecord - Metodos Abstratos JoinC

        /// <summary>
        /// Reads one grouped row: register code and date, counts as int and sums as decimal.
        /// buildIndex must have run on the same reader first.
        /// </summary>
        public override FechamentoDiario fill(SqlDataReader dr)
        {
            FechamentoDiario a = new FechamentoDiario();
            a.IdCaixa = dr.toInt(this.IdCaixa);
            a.Data = dr.toDateTime(this.Data);
            a.QtdeMovimentos = dr.toInt(this.QtdeMovimentos);
            a.ValorFinalMovimentos = dr.toDecimal(this.ValorFinalMovimentos);
            a.QtdeCancelamentos = dr.toInt(this.QtdeCancelamentos);
            a.ValorCancelamentos = dr.toDecimal(this.ValorCancelamentos);
            return a;
        }
        public override FechamentoDiario fillJoin(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Register and date are looked up by the MovimentoDR member names because the select
            // list emits them under those names, not under IdCaixa or Data.
            this.IdCaixa = SqlFunction.getIndex<int>(() => this.MovimentoDR.Caixa__Codigo, dr, alias);
            this.Data = SqlFunction.getIndex<int>(() => this.MovimentoDR.Data, dr, alias);
            this.ValorFinalMovimentos = SqlFunction.getIndex<int>(() => this.ValorFinalMovimentos, dr, alias);
            this.QtdeMovimentos = SqlFunction.getIndex<int>(() => this.QtdeMovimentos, dr, alias);

            this.ValorCancelamentos = SqlFunction.getIndex<int>(() => this.ValorCancelamentos, dr, alias);
            this.QtdeCancelamentos = SqlFunction.getIndex<int>(() => this.QtdeCancelamentos, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Splits every movement in a group on Desefetivado. Rows with 0 add Total_Final to
        /// ValorFinalMovimentos and 1 to QtdeMovimentos; rows with 1 feed the cancellation pair
        /// instead. Example: one register on one day with totals 10 and 20 at Desefetivado 0 and 5
        /// at 1 gives 30, 2, 5 and 1. A NULL Desefetivado fails both comparisons and is counted
        /// nowhere.
        /// </summary>
        public string selectFechamentoDiario
        {
            get
            {
                return SqlFunction.castToDate(() => this.MovimentoDR.Data) + " AS " + SqlField.asTableAndField(() => this.MovimentoDR.Data) + @",
            " + SqlField.get(() => this.MovimentoDR.Caixa__Codigo) + @",
            SUM(IIF(" + SqlField.tableAndField(() => this.MovimentoDR.Desefetivado) + " = 0," + SqlField.tableAndField(() => this.MovimentoDR.Total_Final) + @",0)) AS " + SqlField.asTableAndField(() => this.ValorFinalMovimentos) + @",
            SUM(IIF(" + SqlField.tableAndField(() => this.MovimentoDR.Desefetivado) + @" = 0,1,0)) AS " + SqlField.asTableAndField(() => this.QtdeMovimentos) + @",
            SUM(IIF(" + SqlField.tableAndField(() => this.MovimentoDR.Desefetivado) + " = 1," + SqlField.tableAndField(() => this.MovimentoDR.Total_Final) + @",0)) AS " + SqlField.asTableAndField(() => this.ValorCancelamentos) + @",
            SUM(IIF(" + SqlField.tableAndField(() => this.MovimentoDR.Desefetivado) + " = 1,1,0)) AS " + SqlField.asTableAndField(() => this.QtdeCancelamentos);
            }
        }

        /// <summary>
        /// Groups on the same castToDate expression that the select list outputs, plus the register
        /// code, so each result row covers one register on one date. SQL Server requires every
        /// non-aggregated selected expression to appear here.
        /// </summary>
        public string groupByFechamentoDiario
        {
            get
            {
                return SqlFunction.castToDate(() => this.MovimentoDR.Data) + @",
            " + SqlField.tableAndField(() => this.MovimentoDR.Caixa__Codigo);
            }
        }

        public string orderByFechamentoDiario
        {
            get
            {
                return SqlFunction.castToDate(() => this.MovimentoDR.Data) ?? "";
            }
        }
    }
}
