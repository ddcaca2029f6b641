/*
 * Maps a price history row out of joined Movimento and Movimento_Produto columns into a
 * ProdutoPrecoHistorico. allFields emits the eight columns, and buildIndex resolves each one's
 * index in an open SqlDataReader into the int fields. fill then reads the current row by those
 * indexes, so buildIndex must run first on the same reader. joinDefultMovimento supplies the join
 * that brings Movimento columns next to Movimento_Produto.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class ProdutoPrecoHistoricoDR : DataRecord<ProdutoPrecoHistorico>
    {
        /// <summary>
        /// Each int field holds a reader column index set by buildIndex, not data; until then it is
        /// 0, so fill would read index 0 for every value.
        /// </summary>
        public int Movimento__Ide;
        public int Movimento_Produto__Ide;
        public int Data;
        public int Preco;
        public int Filial;
        public int Sequencia;
        public int TipoOperacao;
        public int Qtde;

        public override string TABLE_NAME
        {
            get; 
        } = "ProdutoPrecoHistorico";
        public override string TABLE_ALIAS { get; } = "ProdutoPrecoHistorico AS ProdutoPrecoHistoricoDR";

        public override string PK => @SqlFilter.equalOnlyField(() => Data);

        /// <summary>
        /// The nested records serve only as sources of column names in the lambdas of allFields and
        /// buildIndex.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();

        public override SqlParameter[] getParameters(ProdutoPrecoHistorico obj)
        {
            throw new NotImplementedException();
        }

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Converts by the stored indexes: the price comes from Valor_Unit, the branch from
        /// Filial__Codigo, and the operation type is read as a string.
        /// </summary>
        public override ProdutoPrecoHistorico fill(SqlDataReader dr)
        {
            ProdutoPrecoHistorico obj = new ProdutoPrecoHistorico()
            {
                Movimento__Ide = dr.toGuid(Movimento__Ide),
                Movimento_Produto__Ide = dr.toGuid(Movimento_Produto__Ide),
                Data = dr.toDateTime(Data),
                Preco = dr.toDecimal(Preco),
                Filial = dr.toInt(Filial),
                Sequencia = dr.toInt(Sequencia),
                TipoOperacao = dr.toString(TipoOperacao),
                Qtde = dr.toDecimal(Qtde),
            };

            return obj;
        }

        public override ProdutoPrecoHistorico fillJoin(SqlDataReader dr)
        {
            // The join read adds nothing beyond fill, because this record has no child entities to
            // attach.
            ProdutoPrecoHistorico obj = fill(dr);

            return obj;
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Forwards the alias so joined queries resolve the same eight columns as a plain read.
            buildIndex(dr, alias);
        }

        public override string allFields(string alias = null)
        {
            // The column order here matches buildIndex, and every column comes from MovimentoDR or
            // Movimento_ProdutoDR, so the query must carry both tables.
            return "\r\n                " + @SqlField.get(() => MovimentoDR.Ide, alias) + ",\r\n                " +
                @SqlField.get(() => Movimento_ProdutoDR.Ide, alias) + ",\r\n                " +
                @SqlField.get(() => MovimentoDR.Data, alias) + ",\r\n                " +
                @SqlField.get(() => Movimento_ProdutoDR.Valor_Unit, alias) + ",\r\n                " +
                @SqlField.get(() => MovimentoDR.Filial__Codigo, alias) + ",\r\n                " +
                @SqlField.get(() => MovimentoDR.Sequencia, alias) + ",\r\n                " +
                @SqlField.get(() => MovimentoDR.Tipo_Operacao, alias) + ",\r\n                " +
                @SqlField.get(() => Movimento_ProdutoDR.Qtde, alias) + "\r\n                "
                ;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each index is resolved by the same member the column list uses; renaming one side
            // without the other makes getIndex miss the column.
            Movimento__Ide = SqlFunction.getIndex(() => MovimentoDR.Ide, dr, alias);
            Movimento_Produto__Ide = SqlFunction.getIndex(() => Movimento_ProdutoDR.Ide, dr, alias);
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Preco = SqlFunction.getIndex(() => Movimento_ProdutoDR.Valor_Unit, dr, alias);
            Filial = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            TipoOperacao = SqlFunction.getIndex(() => MovimentoDR.Tipo_Operacao, dr, alias);
            Qtde = SqlFunction.getIndex(() => Movimento_ProdutoDR.Qtde, dr, alias);
        }

        public string joinDefultMovimento()
        {
            // Left outer joins Movimento on Movimento_Produto.Movimento__Ide = Movimento.Ide; a
            // null join result becomes an empty string, so concatenating it is harmless.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, MovimentoDR.TABLE_ALIAS, () => Movimento_ProdutoDR.Movimento__Ide, () => MovimentoDR.Ide, Movimento_ProdutoDR.TABLE_ALIAS) ?? "";
        }
    }
}
