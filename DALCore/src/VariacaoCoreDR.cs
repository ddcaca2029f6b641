/*
 * Maps Variacao rows to and from the entity: buildIndex stores in each int field the value
 * getIndex returns for that column, and fill passes those values to the reader extensions, so
 * buildIndex must come first. For joined reads, buildIndexJoin also indexes the nested
 * TipoVariacaoCoreDR and fillJoin attaches the TipoVariacao it reads. ProdutoVariacaoCoreDR embeds
 * three instances, each indexed and selected under its own alias.
 */
using System;
using Entity;
using System.Data.SqlClient;
using System.Data;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    public class VariacaoCoreDR : DataRecord<Variacao>
    {
        public override string TABLE_NAME { get; } = "Variacao";
        public override string TABLE_ALIAS { get; } = $"{nameof(Variacao)} AS VariacaoCoreDR";

        /// <summary>
        /// These ints hold what getIndex returns for each column, not column data; all are 0 until
        /// buildIndex runs.
        /// </summary>
        public int Ide = 0;
        public int Codigo = 0;
        public int TipoVariacao__Ide = 0;
        public int Nome = 0;
        public int DataAlteracao = 0;
        public int Status = 0;

        /// <summary>
        /// Used only by buildIndexJoin and fillJoin.
        /// </summary>
        public TipoVariacaoCoreDR TipoVariacaoCoreDR = new TipoVariacaoCoreDR();

        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(()=> this.Ide);
            }
        }

        /// <summary>
        /// One parameter per column, in the allInsert order; Ide and TipoVariacao__Ide go as
        /// UniqueIdentifier, Nome as VarChar, DataAlteracao as DateTime, and Codigo and Status as
        /// Int.
        /// </summary>
        public override SqlParameter[] getParameters(Variacao obj)
        {
            SqlParameter[] results = new SqlParameter[] { 
                SqlDbParameter.create(SqlFilter.get<int>(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(SqlFilter.get<int>(() => this.Codigo), SqlDbType.Int, obj.Codigo),
				SqlDbParameter.create(SqlFilter.get<int>(() => this.TipoVariacao__Ide), SqlDbType.UniqueIdentifier, obj.TipoVariacao__Ide),
				SqlDbParameter.create(SqlFilter.get<int>(() => this.Nome), SqlDbType.VarChar, obj.Nome),
				SqlDbParameter.create(SqlFilter.get<int>(() => this.DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(SqlFilter.get<int>(() => this.Status), SqlDbType.Int, obj.Status),
             };

            return results;
        }

        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => this.Ide)},
                    {SqlField.onlyField<int>(() => this.Codigo)},
                    {SqlField.onlyField<int>(() => this.TipoVariacao__Ide)},
                    {SqlField.onlyField<int>(() => this.Nome)},
                    {SqlField.onlyField<int>(() => this.DataAlteracao)},
                    {SqlField.onlyField<int>(() => this.Status)}
                    ";
        }

        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => this.Ide)},
                    {SqlFilter.get<int>(() => this.Codigo)},
                    {SqlFilter.get<int>(() => this.TipoVariacao__Ide)},
                    {SqlFilter.get<int>(() => this.Nome)},
                    {SqlFilter.get<int>(() => this.DataAlteracao)},
                    {SqlFilter.get<int>(() => this.Status)}
                    ";
        }

        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => this.Ide)},
                    {SqlFilter.equalOnlyField<int>(() => this.Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => this.TipoVariacao__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => this.Nome)},
                    {SqlFilter.equalOnlyField<int>(() => this.DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Converts each column with the extension matching its type: toGuid for the ids, toInt for
        /// Codigo and Status, toString for Nome and toDateTime for DataAlteracao.
        /// </summary>
        public override Variacao fill(SqlDataReader dr)
        {
            Variacao result = new Variacao()
            {
                Ide = dr.toGuid(this.Ide),
				Codigo = dr.toInt(this.Codigo),
				TipoVariacao__Ide = dr.toGuid(this.TipoVariacao__Ide),
				Nome = dr.toString(this.Nome),
				DataAlteracao = dr.toDateTime(this.DataAlteracao),
				Status = dr.toInt(this.Status),
            };

            return result;
        }

        /// <summary>
        /// Requires buildIndexJoin first; after buildIndex alone, the nested TipoVariacaoCoreDR
        /// would still hold 0 in every field when its fill runs.
        /// </summary>
        public override Variacao fillJoin(SqlDataReader dr)
        {
            Variacao result = fill(dr);
            result.TipoVariacao = this.TipoVariacaoCoreDR.fill(dr);

            return result;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = SqlFunction.getIndex<int>(() => this.Ide, dr,alias);
            this.Codigo = SqlFunction.getIndex<int>(() => this.Codigo, dr,alias);
            this.TipoVariacao__Ide = SqlFunction.getIndex<int>(() => this.TipoVariacao__Ide, dr,alias);
            this.Nome = SqlFunction.getIndex<int>(() => this.Nome, dr,alias);
            this.DataAlteracao = SqlFunction.getIndex<int>(() => this.DataAlteracao, dr,alias);
            this.Status = SqlFunction.getIndex<int>(() => this.Status, dr,alias);
        }

        /// <summary>
        /// The nested record is indexed without the caller's alias, whatever alias this record
        /// gets.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.TipoVariacaoCoreDR.buildIndex(dr);
        }

        /// <summary>
        /// Every column gets the optional alias; ProdutoVariacaoCoreDR passes "1", "2" or "3" here
        /// so three variations can share one select list.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(() => this.Ide, alias)},
                {SqlField.get<int>(() => this.Codigo, alias)},
                {SqlField.get<int>(() => this.TipoVariacao__Ide, alias)},
                {SqlField.get<int>(() => this.Nome, alias)},
                {SqlField.get<int>(() => this.DataAlteracao, alias)},
                {SqlField.get<int>(() => this.Status, alias)}
                ";
        }

    }
}
