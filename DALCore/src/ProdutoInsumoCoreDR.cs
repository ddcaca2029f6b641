/*
 * Maps ProdutoInsumo rows between SQL Server and the entity. The integer fields hold column
 * ordinals in a SqlDataReader, not values: buildIndex or a join variant sets them, and then fill
 * or a fillJoin variant reads the row through them. getParameters, allInsert, allInsertValues and
 * allUpdateValues build parameters and SQL fragments from the same field lambdas, so the nine
 * written columns line up. Id is selected and read back but never inserted, updated or
 * parameterised. ProdutoDR supplies the joined Produto columns for the join variants.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace DALCore.DataRecords
{
    /// <summary>
    /// All ordinal fields start at 0, so calling fill before buildIndex would read every property
    /// from column 0.
    /// </summary>
    public class ProdutoInsumoCoreDR : DataRecord<ProdutoInsumo>
    {
        //campos
        public int Ide;
        public int Linha;
        public int ProdutoComposicao__Ide;
        public int Qtde;
        public int DataAlteracao;
        public int ProdutoInsumo__Codigo;
        public int Id;
        public int Status;
        public int Tipo;
        public int Produto__Ide;

        //tabelas
        public override string TABLE_NAME { get; } = "ProdutoInsumo";
        /// <summary>
        /// The table gets the correlation name ProdutoInsumoCoreDR, the same text as the class
        /// name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ProdutoInsumo AS ProdutoInsumoCoreDR";

        //Primary Key
        public override string PK => equalOnlyField(() => Ide);

        //listas de referencia (1x1)
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();


        /// <summary>
        /// Builds one parameter per written column. Each parameter is named through SqlFilter.get,
        /// the same call that produces the placeholders in allInsertValues, so the names match. The
        /// three Ide columns are sent as UniqueIdentifier, Qtde as Decimal, DataAlteracao as
        /// DateTime and ProdutoInsumo__Codigo as VarChar. Id has no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoInsumo obj)
        {
            SqlParameter[] ret =
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Linha), SqlDbType.Int, obj.Linha),
                SqlDbParameter.create(SqlFilter.get(() => ProdutoComposicao__Ide), SqlDbType.UniqueIdentifier, obj.ProdutoComposicao__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Qtde), SqlDbType.Decimal, obj.Qtde),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => ProdutoInsumo__Codigo), SqlDbType.VarChar, obj.ProdutoInsumo__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide)
            };
            return ret;
        }

        /// <summary>
        /// Lists the INSERT target columns in the same order as allInsertValues. It has nine
        /// entries, and Id is left out.
        /// </summary>
        public override string allInsert() => $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Linha)},
                    {onlyField(() => ProdutoComposicao__Ide)},
                    {onlyField(() => Qtde)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => ProdutoInsumo__Codigo)},
                    {onlyField(() => Status)},
                    {onlyField(() => Tipo)},
                    {onlyField(() => Produto__Ide)}
                    ";

        /// <summary>
        /// Lists the placeholders for the INSERT values, one per parameter from getParameters, in
        /// column order.
        /// </summary>
        public override string allInsertValues() => $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Linha)},
                    {SqlFilter.get(() => ProdutoComposicao__Ide)},
                    {SqlFilter.get(() => Qtde)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => ProdutoInsumo__Codigo)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => Produto__Ide)}
                    ";

        /// <summary>
        /// Builds the SET list for an update. The key column Ide is assigned as well, from the same
        /// parameter set.
        /// </summary>
        public override string allUpdateValues() => $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Linha)},
                    {equalOnlyField(() => ProdutoComposicao__Ide)},
                    {equalOnlyField(() => Qtde)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => ProdutoInsumo__Codigo)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => Tipo)},
                    {equalOnlyField(() => Produto__Ide)}
                    ";

        /// <summary>
        /// Each converter receives the ordinal stored by buildIndex. The index therefore has to be
        /// built against a reader with the same column layout, or values come from the wrong
        /// columns.
        /// </summary>
        public override ProdutoInsumo fill(SqlDataReader dr) => new ProdutoInsumo
        {
            Ide = dr.toGuid(Ide),
            Linha = dr.toInt(Linha),
            ProdutoComposicao__Ide = dr.toGuid(ProdutoComposicao__Ide),
            Qtde = dr.toDecimal(Qtde),
            DataAlteracao = dr.toDateTime(DataAlteracao),
            ProdutoInsumo__Codigo = dr.toString(ProdutoInsumo__Codigo),
            Id = dr.toInt(Id),
            Status = dr.toInt(Status),
            Tipo = dr.toInt(Tipo),
            Produto__Ide = dr.toGuid(Produto__Ide)
        };

        /// <summary>
        /// Works only after buildIndexJoin, because ProdutoDR.fill depends on the ordinals that
        /// call resolves for the Produto columns.
        /// </summary>
        public override ProdutoInsumo fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Produto = ProdutoDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Pairs with buildIndexJoinProdutos, which resolves the ordinals of all five nested
        /// records read here.
        /// </summary>
        public ProdutoInsumo fillJoinProdutos(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Produto = ProdutoDR.fill(dr);
            // obj.Produto was assigned just above; these lines attach its tax class, CEST, print
            // area and unit from the same row.
            obj.Produto.ClasseImposto = ProdutoDR.ClasseImpostoDR.fill(dr);
            obj.Produto.CESTobj = ProdutoDR.CESTDR.fill(dr);
            obj.Produto.Area_Impressao = ProdutoDR.Area_ImpressaoDR.fill(dr);
            obj.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// The optional alias goes to getIndex for every column, so the same record can be indexed
        /// under different column prefixes.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Linha = getIndex(() => Linha, dr, alias);
            ProdutoComposicao__Ide = getIndex(() => ProdutoComposicao__Ide, dr, alias);
            Qtde = getIndex(() => Qtde, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            ProdutoInsumo__Codigo = getIndex(() => ProdutoInsumo__Codigo, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            Tipo = getIndex(() => Tipo, dr, alias);
            Produto__Ide = getIndex(() => Produto__Ide, dr, alias);
        }

        /// <summary>
        /// This table's columns are resolved with the alias, but ProdutoDR indexes its columns with
        /// no alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            //incluir dr's de referencia (um pra um)
            ProdutoDR.buildIndex(dr);
        }

        /// <summary>
        /// Extends buildIndexJoin with four records reached through ProdutoDR. Each resolves its
        /// ordinals without an alias, matching what fillJoinProdutos reads.
        /// </summary>
        public void buildIndexJoinProdutos(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            //incluir dr's de referencia (um pra um)
            ProdutoDR.buildIndex(dr);
            ProdutoDR.ClasseImpostoDR.buildIndex(dr);
            ProdutoDR.CESTDR.buildIndex(dr);
            ProdutoDR.Area_ImpressaoDR.buildIndex(dr);
            ProdutoDR.Unidade_VendaDR.buildIndex(dr);
        }

        /// <summary>
        /// Returns the SELECT list of ten columns, Id included, each qualified by the alias when
        /// one is given.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Linha, alias)},
                {SqlField.get(() => ProdutoComposicao__Ide, alias)},
                {SqlField.get(() => Qtde, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => ProdutoInsumo__Codigo, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => Produto__Ide, alias)}
                ";
        }
    }
}
