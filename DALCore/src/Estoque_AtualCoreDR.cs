/*
 * Maps the Estoque_Atual table to Entity.Estoque_Atual objects for the DataRecord base class. The
 * public int fields do two jobs. Their names, passed as lambdas such as () => Qtde, give the
 * column names to the SqlField, SqlFilter and SqlFunction helpers. Their values hold the column
 * ordinals that buildIndex finds in a SqlDataReader. Callers must run buildIndex (or
 * buildIndexJoin) on a reader before fill (or fillJoin), so that each field holds a real ordinal.
 * Otherwise every field keeps the int default of 0. The insert and update text builders share the
 * parameter names that getParameters creates from the same lambdas.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System;

using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Estoque_AtualCoreDR : DataRecord<Entity.Estoque_Atual>
    {
        /// <summary>
        /// Table name used where no alias is wanted.
        /// </summary>
        public override string TABLE_NAME { get; } = "Estoque_Atual";

        /// <summary>
        /// Table name plus alias, ready to drop into a FROM or JOIN clause.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Estoque_Atual AS Estoque_AtualCoreDR";

        /// <summary>
        /// Each of these ints holds a column ordinal set by buildIndex, not a column value; fill
        /// reads from the reader at that ordinal.
        /// </summary>
        public int Filial ;
        public int Produto ;
        public int Qtde ;
        public int Estoque_Minimo ;
        public int Estoque_Ideal ;
        public int Data_Alteracao ;
        public int Iniciado ;
        public int Produto__Codigo_Grade ;
        public int Tamanho ;
        public int Cor ;
        public int Ide ;
        public int Status ;
        public int Produto__Ide ;
        public int ProdutoGrade__Ide ;
        /// <summary>
        /// Id is selected, indexed and read, but it is left out of getParameters, allInsert,
        /// allInsertValues and allUpdateValues, so it is never written through this record.
        /// </summary>
        public int Id;
        /// <summary>
        /// Child record for the product columns in joined queries; it keeps its own ordinals, so it
        /// must be indexed through buildIndexJoin before fillJoin uses it.
        /// </summary>
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();

        /// <summary>
        /// Key condition built from the Ide column, the same column getParameters sends as a
        /// UniqueIdentifier.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide);

        public override SqlParameter[] getParameters(Entity.Estoque_Atual obj)
        {
            // Each parameter is named by SqlFilter.get for its column, the same call that
            // allInsertValues uses, so the placeholders in the insert text match these parameters
            // by name. The SqlDbType here follows the entity's value type (for example Decimal for
            // Qtde and UniqueIdentifier for Ide), not the int type of the ordinal field.
            SqlParameter[] parameters =
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => Filial), SqlDbType.Int, obj.Filial),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto), SqlDbType.VarChar, obj.Produto),
                SqlDbParameter.create(SqlFilter.get<int>(() => Qtde), SqlDbType.Decimal, obj.Qtde),
                SqlDbParameter.create(SqlFilter.get<int>(() => Estoque_Minimo), SqlDbType.Decimal, obj.Estoque_Minimo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Estoque_Ideal), SqlDbType.Decimal, obj.Estoque_Ideal),
                SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => Iniciado), SqlDbType.Bit, obj.Iniciado),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Codigo_Grade), SqlDbType.VarChar, obj.Produto__Codigo_Grade),
                SqlDbParameter.create(SqlFilter.get<int>(() => Tamanho), SqlDbType.Int, obj.Tamanho),
                SqlDbParameter.create(SqlFilter.get<int>(() => Cor), SqlDbType.Int, obj.Cor),
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => ProdutoGrade__Ide), SqlDbType.UniqueIdentifier, obj.ProdutoGrade__Ide)
            };

            return parameters;
        }

        /// <summary>
        /// Lists the insert columns in the same order as allInsertValues, so each column lines up
        /// with its parameter; the two lists must be changed together.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => Filial)},
                    {SqlField.onlyField<int>(() => Produto)},
                    {SqlField.onlyField<int>(() => Qtde)},
                    {SqlField.onlyField<int>(() => Estoque_Minimo)},
                    {SqlField.onlyField<int>(() => Estoque_Ideal)},
                    {SqlField.onlyField<int>(() => Data_Alteracao)},
                    {SqlField.onlyField<int>(() => Iniciado)},
                    {SqlField.onlyField<int>(() => Produto__Codigo_Grade)},
                    {SqlField.onlyField<int>(() => Tamanho)},
                    {SqlField.onlyField<int>(() => Cor)},
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Status)},
                    {SqlField.onlyField<int>(() => Produto__Ide)},
                    {SqlField.onlyField<int>(() => ProdutoGrade__Ide)}
                    ";
        }

        /// <summary>
        /// Placeholder list for an insert: the SqlFilter.get names that getParameters also uses, in
        /// the same order as allInsert.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => Filial)},
                    {SqlFilter.get<int>(() => Produto)},
                    {SqlFilter.get<int>(() => Qtde)},
                    {SqlFilter.get<int>(() => Estoque_Minimo)},
                    {SqlFilter.get<int>(() => Estoque_Ideal)},
                    {SqlFilter.get<int>(() => Data_Alteracao)},
                    {SqlFilter.get<int>(() => Iniciado)},
                    {SqlFilter.get<int>(() => Produto__Codigo_Grade)},
                    {SqlFilter.get<int>(() => Tamanho)},
                    {SqlFilter.get<int>(() => Cor)},
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Status)},
                    {SqlFilter.get<int>(() => Produto__Ide)},
                    {SqlFilter.get<int>(() => ProdutoGrade__Ide)}
                    ";
        }

        /// <summary>
        /// Builds the SET list from one SqlFilter.equalOnlyField entry per written column, Ide
        /// included. It uses the same helper as PK, so each entry binds to the parameter of the
        /// same name from getParameters.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Filial)},
                    {SqlFilter.equalOnlyField<int>(() => Produto)},
                    {SqlFilter.equalOnlyField<int>(() => Qtde)},
                    {SqlFilter.equalOnlyField<int>(() => Estoque_Minimo)},
                    {SqlFilter.equalOnlyField<int>(() => Estoque_Ideal)},
                    {SqlFilter.equalOnlyField<int>(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Iniciado)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Codigo_Grade)},
                    {SqlFilter.equalOnlyField<int>(() => Tamanho)},
                    {SqlFilter.equalOnlyField<int>(() => Cor)},
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Status)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => ProdutoGrade__Ide)}
                    ";
        }

        /// <summary>
        /// Copies one reader row into a new entity using the ordinals stored by buildIndex. Each
        /// toX helper picks the CLR type for its column, for example toGuid for Ide and toDecimal
        /// for Qtde.
        /// </summary>
        public override Entity.Estoque_Atual fill(SqlDataReader dr)
        {
            var obj = new Entity.Estoque_Atual();
            obj.Filial = dr.toInt(Filial);
            obj.Produto = dr.toString(Produto);
            obj.Qtde = dr.toDecimal(Qtde);
            obj.Estoque_Minimo = dr.toDecimal(Estoque_Minimo);
            obj.Estoque_Ideal = dr.toDecimal(Estoque_Ideal);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Iniciado = dr.toBool(Iniciado);
            obj.Produto__Codigo_Grade = dr.toString(Produto__Codigo_Grade);
            obj.Tamanho = dr.toInt(Tamanho);
            obj.Cor = dr.toInt(Cor);
            obj.Ide = dr.toGuid(Ide);
            obj.Status = dr.toInt(Status);
            obj.Produto__Ide = dr.toGuid(Produto__Ide);
            obj.ProdutoGrade__Ide = dr.toGuid(ProdutoGrade__Ide);
            obj.Id = dr.toInt(Id);

            return obj;
        }

        /// <summary>
        /// Fills the stock row and then the product from the same reader row. This only works after
        /// buildIndexJoin has set the ProdutoDR ordinals against this reader's columns.
        /// </summary>
        public override Entity.Estoque_Atual fillJoin(SqlDataReader dr)
        {
            var obj = this.fill(dr);
            obj.objProduto = this.ProdutoDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Looks up each column's ordinal in the reader's result set by member name and alias, and
        /// stores it in the matching field for later fill calls. Run it once per reader, not once
        /// per row.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Filial = SqlFunction.getIndex<int>(() => Filial, dr, alias);
            Produto = SqlFunction.getIndex<int>(() => Produto, dr, alias);
            Qtde = SqlFunction.getIndex<int>(() => Qtde, dr, alias);
            Estoque_Minimo = SqlFunction.getIndex<int>(() => Estoque_Minimo, dr, alias);
            Estoque_Ideal = SqlFunction.getIndex<int>(() => Estoque_Ideal, dr, alias);
            Data_Alteracao = SqlFunction.getIndex<int>(() => Data_Alteracao, dr, alias);
            Iniciado = SqlFunction.getIndex<int>(() => Iniciado, dr, alias);
            Produto__Codigo_Grade = SqlFunction.getIndex<int>(() => Produto__Codigo_Grade, dr, alias);
            Tamanho = SqlFunction.getIndex<int>(() => Tamanho, dr, alias);
            Cor = SqlFunction.getIndex<int>(() => Cor, dr, alias);
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
            Produto__Ide = SqlFunction.getIndex<int>(() => Produto__Ide, dr, alias);
            ProdutoGrade__Ide = SqlFunction.getIndex<int>(() => ProdutoGrade__Ide, dr, alias);
            // Id is indexed here and listed by allFields, so SELECTs built from allFields give
            // fill a valid ordinal for it.
            Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            // The product columns are looked up without the alias given for the stock columns.
            this.ProdutoDR.buildIndex(dr);
        }

        /// <summary>
        /// Builds the SELECT column list, with the alias applied to each column when one is given.
        /// It includes Id, unlike the insert and update lists, so what buildIndex expects matches
        /// what is selected.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(() => Filial, alias)},
                {SqlField.get<int>(() => Produto, alias)},
                {SqlField.get<int>(() => Qtde, alias)},
                {SqlField.get<int>(() => Estoque_Minimo, alias)},
                {SqlField.get<int>(() => Estoque_Ideal, alias)},
                {SqlField.get<int>(() => Data_Alteracao, alias)},
                {SqlField.get<int>(() => Iniciado, alias)},
                {SqlField.get<int>(() => Produto__Codigo_Grade, alias)},
                {SqlField.get<int>(() => Tamanho, alias)},
                {SqlField.get<int>(() => Cor, alias)},
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Status, alias)},
                {SqlField.get<int>(() => Produto__Ide, alias)},
                {SqlField.get<int>(() => ProdutoGrade__Ide, alias)},
                {SqlField.get<int>(() => Id, alias)}
                ";
        }
    }

}
