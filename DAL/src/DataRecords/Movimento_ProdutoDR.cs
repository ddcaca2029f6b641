/*
 * Builds the SQL pieces and reads result rows for movement lines (Movimento_Produto) joined to
 * their movement header, their product and the product's related tables. Most query shapes come as
 * a set: a select method lists columns, a join method adds the JOIN clauses, a buildIndex method
 * looks up the reader's column positions and stores them in the record objects' fields, and a fill
 * method reads each row through those positions into entity or wrapper objects. A caller builds
 * the SQL from the matching select and join, executes it, calls the matching buildIndex once on
 * the reader, and then calls the matching fill for each row. The NeedsVendedor, NeedsCliFor and
 * NeedsOperacao flags and the column aliases must stay the same across all four steps of a set.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds joined query shapes on top of the inherited buildIndex, fill and allFields. Each
    /// instance keeps the column positions of the last reader it indexed, so one instance should
    /// serve one reader at a time.
    /// </summary>
    public class Movimento_ProdutoDR : Movimento_ProdutoCoreDR
    {
        /// <summary>
        /// Record object for the movement header. Its fields receive the header's column positions
        /// in the methods that index Movimento, and its NeedsCliFor and NeedsOperacao flags steer
        /// the historico methods.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        /// <summary>
        /// When true, the historico methods add the vendor: its columns, a LEFT join on
        /// Vendedor__Ide, its index lookup and its fill into the wrapper's Vendedor. Set it before
        /// building the SQL and leave it unchanged until the rows are read, so the reader carries
        /// the columns the fill expects.
        /// </summary>
        public bool NeedsVendedor = false;


        //*************************************************************
        const string aliasVndMovProd = "VndMovProd";
        /// <summary>
        /// Each of these aliases is passed identically to allFields, SqlJoin.join and buildIndex,
        /// so that the column list, the join and the position lookup all refer to the same joined
        /// table.
        /// </summary>
        const string aliasCxVndMovProd = "CxVndMovProd";
        const string aliasUnVnd = "UnVnd";
        const string aliasUnFat = "UnFat";
        const string aliasUnTrb = "UnTrb";
        const string aliasClassMercad = "ClassMercad";
        const string aliasClassMercadComb = "ClassMercadComb";

        /// <summary>
        /// Looks up positions for every table that selectForMovimentoProdutoComplete lists, in the
        /// same order and with the same aliases. It therefore pairs with that select and with
        /// joinForMovimentoProdutoComplete.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            ProdutoDR.buildIndex(dr);
            // Vendor and default cash register are looked up under their aliases, matching the
            // aliased join that reaches the register through the vendor.
            VendedorDR.buildIndex(dr, aliasVndMovProd);
            VendedorDR.CaixaPadraoDR.buildIndex(dr, aliasCxVndMovProd);
            ProdutoDR.Unidade_VendaDR.buildIndex(dr, aliasUnVnd);
            ProdutoDR.Unidade_FatorDR.buildIndex(dr, aliasUnFat);
            ProdutoDR.UnidadeTributavelDR.buildIndex(dr, aliasUnTrb);
            // Tables without an alias here are also unaliased in the complete query's select and
            // join.
            ProdutoDR.ClasseDR.buildIndex(dr);
            ProdutoDR.SubclasseDR.buildIndex(dr);
            ProdutoDR.FamiliaDR.buildIndex(dr);
            ProdutoDR.GrupoDR.buildIndex(dr);
            ProdutoDR.Classificacao_MercadologicaDR.buildIndex(dr, aliasClassMercad);
            ProdutoDR.CESTDR.buildIndex(dr);
            ProdutoDR.MarcaDR.buildIndex(dr);
            ProdutoDR.Area_ImpressaoDR.buildIndex(dr);
            ProdutoDR.ClasseImpostoDR.buildIndex(dr);
            ProdutoGradeDR.buildIndex(dr);
            ProdutoGradeDR.TamanhoDR.buildIndex(dr);
            ProdutoGradeDR.CorDR.buildIndex(dr);
            // Combined classification uses its own alias, the same one the select and join use.
            ProdutoDR.Combinado_ClassificacaoDR.buildIndex(dr, aliasClassMercadComb);

            ProdutoComposicaoDR.buildIndex(dr);

            ProdutoDR.InformacaoNutricionalDR.buildIndex(dr);
        }

        /// <summary>
        /// Column list for a line plus its product. It goes with joinProduto, buildIndexJoinProduto
        /// and fillJoinProduto.
        /// </summary>
        public string selectJoinProduto()
            => allFields() + ", " + 
               ProdutoDR.allFields();

        //*************************************************************

        public string joinProduto()
            => SqlJoin.join(SqlJoin.TIPO_JOIN.NORMAL, ProdutoDR.TABLE_ALIAS, () => Produto__Ide, () => ProdutoDR.Ide, TABLE_ALIAS);
        //******************
        //AS LINHAS ABAIXO SÃO NECESSÁRIAS PORQUE SOMENTE APENAS, É REALIZADO OS RELACIONAMENTOS DOS TIPO "SqlJoin.TIPO_JOIN.NORMAL"
        //Caso exista a necessidade dos relacionamentos do tipo de join SqlJoin.TIPO_JOIN.LEFT, todos com o tipo "NORMAL" tem que estar dentro 
        // do relacionamentos do LEFT.
        //******************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillJoinProduto()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinProduto(SqlDataReader dr, string alias = null)
        {
            // The alias applies only to the line's own columns; product columns are looked up
            // without one.
            buildIndex(dr, alias);
            ProdutoDR.buildIndex(dr);
        }

        //************************************************************
        public string selectJoinProdutoClasseUnidade()
            => selectJoinProduto() + ", " +
               ProdutoDR.ClasseDR.allFields() + ", " +
               ProdutoDR.Unidade_VendaDR.allFields();

        //************************************************************
        public string joinProdutoClasseUnidade()
            => joinProduto() + @" 
            " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.ClasseDR.TABLE_ALIAS, () => ProdutoDR.Classe, () => ProdutoDR.ClasseDR.Codigo) + @"
            " + SqlJoin.join(SqlJoin.TIPO_JOIN.NORMAL, ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => ProdutoDR.Unidade_Venda__Ide, () => ProdutoDR.Unidade_VendaDR.Ide);

        //************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillJoinProdutoClasse()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinProdutoClasse(SqlDataReader dr, string alias = null)
        {
            //Produto
            buildIndexJoinProduto(dr);
            // These Movimento and Cli_For lookups require the query to select those columns too.
            // selectJoinProdutoClasseUnidade lists only line, product, class and sales-unit
            // columns, so the caller has to add the MovimentoDR and Cli_ForDR field lists.
            MovimentoDR.buildIndex(dr);
            MovimentoDR.Cli_ForDR.buildIndex(dr);

            //Classe
            ProdutoDR.ClasseDR.buildIndex(dr);
            //Unidade Venda
            ProdutoDR.Unidade_VendaDR.buildIndex(dr);
        }

        //************************************************************
        public Movimento_ProdutoWrapper fillJoinProdutoClasse(SqlDataReader dr)
        {
            // Needs buildIndexJoinProdutoClasse to have run on the same reader. The product goes
            // into Movimento_Produto.Produto through fillJoinProduto. Class and sales unit are
            // written onto the wrapper's own Produto property.
            Movimento_ProdutoWrapper objMovimento_ProdutoWrapper = new Movimento_ProdutoWrapper();

            objMovimento_ProdutoWrapper.Movimento_Produto = fillJoinProduto(dr);

            //Movimento Produto
            objMovimento_ProdutoWrapper.Movimento = MovimentoDR.fill(dr);
            // Cli_For is set after Movimento is filled because it is stored on that Movimento
            // object.
            objMovimento_ProdutoWrapper.Movimento.Cli_For = MovimentoDR.Cli_ForDR.fill(dr);
            //Classe
            objMovimento_ProdutoWrapper.Produto.objClasse = ProdutoDR.ClasseDR.fill(dr);

            //Unidade Venda
            objMovimento_ProdutoWrapper.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);

            return objMovimento_ProdutoWrapper;
        }

        //************************************************************
        public string selectWithMovimento(string alias = null)
            => allFields() + ", " +
               MovimentoDR.allFields();

        //************************************************************
        public string joinWithMovimento(string alias = null)
            => SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, MovimentoDR.TABLE_ALIAS, () => Movimento__Ide, () => MovimentoDR.Ide, TABLE_ALIAS);

        //************************************************************
        public string selectWithMovimentoToHistorico(string alias = null)
        {
            // Starts from the line and movement columns and appends each optional table's columns
            // only when its flag is set. joinWithMovimentoToHistorico must use the same flags, or
            // the select would name columns of tables that are not joined. Example: NeedsVendedor
            // true and the other two flags false gives line, movement and vendor columns only.
            string sql = selectWithMovimento();

            if (NeedsVendedor)
                sql = sql + ", "
                      + VendedorDR.allFields();

            if (MovimentoDR.NeedsCliFor)
                sql = sql + ", "
                      + MovimentoDR.Cli_ForDR.allFields();

            if (MovimentoDR.NeedsOperacao)
                sql = sql + ", "
                      + MovimentoDR.OperacaoDR.allFields();

            // Each appended list is preceded by a comma, so the result stays one valid column list
            // whatever combination of flags is set.
            return sql;

        }

        //************************************************************
        public string joinWithMovimentoToHistorico(string alias = null)
        {
            // Appends one LEFT join per set flag, in the same order as the select. LEFT keeps
            // lines whose vendor, client/supplier or operation is missing; those columns come back
            // null. Cli_For and Operacao join from movement columns, so they rely on the movement
            // join placed first.
            string sql = joinWithMovimento();

            if (NeedsVendedor)
                sql = sql + " "
                      + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, VendedorDR.TABLE_ALIAS, () => Vendedor__Ide, () => VendedorDR.Ide);

            if (MovimentoDR.NeedsCliFor)
                sql = sql + " "
                      + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => MovimentoDR.Cli_For__Ide, () => MovimentoDR.Cli_ForDR.Ide);

            if (MovimentoDR.NeedsOperacao)
                sql = sql + " "
                      + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, MovimentoDR.OperacaoDR.TABLE_ALIAS, () => MovimentoDR.Operacao__Codigo, () => MovimentoDR.OperacaoDR.Codigo);

            return sql;
        }
        //************************************************************
        public Movimento_ProdutoWrapper fillWrapper(SqlDataReader dr)
        {
            // Reads line, movement and product from one row. It pairs with
            // buildIndexJoinForHistoricoCliente, which indexes exactly those three tables.
            Movimento_ProdutoWrapper objWrapper = new Movimento_ProdutoWrapper();
            objWrapper.Movimento_Produto = fill(dr);
            objWrapper.Movimento = MovimentoDR.fill(dr);
            objWrapper.Produto = ProdutoDR.fill(dr);

            return objWrapper;
        }
        //************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillWrapper()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinForHistoricoCliente(SqlDataReader dr, string alias = null)
        {
            // The alias reaches only the line's own columns; movement and product are looked up
            // without one.
            buildIndex(dr, alias);
            MovimentoDR.buildIndex(dr);
            ProdutoDR.buildIndex(dr);
        }
        //************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de buildIndexJoinRelacionadosForHistoricoCliente()
        /// </summary>
        /// <param name="dr"></param>
        public Movimento_ProdutoWrapper fillRelacionadosWrapper(SqlDataReader dr)
        {
            // Same as fillWrapper but without the movement, so the wrapper's Movimento keeps
            // whatever value the wrapper's constructor gives it.
            Movimento_ProdutoWrapper objWrapper = new Movimento_ProdutoWrapper();
            objWrapper.Movimento_Produto = fill(dr);
            objWrapper.Produto = ProdutoDR.fill(dr);

            return objWrapper;
        }

        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillRelacionadosWrapper()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinRelacionadosForHistoricoCliente(SqlDataReader dr, string alias = null)
        {
            // Indexes exactly the two tables fillRelacionadosWrapper reads, and nothing more.
            buildIndex(dr, alias);
            ProdutoDR.buildIndex(dr);
        }
        //************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillMovimentoProdutoWrapperJoinMovimento()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinMovimento(SqlDataReader dr, string alias = null)
        {
            //Movimento
            buildIndex(dr, alias);
            // Pairs with fillMovimentoProdutoWrapperJoinMovimento, and with selectWithMovimento
            // and joinWithMovimento for the SQL.
            MovimentoDR.buildIndex(dr);
        }
        //************************************************************


        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillForPedido()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexForPedido(SqlDataReader dr, string alias = null)
        {
            // Looks up single columns rather than whole tables and writes their positions straight
            // into the shared MovimentoDR's fields. Those fields then refer to this reader. The
            // query has to return these five columns under the names the lookups use.
            MovimentoDR.Filial__Codigo = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            MovimentoDR.Efetivado_Data = SqlFunction.getIndex(() => MovimentoDR.Efetivado_Data, dr, alias);
            MovimentoDR.Tipo_Operacao = SqlFunction.getIndex(() => MovimentoDR.Tipo_Operacao, dr, alias);

            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);

            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
        }

        /// <summary>
        /// Reads a flat five-value row into a pedido wrapper. Every read uses a position set by
        /// buildIndexForPedido, which must run first on the same reader.
        /// </summary>
        public MovimentoPedidoCompraVendaWrapper fillForPedido(SqlDataReader dr)
        {
            MovimentoPedidoCompraVendaWrapper objWrapper = new MovimentoPedidoCompraVendaWrapper();
            // Filial code is read as int, date as DateTime, operation type as string, product id
            // as Guid and quantity as decimal, so the column types must convert to these.
            objWrapper.Filial__Codigo = dr.toInt(MovimentoDR.Filial__Codigo);
            objWrapper.EfetivadoData = dr.toDateTime(MovimentoDR.Efetivado_Data);
            objWrapper.TipoOperacao = dr.toString(MovimentoDR.Tipo_Operacao);

            objWrapper.Produto__Ide = dr.toGuid(Produto__Ide);

            objWrapper.Qtde = dr.toDecimal(Qtde);

            return objWrapper;
        }
        //************************************************************

        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillMovimentoProdutoWrapperJoinMovimentoToHistorico()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinMovimentoToHistorico(SqlDataReader dr, string alias = null)
        {
            //Movimento_Produto
            buildIndexJoinMovimento(dr);

            //será sempre utilizado nos relatórios: Venda por vendedor e fechamento caixa
            if (NeedsVendedor)
                VendedorDR.buildIndex(dr);

            //ExtratoMovimento
            if (MovimentoDR.NeedsCliFor)
                MovimentoDR.Cli_ForDR.buildIndex(dr);

            // Each optional lookup follows the same flag as the select, join and fill, so
            // positions exist exactly for the tables the query carries.
            if (MovimentoDR.NeedsOperacao)
                MovimentoDR.OperacaoDR.buildIndex(dr);

        }

        //************************************************************
        public Movimento_ProdutoWrapper fillMovimentoProdutoWrapperJoinMovimento(SqlDataReader dr)
        {
            // The movement goes into its own object on the wrapper. The historico fill builds on
            // this method, so Movimento already exists before Cli_For or Operacao is attached to
            // it.
            Movimento_ProdutoWrapper objMovimento_ProdutoWrapper = new Movimento_ProdutoWrapper();

            //Movimento_Produto
            objMovimento_ProdutoWrapper.Movimento_Produto = fill(dr);

            objMovimento_ProdutoWrapper.Movimento = MovimentoDR.fill(dr);

            return objMovimento_ProdutoWrapper;
        }

        //************************************************************
        public Movimento_ProdutoWrapper fillMovimentoProdutoWrapperJoinMovimentoToHistorico(SqlDataReader dr)
        {
            Movimento_ProdutoWrapper objMovimento_ProdutoWrapper = fillMovimentoProdutoWrapperJoinMovimento(dr);

            //será sempre utilizado nos relatórios: Venda por vendedor e ficha cliente
            if (NeedsVendedor)
                objMovimento_ProdutoWrapper.Vendedor = VendedorDR.fill(dr);

            // Cli_For and Operacao are attached to the Movimento filled above. Each is read only
            // under the same flag that was used when indexing.
            if (MovimentoDR.NeedsCliFor)
                objMovimento_ProdutoWrapper.Movimento.Cli_For = MovimentoDR.Cli_ForDR.fill(dr);

            if (MovimentoDR.NeedsOperacao)
                objMovimento_ProdutoWrapper.Movimento.Operacao = MovimentoDR.OperacaoDR.fill(dr);

            return objMovimento_ProdutoWrapper;
        }
        //************************************************************
        public Movimento_Produto fillJoinProduto(SqlDataReader dr)
        {
            // Fills the line, then attaches the product to it. fillJoinProdutoClasse calls this,
            // and it needs buildIndexJoinProduto, or an index method covering the same tables, to
            // run first.
            Movimento_Produto objMovimento_Produto = fill(dr);

            objMovimento_Produto.Produto = ProdutoDR.fill(dr);

            return objMovimento_Produto;
        }
        //************************************************************
        public string selectJoinProdutoAndGrade()
            => @"
                                                       " + allFields() + @", 
                                                       " + ProdutoDR.allFields() + @", 
                                                       " + ProdutoDR.ProdutoGradeDR.allFields() + @", 
                                                       " + ProdutoDR.ProdutoGradeDR.CorDR.allFields() + @", 
                                                       " + ProdutoDR.ProdutoGradeDR.TamanhoDR.allFields() + @"
                                                       ";

        /// <summary>
        /// Joins product, grade, color and size, all with LEFT joins, so a line keeps its row when
        /// any of them is missing. The status test sits right after the grade join, inside that
        /// join's ON condition. A grade whose status equals APagar does not match, so the line
        /// still appears with empty grade columns instead of being filtered out as a WHERE test
        /// would do. Color and size join from grade columns, so they come after the grade join.
        /// </summary>
        public string joinProdutoAndGrade()
            => string.Format(@"
                                                 {0}
                                                 {1} AND ({2} <> {3})
                                                 {4}
                                                 {5}
                                                 ",
                                     SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.TABLE_ALIAS, () => Produto__Ide, () => ProdutoDR.Ide, TABLE_ALIAS),
                                     SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.ProdutoGradeDR.TABLE_ALIAS, () => Produto__Codigo_Grade, () => ProdutoDR.ProdutoGradeDR.Codigo),
                                     SqlField.tableAndField(() => ProdutoGradeDR.Status), (int)Util.Enumerators.Registro.Status.APagar,
                                     SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.ProdutoGradeDR.CorDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Cor__Codigo, () => ProdutoDR.ProdutoGradeDR.CorDR.Codigo),
                                     SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Tamanho__Codigo, () => ProdutoDR.ProdutoGradeDR.TamanhoDR.Codigo));

        //************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillJoinProdutoAndGrade()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinProdutoAndGrade(SqlDataReader dr, string alias = null)
        {
            //Movimento_Produto
            buildIndex(dr, alias);
            //Produto
            ProdutoDR.buildIndex(dr);
            // Grade, color and size are indexed through ProdutoDR.ProdutoGradeDR, the same record
            // objects that selectJoinProdutoAndGrade lists.
            ProdutoDR.ProdutoGradeDR.buildIndex(dr);
            ProdutoDR.ProdutoGradeDR.CorDR.buildIndex(dr);
            ProdutoDR.ProdutoGradeDR.TamanhoDR.buildIndex(dr);
        }
        //************************************************************
        public Movimento_Produto fillJoinProdutoAndGrade(SqlDataReader dr)
        {
            // Color and size are set on the SelectedGrade just filled, so the grade fill must come
            // first.
            Movimento_Produto objMovimento_Produto = fill(dr);

            objMovimento_Produto.Produto = ProdutoDR.fill(dr);
            objMovimento_Produto.Produto.SelectedGrade = ProdutoDR.ProdutoGradeDR.fill(dr);
            objMovimento_Produto.Produto.SelectedGrade.Cor = ProdutoDR.ProdutoGradeDR.CorDR.fill(dr);
            objMovimento_Produto.Produto.SelectedGrade.Tamanho = ProdutoDR.ProdutoGradeDR.TamanhoDR.fill(dr);

            return objMovimento_Produto;
        }
        //************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillResumoProdutosVendidosByCaixaMov()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexResumoProdutosVendidosByCaixaMov(SqlDataReader dr, string alias = null)
        {
            // Looks up only the columns the summary query returns: product code and name, final
            // value, quantity, and class code and name. The positions go into the ProdutoDR and
            // ProdutoDR.ClasseDR fields, which the full-product index methods also set, so
            // whichever index method ran last decides what those fields point at.
            ProdutoDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            ProdutoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);

            Valor_Final = SqlFunction.getIndex(() => Valor_Final, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);

            ProdutoDR.ClasseDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.ClasseDR.Codigo, dr, alias);
            ProdutoDR.ClasseDR.Nome = SqlFunction.getIndex(() => ProdutoDR.ClasseDR.Nome, dr, alias);
        }
        //************************************************************
        internal Movimento_Produto fillResumoProdutosVendidosByCaixaMov(SqlDataReader dr)
        {
            // Builds a bare item rather than calling fill, because the summary row carries only
            // these columns. It writes directly into Produto and Produto.objClasse, relying on the
            // new item to provide both.
            Movimento_Produto objMovimento_Produto = new Movimento_Produto();
            objMovimento_Produto.Produto.Nome = dr.toString(ProdutoDR.Nome);

            objMovimento_Produto.Valor_Final = dr.toDecimal(Valor_Final);
            objMovimento_Produto.Qtde = dr.toDecimal(Qtde);

            objMovimento_Produto.Produto.objClasse.Codigo = dr.toInt(ProdutoDR.ClasseDR.Codigo);
            objMovimento_Produto.Produto.objClasse.Nome = dr.toString(ProdutoDR.ClasseDR.Nome);

            return objMovimento_Produto;
        }

        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de fillListWithAdicionais()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        internal void buildIndexListWithAdicionais(SqlDataReader dr, string alias = null)
        {
            //Tabela Movimento_Produto
            buildIndex(dr, alias);
            // Indexes exactly the two tables that fillListWithAdicionais reads.
            ProdutoDR.buildIndex(dr);
        }

        //************************************************************
        internal Movimento_Produto fillListWithAdicionais(SqlDataReader dr)
        {
            // Needs buildIndexListWithAdicionais on the same reader first.
            Movimento_Produto objMovimento_Produto = fill(dr);
            //Tabela de Produtos
            objMovimento_Produto.Produto = ProdutoDR.fill(dr);
            return objMovimento_Produto;
        }

        //Todos os campos necessários para montar o objeto Movimento_Produto para a impressão de um Cupom Fiscal
        public string selectForMovimentoProdutoComplete()
        {
            // Column list for the complete item: line, product, vendor and its default register,
            // three unit tables, the product hierarchy, classifications, CEST, brand, print area,
            // tax class, grade with size and color, composition and nutrition info. Aliased tables
            // use the constants above so that they match joinForMovimentoProdutoComplete and
            // buildIndexJoin.
            return @" 
                    " + allFields() + @",
                    " + ProdutoDR.allFields() + @", 
                    " + VendedorDR.allFields(aliasVndMovProd) + @", 
                    " + VendedorDR.CaixaPadraoDR.allFields(aliasCxVndMovProd) + @", 
                    " + ProdutoDR.Unidade_VendaDR.allFields(aliasUnVnd) + @", 
                    " + ProdutoDR.Unidade_FatorDR.allFields(aliasUnFat) + @", 
                    " + ProdutoDR.UnidadeTributavelDR.allFields(aliasUnTrb) + @", 
                    " + ProdutoDR.ClasseDR.allFields() + @", 
                    " + ProdutoDR.SubclasseDR.allFields() + @",
                    " + ProdutoDR.FamiliaDR.allFields() + @", 
                    " + ProdutoDR.GrupoDR.allFields() + @", 
                    " + ProdutoDR.Classificacao_MercadologicaDR.allFields(aliasClassMercad) + @", 
                    " + ProdutoDR.CESTDR.allFields() + @", 
                    " + ProdutoDR.MarcaDR.allFields() + @",
                    " + ProdutoDR.Area_ImpressaoDR.allFields() + @",
                    " + ProdutoDR.ClasseImpostoDR.allFields() + @", 
                    " + ProdutoGradeDR.allFields() + @", 
                    " + ProdutoGradeDR.TamanhoDR.allFields() + @", 
                    " + ProdutoGradeDR.CorDR.allFields() + @", 
                    " + ProdutoDR.Combinado_ClassificacaoDR.allFields(aliasClassMercadComb) + @",
                    " + ProdutoComposicaoDR.allFields() + @",
                    " + ProdutoDR.InformacaoNutricionalDR.allFields();
        }

        /// <summary>
        /// Every join is LEFT, so the line row survives any missing reference. The default register
        /// joins from the vendor through aliasVndMovProd, so it follows the vendor join. Grade
        /// carries the APagar status test in its ON condition, which drops only the grade match;
        /// size and color then join from grade columns. Composition joins on product code, so a
        /// product with three composition rows yields three rows for the same line.
        /// </summary>
        public string joinForMovimentoProdutoComplete()
        {
            return string.Format(@"{0}
                      {1}
                      {2}
                      {3}
                      {4}
                      {5}
                      {6}
                      {7}
                      {8}
                      {9}
                      {10}
                      {11}
                      {12}
                      {13}
                      {14}
                      {15}
                      {16} AND ({17} <> {18})
                      {19}
                      {20}
                      {21}
                      {22}", SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.TABLE_ALIAS, () => Produto__Ide, () => ProdutoDR.Ide, TABLE_ALIAS),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, VendedorDR.TABLE_ALIAS, () => Vendedor__Ide, () => VendedorDR.Ide, "", null, aliasVndMovProd),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, VendedorDR.CaixaPadraoDR.TABLE_ALIAS, () => VendedorDR.Caixa_Padrao, () => VendedorDR.CaixaPadraoDR.Codigo, "", aliasVndMovProd, aliasCxVndMovProd),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => ProdutoDR.Unidade_Venda__Ide, () => ProdutoDR.Unidade_VendaDR.Ide, "", null, aliasUnVnd),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.Unidade_FatorDR.TABLE_ALIAS, () => ProdutoDR.Fator_Unidade__Ide, () => ProdutoDR.Unidade_FatorDR.Ide, "", null, aliasUnFat),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.UnidadeTributavelDR.TABLE_ALIAS, () => ProdutoDR.UnidadeTributavel__Ide, () => ProdutoDR.UnidadeTributavelDR.Ide, "", null, aliasUnTrb),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.ClasseDR.TABLE_ALIAS, () => ProdutoDR.Classe, () => ProdutoDR.ClasseDR.Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.SubclasseDR.TABLE_ALIAS, () => ProdutoDR.Subclasse, () => ProdutoDR.SubclasseDR.Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.FamiliaDR.TABLE_ALIAS, () => ProdutoDR.Familia, () => ProdutoDR.FamiliaDR.Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.GrupoDR.TABLE_ALIAS, () => ProdutoDR.Grupo, () => ProdutoDR.GrupoDR.Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.Classificacao_MercadologicaDR.TABLE_ALIAS, () => ProdutoDR.Classificacao_Mercadologica__Ide, () => ProdutoDR.Classificacao_MercadologicaDR.Ide, "", null, aliasClassMercad),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.Combinado_ClassificacaoDR.TABLE_ALIAS, () => ProdutoDR.Combinado_Classificacao__Ide, () => ProdutoDR.Combinado_ClassificacaoDR.Ide, "", null, aliasClassMercadComb),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.CESTDR.TABLE_ALIAS, () => ProdutoDR.CEST, () => ProdutoDR.CESTDR.Ide),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.MarcaDR.TABLE_ALIAS, () => ProdutoDR.Marca, () => ProdutoDR.MarcaDR.Ide),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.Area_ImpressaoDR.TABLE_ALIAS, () => ProdutoDR.Area_Impressao__Ide, () => ProdutoDR.Area_ImpressaoDR.Ide),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.ClasseImpostoDR.TABLE_ALIAS, () => ProdutoDR.ClasseImposto__Ide, () => ProdutoDR.ClasseImpostoDR.Ide),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoGradeDR.TABLE_ALIAS, () => Produto__Codigo_Grade, () => ProdutoGradeDR.Codigo),
                 SqlField.tableAndField(() => ProdutoGradeDR.Status), (int)Util.Enumerators.Registro.Status.APagar,
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => ProdutoGradeDR.Tamanho__Codigo, () => ProdutoGradeDR.TamanhoDR.Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoGradeDR.CorDR.TABLE_ALIAS, () => ProdutoGradeDR.Cor__Codigo, () => ProdutoGradeDR.CorDR.Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoComposicaoDR.TABLE_ALIAS, () => ProdutoDR.Codigo, () => ProdutoComposicaoDR.Produto__Codigo),
                 SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.InformacaoNutricionalDR.TABLE_ALIAS, () => ProdutoDR.InformacaoNutricional__Ide, () => ProdutoDR.InformacaoNutricionalDR.Ide));

        }

        public string orderByForMovimentoProdutoComplete() => SqlOrderBy.ascending(() => Movimento__Ide) + ", " + SqlOrderBy.ascending(() => Linha);

        /// <summary>
        /// Indexes the tables that fillItemJoinMovimentoProdutoComplete reads. This is fewer than
        /// the complete select returns: taxable unit, composition and nutrition are not looked up
        /// here.
        /// </summary>
        public void buildIndexJoinMovimentoProdutoComplete(SqlDataReader dr, string alias = null)
        {
            //Tabela Movimento Produto
            buildIndex(dr);
            //Produto
            ProdutoDR.buildIndex(dr);
            VendedorDR.buildIndex(dr, aliasVndMovProd);
            VendedorDR.CaixaPadraoDR.buildIndex(dr, aliasCxVndMovProd);
            ProdutoDR.Unidade_VendaDR.buildIndex(dr, aliasUnVnd);
            ProdutoDR.Unidade_FatorDR.buildIndex(dr, aliasUnFat);
            ProdutoDR.ClasseDR.buildIndex(dr);
            ProdutoDR.SubclasseDR.buildIndex(dr);
            ProdutoDR.FamiliaDR.buildIndex(dr);
            ProdutoDR.GrupoDR.buildIndex(dr);
            ProdutoDR.Classificacao_MercadologicaDR.buildIndex(dr, aliasClassMercad);
            ProdutoDR.CESTDR.buildIndex(dr);
            ProdutoDR.MarcaDR.buildIndex(dr);
            ProdutoDR.Area_ImpressaoDR.buildIndex(dr);
            ProdutoDR.ClasseImpostoDR.buildIndex(dr);
            ProdutoGradeDR.buildIndex(dr);
            ProdutoGradeDR.TamanhoDR.buildIndex(dr);
            ProdutoGradeDR.CorDR.buildIndex(dr);
            ProdutoDR.Combinado_ClassificacaoDR.buildIndex(dr, aliasClassMercadComb);
        }

        //*****************************************************************
        /// <summary>
        /// Esta função deve utilizar as mesmas variáveis de buildIndexJoinMovimentoProdutoComplete()
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public Movimento_Produto fillItemJoinMovimentoProdutoComplete(SqlDataReader dr, string alias = null)
        {
            // Needs buildIndexJoinMovimentoProdutoComplete on the same reader first. The product's
            // related objects are filled after the product because they are stored on it. The same
            // ordering holds for the grade with its size and color, and for the vendor with its
            // register.
            Movimento_Produto objMovimento_Produto = fill(dr);
            //Produto
            objMovimento_Produto.Produto = ProdutoDR.fill(dr);
            objMovimento_Produto.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
            objMovimento_Produto.Produto.Fator_Unidade = ProdutoDR.Unidade_FatorDR.fill(dr);
            objMovimento_Produto.Produto.objClasse = ProdutoDR.ClasseDR.fill(dr);
            objMovimento_Produto.Produto.objSubclasse = ProdutoDR.SubclasseDR.fill(dr);
            objMovimento_Produto.Produto.objFamilia = ProdutoDR.FamiliaDR.fill(dr);
            objMovimento_Produto.Produto.objGrupo = ProdutoDR.GrupoDR.fill(dr);
            objMovimento_Produto.Produto.Classificacao_Mercadologica = ProdutoDR.Classificacao_MercadologicaDR.fill(dr);
            objMovimento_Produto.Produto.Combinado_Classificacao = ProdutoDR.Combinado_ClassificacaoDR.fill(dr);
            objMovimento_Produto.Produto.CESTobj = ProdutoDR.CESTDR.fill(dr);
            objMovimento_Produto.Produto.objMarca = ProdutoDR.MarcaDR.fill(dr);
            objMovimento_Produto.Produto.Area_Impressao = ProdutoDR.Area_ImpressaoDR.fill(dr);
            objMovimento_Produto.Produto.ClasseImposto = ProdutoDR.ClasseImpostoDR.fill(dr);

            //Produto Grade
            objMovimento_Produto.Produto.SelectedGrade = ProdutoGradeDR.fill(dr);
            objMovimento_Produto.Produto.SelectedGrade.Tamanho = ProdutoGradeDR.TamanhoDR.fill(dr);
            objMovimento_Produto.Produto.SelectedGrade.Cor = ProdutoGradeDR.CorDR.fill(dr);
            //Vendedor
            objMovimento_Produto.Vendedor = VendedorDR.fill(dr);
            objMovimento_Produto.Vendedor.CaixaPadrao = VendedorDR.CaixaPadraoDR.fill(dr);

            return objMovimento_Produto;
        }

        /// <summary>
        /// Indexes only a date and a quantity, for a per-day chart query that returns just those
        /// columns. It pairs with fillGraficoDiarioVendaByProduto.
        /// </summary>
        internal void buildIndexGraficoDiarioVendaByProduto(SqlDataReader dr, string alias = null)
        {
            Efetivado_Estoque_Data = SqlFunction.getIndex(() => Efetivado_Estoque_Data, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
        }

        internal Movimento_Produto fillGraficoDiarioVendaByProduto(SqlDataReader dr)
        {
            // Builds a bare item holding only the two values instead of calling fill, because the
            // row has no other columns.
            Movimento_Produto objMovimento_Produto = new Movimento_Produto();
            objMovimento_Produto.Efetivado_Estoque_Data = dr.toDateTime(Efetivado_Estoque_Data);
            objMovimento_Produto.Qtde = dr.toDecimal(Qtde);
            return objMovimento_Produto;
        }

        /// <summary>
        /// Expects Efetivado_Estoque_Data, Qtde and Valor_Final to already hold this reader's
        /// column positions before the first row is read.
        /// </summary>
        internal Movimento_Produto fillGraficoVendaPorHora(SqlDataReader dr)
        {
            Movimento_Produto objMovimento_Produto = new Movimento_Produto();
            objMovimento_Produto.Efetivado_Estoque_Data = dr.toDateTime(Efetivado_Estoque_Data);
            objMovimento_Produto.Qtde = dr.toDecimal(Qtde);
            // Valor_Final is read in addition to the daily chart's two values, so the query must
            // return it as well.
            objMovimento_Produto.Valor_Final = dr.toDecimal(Valor_Final);
            return objMovimento_Produto;
        }
    }
}
