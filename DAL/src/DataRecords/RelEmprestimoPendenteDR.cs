/*
 * Maps a read-only report of pending loan quantities per product from a query that joins
 * Movimento, Movimento_Produto, Cli_For, Produto and the product grade with its color and size.
 * Callers put selectFields and joinFields into the SQL text. They then call buildIndexJoin once on
 * the reader, and after that fillJoin once per row. The report's own values are read through
 * column positions held by the nested child records, so those children's indexes must be built
 * before fill runs. The insert, update and parameter members list the four report columns under
 * their own names.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;
using Entity;
using DALCore.Databases;

namespace DAL.DataRecords
{
    public class RelEmprestimoPendenteDR : DataRecord<RelEmprestimoPendente>
    {
        /// <summary>
        /// These hold reader column positions, not values. They are set by buildIndex and named in
        /// the SQL helpers through lambda expressions.
        /// </summary>
        public int Sequencia, CodigoProduto, DescricaoProduto, TotalPendente;

        /// <summary>
        /// The child records are shared by selectFields, joinFields, buildIndexJoin and fillJoin,
        /// so each one's indexes match the columns that its own allFields puts in the select list.
        /// </summary>
        public Cli_ForDR ClienteEmprestimoDR = new Cli_ForDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();

        /// <summary>
        /// Sequencia is the key, and it is rendered as an equality filter on that field alone.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => Sequencia);
        /// <summary>
        /// Returns one parameter for each report column, in the same order as allInsertValues names
        /// them.
        /// </summary>
        public override SqlParameter[] getParameters(RelEmprestimoPendente obj)
        {
            SqlParameter[] p = {
            SqlDbParameter.create(SqlFilter.get<int>(() => Sequencia), System.Data.SqlDbType.Int, obj.Sequencia),
            SqlDbParameter.create(SqlFilter.get<int>(() => CodigoProduto), System.Data.SqlDbType.VarChar, obj.CodigoProduto),
            SqlDbParameter.create(SqlFilter.get<int>(() => DescricaoProduto), System.Data.SqlDbType.VarChar, obj.DescricaoProduto),
            SqlDbParameter.create(SqlFilter.get<int>(() => TotalPendente), System.Data.SqlDbType.Decimal, obj.TotalPendente)};
            return p;
        }

        public override string TABLE_NAME { get; } = "RelEmprestimoPendente";
        /// <summary>
        /// The alias suffix "DR" keeps this table's qualified column names apart from the joined
        /// tables.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "RelEmprestimoPendente AS RelEmprestimoPendenteDR";
        /// <summary>
        /// This is the bare column list for an INSERT, and its order must match allInsertValues and
        /// getParameters.
        /// </summary>
        public override string allInsert()
        {
            return "\r\n                    " + SqlField.onlyField<int>(() => Sequencia) + ",\r\n                    " + SqlField.onlyField<int>(() => CodigoProduto) + ",\r\n                    " + SqlField.onlyField<int>(() => DescricaoProduto) + ",\r\n                    " + SqlField.onlyField<int>(() => TotalPendente) + "\r\n                    ";
        }
        public override string allInsertValues()
        {
            return "\r\n                    " + SqlFilter.get<int>(() => Sequencia) + ",\r\n                    " + SqlFilter.get<int>(() => CodigoProduto) + ",\r\n                    " + SqlFilter.get<int>(() => DescricaoProduto) + ",\r\n                    " + SqlFilter.get<int>(() => TotalPendente) + "\r\n                    ";
        }
        /// <summary>
        /// Renders "column = parameter" pairs, joined by commas, for an UPDATE SET clause.
        /// </summary>
        public override string allUpdateValues()
        {
            return "\r\n                    " + SqlFilter.equalOnlyField<int>(() => Sequencia) + ",\r\n                    " + SqlFilter.equalOnlyField<int>(() => CodigoProduto) + ",\r\n                    " + SqlFilter.equalOnlyField<int>(() => DescricaoProduto) + ",\r\n                    " + SqlFilter.equalOnlyField<int>(() => TotalPendente) + "\r\n                    ";
        }

        /// <summary>
        /// The values are read through MovimentoDR, ProdutoDR and MovimentoProdutoDR column
        /// positions rather than this class's own fields. Calling fill without first building those
        /// child indexes reads the wrong columns.
        /// </summary>
        public override RelEmprestimoPendente fill(SqlDataReader dr)
        {
            RelEmprestimoPendente obj = new RelEmprestimoPendente();
            obj.Sequencia = dr.toInt(MovimentoDR.Sequencia);
            obj.CodigoProduto = dr.toString(ProdutoDR.Codigo);
            obj.DescricaoProduto = dr.toString(ProdutoDR.Nome);
            obj.TotalPendente = dr.toDecimal(MovimentoProdutoDR.EmprestimoTotalPendente);
            return obj;
        }

        /// <summary>
        /// Starts from fill and then attaches the client, movement and product-line entities read
        /// from the same row.
        /// </summary>
        public override RelEmprestimoPendente fillJoin(SqlDataReader dr)
        {
            RelEmprestimoPendente obj = this.fill(dr);
            obj.ClienteEmprestimo = ClienteEmprestimoDR.fill(dr);
            obj.Movimento = MovimentoDR.fill(dr);
            obj.MovimentoProduto = MovimentoProdutoDR.fill(dr);
            // Produto is assigned only after MovimentoProduto has been created on the line above,
            // because it hangs off that object.
            obj.MovimentoProduto.Produto = this.ProdutoDR.fillJoinGrade(dr);
            return obj;
        }

        /// <summary>
        /// Each position is looked up from a child record's member expression, so the report fields
        /// resolve to the joined tables' columns, passing through the optional alias.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Sequencia = SqlFunction.getIndex<int>(() => MovimentoDR.Sequencia, dr, alias);
            CodigoProduto = SqlFunction.getIndex<int>(() => ProdutoDR.Codigo, dr, alias);
            DescricaoProduto = SqlFunction.getIndex<int>(() => ProdutoDR.Nome, dr, alias);
            TotalPendente = SqlFunction.getIndex<int>(() => MovimentoProdutoDR.EmprestimoTotalPendente, dr, alias);
        }

        /// <summary>
        /// The child indexes are built without an alias, matching selectFields, which also selects
        /// their fields unaliased.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ClienteEmprestimoDR.buildIndex(dr);
            this.MovimentoDR.buildIndex(dr);
            this.MovimentoProdutoDR.buildIndex(dr);
            this.ProdutoDR.buildIndexJoinGrade(dr);
        }

        /// <summary>
        /// Lists the four report columns, each qualified by the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get<int>(() => Sequencia, alias) + @",
                " + SqlField.get<int>(() => CodigoProduto, alias) + @",
                " + SqlField.get<int>(() => DescricaoProduto, alias) + @",
                " + SqlField.get<int>(() => TotalPendente, alias) + @"
                ";
        }

        /// <summary>
        /// Produces the SELECT column list. Its order is irrelevant to reading, because the columns
        /// are located by the indexes from buildIndexJoin.
        /// </summary>
        public string selectFields()
        {
            return @"
                                          " + MovimentoDR.allFields() + @", 
                                          " + ClienteEmprestimoDR.allFields() + @", 
                                          " + MovimentoProdutoDR.allFields() + @", 
                                          " + ProdutoDR.selectJoinGrade() + @"
                                          ";
        }

        /// <summary>
        /// Movimento is the base table, passed only in the first join. Every later join attaches to
        /// tables already present. Because all joins are inner, a movement line that lacks a
        /// matching client, product, grade, color or size does not appear in the result.
        /// </summary>
        public string joinFields()
        {
            return @"
                                        " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, MovimentoProdutoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Movimento__Ide, () => MovimentoDR.Ide, MovimentoDR.TABLE_ALIAS) + @"
                                        " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, ClienteEmprestimoDR.TABLE_ALIAS, () => MovimentoDR.Cli_For__Ide, () => ClienteEmprestimoDR.Ide, "") + @"                         
                                        " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Produto__Codigo, () => ProdutoDR.Codigo, "") + @"
                                        " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ProdutoGradeDR.TABLE_ALIAS, () => MovimentoProdutoDR.Produto__Codigo_Grade, () => ProdutoDR.ProdutoGradeDR.Codigo, "") + @"
                                        " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ProdutoGradeDR.CorDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Cor__Codigo, () => ProdutoDR.ProdutoGradeDR.CorDR.Codigo, "") + @"
                                        " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Tamanho__Codigo, () => ProdutoDR.ProdutoGradeDR.TamanhoDR.Codigo, "") + @"
                                        ";
        }
    }
}
