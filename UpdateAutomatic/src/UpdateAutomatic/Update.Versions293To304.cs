/*
 * Holds the schema migration steps for database versions 293 through 304, each as a static,
 * parameterless method on the partial Update class. Every step writes a progress line to
 * UpdateAutomaticUI.logHistory and calls updateLog, then changes the SQL Server schema either
 * through AtualizaBancoBLL helpers (table and column renames, key checks and drops) or through raw
 * T-SQL passed to runCommandDB. Most added columns and tables are wrapped in IF NOT EXISTS checks
 * against INFORMATION_SCHEMA.COLUMNS, so repeating a step leaves an existing column or table
 * untouched. Within a method the order matters: a table is renamed before its columns are, and a
 * clustered primary key on Ide is rebuilt as nonclustered before an identity Id column claims the
 * clustered index. The methods share only the log; each builds its own sqlComando string.
 */
namespace UpdateAutomatic
{
    using System;
    using Util;
    using DAL;
    using BLL;
    using DevExpress.Xpf.Core;
    using System.Data.SqlClient;
    public partial class Update
    {
        # region Atualizaçao da versão

        /// <summary>
        /// Migrates the product composition, product input and production tables. It renames tables
        /// and columns, moves each table's clustered index from Ide to a new identity Id, and adds
        /// status, type and movement-link columns. Statements go to runCommandDB one at a time, in
        /// the order written.
        /// </summary>
        public static void upVersion304()
        {
            //-- US 11914 - Padronizar os campos da tabela Produto_Composicao
            //            rename tabela Produtos_Composicao para ProdutoComposicao
            string sqlComando = String.Empty;
            // Logging comes before the work, so the progress display already names a step while
            // that step runs.
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da tabela Produto Composição");
            UpdateAutomaticUI.updateLog();
            // The table rename has to come first, because every later statement in this block
            // names ProdutoComposicao rather than Produtos_Composicao.
            AtualizaBancoBLL.renameTable("Produtos_Composicao", "ProdutoComposicao");

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome de colunas na tabela Produto Composição");
            UpdateAutomaticUI.updateLog();
            // Renamed columns follow one pattern: underscores are removed, PascalCase is used, and
            // a double underscore sits before the referenced key. For example, ProdutoCodigo
            // becomes Produto__Codigo.
            AtualizaBancoBLL.renameColumn("ProdutoComposicao", "ProdutoCodigo", "Produto__Codigo");
            AtualizaBancoBLL.renameColumn("ProdutoComposicao", "qtdeEstimada", "QtdeEstimada");
            AtualizaBancoBLL.renameColumn("ProdutoComposicao", "Data_Alteracao", "DataAlteracao");
            AtualizaBancoBLL.renameColumn("ProdutoComposicao", "Tipo_Baixa_Composicao", "TipoBaixaComposicao");

            UpdateAutomaticUI.logHistory.Add("          > Criando index para Produto composição");
            UpdateAutomaticUI.updateLog();
            // SQL Server allows only one clustered index per table. A clustered primary key on Ide
            // must therefore be rebuilt before the Id column below can be declared UNIQUE
            // CLUSTERED. When the check reports false, the rebuild is skipped and only the guarded
            // Id step runs.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("ProdutoComposicao"))
            {
                // The old key has to be gone before the ADD CONSTRAINT, since a table can have
                // only one primary key. The new key still enforces uniqueness on Ide but no longer
                // decides the physical row order.
                AtualizaBancoBLL.dropPrimaryKey("ProdutoComposicao", "Ide");
                sqlComando = @"ALTER TABLE ProdutoComposicao 
                                ADD CONSTRAINT PK_Ide_ProdutoComposicao
                                PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sqlComando);
            }

            // Adding an IDENTITY(1,1) column to a table that already holds rows gives each
            // existing row its own value starting at 1. UNIQUE CLUSTERED then orders storage by
            // Id. The IF NOT EXISTS guard stops a second run from failing on a duplicate column.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoComposicao'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ProdutoComposicao ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";

            AtualizaBancoBLL.runCommandDB(sqlComando);

            //-- US 11928 - Padronizar campos do Produto_Insumo
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome de colunas na tabela Produto Insumo");
            UpdateAutomaticUI.updateLog();
            // ProdutoInsumo keeps its table name. Its link column that pointed at
            // Produtos_Composicao is renamed to ProdutoComposicao__Ide to match the table renamed
            // above.
            AtualizaBancoBLL.renameColumn("ProdutoInsumo", "Produtos_ComposicaoIde", "ProdutoComposicao__Ide");
            AtualizaBancoBLL.renameColumn("ProdutoInsumo", "ProdutoCodigoInsumo", "ProdutoInsumo__Codigo");
            AtualizaBancoBLL.renameColumn("ProdutoInsumo", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Criando index para Produto composição");
            UpdateAutomaticUI.updateLog();
            // This is the same key rebuild as for ProdutoComposicao: drop the clustered key on
            // Ide, re-add it as nonclustered, then let the new Id take the clustered index.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("ProdutoInsumo"))
            {
                AtualizaBancoBLL.dropPrimaryKey("ProdutoInsumo", "Ide");
                sqlComando = @"ALTER TABLE ProdutoInsumo 
                                ADD CONSTRAINT PK_Ide_ProdutoInsumo
                                PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sqlComando);
            }

            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoInsumo'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ProdutoInsumo ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            //-- US 11851 - Alterar nomenclaturas
            //informação:
            // -> objetivo é alterar as nomenclaturas devido não ter mais a aba 'fabricações' no Compras
            // ->> E as informações foram migradas para a Aba 'Produção'
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da tabela Fabricação para Produção");
            UpdateAutomaticUI.updateLog();
            // Fabricacao becomes Producao here. The column drop and renames below name Producao,
            // so they depend on this rename having taken effect.
            AtualizaBancoBLL.renameTable("Fabricacao", "Producao");

            UpdateAutomaticUI.logHistory.Add("          > Alterando colunas na tabela Produção");
            UpdateAutomaticUI.updateLog();
            // The drop runs on the renamed table before the column renames. None of the renames
            // below refer to FilialIde.
            AtualizaBancoBLL.dropColumn("Producao", "FilialIde");
            AtualizaBancoBLL.renameColumn("Producao", "CodigoProdutoFabricado", "ProdutoProduzido__Codigo");
            AtualizaBancoBLL.renameColumn("Producao", "DataFabricacao", "DataProducao");
            AtualizaBancoBLL.renameColumn("Producao", "Efetivado_Data", "EfetivadoData");
            AtualizaBancoBLL.renameColumn("Producao", "Data_Alteracao", "DataAlteracao");
            AtualizaBancoBLL.renameColumn("Producao", "Efetivado_Por__Ide", "EfetivadoPor__Ide");

            UpdateAutomaticUI.logHistory.Add("          > Criando index para Produto composição");
            UpdateAutomaticUI.updateLog();
            // This is the key rebuild for Producao. It must precede the Id step below, for the
            // same one-clustered-index rule.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Producao"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Producao", "Ide");
                sqlComando = @"ALTER TABLE Producao 
                                ADD CONSTRAINT PK_Ide_Producao
                                PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sqlComando);
            }

            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Producao'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Producao ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da tabela Fabricação Insumos para Produção Produto");
            UpdateAutomaticUI.updateLog();
            // Fabricacao_Insumos becomes ProducaoProduto. The renames and the added DataAlteracao
            // column below all use the new name.
            AtualizaBancoBLL.renameTable("Fabricacao_Insumos", "ProducaoProduto");

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome de colunas na tabela Produção Produto");
            UpdateAutomaticUI.updateLog();
            // The parent link becomes Producao__Ide, which matches the Producao table renamed
            // earlier in this method.
            AtualizaBancoBLL.renameColumn("ProducaoProduto", "FabricacaoIde", "Producao__Ide");
            AtualizaBancoBLL.renameColumn("ProducaoProduto", "CodigoProdutoInsumo", "ProducaoProduto__Codigo");

            // When SQL Server adds a NOT NULL column that has a DEFAULT, it fills every existing
            // row with that default, here 1900-01-01 00:00:00. Without the default, the ALTER
            // would fail on a table that already has rows.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProducaoProduto'
                            AND COLUMN_NAME = 'DataAlteracao')
                        BEGIN
                            ALTER TABLE ProducaoProduto ADD DataAlteracao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Criando index para Produto composição");
            UpdateAutomaticUI.updateLog();
            // This is the key rebuild for ProducaoProduto. It runs after DataAlteracao is added,
            // and that order does not matter because neither step touches the other's columns.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("ProducaoProduto"))
            {
                AtualizaBancoBLL.dropPrimaryKey("ProducaoProduto", "Ide");
                sqlComando = @"ALTER TABLE ProducaoProduto 
                                ADD CONSTRAINT PK_Ide_ProducaoProduto
                                PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sqlComando);
            }

            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProducaoProduto'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ProducaoProduto ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para desagregação na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The check matches the column in a table named either Produtos or Produto. The ALTER
            // on Produtos therefore runs only when neither table already has Desagregado. Existing
            // products start with 0.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Desagregado')
                        BEGIN
                            ALTER TABLE Produtos ADD Desagregado BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para bloquear venda na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // This uses the same two-name check as the Desagregado step. Every existing product
            // gets BloqueadoParaVenda = 0 from the default.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'BloqueadoParaVenda')
                        BEGIN
                            ALTER TABLE Produtos ADD BloqueadoParaVenda BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de status na tabela Produto composição");
            UpdateAutomaticUI.updateLog();
            // Existing composition rows get Status 0 from the default.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoComposicao'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE ProdutoComposicao ADD Status INT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo tipo na tabela Produto composição");
            UpdateAutomaticUI.updateLog();
            // Existing composition rows get Tipo 1. The Status columns in this method instead
            // default to 0.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoComposicao'
                            AND COLUMN_NAME = 'Tipo')
                        BEGIN
                            ALTER TABLE ProdutoComposicao ADD Tipo INT NOT NULL DEFAULT 1
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de status na tabela Produto insumo");
            UpdateAutomaticUI.updateLog();
            // This adds Status to ProdutoInsumo with default 0, the same pattern as
            // ProdutoComposicao.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoInsumo'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE ProdutoInsumo ADD Status INT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome de colunas na tabela Produção Produto");
            UpdateAutomaticUI.updateLog();
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de status na tabela Produção produto");
            UpdateAutomaticUI.updateLog();
            // ProducaoProduto gets a Status column defaulting to 0, guarded like the others so a
            // rerun does nothing.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProducaoProduto'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE ProducaoProduto ADD Status INT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de tipo na tabela Produto insumo");
            UpdateAutomaticUI.updateLog();
            // ProdutoInsumo gets Tipo with default 1, matching ProdutoComposicao.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoInsumo'
                            AND COLUMN_NAME = 'Tipo')
                        BEGIN
                            ALTER TABLE ProdutoInsumo ADD Tipo INT NOT NULL DEFAULT 1
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Produção");
            UpdateAutomaticUI.updateLog();

            // The UPDATEs sit inside EXEC strings because SQL Server compiles the whole batch
            // before the ALTER runs. A direct UPDATE naming StatusProducao would fail to compile,
            // and EXEC defers that compile until the column exists. The old Status is copied into
            // StatusProducao and Status is then reset, so a row with Status 3 ends with
            // StatusProducao 3 and Status 0. The copy happens only on the run that creates the
            // column, so a rerun never overwrites StatusProducao with the zeroed Status.
            sqlComando = @"IF not EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Producao'
                            AND COLUMN_NAME = 'StatusProducao')
                        BEGIN
                            ALTER TABLE Producao ADD StatusProducao INT NOT null DEFAULT 0;
                            EXEC ('UPDATE Producao SET Producao.StatusProducao = Status');                            
                            EXEC('UPDATE Producao SET Status = 0');   
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            // Existing production rows get Tipo 1, the same default used for the composition and
            // input tables.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Producao'
                            AND COLUMN_NAME = 'Tipo')
                        BEGIN
                            ALTER TABLE Producao ADD Tipo INT NOT NULL DEFAULT 1
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            // The three movement-link columns below are UNIQUEIDENTIFIER NOT NULL. Existing
            // production rows receive the DEFAULT value written in each statement, and new inserts
            // that omit the column get it too.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Producao'
                            AND COLUMN_NAME = 'MovimentoDesagregado__Ide') 
                            BEGIN
                                ALTER TABLE Producao ADD MovimentoDesagregado__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);


            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Producao'
                            AND COLUMN_NAME = 'MovimentoSubprodutos__Ide') 
                            BEGIN
                                ALTER TABLE Producao ADD MovimentoSubprodutos__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Producao'
                            AND COLUMN_NAME = 'Movimentoperda__Ide') 
                            BEGIN
                                ALTER TABLE Producao ADD MovimentoPerda__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

        }

        /// <summary>
        /// Adds DataAcerto to Movimento and Movimento_Produto and a pending loan total to
        /// Movimento_Produto. It also creates the MovimentoEmprestimo and MovimentoEmprestimoAcerto
        /// tables. Each statement is guarded, so a repeated run adds and creates nothing twice.
        /// </summary>
        public static void upVersion303()
        {
            string sqlComando = String.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Adicionando DataAcerto na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Existing movement product rows get DataAcerto 1900-01-01 00:00:00 from the default,
            // since a NOT NULL column cannot be added empty to a table with rows.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'DataAcerto')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD DataAcerto DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando DataAcerto na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // This adds the same DataAcerto column with the same default to the Movimento header
            // table.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'DataAcerto')
                        BEGIN
                            ALTER TABLE Movimento ADD DataAcerto DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando EmprestimoTotalPendente na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18,5) keeps 5 digits after the point and 13 before it. A value of 2.5 is
            // stored as 2.50000, and values of 10^13 or more are rejected. Existing rows start at
            // 0.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'EmprestimoTotalPendente')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD EmprestimoTotalPendente DECIMAL(18,5) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela MovimentoEmprestimo");
            UpdateAutomaticUI.updateLog();
            // The check finds column rows for this table name in INFORMATION_SCHEMA.COLUMNS only
            // after the table exists, so the CREATE runs on the first pass only. Ide is the
            // nonclustered primary key and the identity Id holds the clustered index, the same
            // layout upVersion304 gives to the migrated tables. IGNORE_DUP_KEY = OFF makes an
            // insert with a duplicate Ide raise an error instead of being silently dropped.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoEmprestimo')
                        BEGIN
                           CREATE TABLE MovimentoEmprestimo (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Sequencia INT NOT NULL,
                                DataAcerto DATETIME NOT NULL,
                                UsuarioAcerto__Ide UNIQUEIDENTIFIER NOT NULL,
                                MovimentoDevolvido__Ide UNIQUEIDENTIFIER NOT NULL,
                                MovimentoVenda__Ide UNIQUEIDENTIFIER NOT NULL,
                                Efetivado BIT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MovimentoEmprestimo] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela MovimentoEmprestimoAcerto");
            UpdateAutomaticUI.updateLog();
            // Rows here point to a MovimentoEmprestimo through MovimentoEmprestimo__Ide, with
            // Qtde, Vendido and Devolvido at DECIMAL(18,5). None of these columns has a DEFAULT,
            // so every insert must supply all of them except the identity Id.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoEmprestimoAcerto')
                        BEGIN
                           CREATE TABLE MovimentoEmprestimoAcerto (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                MovimentoEmprestimo__Ide UNIQUEIDENTIFIER NOT NULL,
                                MovimentoProduto__Ide UNIQUEIDENTIFIER NOT NULL,
                                Qtde DECIMAL(18,5) NOT NULL,
                                Vendido DECIMAL(18,5) NOT NULL,
                                Devolvido DECIMAL(18,5) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MovimentoEmprestimoAcerto] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }


        /// <summary>
        /// Adds two flags to ClasseImpostoOperacao with DEFAULT (1), so existing rows start at 1.
        /// The other BIT columns added with a default in this file start at 0.
        /// </summary>
        public static void upVersion302()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de somar despesa acessória na tabela de ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();
            // An ADD with an inline DEFAULT creates a default constraint with a system-generated
            // name. Any later drop of this column must first find and drop that constraint.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'BcIcmsSomaDespesasAcessorias')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD BcIcmsSomaDespesasAcessorias BIT NOT NULL DEFAULT (1);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            // This is the same guard and default as the previous flag, checked and added
            // independently. A database that already has one of the two flags still gets the
            // other.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'BcIcmsStSomaDespesasAcessorias')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD BcIcmsStSomaDespesasAcessorias BIT NOT NULL DEFAULT (1);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Adds ObsFinanceiro to Cli_For. VARCHAR(MAX) allows text beyond the 8000-byte limit of a
        /// sized VARCHAR.
        /// </summary>
        public static void upVersion301()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela de clientes");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'ObsFinanceiro') 
                            BEGIN
                                ALTER TABLE Cli_For ADD ObsFinanceiro VARCHAR(MAX) NOT NULL DEFAULT('')
                            END";

            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Renames Produtos_Preco and its columns and adds MargemPadrao to TabelaPreco. The key
        /// rebuild and the Id column come right after the table rename and before the column
        /// renames. That order works because the key column Ide is not among the renamed columns.
        /// </summary>
        public static void upVersion300()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Produtos_Preco para ProdutoPreco");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameTable("Produtos_Preco", "ProdutoPreco");


            UpdateAutomaticUI.logHistory.Add("          > Criando index para ProdutoPreco");
            UpdateAutomaticUI.updateLog();
            // This is the same clustered-key rebuild as in upVersion304. It is needed before Id
            // can be declared UNIQUE CLUSTERED.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("ProdutoPreco"))
            {
                AtualizaBancoBLL.dropPrimaryKey("ProdutoPreco", "Ide");
                sqlComando = @"ALTER TABLE ProdutoPreco ADD CONSTRAINT PK_Ide_ProdutoPreco PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sqlComando);
            }

            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoPreco'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ProdutoPreco ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";

            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos ProdutoPreco");
            UpdateAutomaticUI.updateLog();
            // Produto becomes Produto__Codigo and Tabela becomes TabelaPreco__Ide, using the same
            // double-underscore pattern for referenced keys. The tax columns only change case.
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "Produto", "Produto__Codigo");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "Tabela", "TabelaPreco__Ide");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "Data_Alteracao", "DataAlteracao");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "Custo_Base", "CustoBase");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "ICMS", "Icms");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "ICMS_ST", "IcmsSt");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "IPI", "Ipi");
            AtualizaBancoBLL.renameColumn("ProdutoPreco", "Custo_Operacional", "CustoOperacional");

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Margem na Tabela de Preço");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18,2) keeps two decimal places, so a margin of 12.345 is stored rounded to
            // 12.35. Existing price tables start at 0.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'TabelaPreco'
                            AND COLUMN_NAME = 'MargemPadrao') 
                            BEGIN
                                ALTER TABLE TabelaPreco ADD MargemPadrao DECIMAL(18,2) NOT NULL DEFAULT 0
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Widens Transportadora_ID on Movimento to BIGINT. The guard is IF EXISTS, so a database
        /// without that column is left unchanged.
        /// </summary>
        public static void upVersion299()
        {
            string sqlComando;

            UpdateAutomaticUI.logHistory.Add("          > Alteramos o tamanho do campo Cod Transp no Movimento");
            UpdateAutomaticUI.updateLog();
            // ALTER COLUMN converts every existing value. The statement fails if any value cannot
            // convert to BIGINT or any row holds NULL, because the column is redeclared NOT NULL.
            // Unlike the ADD steps, it runs again on every call while the column exists.
            sqlComando = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Transportadora_ID') 
                            BEGIN
                                ALTER TABLE Movimento ALTER COLUMN Transportadora_ID BIGINT NOT NULL
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Adds ImpostoIntegraBc to ClasseImpostoOperacao. Existing rows start at 0 from
        /// DEFAULT(0).
        /// </summary>
        public static void upVersion298()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela de clientes");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'ImpostoIntegraBc') 
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD ImpostoIntegraBc BIT NOT NULL DEFAULT(0)
                            END";

            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Adds NascimentoDependente to Cli_For_Contato. Existing contacts get 1900-01-01 00:00:00
        /// from the default, since the column is NOT NULL.
        /// </summary>
        public static void upVersion297()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na table de Cli_For_Contato");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'NascimentoDependente')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ADD NascimentoDependente DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Adds InscricaoEstadualPf to Cli_For as VARCHAR(30). Values longer than 30 characters are
        /// rejected on insert or update.
        /// </summary>
        public static void upVersion296()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela de clientes");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'InscricaoEstadualPf') 
                            BEGIN
                                ALTER TABLE Cli_For ADD InscricaoEstadualPf VARCHAR(30) NOT NULL DEFAULT('')
                            END";

            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// Renames Tamanhos to Tamanho, then adds Status. The guard checks the new name, so the
        /// rename must come first or the ALTER would target a table that does not exist yet.
        /// </summary>
        public static void upVersion295()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Tamanhos para Tamanho");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameTable("Tamanhos", "Tamanho");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Tamanho");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Tamanho'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Tamanho ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        /// <summary>
        /// This step has no SQL string; both calls go through AtualizaBancoBLL. The column rename
        /// names AreaEntrega, so it depends on the table rename above.
        /// </summary>
        public static void upVersion294()
        {
            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Area_Entrega para AreaEntrega");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameTable("Area_Entrega", "AreaEntrega");

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna a AreaEntrega, Coluna Data_Alteracao para DataAlteracao");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("AreaEntrega", "Data_Alteracao", "DataAlteracao");

        }

        /// <summary>
        /// Renames Cores to Cor, then adds Status with default 0 to the renamed table. This follows
        /// the same order as upVersion295, so existing colours start with Status 0.
        /// </summary>
        public static void upVersion293()
        {
            string sqlComando = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Cores para Cor");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameTable("Cores", "Cor");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Cor");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cor'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Cor ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }

        #endregion
    }
}
