/*
 * Maps rows of the ProdutoCodigoAdicional table to entities and back. buildIndex stores a column
 * ordinal in each int field, and fill then reads the current row through those ordinals, so
 * buildIndex must run first. getParameters supplies the values that the insert and update text
 * refers to by the same SqlFilter.get names. With no joined record, the join variants do exactly
 * what the plain ones do.
 */
using Entity;
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class ProdutoCodigoAdicionalCoreDR : DataRecord<ProdutoCodigoAdicional>
    {
        public override string TABLE_NAME => "ProdutoCodigoAdicional";

        public override string TABLE_ALIAS => "ProdutoCodigoAdicional AS ProdutoCodigoAdicionalCoreDR";

        /// <summary>
        /// Rows are keyed on Ide alone, using the same equality form that allUpdateValues writes
        /// for each column.
        /// </summary>
        public override string PK => SqlFilter.
        equalOnlyField<int>(() => Ide);

        /// <summary>
        /// There are six parameters: Ide and Produto__Ide go as UniqueIdentifier, and both code
        /// columns go as VarChar. Id has none, so it is never written.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoCodigoAdicional obj) =>
        new SqlParameter[]
        {
            SqlDbParameter.create(SqlFilter.get<int>(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Produto__Ide),
            SqlDbParameter.create(SqlFilter.get<int>(() => CodigoAdicional), System.Data.SqlDbType.VarChar, obj.CodigoAdicional),
            SqlDbParameter.create(SqlFilter.get<int>(() => CodigoAdicionalOrdenacao), System.Data.SqlDbType.VarChar, obj.CodigoAdicionalOrdenacao),
            SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(SqlFilter.get<int>(() => Status), System.Data.SqlDbType.Int, obj.Status),
        };

        /// <summary>
        /// These fields hold ordinals and stay 0 until buildIndex runs, so an earlier fill would
        /// read every value from column 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id comes second in every read list (buildIndex, fill, allFields) but is left out of
        /// every write list.
        /// </summary>
        public int Id;
        public int Produto__Ide;
        public int CodigoAdicional;
        public int CodigoAdicionalOrdenacao;
        public int DataAlteracao;
        public int Status;
        /// <summary>
        /// These six columns must keep the order of allInsertValues so that each placeholder lands
        /// in its own column.
        /// </summary>
        public override string allInsert() =>
        $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Produto__Ide)},
                    {SqlField.onlyField<int>(() => CodigoAdicional)},
                    {SqlField.onlyField<int>(() => CodigoAdicionalOrdenacao)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";

        public override string allInsertValues() =>
        $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Produto__Ide)},
                    {SqlFilter.get<int>(() => CodigoAdicional)},
                    {SqlFilter.get<int>(() => CodigoAdicionalOrdenacao)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";

        /// <summary>
        /// Ide is included, so an update rewrites the key column with the entity's value.
        /// </summary>
        public override string allUpdateValues() =>
        $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => CodigoAdicional)},
                    {SqlFilter.equalOnlyField<int>(() => CodigoAdicionalOrdenacao)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";

        /// <summary>
        /// For example, if buildIndex resolved CodigoAdicional to ordinal 3, this reads it with
        /// dr.toString(3).
        /// </summary>
        public override ProdutoCodigoAdicional fill(SqlDataReader dr) =>
        new ProdutoCodigoAdicional()
        {
            Ide = dr.toGuid(Ide),
            Id = dr.toInt(Id),
            Produto__Ide = dr.toGuid(Produto__Ide),
            CodigoAdicional = dr.toString(CodigoAdicional),
            CodigoAdicionalOrdenacao = dr.toString(CodigoAdicionalOrdenacao),
            DataAlteracao = dr.toDateTime(DataAlteracao),
            Status = dr.toInt(Status)
        };

        /// <summary>
        /// Nothing is joined, so this returns exactly what fill returns.
        /// </summary>
        public override ProdutoCodigoAdicional fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Each field's column is found by its name plus the optional alias, and its ordinal is
        /// stored in that field.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
            Produto__Ide = SqlFunction.getIndex<int>(() => Produto__Ide, dr, alias);
            CodigoAdicional = SqlFunction.getIndex<int>(() => CodigoAdicional, dr, alias);
            CodigoAdicionalOrdenacao = SqlFunction.getIndex<int>(() => CodigoAdicionalOrdenacao, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }
        /// <summary>
        /// This just forwards to buildIndex, alias included, because there are no joined records to
        /// index.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// These seven columns, each qualified with the alias, are the names buildIndex looks up.
        /// </summary>
        public override string allFields(string alias = null) =>
        $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Id, alias)},
                {SqlField.get<int>(() => Produto__Ide, alias)},
                {SqlField.get<int>(() => CodigoAdicional, alias)},
                {SqlField.get<int>(() => CodigoAdicionalOrdenacao, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
    }
}
