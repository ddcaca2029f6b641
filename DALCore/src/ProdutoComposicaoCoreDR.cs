/*
 * Maps the ProdutoComposicao table to ProdutoComposicao entities. For writes it builds the column
 * list, the value placeholders, the update list and the typed SqlParameters; for reads it builds
 * the select list and turns reader rows into entities. Each int field named after a column holds
 * that column's position in a SqlDataReader. buildIndex or buildIndexJoin must set these positions
 * before fill or fillJoin reads a row. The write lists and the parameter array cover the same ten
 * columns in the same order, while Id is only selected and read.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class ProdutoComposicaoCoreDR : DataRecord<ProdutoComposicao>
    {
        public override string TABLE_NAME { get; } = "ProdutoComposicao";
        /// <summary>
        /// Pairs the table name with the alias ProdutoComposicaoCoreDR, the class's own name, for
        /// queries that refer to the table under an alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ProdutoComposicao AS ProdutoComposicaoCoreDR";

        /// <summary>
        /// These ints are not row values but reader column positions, stored by buildIndex and read
        /// by fill; the lambdas elsewhere pass the field itself rather than its value.
        /// </summary>
        public int Ide;
        public int Produto__Codigo;
        public int BaixarEstoque;
        public int AlterarComposicao;
        public int QtdeEstimada;
        public int DataAlteracao;
        public int TipoBaixaComposicao;
        /// <summary>
        /// Id is selected, indexed and read by fill, but it is left out of getParameters and every
        /// insert and update list, so writes through this record never set it.
        /// </summary>
        public int Id;
        public int Status;
        public int Tipo;
        public int Produto__Ide;
        public ProdutoInsumoCoreDR InsumoDR = new ProdutoInsumoCoreDR();
        /// <summary>
        /// Keeps its own reader positions, set in buildIndexJoin and used by fillJoin to read the
        /// related product from the same row.
        /// </summary>
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
        public ProdutoPrecoCoreDR ProdutoPrecoDR = new ProdutoPrecoCoreDR();
        /// <summary>
        /// The key condition matches on Ide alone, the guid column.
        /// </summary>
        public override string PK { get => SqlFilter.equalOnlyField(() => Ide); }
        /// <summary>
        /// Builds one parameter per written column, typed to match the entity value: Ide and
        /// Produto__Ide as guids, Produto__Codigo as varchar, the two flags as bits, QtdeEstimada
        /// as decimal and DataAlteracao as datetime. The names come from the same SqlFilter.get
        /// calls that allInsertValues uses, so adding a column means adding it here and in all
        /// three write lists.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoComposicao obj)
        {
            SqlParameter[] p = {
                        SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier ,obj.Ide),
                        SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo), System.Data.SqlDbType.VarChar ,obj.Produto__Codigo),
                        SqlDbParameter.create(SqlFilter.get(() => BaixarEstoque), System.Data.SqlDbType.Bit ,obj.BaixarEstoque),
                        SqlDbParameter.create(SqlFilter.get(() => AlterarComposicao), System.Data.SqlDbType.Bit ,obj.AlterarComposicao),
                        SqlDbParameter.create(SqlFilter.get(() => QtdeEstimada), System.Data.SqlDbType.Decimal ,obj.QtdeEstimada),
                        SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime ,obj.DataAlteracao),
                        SqlDbParameter.create(SqlFilter.get(() => TipoBaixaComposicao), System.Data.SqlDbType.Int ,obj.TipoBaixaComposicao),
                        SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int ,obj.Status),
                        SqlDbParameter.create(SqlFilter.get(() => Tipo), System.Data.SqlDbType.Int ,obj.Tipo),
                        SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), System.Data.SqlDbType.UniqueIdentifier ,obj.Produto__Ide),
                    };
            return p;
        }
        /// <summary>
        /// The order of this column list must match allInsertValues position by position; for
        /// example, the fifth column QtdeEstimada pairs with the fifth placeholder.
        /// </summary>
        public override string allInsert()
        {
            var sql = @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Produto__Codigo) + @",
                    " + SqlField.onlyField(() => BaixarEstoque) + @",
                    " + SqlField.onlyField(() => AlterarComposicao) + @",
                    " + SqlField.onlyField(() => QtdeEstimada) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => TipoBaixaComposicao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => Produto__Ide) + @"
                    ";
            return sql;
        }
        public override string allInsertValues()
        {
            var sql = @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Produto__Codigo) + @",
                    " + SqlFilter.get(() => BaixarEstoque) + @",
                    " + SqlFilter.get(() => AlterarComposicao) + @",
                    " + SqlFilter.get(() => QtdeEstimada) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => TipoBaixaComposicao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => Produto__Ide) + @"
                    ";
            return sql;
        }
        /// <summary>
        /// Assigns all ten written columns, including Ide, the key column, and leaves Id out as the
        /// other write lists do.
        /// </summary>
        public override string allUpdateValues()
        {
            var sql = @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => BaixarEstoque) + @",
                    " + SqlFilter.equalOnlyField(() => AlterarComposicao) + @",
                    " + SqlFilter.equalOnlyField(() => QtdeEstimada) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => TipoBaixaComposicao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Ide) + @"
                    ";
            return sql;
        }
        /// <summary>
        /// Reads each column at the position buildIndex stored. If buildIndex has not run, every
        /// position is still 0, so every getter reads the reader's first column.
        /// </summary>
        public override ProdutoComposicao fill(SqlDataReader dr)
        {
            var obj = new ProdutoComposicao();

            obj.Ide = dr.toGuid(Ide);
            obj.Produto__Codigo = dr.toString(Produto__Codigo);
            obj.BaixarEstoque = dr.toBool(BaixarEstoque);
            obj.AlterarComposicao = dr.toBool(AlterarComposicao);
            obj.QtdeEstimada = dr.toDecimal(QtdeEstimada);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.TipoBaixaComposicao = dr.toInt(TipoBaixaComposicao);
            obj.Id = dr.toInt(Id);
            obj.Status = dr.toInt(Status);
            obj.Tipo = dr.toInt(Tipo);
            obj.Produto__Ide = dr.toGuid(Produto__Ide);

            return obj;
        }
        public override ProdutoComposicao fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);

            // The product fields come from the same reader row, read through ProdutoDR's positions
            // rather than this record's.
            obj.Produto = ProdutoDR.fill(dr);

            return obj;
        }

        /// <summary>
        /// Looks up each column's position once per reader shape, passing the optional alias, so
        /// that fill can read rows by position. It overwrites this instance's fields, so one
        /// instance serves one reader shape at a time.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            BaixarEstoque = SqlFunction.getIndex(() => BaixarEstoque, dr, alias);
            AlterarComposicao = SqlFunction.getIndex(() => AlterarComposicao, dr, alias);
            QtdeEstimada = SqlFunction.getIndex(() => QtdeEstimada, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            TipoBaixaComposicao = SqlFunction.getIndex(() => TipoBaixaComposicao, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            // Indexes the product columns with no alias, whatever alias was given for this table.
            ProdutoDR.buildIndex(dr);
        }

        /// <summary>
        /// Select list of all eleven columns, Id included, with alias passed to each column. It
        /// must include every column that buildIndex looks up.
        /// </summary>
        public override string allFields(string alias = null)
        {
            var sql = @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Produto__Codigo, alias) + @",
                " + SqlField.get(() => BaixarEstoque, alias) + @",
                " + SqlField.get(() => AlterarComposicao, alias) + @",
                " + SqlField.get(() => QtdeEstimada, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => TipoBaixaComposicao, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => Produto__Ide, alias) + @"
                ";
            return sql;
        }

    }
    
}
