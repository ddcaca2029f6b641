/*
 * Maps the TabelaPreco table to TabelaPreco entities: a Guid key Ide, three Bit flags read as
 * bools, and a Decimal margin. As in the other records, buildIndex stores each column's ordinal in
 * the int fields and fill reads by them, and the same fields name the columns and parameters in
 * SQL text. Reads cover ten columns, but the insert and update lists cover nine: Id is selected,
 * filled and given a parameter, yet it is never listed as a column to write.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class TabelaPrecoCoreDR : DataRecord<TabelaPreco>
    {
        #region Fields
        /// <summary>
        /// Ordinals start at zero, so calling fill before buildIndex would read column 0 into every
        /// property.
        /// </summary>
        public int Ide;
        public int Nome;
        public int Custo;
        public int DataAlteracao;
        public int Status;
        public int Id;
        public int Inativo;
        public int MargemPadrao;
        public int IdMercos;
        public int CustoMedio;
        #endregion
        public override string TABLE_NAME { get; } = "TabelaPreco";
        public override string TABLE_ALIAS { get; } = $"TabelaPreco AS {nameof(TabelaPrecoCoreDR)}";
        /// <summary>
        /// The key is Ide, not Id, so a condition built from PK matches rows on the Guid.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);
        /// <summary>
        /// There are ten parameters, Id included. Custo, Inativo and CustoMedio go as Bit to match
        /// toBool in fill, and MargemPadrao goes as Decimal to match toDecimal.
        /// </summary>
        public override SqlParameter[] getParameters(TabelaPreco obj) => new SqlParameter[]
        {
            SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(SqlFilter.get(() => Nome), System.Data.SqlDbType.VarChar, obj.Nome),
            SqlDbParameter.create(SqlFilter.get(() => Custo), System.Data.SqlDbType.Bit, obj.Custo),
            SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
            SqlDbParameter.create(SqlFilter.get(() => Id), System.Data.SqlDbType.Int, obj.Id),
            SqlDbParameter.create(SqlFilter.get(() => Inativo), System.Data.SqlDbType.Bit, obj.Inativo),
            SqlDbParameter.create(SqlFilter.get(() => MargemPadrao), System.Data.SqlDbType.Decimal, obj.MargemPadrao),
            SqlDbParameter.create(SqlFilter.get(() => IdMercos), System.Data.SqlDbType.Int, obj.IdMercos),
            SqlDbParameter.create(SqlFilter.get(() => CustoMedio), System.Data.SqlDbType.Bit, obj.CustoMedio)
        };
        /// <summary>
        /// These are nine columns without Id. Keep this list in the same order and count as
        /// allInsertValues, since columns and placeholders pair by position.
        /// </summary>
        public override string allInsert() => $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Nome)},
                    {SqlField.onlyField(() => Custo)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => Inativo)},
                    {SqlField.onlyField(() => MargemPadrao)},
                    {SqlField.onlyField(() => IdMercos)},
                    {SqlField.onlyField(() => CustoMedio)}
                    ";
        public override string allInsertValues() => $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Custo)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Inativo)},
                    {SqlFilter.get(() => MargemPadrao)},
                    {SqlFilter.get(() => IdMercos)},
                    {SqlFilter.get(() => CustoMedio)}
                    ";
        /// <summary>
        /// These are the same nine columns as the insert, each written as the column equal to its
        /// parameter. Ide is among them, so it takes whatever value the entity holds.
        /// </summary>
        public override string allUpdateValues() => $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Nome)},
                    {SqlFilter.equalOnlyField(() => Custo)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => Inativo)},
                    {SqlFilter.equalOnlyField(() => MargemPadrao)},
                    {SqlFilter.equalOnlyField(() => IdMercos)},
                    {SqlFilter.equalOnlyField(() => CustoMedio)}
                    ";
        /// <summary>
        /// Each converter reads the ordinal set by buildIndex. For example, if the select lists Ide
        /// then Nome, Ide is 0 and Nome is 1, and dr.toString(1) fills Nome.
        /// </summary>
        public override TabelaPreco fill(SqlDataReader dr) => new TabelaPreco
        {
            Ide = dr.toGuid(Ide),
            Nome = dr.toString(Nome),
            Custo = dr.toBool(Custo),
            DataAlteracao = dr.toDateTime(DataAlteracao),
            Status = dr.toInt(Status),
            Id = dr.toInt(Id),
            Inativo = dr.toBool(Inativo),
            MargemPadrao = dr.toDecimal(MargemPadrao),
            IdMercos = dr.toInt(IdMercos),
            CustoMedio = dr.toBool(CustoMedio)
        };
        /// <summary>
        /// There are no joined records, so this returns the plain fill result.
        /// </summary>
        public override TabelaPreco fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            return obj;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Custo = SqlFunction.getIndex(() => Custo, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
            MargemPadrao = SqlFunction.getIndex(() => MargemPadrao, dr, alias);
            IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
            CustoMedio = SqlFunction.getIndex(() => CustoMedio, dr, alias);
        }
        /// <summary>
        /// Only this table's columns are involved, so the join variant just forwards the alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        /// <summary>
        /// All ten columns are listed, Id included, which are the ones buildIndex looks up, so a
        /// select built from this supplies every ordinal fill needs.
        /// </summary>
        public override string allFields(string alias = null) => $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => Custo, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Inativo, alias)},
                {SqlField.get(() => MargemPadrao, alias)},
                {SqlField.get(() => IdMercos, alias)},
                {SqlField.get(() => CustoMedio, alias)}
                ";
    }
}
