/*
 * Maps the ProdutoPreco entity to and from SQL Server rows. The int fields do not hold data: each
 * holds the reader ordinal of the column with the same name, filled in by buildIndex. fill and
 * fillJoin then read a row through those ordinals. The string builders (allInsert,
 * allInsertValues, allUpdateValues, allFields) and getParameters produce matching column lists and
 * parameters for the base DataRecord to assemble statements. buildIndex (or buildIndexJoin) must
 * run against a reader's columns before fill (or fillJoin) is called on that reader.
 */
using System;
using Entity;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using DALCore.Databases;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// One instance holds the ordinals for one reader layout, so an instance that has indexed one
    /// query's reader should not be reused for a reader whose columns are in a different order
    /// until buildIndex runs again.
    /// </summary>
    public class ProdutoPrecoCoreDR : DataRecord<ProdutoPreco>
    {
        #region Fields
        /// <summary>
        /// Each field is passed to the Sql helpers as a lambda such as () =&gt; Ide rather than by
        /// value, so the helpers work from the member itself and not from its stored ordinal.
        /// </summary>
        public int Ide;
        public int Produto__Codigo;
        public int TabelaPreco__Ide;
        public int Preco;
        public int Margem;
        public int DataAlteracao;
        public int CustoBase;
        public int Icms;
        /// <summary>
        /// The field is IcmsST, while the entity property is IcmsSt. The field name is what goes
        /// through the lambdas.
        /// </summary>
        public int IcmsST;
        public int Ipi;
        public int Frete;
        public int Seguro;
        public int Outros;
        public int Markup;
        public int Desconto;
        public int Comissao;
        public int CustoOperacional;
        public int Status;
        /// <summary>
        /// Id appears only in fill, buildIndex and allFields. It is read back from queries but is
        /// never part of the insert or update lists or the parameters.
        /// </summary>
        public int Id;
        public int IdMercos;
        public int Produto__Ide;
        public int AlteradoPor__Ide;
        #endregion

        #region PK
        /// <summary>
        /// Built from Ide alone, so Ide is the single column that identifies a row here.
        /// </summary>
        public override string PK { get => SqlFilter.equalOnlyField(() => Ide); }
        #endregion

        #region SqlParameters
        /// <summary>
        /// Returns 21 parameters, one per column in allInsert, with Id left out. The name for each
        /// parameter comes from SqlFilter.get on the field, the same call allInsertValues uses, so
        /// the placeholders and the parameter names line up.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoPreco obj)
        {
            // The SqlDbType for each entry must match the entity value, for example
            // UniqueIdentifier for the Guid keys, VarChar for Produto__Codigo and Decimal for the
            // monetary and percentage columns. If a type is changed here, change fill's reader
            // conversion for the same column to match.
            var p = new[] {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo), SqlDbType.VarChar, obj.Produto__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => TabelaPreco__Ide), SqlDbType.UniqueIdentifier, obj.TabelaPreco__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Preco), SqlDbType.Decimal, obj.Preco),
                SqlDbParameter.create(SqlFilter.get(() => Margem), SqlDbType.Decimal, obj.Margem),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => CustoBase), SqlDbType.Decimal, obj.CustoBase),
                SqlDbParameter.create(SqlFilter.get(() => Icms), SqlDbType.Decimal, obj.Icms),
                SqlDbParameter.create(SqlFilter.get(() => IcmsST), SqlDbType.Decimal, obj.IcmsSt),
                SqlDbParameter.create(SqlFilter.get(() => Ipi), SqlDbType.Decimal, obj.Ipi),
                SqlDbParameter.create(SqlFilter.get(() => Frete), SqlDbType.Decimal, obj.Frete),
                SqlDbParameter.create(SqlFilter.get(() => Seguro), SqlDbType.Decimal, obj.Seguro),
                SqlDbParameter.create(SqlFilter.get(() => Outros), SqlDbType.Decimal, obj.Outros),
                SqlDbParameter.create(SqlFilter.get(() => Markup), SqlDbType.Decimal, obj.Markup),
                SqlDbParameter.create(SqlFilter.get(() => Desconto), SqlDbType.Decimal, obj.Desconto),
                SqlDbParameter.create(SqlFilter.get(() => Comissao), SqlDbType.Decimal, obj.Comissao),
                SqlDbParameter.create(SqlFilter.get(() => CustoOperacional), SqlDbType.Decimal, obj.CustoOperacional),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => IdMercos), SqlDbType.Int, obj.IdMercos),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                SqlDbParameter.create(SqlFilter.get(() => AlteradoPor__Ide), SqlDbType.UniqueIdentifier, obj.AlteradoPor__Ide),
            };

            return p;
        }
        #endregion

        #region Querys

        #region allInsert
        /// <summary>
        /// Lists the insert target columns. Their order must stay identical to allInsertValues,
        /// because SQL pairs the column list with the VALUES list by position. Adding a column
        /// means adding it to this list, allInsertValues, allUpdateValues, getParameters, fill,
        /// buildIndex and allFields.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Produto__Codigo) + @",
                    " + SqlField.onlyField(() => TabelaPreco__Ide) + @",
                    " + SqlField.onlyField(() => Preco) + @",
                    " + SqlField.onlyField(() => Margem) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => CustoBase) + @",
                    " + SqlField.onlyField(() => Icms) + @",
                    " + SqlField.onlyField(() => IcmsST) + @",
                    " + SqlField.onlyField(() => Ipi) + @",
                    " + SqlField.onlyField(() => Frete) + @",
                    " + SqlField.onlyField(() => Seguro) + @",
                    " + SqlField.onlyField(() => Outros) + @",
                    " + SqlField.onlyField(() => Markup) + @",
                    " + SqlField.onlyField(() => Desconto) + @",
                    " + SqlField.onlyField(() => Comissao) + @",
                    " + SqlField.onlyField(() => CustoOperacional) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => IdMercos) + @",
                    " + SqlField.onlyField(() => Produto__Ide) + @",
                    " + SqlField.onlyField(() => AlteradoPor__Ide) + @"
                    ";
        }

        /// <summary>
        /// Produces one placeholder per column, in the same order as allInsert, using the same
        /// SqlFilter.get names that getParameters gives its parameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Produto__Codigo) + @",
                    " + SqlFilter.get(() => TabelaPreco__Ide) + @",
                    " + SqlFilter.get(() => Preco) + @",
                    " + SqlFilter.get(() => Margem) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => CustoBase) + @",
                    " + SqlFilter.get(() => Icms) + @",
                    " + SqlFilter.get(() => IcmsST) + @",
                    " + SqlFilter.get(() => Ipi) + @",
                    " + SqlFilter.get(() => Frete) + @",
                    " + SqlFilter.get(() => Seguro) + @",
                    " + SqlFilter.get(() => Outros) + @",
                    " + SqlFilter.get(() => Markup) + @",
                    " + SqlFilter.get(() => Desconto) + @",
                    " + SqlFilter.get(() => Comissao) + @",
                    " + SqlFilter.get(() => CustoOperacional) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => IdMercos) + @",
                    " + SqlFilter.get(() => Produto__Ide) + @",
                    " + SqlFilter.get(() => AlteradoPor__Ide) + @"
                    ";
        }
        #endregion

        #region allUpdateValues
        /// <summary>
        /// Produces a column-equals-placeholder item for each of the 21 columns, including Ide. An
        /// update therefore also writes the key column with the value it is matched on.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => TabelaPreco__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Preco) + @",
                    " + SqlFilter.equalOnlyField(() => Margem) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => CustoBase) + @",
                    " + SqlFilter.equalOnlyField(() => Icms) + @",
                    " + SqlFilter.equalOnlyField(() => IcmsST) + @",
                    " + SqlFilter.equalOnlyField(() => Ipi) + @",
                    " + SqlFilter.equalOnlyField(() => Frete) + @",
                    " + SqlFilter.equalOnlyField(() => Seguro) + @",
                    " + SqlFilter.equalOnlyField(() => Outros) + @",
                    " + SqlFilter.equalOnlyField(() => Markup) + @",
                    " + SqlFilter.equalOnlyField(() => Desconto) + @",
                    " + SqlFilter.equalOnlyField(() => Comissao) + @",
                    " + SqlFilter.equalOnlyField(() => CustoOperacional) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => IdMercos) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => AlteradoPor__Ide) + @"
                    ";
        }
        #endregion
        #endregion

        #region Methods

        #region Fill
        /// <summary>
        /// Reads each column through the ordinal stored by buildIndex, not by name, using the
        /// reader extension for that column's type. The conversions follow the entity types: Guid,
        /// string, decimal, DateTime and int.
        /// </summary>
        public override ProdutoPreco fill(SqlDataReader dr)
        {
            var obj = new ProdutoPreco();
            obj.Ide = dr.toGuid(Ide);
            obj.Produto__Codigo = dr.toString(Produto__Codigo);
            obj.TabelaPreco__Ide = dr.toGuid(TabelaPreco__Ide);
            obj.Preco = dr.toDecimal(Preco);
            obj.Margem = dr.toDecimal(Margem);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.CustoBase = dr.toDecimal(CustoBase);
            obj.Icms = dr.toDecimal(Icms);
            obj.IcmsSt = dr.toDecimal(IcmsST);
            obj.Ipi = dr.toDecimal(Ipi);
            obj.Frete = dr.toDecimal(Frete);
            obj.Seguro = dr.toDecimal(Seguro);
            obj.Outros = dr.toDecimal(Outros);
            obj.Markup = dr.toDecimal(Markup);
            obj.Desconto = dr.toDecimal(Desconto);
            obj.Comissao = dr.toDecimal(Comissao);
            obj.CustoOperacional = dr.toDecimal(CustoOperacional);
            obj.Status = dr.toInt(Status);
            // Id is read here even though no parameter writes it. This only works if the query
            // selected Id, as allFields does.
            obj.Id = dr.toInt(Id);
            obj.IdMercos = dr.toInt(IdMercos);
            obj.Produto__Ide = dr.toGuid(Produto__Ide);
            obj.AlteradoPor__Ide = dr.toGuid(AlteradoPor__Ide);
            return obj;
        }
        #endregion

        #region FillJoin
        /// <summary>
        /// Builds the ProdutoPreco from its own columns, then the joined TabelaPreco from the same
        /// row through the nested record. The row must come from a query whose columns were indexed
        /// by buildIndexJoin.
        /// </summary>
        public override ProdutoPreco fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            // TabelaPrecoDR reads through its own ordinals. Those are set only by buildIndexJoin,
            // not by buildIndex.
            obj.TabelaPreco = TabelaPrecoDR.fill(dr);
            return obj;
        }
        #endregion

        #region BuildIndex
        /// <summary>
        /// Stores, in each field, the position of the matching column in the reader, resolved
        /// through SqlFunction.getIndex. The alias is passed along so columns selected under a
        /// table alias can be found.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            TabelaPreco__Ide = SqlFunction.getIndex(() => TabelaPreco__Ide, dr, alias);
            Preco = SqlFunction.getIndex(() => Preco, dr, alias);
            Margem = SqlFunction.getIndex(() => Margem, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            CustoBase = SqlFunction.getIndex(() => CustoBase, dr, alias);
            Icms = SqlFunction.getIndex(() => Icms, dr, alias);
            IcmsST = SqlFunction.getIndex(() => IcmsST, dr, alias);
            Ipi = SqlFunction.getIndex(() => Ipi, dr, alias);
            Frete = SqlFunction.getIndex(() => Frete, dr, alias);
            Seguro = SqlFunction.getIndex(() => Seguro, dr, alias);
            Outros = SqlFunction.getIndex(() => Outros, dr, alias);
            Markup = SqlFunction.getIndex(() => Markup, dr, alias);
            Desconto = SqlFunction.getIndex(() => Desconto, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
            CustoOperacional = SqlFunction.getIndex(() => CustoOperacional, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            // Unlike the insert and update lists, the index covers Id, so fill can read it.
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
            AlteradoPor__Ide = SqlFunction.getIndex(() => AlteradoPor__Ide, dr, alias);
        }
        #endregion

        #region BuildIndexJoin
        /// <summary>
        /// Indexes this table's columns with the given alias first, then the joined price table's
        /// columns. The joined table's buildIndex is called with no alias, so its columns are
        /// resolved with its default.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            TabelaPrecoDR.buildIndex(dr);
        }
        #endregion

        #region AllFields
        /// <summary>
        /// Builds the select list of 22 columns, Id included, each qualified by the optional alias
        /// through SqlField.get. This is the list that buildIndex and fill expect a query to
        /// return.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Produto__Codigo, alias) + @",
                " + SqlField.get(() => TabelaPreco__Ide, alias) + @",
                " + SqlField.get(() => Preco, alias) + @",
                " + SqlField.get(() => Margem, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => CustoBase, alias) + @",
                " + SqlField.get(() => Icms, alias) + @",
                " + SqlField.get(() => IcmsST, alias) + @",
                " + SqlField.get(() => Ipi, alias) + @",
                " + SqlField.get(() => Frete, alias) + @",
                " + SqlField.get(() => Seguro, alias) + @",
                " + SqlField.get(() => Outros, alias) + @",
                " + SqlField.get(() => Markup, alias) + @",
                " + SqlField.get(() => Desconto, alias) + @",
                " + SqlField.get(() => Comissao, alias) + @",
                " + SqlField.get(() => CustoOperacional, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => IdMercos, alias) + @",
                " + SqlField.get(() => Produto__Ide, alias) + @",
                " + SqlField.get(() => AlteradoPor__Ide, alias) + @"
                ";
        }
        #endregion
        #endregion

        #region Contrutor
        /// <summary>
        /// Has no setup of its own. The nested TabelaPrecoDR is created by its field initializer.
        /// </summary>
        public ProdutoPrecoCoreDR() : base()
        {

        }
        #endregion

        #region Tables
        /// <summary>
        /// A separate record instance owned by this one. Its ordinals belong only to the joins this
        /// record runs, so fillJoin and buildIndexJoin rely on this same instance.
        /// </summary>
        public TabelaPrecoCoreDR TabelaPrecoDR = new TabelaPrecoCoreDR();
        #endregion

        #region TABLE_NAME | TABLE_ALIAS
        /// <summary>
        /// The bare table name, for statements that need no alias such as insert and update
        /// targets.
        /// </summary>
        public override string TABLE_NAME { get; } = "ProdutoPreco";
        /// <summary>
        /// Aliases the table as ProdutoPrecoCoreDR, the class name. Any alias passed to allFields
        /// or buildIndex for this table has to match this text for qualified column names to
        /// resolve.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ProdutoPreco AS ProdutoPrecoCoreDR";
        #endregion
    }
}
