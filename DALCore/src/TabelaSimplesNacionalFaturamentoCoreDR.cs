/*
 * Maps TabelaSimplesNacionalFaturamento entities to and from a SQL table for the DataRecord base.
 * It covers nine columns on the read side and eight on the write side. buildIndex stores each
 * column's ordinal in the int field of the same name, and fill reads a row through those ordinals,
 * so a reader must be indexed before its rows are filled. getParameters, allInsert,
 * allInsertValues and allUpdateValues list the same eight columns in the same order. Id appears
 * only in allFields, buildIndex and fill, and the PK filter matches rows on Ide.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;
using System.Linq.Expressions;
using Util;
using Util.Extensions;
using System.Data;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// The int fields start at 0 and hold real column ordinals only after buildIndex has run on the
    /// current reader.
    /// </summary>
    public class TabelaSimplesNacionalFaturamentoCoreDR : DataRecord<TabelaSimplesNacionalFaturamento>
    {
        //Build index
        public int Ide;
        /// <summary>
        /// Id is never sent as a parameter or named in the insert or update lists, so writes
        /// through this class leave that column alone.
        /// </summary>
        public int Id;
        public int Data;
        public int Filial__Codigo;
        public int FaturamentoProduto;
        public int FaturamentoServico;
        public int FaturamentoTotal;
        public int DataAlteracao;
        public int Status;

        //Filter PK
        public override string PK
        {
            get
            {
                // The key filter compares Ide, which getParameters sends as a UniqueIdentifier.
                return SqlFilter.equalOnlyField(() => Ide);
            }
        }
        /// <summary>
        /// The three revenue amounts are sent as Decimal, matching the toDecimal reads in fill, and
        /// Filial__Codigo is sent as Int. Parameter names come from the same SqlFilter.get calls
        /// that allInsertValues uses, so the placeholders and parameters match.
        /// </summary>
        public override SqlParameter[] getParameters(TabelaSimplesNacionalFaturamento obj)
        {
            //Input
            SqlParameter[] parameters = {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => FaturamentoProduto), SqlDbType.Decimal, obj.FaturamentoProduto),
                SqlDbParameter.create(SqlFilter.get(() => FaturamentoServico), SqlDbType.Decimal, obj.FaturamentoServico),
                SqlDbParameter.create(SqlFilter.get(() => FaturamentoTotal), SqlDbType.Decimal, obj.FaturamentoTotal),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
            };
            return parameters;
        }
        /// <summary>
        /// Column list for an INSERT, paired by position with allInsertValues. For example, the
        /// fourth column, FaturamentoProduto, takes the fourth placeholder, so both lists must
        /// change together.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Data) + @",
                    " + SqlField.onlyField(() => Filial__Codigo) + @",
                    " + SqlField.onlyField(() => FaturamentoProduto) + @",
                    " + SqlField.onlyField(() => FaturamentoServico) + @",
                    " + SqlField.onlyField(() => FaturamentoTotal) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Data) + @",
                    " + SqlFilter.get(() => Filial__Codigo) + @",
                    " + SqlFilter.get(() => FaturamentoProduto) + @",
                    " + SqlFilter.get(() => FaturamentoServico) + @",
                    " + SqlFilter.get(() => FaturamentoTotal) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }
        /// <summary>
        /// SET list for an UPDATE. It assigns Ide from its own parameter, the same value the PK
        /// filter compares, and every other written column follows.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Data) + @",
                    " + SqlFilter.equalOnlyField(() => Filial__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => FaturamentoProduto) + @",
                    " + SqlFilter.equalOnlyField(() => FaturamentoServico) + @",
                    " + SqlFilter.equalOnlyField(() => FaturamentoTotal) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Reads one row through the stored ordinals. Calling this before buildIndex would read
        /// each value from column 0.
        /// </summary>
        public override TabelaSimplesNacionalFaturamento fill(SqlDataReader dr)
        {
            TabelaSimplesNacionalFaturamento objreturn = new TabelaSimplesNacionalFaturamento();
            objreturn.Ide = dr.toGuid(Ide);
            objreturn.Id = dr.toInt(Id);
            objreturn.Data = dr.toDateTime(Data);
            objreturn.Filial__Codigo = dr.toInt(Filial__Codigo);
            objreturn.FaturamentoProduto = dr.toDecimal(FaturamentoProduto);
            objreturn.FaturamentoServico = dr.toDecimal(FaturamentoServico);
            objreturn.FaturamentoTotal = dr.toDecimal(FaturamentoTotal);
            objreturn.DataAlteracao = dr.toDateTime(DataAlteracao);
            objreturn.Status = dr.toInt(Status);
            return objreturn;
        }
        /// <summary>
        /// There are no joined tables to read, so the join path returns the plain fill result.
        /// </summary>
        public override TabelaSimplesNacionalFaturamento fillJoin(SqlDataReader dr)
        {
            TabelaSimplesNacionalFaturamento objreturn = fill(dr);
            return objreturn;
        }
        /// <summary>
        /// Resolves each column's ordinal with the given alias. The alias should match the one
        /// passed to allFields for the same query.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            FaturamentoProduto = SqlFunction.getIndex(() => FaturamentoProduto, dr, alias);
            FaturamentoServico = SqlFunction.getIndex(() => FaturamentoServico, dr, alias);
            FaturamentoTotal = SqlFunction.getIndex(() => FaturamentoTotal, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
        }

        /// <summary>
        /// This SELECT list includes Id, which fill reads even though no write path sets it.
        /// </summary>
        public override string allFields(string alias = null)
        {
            //Tem que ser todos os campos da tabela
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Data, alias) + @",
                " + SqlField.get(() => Filial__Codigo, alias) + @",
                " + SqlField.get(() => FaturamentoProduto, alias) + @",
                " + SqlField.get(() => FaturamentoServico, alias) + @",
                " + SqlField.get(() => FaturamentoTotal, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }

        public override string TABLE_NAME { get; } = "TabelaSimplesNacionalFaturamento";
        /// <summary>
        /// The table is aliased with the class name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "TabelaSimplesNacionalFaturamento AS TabelaSimplesNacionalFaturamentoCoreDR";
    }
}
