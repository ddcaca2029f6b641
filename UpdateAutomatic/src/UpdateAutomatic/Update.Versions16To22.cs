/*
 * Brings a SQL Server database schema through versions 16 to 22 of the update sequence. Each
 * upVersionN method builds T-SQL batches in one reused string. Before sending each batch through
 * BLL.AtualizaBancoBLL.runCommandDB, it appends a progress line to UpdateAutomaticUI.logHistory
 * and calls updateLog. Most batches sit inside INFORMATION_SCHEMA existence checks, and
 * HasPrimaryKey gates each primary key change, so a step whose object is already present is
 * skipped. The methods have to run in ascending order, because later versions alter tables and
 * columns that earlier ones create, such as Produtos_Composicao and its qtdeEstimada column.
 * Versions 17 to 22 finish by recording their number through Version_UABLL.upLastVersion.
 */
using DAL;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Creates the Produtos_Composicao/Produtos_Insumo and Fabricacao/Fabricacao_Insumos table
        /// pairs and adds new columns to Cli_For and Produtos. Each of these runs as its own
        /// guarded batch, so a database that already has some of them gains only the rest.
        /// </summary>
        public static void upVersion16()
        {
            string sql = string.Empty;


            // Every step follows the same pattern: add a log line, refresh the UI log through
            // updateLog, then run the batch, so the last logged line names the step in progress.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabelas de Produtos_Composicao e Produtos_Insumo");
            UpdateAutomaticUI.updateLog();
            // Each IF NOT EXISTS also accepts the alternate table name (ProdutoComposicao,
            // ProdutoInsumo), so nothing is created when a table under either name is present. The
            // primary key is added inside the same BEGIN block as CREATE TABLE, so it is attempted
            // only when the table was just made.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Produtos_Composicao' OR TABLE_NAME = 'ProdutoComposicao')
                        BEGIN
                        CREATE TABLE dbo.Produtos_Composicao
                            (
                            Ide uniqueidentifier NOT NULL,
                            ProdutoCodigo varchar(30) NOT NULL,
                            BaixarEstoque bit NOT NULL
                            )  ON [PRIMARY]

                        ALTER TABLE dbo.Produtos_Composicao ADD CONSTRAINT
                            PK_Produtos_Composicao PRIMARY KEY CLUSTERED 
                            (
                            Ide
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END

                        IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Produtos_Insumo' OR TABLE_NAME = 'ProdutoInsumo')
                        BEGIN
                        CREATE TABLE dbo.Produtos_Insumo
                            (
                            Ide uniqueidentifier NOT NULL,
                            Linha int NOT NULL, 
                            Produtos_ComposicaoIde uniqueidentifier NOT NULL,
                            ProdutoCodigoInsumo varchar(30) NOT NULL,
                            Qtde decimal(18, 3) NOT NULL
                            )  ON [PRIMARY]

                        ALTER TABLE dbo.Produtos_Insumo ADD CONSTRAINT
                            PK_Produtos_Insumo PRIMARY KEY CLUSTERED 
                            (
                            Ide
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
            // Both guarded blocks go out as a single command string, so the insumo table is still
            // checked and created when the composition table already existed.
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atuallizando campos do Cliente");
            UpdateAutomaticUI.updateLog();
            // SQL Server accepts a NOT NULL column on a table that already has rows only when a
            // default is given, and the existing Cli_For rows receive that default.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Cli_For' 
                        AND (COLUMN_NAME = 'DataLembrete'))
                        BEGIN
                        ALTER TABLE Cli_For ADD DataLembrete [datetime] NOT NULL DEFAULT (('1900-01-01'))
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atuallizando campos do Produto");
            UpdateAutomaticUI.updateLog();
            // Three independent guards, one per column, so only the missing ones among
            // Produto_Especifico, CProdANP and UFCons are added. The guards look under both
            // Produtos and Produto, but each ALTER names Produtos.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Produto_Especifico'))
                        BEGIN
                        ALTER TABLE Produtos ADD Produto_Especifico int NOT NULL DEFAULT (0)
                        END

                        IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') 
                        AND (COLUMN_NAME = 'CProdANP'))
                        BEGIN
                        ALTER TABLE Produtos ADD CProdANP varchar(15) NOT NULL DEFAULT ('')
                        END

                        IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'UFCons'))
                        BEGIN
                        ALTER TABLE Produtos ADD UFCons varchar(2) NOT NULL DEFAULT ('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            //-----------------------------------------------Criar Tabelas de Fabricacao

            UpdateAutomaticUI.logHistory.Add("          > Criando tabelas de Fabricacao e Fabricacao_Insumos");
            UpdateAutomaticUI.updateLog();
            // Same create-then-key pattern as above, with Producao and ProducaoProduto also
            // counted as existing names. Fabricacao_Insumos rows point to their parent through
            // FabricacaoIde, and no foreign key constraint is declared for it here.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao')
                        BEGIN
                        CREATE TABLE dbo.Fabricacao
                            (
                            Ide uniqueidentifier NOT NULL,
                            FilialIde [int] NOT NULL,
                            Sequencia [int] NOT NULL,
                            CodigoProdutoFabricado varchar(30) NOT NULL,
                            DataFabricacao [datetime] NOT NULL DEFAULT(((1900)-(1))-(1)),
                            DataValidade [datetime] NOT NULL DEFAULT(((1900)-(1))-(1)),
                            Qtde decimal(18, 3) NOT NULL,
                            Efetivado bit NOT NULL,
                            Efetivado_Data [datetime] NOT NULL DEFAULT(((1900)-(1))-(1)),
                            Efetivado_Por [int] NOT NULL
                            )  ON [PRIMARY]
                        ALTER TABLE dbo.Fabricacao ADD CONSTRAINT
                            PK_Fabricacao PRIMARY KEY CLUSTERED 
                            (
                            Ide
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END

                        IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Fabricacao_Insumos' OR TABLE_NAME = 'ProducaoProduto')
                        BEGIN
                        CREATE TABLE dbo.Fabricacao_Insumos
                            (
                            Ide uniqueidentifier NOT NULL,
                            FabricacaoIde uniqueidentifier NOT NULL,
                            Linha int NOT NULL, 
                            CodigoProdutoInsumo varchar(30) NOT NULL,
                            Qtde decimal(18, 3) NOT NULL
                            )  ON [PRIMARY]

                        ALTER TABLE dbo.Fabricacao_Insumos ADD CONSTRAINT
                            PK_Fabricacao_Insumos PRIMARY KEY CLUSTERED 
                            (
                            Ide
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

        }

        /// <summary>
        /// Adds the Formas_Pagamento table and the AlterarComposicao flag on Produtos_Composicao,
        /// then moves Movimento_Produto to a single-column primary key on a new Ide column. The
        /// composition steps rely on upVersion16 having created Produtos_Composicao.
        /// </summary>
        public static void upVersion17()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Formas de Pagamento");
            UpdateAutomaticUI.updateLog();
            // Unlike the tables in upVersion16, this one declares its primary key inline in CREATE
            // TABLE. Several columns have a default but no NOT NULL, so an INSERT that passes NULL
            // explicitly still stores NULL in them.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Formas_Pagamento' OR TABLE_NAME = 'FormaPagamento')
                        BEGIN
                        CREATE TABLE [dbo].[Formas_Pagamento]
                        (
                        Ide uniqueidentifier not null ,
                        Descricao varchar(30) not null DEFAULT '',
                        Utilizar_Em varchar(1) not null DEFAULT '',
                        Tipo int not null DEFAULT 1,
                        Tipo_Parcelamento varchar(1) DEFAULT 'B',
                        Administradora_Cartao int DEFAULT 0,
                        Banco int DEFAULT 0,
                        Dividir_Em int DEFAULT 0,
                        Intervalo int DEFAULT 0,
                        Tipo_De_Intervalo varchar(1) DEFAULT 'D',
                        Dia_Base int DEFAULT 0,
                        Com_Entrada bit DEFAULT 0,
                        Juros_Mes decimal (18,2) DEFAULT 0,
                        CONSTRAINT [PK_Formas_Pagamento] PRIMARY KEY CLUSTERED 
                        ([Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Criando campos de Produtos_Composicao");
            UpdateAutomaticUI.updateLog();
            // The column is added as nullable first. When SQL Server adds a nullable column with a
            // default but without WITH VALUES, existing rows get NULL rather than 0, and the next
            // step fills those rows in.
            sql = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Composicao' OR TABLE_NAME = 'ProdutoComposicao')
                            AND COLUMN_NAME = 'AlterarComposicao')
                        BEGIN
                        ALTER TABLE Produtos_Composicao ADD AlterarComposicao [bit] NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos de Produtos_Composicao");
            UpdateAutomaticUI.updateLog();
            // Order matters here. ALTER COLUMN to NOT NULL fails while any row still holds NULL,
            // so the UPDATE has to run first. Both statements share one guarded batch, so the
            // column is tightened only when it exists.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Composicao')
                            AND COLUMN_NAME = 'AlterarComposicao')
                        BEGIN
                        UPDATE Produtos_Composicao SET AlterarComposicao = 0 WHERE (AlterarComposicao IS NULL);
                        ALTER TABLE Produtos_Composicao ALTER COLUMN AlterarComposicao [bit] NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);




            //============================ TABELAS NOVAS ============================//
            UpdateAutomaticUI.logHistory.Add(" > Atuallizando campos do Movimento Produtos");
            UpdateAutomaticUI.updateLog();
            // The guard is true only when neither Ide nor FabricadoIde exists, so both columns are
            // added together or not at all. Because both are NOT NULL with a default, every
            // existing row gets the default value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                      AND (COLUMN_NAME = 'Ide' OR COLUMN_NAME = 'FabricadoIde'))
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Ide uniqueidentifier NOT NULL  DEFAULT('00000000-0000-0000-0000-000000000000') ;
                        ALTER TABLE Movimento_Produto ADD FabricadoIde uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do Movimento Produtos");
            UpdateAutomaticUI.updateLog();
            // Rows still holding the column default receive a fresh NEWID(), which gives each row
            // its own Ide; without this step, the primary key added below would fail on duplicate
            // values. Rows already assigned are left as they are, so running the step again
            // changes nothing.
            sql = @"UPDATE Movimento_Produto SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000');";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atualizando chave primária do Movimento Produtos");
            UpdateAutomaticUI.updateLog();
            // A table can hold only one primary key, so the old key is removed through the
            // dropPrimaryKey calls for Filial, Sequencia and Linha before Ide becomes the key. The
            // HasPrimaryKey check on Ide keeps the whole swap from repeating once it has been
            // done.
            if (!BLL.AtualizaBancoBLL.HasPrimaryKey("Movimento_Produto", "Ide"))
            {
                BLL.AtualizaBancoBLL.dropPrimaryKey("Movimento_Produto", "Filial");
                BLL.AtualizaBancoBLL.dropPrimaryKey("Movimento_Produto", "Sequencia");
                BLL.AtualizaBancoBLL.dropPrimaryKey("Movimento_Produto", "Linha");
                
                // This statement has to come after the NEWID backfill above, because a primary key
                // needs a distinct value in each row.
                sql = @"ALTER TABLE Movimento_Produto ADD CONSTRAINT Movimento_Produto__Ide_PK PRIMARY KEY (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            //============================ TABELAS NOVAS ============================//

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 17");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(17);
        }

        /// <summary>
        /// Adds a composite primary key to Keys, makes Log.Filial NOT NULL, adds a Forma_Pagamento
        /// column to Movimento_Financeiro, and then records version 18.
        /// </summary>
        public static void upVersion18()
        {
            string sql = string.Empty;

            //=================== ATUALIZAÇÕES DE CAMPOS E PRIMARY KEY =================== //
            if (!BLL.AtualizaBancoBLL.HasPrimaryKey("Keys", "Tipo") &&
                !BLL.AtualizaBancoBLL.HasPrimaryKey("Keys", "Serie") &&
                !BLL.AtualizaBancoBLL.HasPrimaryKey("Keys", "Filial"))
            {
                UpdateAutomaticUI.logHistory.Add("          > Alterando campos em Keys");
                UpdateAutomaticUI.updateLog();
                sql = @"ALTER TABLE dbo.Keys ADD CONSTRAINT
                            PK_Keys PRIMARY KEY CLUSTERED 
                            (
                            Tipo,
                            Serie,
                            Filial
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
                UpdateAutomaticUI.updateLog();
            }

            // This batch has no existence check, so it runs on every pass through version 18. It
            // needs Log.Filial to exist and to hold no NULL, because SQL Server refuses NOT NULL
            // while a NULL remains.
            sql = @"
                        BEGIN
                        ALTER table Log 
                        ALTER column Filial int not null 
                        END";
            UpdateAutomaticUI.logHistory.Add("     > Atualizando campos em Log");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            //=================== ATUALIZAÇÕES DE CAMPOS E PRIMARY KEY =================== //


            //============================ TABELAS NOVAS ============================//
            string sqlFinanceiro = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // The guard looks for either Forma_Pagamento or Forma_Pagamento__Ide, so the column is
            // not added when a column under the other name is already there. Existing rows take
            // the column default.
            sqlFinanceiro = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Financeiro' 
                            AND (COLUMN_NAME = 'Forma_Pagamento'OR COLUMN_NAME = 'Forma_Pagamento__Ide'))
                        BEGIN
                        ALTER TABLE Movimento_Financeiro ADD Forma_Pagamento uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlFinanceiro);
            //============================ TABELAS NOVAS ============================//
            

            BLL.Version_UABLL.upLastVersion(18);
        }

        /// <summary>
        /// Adds estimate, order and type columns to the composition and fabrication tables created
        /// in upVersion16, then records version 19.
        /// </summary>
        public static void upVersion19()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do Produtos_Composicao");
            UpdateAutomaticUI.updateLog();
            // qtdeEstimada starts as int here. upVersion20 later changes it to decimal(18,3),
            // which is why that method has to drop the default this statement creates before
            // altering the type.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Composicao' OR TABLE_NAME = 'ProdutoComposicao')
                      AND (COLUMN_NAME = 'qtdeEstimada'))
                        BEGIN
                        ALTER TABLE Produtos_Composicao ADD qtdeEstimada int NOT NULL  DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do Fabricacao");
            UpdateAutomaticUI.updateLog();
            // Checks both Fabricacao and Producao, and the ALTER targets Fabricacao. Existing rows
            // get the empty-string default, which fills the NOT NULL column.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao')
                      AND (COLUMN_NAME = 'Ordem'))
                        BEGIN
                        ALTER TABLE Fabricacao ADD Ordem VARCHAR(30) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Criando campos do Fabricacao_Insumos");
            UpdateAutomaticUI.updateLog();
            // Same two-step as AlterarComposicao in upVersion17. Tipo is added as nullable, so
            // existing rows hold NULL until the next batch fills them.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Fabricacao_Insumos' OR TABLE_NAME = 'ProducaoProduto')
                      AND (COLUMN_NAME = 'Tipo'))
                        BEGIN
                        ALTER TABLE Fabricacao_Insumos ADD Tipo VARCHAR(1) NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos de Fabricacao_Insumos");
            UpdateAutomaticUI.updateLog();
            // Existing rows are set to 'I' before the column becomes NOT NULL. With the two
            // statements the other way round, the ALTER would fail on the NULL rows.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Fabricacao_Insumos')
                      AND (COLUMN_NAME = 'Tipo'))
                        BEGIN
                        UPDATE Fabricacao_Insumos SET Tipo = 'I' WHERE (Tipo IS NULL);
                        ALTER TABLE Fabricacao_Insumos ALTER COLUMN Tipo VARCHAR(1) NOT NULL;
                      END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add(" > Atuallizando campos de Fabricacao");
            UpdateAutomaticUI.updateLog();
            // QtdeEstimada and QtdeProduzida share one guard, so neither is added if either one
            // already exists.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao') 
                      AND (COLUMN_NAME = 'QtdeEstimada' OR COLUMN_NAME = 'QtdeProduzida'))
                        BEGIN
                        ALTER TABLE Fabricacao ADD QtdeEstimada decimal(18, 3) NOT NULL DEFAULT(0);
                        ALTER TABLE Fabricacao ADD QtdeProduzida decimal(18, 3) NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 19");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(19);
        }

        /// <summary>
        /// Creates Setor and Mesa, widens Produtos_Composicao.qtdeEstimada to decimal, and records
        /// version 20.
        /// </summary>
        public static void upVersion20()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Setor");
            UpdateAutomaticUI.updateLog();
            // Codigo, Nome and Data_Alteracao are NOT NULL with no defaults, so every insert into
            // Setor has to supply them.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Setor')
                        BEGIN
                        CREATE TABLE [dbo].[Setor](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Codigo] [int] NOT NULL,
                            [Nome] [varchar](50) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [Ide] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Mesa");
            UpdateAutomaticUI.updateLog();
            // Limite is decimal(5,2), so it holds values up to 999.99, and a value such as 1000.00
            // would overflow. It is the only nullable column in Mesa.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Mesa')
                        BEGIN
                        CREATE TABLE [dbo].[Mesa](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [SetorIde] [uniqueidentifier] NOT NULL,
                            [Numero] [int] NOT NULL,
                            [Lugares] [int] NOT NULL,
                            [Limite] [decimal](5, 2) NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [PK_Mesa] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Atuallizando campos de Produtos_Composicao");
            UpdateAutomaticUI.updateLog();
            // SQL Server will not change the type of a column while a default constraint is bound
            // to it. The default created in version 19 has a system-generated name, so it is
            // looked up in sysobjects and dropped with dynamic SQL before qtdeEstimada becomes
            // decimal(18,3).
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Composicao'))
                        BEGIN

                            DECLARE @df VARCHAR(50);
                            SET @df = (
                            SELECT o.name FROM sysobjects o 
                            inner join syscolumns c
                            ON o.id = c.cdefault
                            inner join sysobjects t
                            ON c.id = t.id
                            WHERE o.xtype = 'D'
                            and c.name = 'qtdeEstimada'
                            and t.name = 'Produtos_Composicao');

                            DECLARE @sql VARCHAR(1023);
                            SET @sql = 'ALTER TABLE Produtos_Composicao DROP CONSTRAINT ' + @df;
                            EXEC (@sql);

                            ALTER TABLE Produtos_Composicao ALTER COLUMN qtdeEstimada decimal(18,3) NOT NULL 

                       END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Atuallizando campos de Estoque_Atual");
            UpdateAutomaticUI.updateLog();
            sql = @"ALTER TABLE Estoque_Atual ALTER COLUMN Qtde decimal(18,4) NOT NULL ";

            UpdateAutomaticUI.logHistory.Add("    > Atualizando campo de Setor");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Setor' 
                      AND (COLUMN_NAME = 'Nome'))
                        BEGIN
                        ALTER TABLE Setor ALTER COLUMN Nome varchar (50) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("    > Concluída atualização versão 20");
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 20");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(20);
        }

        /// <summary>
        /// Adds a composite primary key on Classe_Operacao_ID and UF to
        /// Classes_Imposto_Operacoes_UF, then records version 21.
        /// </summary>
        public static void upVersion21()
        {
            string sql = string.Empty;


            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos em UF da Classe de Imposto");
            UpdateAutomaticUI.updateLog();
            // Both HasPrimaryKey checks must be false before the key is attempted. Inside the
            // batch, the IF EXISTS over INFORMATION_SCHEMA.COLUMNS works as a test that the table
            // exists. The constraint fails if any Classe_Operacao_ID and UF pair appears twice in
            // the existing rows.
            if ((!BLL.AtualizaBancoBLL.HasPrimaryKey("Classes_Imposto_Operacoes_UF", "Classe_Operacao_ID")) &&
                (!BLL.AtualizaBancoBLL.HasPrimaryKey("Classes_Imposto_Operacoes_UF", "UF")))
            {
                sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Classes_Imposto_Operacoes_UF')
                            BEGIN
                                ALTER TABLE Classes_Imposto_Operacoes_UF ADD CONSTRAINT
                                    PK_CLS_IMPST_OP_UF PRIMARY KEY CLUSTERED 
                                    (
                                    Classe_Operacao_ID,
                                    UF
                                    ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            END";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 21");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(21);
        }

        /// <summary>
        /// Adds an Inativo flag to the price table, then records version 22.
        /// </summary>
        public static void upVersion22()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos em tabela de precos");
            UpdateAutomaticUI.updateLog();
            // Existing rows take the default 0, since the new column is NOT NULL with a default.
            // The guard also accepts TabelaPreco, but the ALTER targets tabela_precos.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'tabela_precos' OR TABLE_NAME = 'TabelaPreco')
                        AND (COLUMN_NAME = 'inativo')
                        )
                        begin
                            alter table tabela_precos add Inativo bit not null default 0
                        end";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 22");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(22);
        }


    }

}
