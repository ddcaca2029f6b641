/*
 * Maps rows of the Produto_RemarcaPreco table to the entity of the same name and back. It gives a
 * generic DataRecord base the SQL pieces it needs: column lists, parameter placeholders, update
 * assignments and the primary-key condition. Reading takes two steps. First, buildIndex or
 * buildIndexJoin stores each column's ordinal from a SqlDataReader in the int field named after
 * that column. Then fill or fillJoin reads the values at those ordinals. The child records at the
 * end do the same for the joined Movimento, Produto, Tabela_Preco, Produto_Preco and Funcionario
 * columns, so fillJoin depends on buildIndexJoin having run on the same reader first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;

namespace DALCore.DataRecords
{
    public class Produto_RemarcaPrecoCoreDR : DataRecord<Produto_RemarcaPreco>
    {
        public override string TABLE_NAME { get; } = "Produto_RemarcaPreco";
        /// <summary>
        /// Names the same table as TABLE_NAME, with the class name as its SQL alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Produto_RemarcaPreco AS Produto_RemarcaPrecoCoreDR";

        /// <summary>
        /// These ints are not row values but column ordinals: buildIndex sets them from a reader,
        /// and fill reads each column at them. Until buildIndex runs they are all 0, so fill would
        /// read column 0 for every property. Each lambda such as () =&gt; Ide hands the field
        /// itself to the SQL helpers, not the number it holds.
        /// </summary>
        public int Ide;
        public int Movimento__Ide;
        public int Data;
        public int Produto__Codigo;
        public int Tabela_Preco__Ide;
        public int Produto_Preco__Ide;
        public int Preco_Novo;
        public int Margem_Novo;
        public int Produto__Ide;
        public int Funcionario__Ide;

        /// <summary>
        /// The primary-key condition is built on Ide with the same helper that allUpdateValues uses
        /// for its assignments.
        /// </summary>
        public override string PK { get => SqlFilter.equalOnlyField(() => Ide); }

        /// <summary>
        /// Builds one parameter per column, with SQL types that match the entity. The Ide columns
        /// are UniqueIdentifier, Data is DateTime, Produto__Codigo is VarChar, and the new price
        /// and margin are Decimal.
        /// </summary>
        public override SqlParameter[] getParameters(Produto_RemarcaPreco obj)
        {
            // The names come from the same SqlFilter.get calls as in allInsertValues, so each of
            // the ten placeholders there has a parameter here.
            SqlParameter[] param = new SqlParameter[] {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo), SqlDbType.VarChar, obj.Produto__Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => Tabela_Preco__Ide), SqlDbType.UniqueIdentifier, obj.Tabela_Preco__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Produto_Preco__Ide), SqlDbType.UniqueIdentifier, obj.Produto_Preco__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Preco_Novo), SqlDbType.Decimal, obj.Preco_Novo),
                    SqlDbParameter.create(SqlFilter.get(() => Margem_Novo), SqlDbType.Decimal, obj.Margem_Novo),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide)
            };
            return param;
        }
        /// <summary>
        /// This is the column list for an INSERT. Its order must match allInsertValues so that each
        /// placeholder lands in the right column.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Movimento__Ide)},
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => Produto__Codigo)},
                    {SqlField.onlyField(() => Tabela_Preco__Ide)},
                    {SqlField.onlyField(() => Produto_Preco__Ide)},
                    {SqlField.onlyField(() => Preco_Novo)},
                    {SqlField.onlyField(() => Margem_Novo)},
                    {SqlField.onlyField(() => Produto__Ide)},
                    {SqlField.onlyField(() => Funcionario__Ide)}
                    ";
        }
        /// <summary>
        /// These are the value placeholders for an INSERT, listed in the same order as the columns
        /// in allInsert.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Movimento__Ide)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Produto__Codigo)},
                    {SqlFilter.get(() => Tabela_Preco__Ide)},
                    {SqlFilter.get(() => Produto_Preco__Ide)},
                    {SqlFilter.get(() => Preco_Novo)},
                    {SqlFilter.get(() => Margem_Novo)},
                    {SqlFilter.get(() => Produto__Ide)},
                    {SqlFilter.get(() => Funcionario__Ide)}
                    ";
        }
        /// <summary>
        /// This is the assignment list for an UPDATE, with one entry per column in the same order
        /// as the other lists. The row to change is chosen separately, through PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Movimento__Ide)},
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => Produto__Codigo)},
                    {SqlFilter.equalOnlyField(() => Tabela_Preco__Ide)},
                    {SqlFilter.equalOnlyField(() => Produto_Preco__Ide)},
                    {SqlFilter.equalOnlyField(() => Preco_Novo)},
                    {SqlFilter.equalOnlyField(() => Margem_Novo)},
                    {SqlFilter.equalOnlyField(() => Produto__Ide)},
                    {SqlFilter.equalOnlyField(() => Funcionario__Ide)}
                    ";
        }
        /// <summary>
        /// Builds an entity from the reader's current row, reading each column at the ordinal
        /// buildIndex stored. The reader must already be positioned on a row.
        /// </summary>
        public override Produto_RemarcaPreco fill(SqlDataReader dr)
        {
            // Each helper call gets the stored ordinal and converts that column to the entity's
            // type: Guid, DateTime, string or decimal.
            Produto_RemarcaPreco item = new Produto_RemarcaPreco();
            item.Ide = dr.toGuid(this.Ide);
            item.Movimento__Ide = dr.toGuid(this.Movimento__Ide);
            item.Data = dr.toDateTime(this.Data);
            item.Produto__Codigo = dr.toString(this.Produto__Codigo);
            item.Tabela_Preco__Ide = dr.toGuid(this.Tabela_Preco__Ide);
            item.Produto_Preco__Ide = dr.toGuid(this.Produto_Preco__Ide);
            item.Preco_Novo = dr.toDecimal(this.Preco_Novo);
            item.Margem_Novo = dr.toDecimal(this.Margem_Novo);
            item.Produto__Ide = dr.toGuid(this.Produto__Ide);
            item.Funcionario__Ide = dr.toGuid(this.Funcionario__Ide);
            return item;
        }
        /// <summary>
        /// Fills this table's columns first, then lets each child record fill its related entity
        /// from the same row.
        /// </summary>
        public override Produto_RemarcaPreco fillJoin(SqlDataReader dr)
        {
            Produto_RemarcaPreco item = this.fill(dr);
            item.Movimento = this.MovimentoDR.fill(dr);
            item.Produto = this.ProdutoDR.fill(dr);
            item.Tabela_Preco = this.TabelaPrecoDR.fill(dr);
            item.Produto_Preco = this.ProdutoPrecoDR.fill(dr);
            item.Funcionario = this.FuncionarioDR.fill(dr);
            return item;
        }
        /// <summary>
        /// Looks up the ordinal of every column in the reader's result set, using alias when it is
        /// given. It must run once per reader before fill, because the ordinals depend on the
        /// column order of that query.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Movimento__Ide = SqlFunction.getIndex(() => Movimento__Ide, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            Tabela_Preco__Ide = SqlFunction.getIndex(() => Tabela_Preco__Ide, dr, alias);
            Produto_Preco__Ide = SqlFunction.getIndex(() => Produto_Preco__Ide, dr, alias);
            Preco_Novo = SqlFunction.getIndex(() => Preco_Novo, dr, alias);
            Margem_Novo = SqlFunction.getIndex(() => Margem_Novo, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
            Funcionario__Ide = SqlFunction.getIndex(() => Funcionario__Ide, dr, alias);
        }
        /// <summary>
        /// The child records are called without the alias, so only this table's lookups use it.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.MovimentoDR.buildIndex(dr);
            this.ProdutoDR.buildIndex(dr);
            this.TabelaPrecoDR.buildIndex(dr);
            this.ProdutoPrecoDR.buildIndex(dr);
            this.FuncionarioDR.buildIndex(dr);
        }
        /// <summary>
        /// Returns the select list of all ten columns, each qualified by alias when one is given.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Movimento__Ide, alias)},
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => Produto__Codigo, alias)},
                {SqlField.get(() => Tabela_Preco__Ide, alias)},
                {SqlField.get(() => Produto_Preco__Ide, alias)},
                {SqlField.get(() => Preco_Novo, alias)},
                {SqlField.get(() => Margem_Novo, alias)},
                {SqlField.get(() => Produto__Ide, alias)},
                {SqlField.get(() => Funcionario__Ide, alias)}
                ";
        }

        /// <summary>
        /// These child records are used by fillJoin and buildIndexJoin. Each one keeps the ordinals
        /// from its own last buildIndex call.
        /// </summary>
        public MovimentoCoreDR MovimentoDR = new MovimentoCoreDR();
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
        public TabelaPrecoCoreDR TabelaPrecoDR = new TabelaPrecoCoreDR();
        public ProdutoPrecoCoreDR ProdutoPrecoDR = new ProdutoPrecoCoreDR();
        public ProdutoCoreDR ProdutoRelacionadoDR = new ProdutoCoreDR();
        public FuncionarioCoreDR FuncionarioDR = new FuncionarioCoreDR();
    }
}
