/*
 * Maps rows of the ProducaoProduto table to ProducaoProduto entities and back. Each int field
 * holds a reader column ordinal, not data. buildIndex (or buildIndexJoin) must run on a reader
 * before fill (or fillJoin) reads rows through those ordinals. Writes go the other way:
 * getParameters turns an entity into named parameters that the insert and update text refers to.
 * ProdutoDR carries the same read path to the joined product and its unit.
 */
using Entity;
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// An instance's ordinals describe one result-set layout, so a reader with a different column
    /// order needs buildIndex to run again first.
    /// </summary>
    public class ProducaoProdutoCoreDR : DataRecord<ProducaoProduto>
    {
        public override string TABLE_NAME => "ProducaoProduto";

        public override string TABLE_ALIAS => "ProducaoProduto AS ProducaoProdutoCoreDR";

        /// <summary>
        /// The key filter uses Ide alone, in the same equality form that allUpdateValues gives
        /// every column.
        /// </summary>
        public override string PK => SqlFilter.
        equalOnlyField<int>(() => Ide);

        /// <summary>
        /// The &lt;int&gt; on each lambda only matches the ordinal fields' type, so each SQL type
        /// is set explicitly, such as UniqueIdentifier for Ide and Decimal for Qtde. Id gets no
        /// parameter, so insert and update never write it.
        /// </summary>
        public override SqlParameter[] getParameters(ProducaoProduto obj) =>
        new SqlParameter[]
        {
            SqlDbParameter.create(SqlFilter.get<int>(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(SqlFilter.get<int>(() => Producao__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Producao__Ide),
            SqlDbParameter.create(SqlFilter.get<int>(() => Linha), System.Data.SqlDbType.Int, obj.Linha),
            SqlDbParameter.create(SqlFilter.get<int>(() => ProducaoProduto__Codigo), System.Data.SqlDbType.VarChar, obj.ProducaoProduto__Codigo),
            SqlDbParameter.create(SqlFilter.get<int>(() => Qtde), System.Data.SqlDbType.Decimal, obj.Qtde),
            SqlDbParameter.create(SqlFilter.get<int>(() => Tipo), System.Data.SqlDbType.VarChar, obj.Tipo),
            SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(SqlFilter.get<int>(() => Status), System.Data.SqlDbType.Int, obj.Status),
            SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Produto__Ide),
        };

        /// <summary>
        /// These fields stay 0 until buildIndex runs, so before then fill would read every value
        /// from the first column.
        /// </summary>
        public int Ide;
        public int Producao__Ide;
        public int Linha;
        public int ProducaoProduto__Codigo;
        public int Qtde;
        public int Tipo;
        /// <summary>
        /// Id is read by fill and listed by allFields, but it is absent from both the insert lists
        /// and the update list.
        /// </summary>
        public int Id;
        public int DataAlteracao;
        public int Status;
        public int Produto__Ide;

        // Join 
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();

        /// <summary>
        /// These nine names must stay in the same order as allInsertValues, which pairs each one
        /// with a placeholder.
        /// </summary>
        public override string allInsert() =>
        $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Producao__Ide)},
                    {SqlField.onlyField<int>(() => Linha)},
                    {SqlField.onlyField<int>(() => ProducaoProduto__Codigo)},
                    {SqlField.onlyField<int>(() => Qtde)},
                    {SqlField.onlyField<int>(() => Tipo)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)},
                    {SqlField.onlyField<int>(() => Produto__Ide)}
                    ";

        /// <summary>
        /// The placeholders use the same SqlFilter.get names that getParameters gives its
        /// parameters, so each value binds to its column.
        /// </summary>
        public override string allInsertValues() =>
        $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Producao__Ide)},
                    {SqlFilter.get<int>(() => Linha)},
                    {SqlFilter.get<int>(() => ProducaoProduto__Codigo)},
                    {SqlFilter.get<int>(() => Qtde)},
                    {SqlFilter.get<int>(() => Tipo)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)},
                    {SqlFilter.get<int>(() => Produto__Ide)}
                    ";

        /// <summary>
        /// Ide is included here, so an update also writes the key value.
        /// </summary>
        public override string allUpdateValues() =>
        $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Producao__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Linha)},
                    {SqlFilter.equalOnlyField<int>(() => ProducaoProduto__Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => Qtde)},
                    {SqlFilter.equalOnlyField<int>(() => Tipo)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Ide)}
                    ";

        /// <summary>
        /// Reads the current row through the stored ordinals. For example, if buildIndex resolved
        /// Qtde to ordinal 4, this calls dr.toDecimal(4).
        /// </summary>
        public override ProducaoProduto fill(SqlDataReader dr) =>
        new ProducaoProduto()
        {
            Ide = dr.toGuid(Ide),
            Producao__Ide = dr.toGuid(Producao__Ide),
            Linha = dr.toInt(Linha),
            ProducaoProduto__Codigo = dr.toString(ProducaoProduto__Codigo),
            Qtde = dr.toDecimal(Qtde),
            Tipo = dr.toString(Tipo),
            Id = dr.toInt(Id),
            DataAlteracao = dr.toDateTime(DataAlteracao),
            Status = dr.toInt(Status),
            Produto__Ide = dr.toGuid(Produto__Ide)
        };
        public override ProducaoProduto fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            // Product and unit come from the same row through ProdutoDR's own ordinals, which only
            // buildIndexJoin sets.
            obj.Produto = ProdutoDR.fill(dr);
            obj.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Producao__Ide = SqlFunction.getIndex<int>(() => Producao__Ide, dr, alias);
            Linha = SqlFunction.getIndex<int>(() => Linha, dr, alias);
            ProducaoProduto__Codigo = SqlFunction.getIndex<int>(() => ProducaoProduto__Codigo, dr, alias);
            Qtde = SqlFunction.getIndex<int>(() => Qtde, dr, alias);
            Tipo = SqlFunction.getIndex<int>(() => Tipo, dr, alias);
            Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
            Produto__Ide = SqlFunction.getIndex<int>(() => Produto__Ide, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The joined records resolve their columns with no alias; only this record's columns
            // use the alias passed in.
            ProdutoDR.buildIndex(dr);
            ProdutoDR.Unidade_VendaDR.buildIndex(dr);
        }

        /// <summary>
        /// buildIndex looks up these ten columns, Id included, by the same names and alias.
        /// </summary>
        public override string allFields(string alias = null) =>
        $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Producao__Ide, alias)},
                {SqlField.get<int>(() => Linha, alias)},
                {SqlField.get<int>(() => ProducaoProduto__Codigo, alias)},
                {SqlField.get<int>(() => Qtde, alias)},
                {SqlField.get<int>(() => Tipo, alias)},
                {SqlField.get<int>(() => Id, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)},
                {SqlField.get<int>(() => Produto__Ide, alias)}
                ";
    }
}
