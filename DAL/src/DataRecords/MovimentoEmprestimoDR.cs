/*
 * Builds SQL fragments around MovimentoEmprestimo and reads the result rows back into entities and
 * wrappers. Each result shape comes as a set. A select list is paired with the joins it needs and,
 * for two shapes, a group list. A buildIndex method stores each column's reader position in the
 * matching field of this record or of a child record. A fill method then reads the row through
 * those stored positions. The buildIndex method must run on a reader before its fill method, and
 * both must use the aliases that the select and join text use, since the alias is passed along
 * with each position lookup.
 */
using DALCore;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using Util.Extensions;
using Util;

namespace DAL.DataRecords
{
    public class MovimentoEmprestimoDR : MovimentoEmprestimoCoreDR
    {
        /// <summary>
        /// Reads one row shaped by selectToAcertoView through the positions that
        /// buildIndexJoinToAcertoView stored, so that method must run first on the same reader. It
        /// fills the four own columns. From the joined Devolucao and Venda movements it fills only
        /// the sequence and Cli_For name, and from the Medicao movement only the Cli_For name. No
        /// other member of those nested objects is set here.
        /// </summary>
        public MovimentoEmprestimo fillJoinToAcertoView(SqlDataReader dr)
        {
            var result = new MovimentoEmprestimo();


            result.Ide = dr.toGuid(Ide);
            result.DataAcerto = dr.toDateTime(DataAcerto);
            result.Sequencia = dr.toInt(Sequencia);
            result.Tipo = dr.toInt(Tipo);
            result.MovimentoDevolvido.Sequencia = dr.toInt(MovimentoDevolucaoDR.Sequencia);
            result.MovimentoDevolvido.Cli_For.Nome = dr.toString(MovimentoDevolucaoDR.Cli_ForDR.Nome);
            result.MovimentoVenda.Sequencia = dr.toInt(MovimentoVendaDR.Sequencia);
            result.MovimentoVenda.Cli_For.Nome = dr.toString(MovimentoVendaDR.Cli_ForDR.Nome);
            result.MovimentoMedicao.Cli_For.Nome = dr.toString(MovimentoMedicaoDR.Cli_ForDR.Nome);

            return result;
        }

        /// <summary>
        /// Stores reader positions for the nine columns of selectToAcertoView. The own columns use
        /// the caller's alias. The joined movements and their Cli_For names are always looked up
        /// under the fixed aliases Devolucao, Venda and Medicao, which must stay identical to the
        /// ones in selectToAcertoView and joinToAcertoView.
        /// </summary>
        public void buildIndexJoinToAcertoView(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            DataAcerto = SqlFunction.getIndex(() => DataAcerto, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            MovimentoDevolucaoDR.Sequencia = SqlFunction.getIndex(() => MovimentoDevolucaoDR.Sequencia, dr, "Devolucao");
            MovimentoDevolucaoDR.Cli_ForDR.Nome = SqlFunction.getIndex(() => MovimentoDevolucaoDR.Cli_ForDR.Nome, dr, "Devolucao");
            MovimentoVendaDR.Sequencia  = SqlFunction.getIndex(() => MovimentoVendaDR.Sequencia, dr, "Venda");
            MovimentoVendaDR.Cli_ForDR.Nome  = SqlFunction.getIndex(() => MovimentoVendaDR.Cli_ForDR.Nome, dr, "Venda");
            MovimentoMedicaoDR.Cli_ForDR.Nome = SqlFunction.getIndex(() => MovimentoMedicaoDR.Cli_ForDR.Nome, dr, "Medicao");

}

        /// <summary>
        /// Select list for the Acerto view: Ide, DataAcerto, Sequencia and Tipo of this table, plus
        /// the Devolucao and Venda sequence and client name and the Medicao client name, each under
        /// its fixed alias. A column added here must also be added, under the same alias, to
        /// groupToAcertoView, buildIndexJoinToAcertoView and fillJoinToAcertoView.
        /// </summary>
        public string selectToAcertoView() =>
           $@"
                                                {SqlField.get(() => Ide)}, 
                                                {SqlField.get(() => DataAcerto)}, 
                                                {SqlField.get(() => Sequencia)},
                                                {SqlField.get(() => Tipo)},
                                                {SqlField.get(() => MovimentoDevolucaoDR.Sequencia, "Devolucao")}, 
                                                {SqlField.get(() => MovimentoDevolucaoDR.Cli_ForDR.Nome, "Devolucao")}, 
                                                {SqlField.get(() => MovimentoVendaDR.Sequencia, "Venda")},
                                                {SqlField.get(() => MovimentoVendaDR.Cli_ForDR.Nome, "Venda")},
                                                {SqlField.get(() => MovimentoMedicaoDR.Cli_ForDR.Nome, "Medicao")}
                                                ";
        /// <summary>
        /// The order matters: each join refers to an alias brought in by an earlier one. The client
        /// joins are inner joins on the client of the settled product's movement, not of the
        /// return, sale or measurement movement, so a missing one of those does not drop the row.
        /// </summary>
        public string joinToAcertoView() =>
            $@"
                                              {join(TIPO_JOIN.INNER_JOIN, MovimentoEmprestimoAcertoDR.TABLE_ALIAS, () => Ide, () => MovimentoEmprestimoAcertoDR.MovimentoEmprestimo__Ide, TABLE_ALIAS)}
                                              {join(TIPO_JOIN.INNER_JOIN, MovimentoProdutoDR.TABLE_ALIAS, () => MovimentoEmprestimoAcertoDR.MovimentoProduto__Ide, () => MovimentoEmprestimoAcertoDR.MovimentoProdutoDR.Ide)}
                                              {join(TIPO_JOIN.INNER_JOIN, MovimentoEmprestimoAcertoDR.MovimentoDR.TABLE_ALIAS, () => MovimentoEmprestimoAcertoDR.MovimentoProdutoDR.Movimento__Ide, () => MovimentoEmprestimoAcertoDR.MovimentoDR.Ide)}
                                              {join(TIPO_JOIN.LEFT_JOIN, MovimentoDevolucaoDR.TABLE_ALIAS, () => MovimentoDevolvido__Ide, () => MovimentoDevolucaoDR.Ide, alias: "Devolucao")}
                                              {join(TIPO_JOIN.INNER_JOIN, MovimentoDevolucaoDR.Cli_ForDR.TABLE_ALIAS, () => MovimentoDevolucaoDR.Cli_For__Ide, () => MovimentoDevolucaoDR.Cli_ForDR.Ide, alias: "Devolucao")}
                                              {join(TIPO_JOIN.LEFT_JOIN, MovimentoVendaDR.TABLE_ALIAS, () => MovimentoVenda__Ide, () => MovimentoVendaDR.Ide, alias: "Venda")}
                                              {join(TIPO_JOIN.INNER_JOIN, MovimentoVendaDR.Cli_ForDR.TABLE_ALIAS, () => MovimentoVendaDR.Cli_For__Ide, () => MovimentoVendaDR.Cli_ForDR.Ide, alias: "Venda")}
                                              {join(TIPO_JOIN.LEFT_JOIN, MovimentoMedicaoDR.TABLE_ALIAS, () => MedicaoItemDR.Movimento_ProdutoDR.Movimento__Ide, () => MovimentoMedicaoDR.Ide, alias: "Medicao")}
                                              {join(TIPO_JOIN.INNER_JOIN, MovimentoMedicaoDR.Cli_ForDR.TABLE_ALIAS, () => MovimentoMedicaoDR.Cli_For__Ide, () => MovimentoMedicaoDR.Cli_ForDR.Ide, alias: "Medicao")}
                                              ";
        /// <summary>
        /// Repeats the nine selected columns, qualified by table, so a query grouping by this list
        /// can still select all of them; SQL Server rejects a selected column that is neither
        /// grouped nor aggregated. Only the own columns follow the alias argument, while the joined
        /// ones keep Devolucao, Venda and Medicao.
        /// </summary>
        public string groupToAcertoView(string alias = null) =>
            $@"
                                                                  {SqlField.tableAndField(() => Ide, alias)},
                                                                  {SqlField.tableAndField(() => DataAcerto, alias)},
                                                                  {SqlField.tableAndField(() => Sequencia, alias)},
                                                                  {SqlField.tableAndField(() => Tipo, alias)},
                                                                  {SqlField.tableAndField(() => MovimentoDevolucaoDR.Sequencia, "Devolucao")},
                                                                  {SqlField.tableAndField(() => MovimentoDevolucaoDR.Cli_ForDR.Nome, "Devolucao")},
                                                                  {SqlField.tableAndField(() => MovimentoVendaDR.Sequencia, "Venda")},
                                                                  {SqlField.tableAndField(() => MovimentoVendaDR.Cli_ForDR.Nome, "Venda")},
                                                                  {SqlField.tableAndField(() => MovimentoMedicaoDR.Cli_ForDR.Nome, "Medicao")}
                                                                  ";

        /// <summary>
        /// Select list of five MovimentoVendaDR columns: Ide, Data, DataAcerto, Sequencia and
        /// Total_Final.
        /// </summary>
        public string selectMovimentoToAcerto() =>
           $@"
                                                     {SqlField.get(() => MovimentoVendaDR.Ide)}, 
                                                     {SqlField.get(() => MovimentoVendaDR.Data)}, 
                                                     {SqlField.get(() => MovimentoVendaDR.DataAcerto)}, 
                                                     {SqlField.get(() => MovimentoVendaDR.Sequencia)}, 
                                                     {SqlField.get(() => MovimentoVendaDR.Total_Final)}
                                                     ";
        /// <summary>
        /// Builds a plain Movimento from those five columns, reading through the positions that
        /// buildIndexMovimentoToAcerto must have stored first.
        /// </summary>
        public Movimento fillMovimentoToAcerto(SqlDataReader dr)
        {
            var result = new Movimento();

            result.Ide = dr.toGuid(MovimentoVendaDR.Ide);
            result.Sequencia = dr.toInt(MovimentoVendaDR.Sequencia);            
            result.Data = dr.toDateTime(MovimentoVendaDR.Data);
            result.DataAcerto = dr.toDateTime(MovimentoVendaDR.DataAcerto);
            result.Total_Final = dr.toDecimal(MovimentoVendaDR.Total_Final);


            return result;
        }

        /// <summary>
        /// Stores the five positions on the inherited MovimentoVendaDR itself, so after this call
        /// that child record holds positions for this query shape, not for any shape indexed
        /// before.
        /// </summary>
        public void buildIndexMovimentoToAcerto(SqlDataReader dr, string alias = null)
        {
            MovimentoVendaDR.Ide = SqlFunction.getIndex(() => MovimentoVendaDR.Ide, dr, alias);
            MovimentoVendaDR.Sequencia = SqlFunction.getIndex(() => MovimentoVendaDR.Sequencia, dr, alias);
            MovimentoVendaDR.Data = SqlFunction.getIndex(() => MovimentoVendaDR.Data, dr, alias);
            MovimentoVendaDR.DataAcerto = SqlFunction
                .getIndex(() => MovimentoVendaDR.DataAcerto, dr, alias);
            MovimentoVendaDR.Total_Final = SqlFunction.getIndex(() => MovimentoVendaDR.Total_Final, dr, alias);
        }
        /// <summary>
        /// Left joins the MovimentoVendaDR table to its Movimento_Produto rows and those rows to
        /// any MovimentoEmprestimoAcerto on them. Being left joins, a movement with no product rows
        /// or no Acerto still yields a row, with nulls in the joined columns. A movement with
        /// several product rows yields one row per product row.
        /// </summary>
        public string joinMovimentoToMedicao() =>
          $@"{
              join(TIPO_JOIN.LEFT_JOIN, MovimentoVendaDR.Movimento_ProdutoDR.TABLE_ALIAS, () => MovimentoVendaDR.Ide,
                  () => MovimentoVendaDR.Movimento_ProdutoDR.Movimento__Ide, MovimentoVendaDR.TABLE_ALIAS)
              }
                                                    {join(TIPO_JOIN.LEFT_JOIN,
                                                        MovimentoEmprestimoAcertoDR.TABLE_ALIAS, () => MovimentoVendaDR.Movimento_ProdutoDR.Ide,
                                                        () => MovimentoEmprestimoAcertoDR.MovimentoProduto__Ide)}
                                                    ";
        /// <summary>
        /// Same Movimento_Produto left join as joinMovimentoToMedicao, without the
        /// MovimentoEmprestimoAcerto join.
        /// </summary>
        public string joinMovimentoToAcerto() =>
         $@"{
             join(TIPO_JOIN.LEFT_JOIN, MovimentoVendaDR.Movimento_ProdutoDR.TABLE_ALIAS, () => MovimentoVendaDR.Ide,
                 () => MovimentoVendaDR.Movimento_ProdutoDR.Movimento__Ide, MovimentoVendaDR.TABLE_ALIAS)
             }";
        /// <summary>
        /// Groups by the five columns of selectMovimentoToAcerto. Used after one of the
        /// Movimento_Produto joins, it folds the multiplied rows back into one per movement. For
        /// example, a movement with three product rows gives three joined rows and one grouped row.
        /// </summary>
        public string groupByMovimentoToAcerto(string alias = null) =>
            $@"
                                                                         {SqlField.tableAndField(() => MovimentoVendaDR.Ide, alias)},
                                                                         {SqlField.tableAndField(() => MovimentoVendaDR.Data, alias)},
                                                                         {SqlField.tableAndField(() => MovimentoVendaDR.DataAcerto, alias)},
                                                                         {SqlField.tableAndField(() => MovimentoVendaDR.Sequencia, alias)},
                                                                         {SqlField.tableAndField(() => MovimentoVendaDR.Total_Final, alias)}
                                                                         ";


        /// <summary>
        /// Child records whose fields receive reader positions from the buildIndex methods below
        /// and are read by the matching fill methods. Each instance of this class owns its own set,
        /// so positions stay with the instance they were stored on.
        /// </summary>
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public MovimentoEmprestimoAcertoDR MovimentoEmprestimoAcertoDR = new MovimentoEmprestimoAcertoDR();
        public MedicaoItemDR MedicaoItemDR = new MedicaoItemDR();
        /// <summary>
        /// A MovimentoDR kept apart from the inherited Devolucao and Venda records, so the Medicao
        /// movement can hold its own positions under the Medicao alias.
        /// </summary>
        public MovimentoDR MovimentoMedicaoDR = new MovimentoDR();

        /// <summary>
        /// The joinProdutoAndGrade columns of the Movimento_Produto row, plus every column of that
        /// row's movement.
        /// </summary>
        public string selectWithProdutoAndMovimento() =>
            $@"
                                                           {MovimentoProdutoDR.selectJoinProdutoAndGrade()}, 
                                                           {MovimentoProdutoDR.MovimentoDR.allFields()}
                                                           ";
        /// <summary>
        /// The movement is left joined onto the product row, so a product row whose movement is
        /// missing still appears, with null movement columns.
        /// </summary>
        public string joinWithProdutoAndMovimento() =>
         $@"
                                                         {MovimentoProdutoDR.joinProdutoAndGrade()}
                                                         {join(TIPO_JOIN.LEFT_JOIN, MovimentoProdutoDR.MovimentoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Movimento__Ide, () => MovimentoProdutoDR.MovimentoDR.Ide)}
                                                         ";
        /// <summary>
        /// Extends selectWithProdutoAndMovimento with every MovimentoEmprestimoAcerto column and
        /// every column of this table.
        /// </summary>
        public string selectWithProdutoMovimentoAcerto() =>
            $@"
                                                           {MovimentoProdutoDR.selectJoinProdutoAndGrade()},
                                                           {MovimentoProdutoDR.MovimentoDR.allFields()},
                                                           {MovimentoEmprestimoAcertoDR.allFields()},
                                                           {allFields()}
                                                           ";
        /// <summary>
        /// Each join builds on the one before it. The Acerto row is found from the product row's
        /// Ide, and this table from the Acerto row's MovimentoEmprestimo__Ide. Because all are left
        /// joins, a product row with no Acerto keeps its row, with null Acerto and
        /// MovimentoEmprestimo columns.
        /// </summary>
        public string joinWithProdutoMovimentoAcerto() =>
            $@"
                                                         {MovimentoProdutoDR.joinProdutoAndGrade()}
                                                         {join(TIPO_JOIN.LEFT_JOIN, MovimentoProdutoDR.MovimentoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Movimento__Ide, () => MovimentoProdutoDR.MovimentoDR.Ide)}
                                                         {join(TIPO_JOIN.LEFT_JOIN, MovimentoEmprestimoAcertoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Ide, () => MovimentoEmprestimoAcertoDR.MovimentoProduto__Ide)}
                                                         {join(TIPO_JOIN.LEFT_JOIN, TABLE_ALIAS, () => MovimentoEmprestimoAcertoDR.MovimentoEmprestimo__Ide, () => Ide)}
                                                         ";
        /// <summary>
        /// Like selectWithProdutoMovimentoAcerto, but with MedicaoItem columns in place of the
        /// MovimentoEmprestimoAcerto ones.
        /// </summary>
        public string selectWithMedicaoItem() =>
            $@"
                                                {MovimentoProdutoDR.selectJoinProdutoAndGrade()},
                                                {MovimentoProdutoDR.MovimentoDR.allFields()},
                                                {MedicaoItemDR.allFields()},
                                                {allFields()}
                                                ";
        /// <summary>
        /// Reaches this table through the product row's MedicaoItem instead of through an Acerto
        /// row. The left joins keep product rows that have no MedicaoItem.
        /// </summary>
        public string joinWithMedicaoItem() =>
            $@"
                                                {MovimentoProdutoDR.joinProdutoAndGrade()}
                                                {join(TIPO_JOIN.LEFT_JOIN, MovimentoProdutoDR.MovimentoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Movimento__Ide, () => MovimentoProdutoDR.MovimentoDR.Ide)}
                                                {join(TIPO_JOIN.LEFT_JOIN, MedicaoItemDR.TABLE_ALIAS, () => MovimentoProdutoDR.Ide, () => MedicaoItemDR.MovimentoProduto__Ide)}
                                                {join(TIPO_JOIN.LEFT_JOIN, TABLE_ALIAS, () => MedicaoItemDR.MovimentoEmprestimo__Ide, () => MedicaoItemDR.MovimentoEmprestimoDR.Ide)}
                                                ";
        //fill
        public void buildIndexMovProdWrapper(SqlDataReader dr, string alias = null)
        {
            // Indexes the Movimento_Produto columns with product and grade, and the inherited
            // MovimentoVendaDR, both under the caller's alias. fillMovProdWrapper must come after
            // this call on the same reader.
            MovimentoProdutoDR.buildIndexJoinProdutoAndGrade(dr, alias);
            MovimentoVendaDR.buildIndex(dr, alias);
        }
        /// <summary>
        /// Puts the product row and its movement into one wrapper, each read by its own child
        /// record through the positions stored by buildIndexMovProdWrapper.
        /// </summary>
        public Movimento_ProdutoWrapper fillMovProdWrapper(SqlDataReader dr)
        {
            var result = new Movimento_ProdutoWrapper();

            result.Movimento_Produto = MovimentoProdutoDR.fillJoinProdutoAndGrade(dr);
            result.Movimento = MovimentoVendaDR.fill(dr);

            return result;
        }

        //fill
        public void buildIndexMovimentoProdutoUnidadeWrapper(SqlDataReader dr, string alias = null)
        {
            // Adds MovimentoEmprestimoAcerto positions and this record's own positions to the two
            // sets that buildIndexMovProdWrapper stores, all under the caller's alias.
            MovimentoProdutoDR.buildIndexJoinProdutoAndGrade(dr, alias);
            MovimentoVendaDR.buildIndex(dr, alias);
            MovimentoEmprestimoAcertoDR.buildIndex(dr, alias);
            this.buildIndex(dr, alias);
        }
        /// <summary>
        /// Fills the wrapper with the product row, movement, MovimentoEmprestimoAcerto and
        /// MovimentoEmprestimo, each from positions stored by
        /// buildIndexMovimentoProdutoUnidadeWrapper. This record's own fill reads the
        /// MovimentoEmprestimo part.
        /// </summary>
        public Movimento_ProdutoWrapper fillMovimentoProdutoUnidadeWrapper(SqlDataReader dr)
        {
            var result = new Movimento_ProdutoWrapper();

            result.Movimento_Produto = MovimentoProdutoDR.fillJoinProdutoAndGrade(dr);
            result.Movimento = MovimentoVendaDR.fill(dr);
            result.MovimentoEmprestimoAcerto = MovimentoEmprestimoAcertoDR.fill(dr);
            result.MovimentoEmprestimo = this.fill(dr);

            return result;
        }
        //fill
        public void buildIndexlistProdutoWrapperMedicao(SqlDataReader dr, string alias = null)
        {
            // Indexes the product row, MovimentoVendaDR, this record and MedicaoItem, the four
            // sets that filllistProdutoWrapperMedicao reads.
            MovimentoProdutoDR.buildIndexJoinProdutoAndGrade(dr, alias);
            MovimentoVendaDR.buildIndex(dr, alias);
            this.buildIndex(dr, alias);
            MedicaoItemDR.buildIndex(dr, alias);
        }
        /// <summary>
        /// Same wrapper as fillMovimentoProdutoUnidadeWrapper, with MedicaoItem in place of
        /// MovimentoEmprestimoAcerto.
        /// </summary>
        public Movimento_ProdutoWrapper filllistProdutoWrapperMedicao(SqlDataReader dr)
        {
            var result = new Movimento_ProdutoWrapper();

            result.Movimento_Produto = MovimentoProdutoDR.fillJoinProdutoAndGrade(dr);
            result.Movimento = MovimentoVendaDR.fill(dr);
            result.MovimentoEmprestimo = this.fill(dr);
            result.MedicaoItem = MedicaoItemDR.fill(dr);

            return result;
        }

    }
}
