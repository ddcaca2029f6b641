/*
 * Maps Transferencia_Produto entities to and from SQL rows. The int fields hold column ordinals,
 * not entity values. buildIndex (or buildIndexJoin) records where each column sits in a given
 * SqlDataReader, and fill (or fillJoin) then reads each entity property through those stored
 * ordinals. The write side returns SQL text fragments and a matching SqlParameter array built from
 * the same field expressions, which the DataRecord base is left to combine. The product and
 * price-table records held at the bottom are indexed and filled alongside this one when joins are
 * used.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Keeps per-reader state in its public int fields, so one instance describes the column layout
    /// of one result set and must be re-indexed before it reads a query whose columns are laid out
    /// differently.
    /// </summary>
    public class Transferencia_ProdutoCoreDR : DataRecord<Transferencia_Produto>
    {
        /// <summary>
        /// Every int field from here down to DesefetivadoEstoqueBridge stores a column ordinal set
        /// by buildIndex; until buildIndex runs each one is 0, so fill on a fresh instance reads
        /// every property through ordinal 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is indexed, selected by allFields and read by fill, but it appears in none of
        /// getParameters, allInsert, allInsertValues or allUpdateValues, so it is only ever read,
        /// never written.
        /// </summary>
        public int Id;
        public int Transferencia__Ide;
        public int Produto__Codigo;
        public int Qtde;
        public int Qtde_Conferencia;
        public int Valor_Unit;
        public int Valor_Total;
        public int Tabela_Preco__Ide;
        public int Data_Alteracao;
        public int Produto__Tipo;
        public int Produto__Codigo_Grade;
        public int Produto__Tamanho;
        public int Produto__Cor;
        public int Tipo;
        public int Produto__Ide;
        public int ProdutoGrade__Ide;
        public int DesefetivadoEstoque;
        public int DesefetivadoEstoqueData;
        public int DesefetivadoEstoquePor__Ide;
        public int DesefetivadoEstoqueMachineMac;
        public int DesefetivadoEstoqueMachineName;
        public int DesefetivadoEstoqueVersao;
        public int DesefetivadoEstoqueBridge;

        /// <summary>
        /// Reuses the same equality helper that allUpdateValues applies to every column, here on
        /// Ide alone, so the key condition and the update list are built the same way.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide);

        /// <summary>
        /// Builds one parameter per written column (23 in all, Id excluded), taking values from the
        /// entity rather than from this record's ordinal fields.
        /// </summary>
        public override SqlParameter[] getParameters(Transferencia_Produto obj)
        {
            // Names come from SqlFilter.get, the same call allInsertValues uses for its value
            // list, so each placeholder there pairs with a parameter here through that shared
            // result. Each SqlDbType matches the reader conversion fill uses for that column:
            // toGuid with UniqueIdentifier, toString with VarChar, toDecimal with Decimal,
            // toDateTime with DateTime, toInt with Int and toBool with Bit.
            var sqlParams = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Transferencia__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Transferencia__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Codigo), System.Data.SqlDbType.VarChar, obj.Produto__Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Qtde), System.Data.SqlDbType.Decimal, obj.Qtde),
                SqlDbParameter.create(SqlFilter.get<int>(() => Qtde_Conferencia), System.Data.SqlDbType.Decimal, obj.Qtde_Conferencia),
                SqlDbParameter.create(SqlFilter.get<int>(() => Valor_Unit), System.Data.SqlDbType.Decimal, obj.Valor_Unit),
                SqlDbParameter.create(SqlFilter.get<int>(() => Valor_Total), System.Data.SqlDbType.Decimal, obj.Valor_Total),
                SqlDbParameter.create(SqlFilter.get<int>(() => Tabela_Preco__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Tabela_Preco__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao), System.Data.SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Tipo), System.Data.SqlDbType.VarChar, obj.Produto__Tipo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Codigo_Grade), System.Data.SqlDbType.VarChar, obj.Produto__Codigo_Grade),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Tamanho), System.Data.SqlDbType.Int, obj.Produto__Tamanho),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Cor), System.Data.SqlDbType.Int, obj.Produto__Cor),
                SqlDbParameter.create(SqlFilter.get<int>(() => Tipo), System.Data.SqlDbType.VarChar, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ProdutoGrade__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoque), System.Data.SqlDbType.Bit, obj.DesefetivadoEstoque),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoqueData), System.Data.SqlDbType.DateTime, obj.DesefetivadoEstoqueData),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoquePor__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.DesefetivadoEstoquePor__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoqueMachineMac), System.Data.SqlDbType.VarChar, obj.DesefetivadoEstoqueMachineMac),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoqueMachineName), System.Data.SqlDbType.VarChar, obj.DesefetivadoEstoqueMachineName),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoqueVersao), System.Data.SqlDbType.VarChar, obj.DesefetivadoEstoqueVersao),
                SqlDbParameter.create(SqlFilter.get<int>(() => DesefetivadoEstoqueBridge), System.Data.SqlDbType.Bit, obj.DesefetivadoEstoqueBridge),
            };
            return sqlParams;
        }
        /// <summary>
        /// Returns the insert column list. It must keep the same 23 entries, in the same order, as
        /// allInsertValues, because an INSERT pairs columns with values by position; adding a
        /// column means editing both, plus getParameters.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Transferencia__Ide)},
                    {SqlField.onlyField<int>(() => Produto__Codigo)},
                    {SqlField.onlyField<int>(() => Qtde)},
                    {SqlField.onlyField<int>(() => Qtde_Conferencia)},
                    {SqlField.onlyField<int>(() => Valor_Unit)},
                    {SqlField.onlyField<int>(() => Valor_Total)},
                    {SqlField.onlyField<int>(() => Tabela_Preco__Ide)},
                    {SqlField.onlyField<int>(() => Data_Alteracao)},
                    {SqlField.onlyField<int>(() => Produto__Tipo)},
                    {SqlField.onlyField<int>(() => Produto__Codigo_Grade)},
                    {SqlField.onlyField<int>(() => Produto__Tamanho)},
                    {SqlField.onlyField<int>(() => Produto__Cor)},
                    {SqlField.onlyField<int>(() => Tipo)},
                    {SqlField.onlyField<int>(() => Produto__Ide)},
                    {SqlField.onlyField<int>(() => ProdutoGrade__Ide)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoque)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoqueData)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoquePor__Ide)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoqueMachineMac)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoqueMachineName)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoqueVersao)},
                    {SqlField.onlyField<int>(() => DesefetivadoEstoqueBridge)}
                    ";
        }
        /// <summary>
        /// Returns the value list that lines up position by position with allInsert. For example,
        /// the fourth entry here (Qtde) fills the fourth column there, and each entry resolves
        /// through a parameter of the same name from getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Transferencia__Ide)},
                    {SqlFilter.get<int>(() => Produto__Codigo)},
                    {SqlFilter.get<int>(() => Qtde)},
                    {SqlFilter.get<int>(() => Qtde_Conferencia)},
                    {SqlFilter.get<int>(() => Valor_Unit)},
                    {SqlFilter.get<int>(() => Valor_Total)},
                    {SqlFilter.get<int>(() => Tabela_Preco__Ide)},
                    {SqlFilter.get<int>(() => Data_Alteracao)},
                    {SqlFilter.get<int>(() => Produto__Tipo)},
                    {SqlFilter.get<int>(() => Produto__Codigo_Grade)},
                    {SqlFilter.get<int>(() => Produto__Tamanho)},
                    {SqlFilter.get<int>(() => Produto__Cor)},
                    {SqlFilter.get<int>(() => Tipo)},
                    {SqlFilter.get<int>(() => Produto__Ide)},
                    {SqlFilter.get<int>(() => ProdutoGrade__Ide)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoque)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoqueData)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoquePor__Ide)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoqueMachineMac)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoqueMachineName)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoqueVersao)},
                    {SqlFilter.get<int>(() => DesefetivadoEstoqueBridge)}
                    ";
        }
        /// <summary>
        /// Returns one equality fragment per written column, in the same order as the insert lists.
        /// Ide is included, and its key condition comes from the same helper via PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Transferencia__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => Qtde)},
                    {SqlFilter.equalOnlyField<int>(() => Qtde_Conferencia)},
                    {SqlFilter.equalOnlyField<int>(() => Valor_Unit)},
                    {SqlFilter.equalOnlyField<int>(() => Valor_Total)},
                    {SqlFilter.equalOnlyField<int>(() => Tabela_Preco__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Tipo)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Codigo_Grade)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Tamanho)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Cor)},
                    {SqlFilter.equalOnlyField<int>(() => Tipo)},
                    {SqlFilter.equalOnlyField<int>(() => Produto__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => ProdutoGrade__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoque)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoqueData)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoquePor__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoqueMachineMac)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoqueMachineName)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoqueVersao)},
                    {SqlFilter.equalOnlyField<int>(() => DesefetivadoEstoqueBridge)}
                    ";
        }

        /// <summary>
        /// Builds a new entity from the reader's current row, reading each property through the
        /// ordinal stored by buildIndex. It therefore has to run after buildIndex on the same
        /// reader, with the reader already positioned on a row.
        /// </summary>
        public override Transferencia_Produto fill(SqlDataReader dr)
        {
            // A new entity is created on each call, so rows read one after another never share an
            // instance.
            var objLocal = new Transferencia_Produto();
            // Ide is read as a Guid even though the field holding its ordinal is an int. The field
            // type only reflects that it stores a position, not the kind of value in that column.
            objLocal.Ide = dr.toGuid(Ide);
            objLocal.Id = dr.toInt(Id);
            objLocal.Transferencia__Ide = dr.toGuid(Transferencia__Ide);
            objLocal.Produto__Codigo = dr.toString(Produto__Codigo);
            objLocal.Qtde = dr.toDecimal(Qtde);
            objLocal.Qtde_Conferencia = dr.toDecimal(Qtde_Conferencia);
            objLocal.Valor_Unit = dr.toDecimal(Valor_Unit);
            objLocal.Valor_Total = dr.toDecimal(Valor_Total);
            objLocal.Tabela_Preco__Ide = dr.toGuid(Tabela_Preco__Ide);
            objLocal.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            objLocal.Produto__Tipo = dr.toString(Produto__Tipo);
            objLocal.Produto__Codigo_Grade = dr.toString(Produto__Codigo_Grade);
            objLocal.Produto__Tamanho = dr.toInt(Produto__Tamanho);
            objLocal.Produto__Cor = dr.toInt(Produto__Cor);
            objLocal.Tipo = dr.toString(Tipo);
            objLocal.Produto__Ide = dr.toGuid(Produto__Ide);
            objLocal.ProdutoGrade__Ide = dr.toGuid(ProdutoGrade__Ide);
            // The two flag columns are read with toBool, matching the Bit type they are written
            // with in getParameters.
            objLocal.DesefetivadoEstoque = dr.toBool(DesefetivadoEstoque);
            objLocal.DesefetivadoEstoqueData = dr.toDateTime(DesefetivadoEstoqueData);
            objLocal.DesefetivadoEstoquePor__Ide = dr.toGuid(DesefetivadoEstoquePor__Ide);
            objLocal.DesefetivadoEstoqueMachineMac = dr.toString(DesefetivadoEstoqueMachineMac);
            objLocal.DesefetivadoEstoqueMachineName = dr.toString(DesefetivadoEstoqueMachineName);
            objLocal.DesefetivadoEstoqueVersao = dr.toString(DesefetivadoEstoqueVersao);
            objLocal.DesefetivadoEstoqueBridge = dr.toBool(DesefetivadoEstoqueBridge);
            return objLocal;
        }

        /// <summary>
        /// Fills the base row first, then lets the two nested records read their own columns from
        /// the same reader row. It depends on buildIndexJoin having indexed all three records.
        /// </summary>
        public override Transferencia_Produto fillJoin(SqlDataReader dr)
        {
            var objLocal = fill(dr);
            // ProdutoDR uses the ordinals recorded during buildIndexJoin, so fillJoin without that
            // prior call reads the product through whatever ordinals that instance still holds.
            objLocal.Produto = ProdutoDR.fill(dr);
            objLocal.Tabela_Preco = Tabela_PrecoDR.fill(dr);
            return objLocal;
        }

        /// <summary>
        /// Resolves each column's position in the reader once, so that fill can then read by
        /// ordinal for every row. It takes the same optional alias parameter that allFields
        /// accepts.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each call passes the field as an expression together with the reader and alias, and
            // stores the returned ordinal back into that same field, overwriting any earlier
            // layout.
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
            Transferencia__Ide = SqlFunction.getIndex<int>(() => Transferencia__Ide, dr, alias);
            Produto__Codigo = SqlFunction.getIndex<int>(() => Produto__Codigo, dr, alias);
            Qtde = SqlFunction.getIndex<int>(() => Qtde, dr, alias);
            Qtde_Conferencia = SqlFunction.getIndex<int>(() => Qtde_Conferencia, dr, alias);
            Valor_Unit = SqlFunction.getIndex<int>(() => Valor_Unit, dr, alias);
            Valor_Total = SqlFunction.getIndex<int>(() => Valor_Total, dr, alias);
            Tabela_Preco__Ide = SqlFunction.getIndex<int>(() => Tabela_Preco__Ide, dr, alias);
            Data_Alteracao = SqlFunction.getIndex<int>(() => Data_Alteracao, dr, alias);
            Produto__Tipo = SqlFunction.getIndex<int>(() => Produto__Tipo, dr, alias);
            Produto__Codigo_Grade = SqlFunction.getIndex<int>(() => Produto__Codigo_Grade, dr, alias);
            Produto__Tamanho = SqlFunction.getIndex<int>(() => Produto__Tamanho, dr, alias);
            Produto__Cor = SqlFunction.getIndex<int>(() => Produto__Cor, dr, alias);
            Tipo = SqlFunction.getIndex<int>(() => Tipo, dr, alias);
            Produto__Ide = SqlFunction.getIndex<int>(() => Produto__Ide, dr, alias);
            ProdutoGrade__Ide = SqlFunction.getIndex<int>(() => ProdutoGrade__Ide, dr, alias);
            DesefetivadoEstoque = SqlFunction.getIndex<int>(() => DesefetivadoEstoque, dr, alias);
            DesefetivadoEstoqueData = SqlFunction.getIndex<int>(() => DesefetivadoEstoqueData, dr, alias);
            DesefetivadoEstoquePor__Ide = SqlFunction.getIndex<int>(() => DesefetivadoEstoquePor__Ide, dr, alias);
            DesefetivadoEstoqueMachineMac = SqlFunction.getIndex<int>(() => DesefetivadoEstoqueMachineMac, dr, alias);
            DesefetivadoEstoqueMachineName = SqlFunction.getIndex<int>(() => DesefetivadoEstoqueMachineName, dr, alias);
            DesefetivadoEstoqueVersao = SqlFunction.getIndex<int>(() => DesefetivadoEstoqueVersao, dr, alias);
            DesefetivadoEstoqueBridge = SqlFunction.getIndex<int>(() => DesefetivadoEstoqueBridge, dr, alias);
        }
        /// <summary>
        /// Order matters only in that all three records must be indexed before fillJoin is used.
        /// The base record receives the alias, while the nested records are indexed with no alias
        /// argument.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // These calls use the default alias of buildIndex, so the nested records resolve their
            // columns without the alias the caller passed in.
            ProdutoDR.buildIndex(dr);
            Tabela_PrecoDR.buildIndex(dr);
        }

        /// <summary>
        /// Returns the select list for all 24 columns, including Id, each qualified by the optional
        /// alias. This is the read-side counterpart of the 23-column write lists.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Id, alias)},
                {SqlField.get<int>(() => Transferencia__Ide, alias)},
                {SqlField.get<int>(() => Produto__Codigo, alias)},
                {SqlField.get<int>(() => Qtde, alias)},
                {SqlField.get<int>(() => Qtde_Conferencia, alias)},
                {SqlField.get<int>(() => Valor_Unit, alias)},
                {SqlField.get<int>(() => Valor_Total, alias)},
                {SqlField.get<int>(() => Tabela_Preco__Ide, alias)},
                {SqlField.get<int>(() => Data_Alteracao, alias)},
                {SqlField.get<int>(() => Produto__Tipo, alias)},
                {SqlField.get<int>(() => Produto__Codigo_Grade, alias)},
                {SqlField.get<int>(() => Produto__Tamanho, alias)},
                {SqlField.get<int>(() => Produto__Cor, alias)},
                {SqlField.get<int>(() => Tipo, alias)},
                {SqlField.get<int>(() => Produto__Ide, alias)},
                {SqlField.get<int>(() => ProdutoGrade__Ide, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoque, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoqueData, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoquePor__Ide, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoqueMachineMac, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoqueMachineName, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoqueVersao, alias)},
                {SqlField.get<int>(() => DesefetivadoEstoqueBridge, alias)}
                ";
        }

        /// <summary>
        /// The table name used by the base class, separate from TABLE_ALIAS below.
        /// </summary>
        public override string TABLE_NAME { get; } = "Transferencia_Produto";
        /// <summary>
        /// Aliases the table with the class name, giving a fixed alias that query text built from
        /// it can qualify columns with.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Transferencia_Produto AS Transferencia_ProdutoCoreDR";
        /// <summary>
        /// Created per instance and exposed publicly. buildIndexJoin writes its ordinals and
        /// fillJoin reads through them, so the join helpers share this object's state.
        /// </summary>
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
        /// <summary>
        /// Plays the same role as ProdutoDR for the price-table columns; it is indexed in
        /// buildIndexJoin and filled into Tabela_Preco by fillJoin.
        /// </summary>
        public TabelaPrecoCoreDR Tabela_PrecoDR = new TabelaPrecoCoreDR();
    }
}
