/*
 * Applies the database changes for versions 33 through 49, with one static method per version in
 * the partial Update class. Every method follows the same pattern. For each step it appends a
 * progress message to UpdateAutomaticUI.logHistory, calls updateLog, and runs a T-SQL batch
 * through AtualizaBancoBLL.runCommandDB. As its last action it passes its own number to
 * Version_UABLL.upLastVersion. Most batches are wrapped in IF EXISTS or IF NOT EXISTS checks
 * against INFORMATION_SCHEMA or the Configuracao table, so a repeated run skips work already done.
 * Some later versions reshape objects created by earlier ones (43 rebuilds the tables from 37, 46
 * extends the table from 39), so the caller must run them in ascending order.
 */
using DevExpress.Xpf.Editors.Settings;

using System.Windows;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Data.SqlClient;
using System.ServiceProcess;

using BLL;
using System.Data.OleDb;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds the Garcom and Caixa BIT columns to Funcionarios. Because each column is added as
        /// NOT NULL with DEFAULT (0), SQL Server fills every existing employee row with 0 instead
        /// of rejecting the change. If Funcionarios does not exist, both outer guards are false and
        /// nothing changes, but version 33 is still passed to upLastVersion.
        /// </summary>
        public static void upVersion33()
        {
            // One variable is reused for every batch in the method. The initial empty value is
            // always overwritten before any call to runCommandDB.
            string sql = string.Empty;

            // The message is added and updateLog is called before the command runs. If
            // runCommandDB throws, the last entry in logHistory names the step that was in
            // progress.
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de garçom na tabela de Funcionários");
            UpdateAutomaticUI.updateLog();
            // The outer check confirms that the table exists. The inner check skips the ALTER when
            // Garcom is already present, so running the batch twice leaves the schema as it was
            // after the first run.
            sql = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionarios' 
                            AND (COLUMN_NAME = 'Garcom'))
                            BEGIN
                            ALTER TABLE Funcionarios ADD Garcom BIT NOT NULL DEFAULT (0)
                            END
                        END";
            // Runs the whole IF block as one batch. The existence checks run on the server, not in
            // C#.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de caixa na tabela de Funcionários");
            UpdateAutomaticUI.updateLog();
            // Same two-level guard as the Garcom batch, applied to Caixa. Existing rows also
            // receive 0.
            sql = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                                SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                TABLE_NAME = 'Funcionarios' 
                                AND (COLUMN_NAME = 'Caixa'))
                                BEGIN
                                ALTER TABLE Funcionarios ADD Caixa BIT NOT NULL DEFAULT (0)
                            END
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 33");
            UpdateAutomaticUI.updateLog();
            // Called only after every earlier runCommandDB call in the method has returned, so the
            // recorded version never moves ahead of a step that threw.
            Version_UABLL.upLastVersion(33);
        }

        /// <summary>
        /// Adds an integer Status column to Fabricacao, defaulting existing rows to 0.
        /// </summary>
        public static void upVersion34()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do Fabricacao");
            UpdateAutomaticUI.updateLog();
            // The guard looks at two table names. If either Fabricacao or Producao already has a
            // Status column, no ALTER is issued. For example, a database whose Producao table has
            // Status gets no change to Fabricacao.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao')
                      AND (COLUMN_NAME = 'Status'))
                        BEGIN
                        ALTER TABLE Fabricacao ADD Status int NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 34");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(34);
        }

        /// <summary>
        /// Adds a Ticket BIT column to Operacoes. Unlike the Funcionarios flags, its default is 1,
        /// so every operation that already exists starts with Ticket set.
        /// </summary>
        public static void upVersion35()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo ticket nas operações");
            UpdateAutomaticUI.updateLog();
            // The outer IF EXISTS makes the whole step a no-op when Operacoes is absent. The inner
            // IF NOT EXISTS prevents a second ADD of Ticket.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Operacoes')
                        BEGIN

                        IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Operacoes' 
                        AND (COLUMN_NAME = 'Ticket'))
                        BEGIN
                        ALTER TABLE Operacoes ADD Ticket BIT NOT NULL DEFAULT (1)
                        END

                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 35");
            UpdateAutomaticUI.updateLog();
            // Version 35 is recorded even when the outer guard skipped the ALTER.
            Version_UABLL.upLastVersion(35);
        }

        /// <summary>
        /// Adds two columns to Filial: PriorizarCodigo, a VARCHAR(30) that defaults to an empty
        /// string, and NFCe_ModeloImpressao, an int that defaults to 0. Unlike the previous steps,
        /// the table's existence is not checked first.
        /// </summary>
        public static void upVersion36()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo cadastro de filiais");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial' 
                        AND (COLUMN_NAME = 'PriorizarCodigo'))
                        BEGIN
                        ALTER TABLE Filial ADD PriorizarCodigo VARCHAR(30) NOT NULL DEFAULT ('')
                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // This second batch has no log entry of its own. A failure here would leave the
            // "cadastro de filiais" message as the last logged step.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial' 
                        AND (COLUMN_NAME = 'NFCe_ModeloImpressao'))
                        BEGIN
                        ALTER TABLE Filial ADD NFCe_ModeloImpressao int NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 36");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(36);
        }

        /// <summary>
        /// Creates the Favorito and Favorito_Produto tables. Each has a uniqueidentifier Ide as its
        /// clustered primary key.
        /// </summary>
        public static void upVersion37()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando a tabela de Favorito");
            UpdateAutomaticUI.updateLog();
            // Guarded through INFORMATION_SCHEMA.TABLES, so an existing Favorito table is left
            // untouched even if its columns differ from this definition. In this version Ordem is
            // a varchar(50).
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Favorito')
                        BEGIN
                        CREATE TABLE [dbo].[Favorito](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Setor__Ide] [uniqueidentifier] NOT NULL,
                            [Ordem] [varchar](50) NOT NULL,
                         CONSTRAINT [PK_Ide_Favorito] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]                                                
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Criando a tabela de Produtos Favoritos");
            UpdateAutomaticUI.updateLog();
            // Favorito_Produto stores Favorito__Ide and Produto__Codigo as plain columns. No
            // foreign key is declared here, so the link to Favorito is enforced only by the data
            // written to it.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Favorito_Produto')
                        BEGIN
                        CREATE TABLE [dbo].[Favorito_Produto](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Favorito__Ide] [uniqueidentifier] NOT NULL,
                            [Ordem] [int] NOT NULL,
                            [Produto__Codigo] [varchar](30) NOT NULL,
                         CONSTRAINT [PK_Ide_Favorito_Produto] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]                                               
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 37");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(37);
        }

        /// <summary>
        /// Repeats the Garcom and Caixa batches from version 33, then seeds a configuration row. On
        /// a database that already ran version 33, the guarded column batches do nothing.
        /// </summary>
        public static void upVersion38()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de garçom na tabela de Funcionários");
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionarios' 
                            AND (COLUMN_NAME = 'Garcom'))
                            BEGIN
                            ALTER TABLE Funcionarios ADD Garcom BIT NOT NULL DEFAULT (0)
                            END
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de caixa na tabela de Funcionários");
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionarios' 
                            AND (COLUMN_NAME = 'Caixa'))
                            BEGIN
                            ALTER TABLE Funcionarios ADD Caixa BIT NOT NULL DEFAULT (0)
                            END
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Solicitar garçom após login do caixa");
            UpdateAutomaticUI.updateLog();
            // The existence check matches on Config alone, whatever the Filial or Tela. Any
            // existing Solicita_Garcom_Apos_Login row therefore prevents the insert. When
            // inserted, the row belongs to Filial 1 under GOURMET_CONFIG with Valor 'False'.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'Solicita_Garcom_Apos_Login')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'Solicita_Garcom_Apos_Login', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 38");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(38);
        }

        /// <summary>
        /// Creates Movimento_Mesa, keyed by Ide and linked to a table by Mesa__Ide. Data_Abertura
        /// is required. Data_Fechamento is the only nullable column, so it can stay NULL until a
        /// value is written.
        /// </summary>
        public static void upVersion39()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo a tabela de Movimento_Mesa");
            UpdateAutomaticUI.updateLog();
            // Uses the TABLES view, so a pre-existing Movimento_Mesa keeps its own layout. Version
            // 46 later adds Filial and Sequencia to this table.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Movimento_Mesa')
                        BEGIN
                        CREATE TABLE [dbo].[Movimento_Mesa](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Mesa__Ide] [uniqueidentifier] NOT NULL,
                            [Data_Abertura] [datetime] NOT NULL,
                            [Data_Fechamento] [datetime] NULL,
                         CONSTRAINT [PK_Movimento_Mesa] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 39");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(39);
        }

        /// <summary>
        /// Adds an integer Tipo column to Usuarios_Ativos, set to 0 on existing rows. The table
        /// itself is assumed to exist, because only the column is checked.
        /// </summary>
        public static void upVersion40()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando tabela de usuários ativos");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Usuarios_Ativos' 
                        AND (COLUMN_NAME = 'Tipo'))
                        BEGIN
                        ALTER TABLE Usuarios_Ativos ADD Tipo INT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 40");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(40);
        }

        /// <summary>
        /// Removes Unidade_Venda from Produtos if it is present. Any data in that column is lost
        /// once the batch succeeds.
        /// </summary>
        public static void upVersion41()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo de unidade de venda");
            UpdateAutomaticUI.updateLog();
            // SQL Server refuses DROP COLUMN while a constraint or index still references the
            // column. In that case runCommandDB receives the error and upLastVersion(41) is not
            // reached if the error propagates.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Produtos' 
                        AND (COLUMN_NAME = 'Unidade_Venda'))
                        BEGIN
                        ALTER TABLE Produtos DROP COLUMN Unidade_Venda
                        END";
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 41");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(41);
        }

        /// <summary>
        /// Adds the Solicita_Cliente flag to payment methods, defaulting to 0.
        /// </summary>
        public static void upVersion42()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo a forma de pagamento");
            UpdateAutomaticUI.updateLog();
            // The guard accepts either of two table names and either of two column spellings. If
            // any combination already exists, for example FormaPagamento with SolicitarCliente,
            // nothing is added. The ALTER itself always targets Formas_Pagamento.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Formas_Pagamento'  OR TABLE_NAME = 'FormaPagamento')
                        AND (COLUMN_NAME = 'Solicita_Cliente' OR COLUMN_NAME = 'SolicitarCliente'))
                        BEGIN
                        ALTER TABLE Formas_Pagamento ADD Solicita_Cliente BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 42");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(42);
        }

        /// <summary>
        /// Restructures the favourites tables from version 37. Favorito is dropped,
        /// Favorito_Produto loses Favorito__Ide and gains Setor__Ide, and Setor gains an Ordem
        /// column. Favourite products are therefore grouped directly by sector instead of through a
        /// Favorito row.
        /// </summary>
        public static void upVersion43()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Remodelando tabelas de favoritos ");
            UpdateAutomaticUI.updateLog();
            // Checking INFORMATION_SCHEMA.COLUMNS for the table name works as a table-existence
            // test, because any table with columns appears there. The DROP removes the table's
            // rows along with it.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Favorito')
                        BEGIN
                        DROP TABLE Favorito
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Dropped before Setor__Ide is added. Both checks are independent, so repeated runs
            // skip whichever half is already done.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Favorito_Produto'
                        AND COLUMN_NAME = 'Favorito__Ide')
                        BEGIN
                        ALTER TABLE Favorito_Produto DROP COLUMN Favorito__Ide
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Existing Favorito_Produto rows all receive the fixed GUID literal given in DEFAULT,
            // because the column is NOT NULL.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Favorito_Produto' 
                        AND (COLUMN_NAME = 'Setor__Ide'))
                        BEGIN
                        ALTER TABLE Favorito_Produto ADD Setor__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Setor.Ordem is a one-character varchar that defaults to an empty string.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Setor' 
                        AND (COLUMN_NAME = 'Ordem'))
                        BEGIN
                        ALTER TABLE Setor ADD Ordem varchar(1) NOT NULL DEFAULT ''
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 43");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(43);
        }

        /// <summary>
        /// Adds NomeContador and EmailContador to Cli_For. Both are VARCHAR(50) NOT NULL with an
        /// empty-string default, and each has its own existence check.
        /// </summary>
        public static void upVersion44()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de contador");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Cli_For' 
                        AND (COLUMN_NAME = 'NomeContador'))
                        BEGIN
                        ALTER TABLE Cli_For ADD NomeContador VARCHAR(50) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Cli_For' 
                        AND (COLUMN_NAME = 'EmailContador'))
                        BEGIN
                        ALTER TABLE Cli_For ADD EmailContador VARCHAR(50) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 44");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(44);
        }

        /// <summary>
        /// Changes the monetary and quantity columns of Movimento_Produto to decimal(18, 5), which
        /// gives 13 digits before the decimal point and 5 after. A stored 12.34 becomes 12.34000. A
        /// value needing more than 13 integer digits makes the ALTER fail.
        /// </summary>
        public static void upVersion45()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de contador");
            UpdateAutomaticUI.updateLog();
            // Only Desconto is wrapped in an existence check. Valor_Unit, Valor_Total, Valor_Final
            // and Qtde are altered unconditionally, so this batch requires those four columns to
            // exist. Re-running it re-applies the same type.
            sql = @"
                        ALTER TABLE Movimento_Produto ALTER COLUMN Valor_Unit [decimal](18, 5) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN Valor_Total [decimal](18, 5) NOT NULL;

                        IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'Desconto'))
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN Desconto [decimal](18, 5) NOT NULL;
                        END;

                        ALTER TABLE Movimento_Produto ALTER COLUMN Valor_Final [decimal](18, 5) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN Qtde [decimal](18, 5) NOT NULL;
                        ";
            // All five ALTER statements travel in a single batch. An error in one of them surfaces
            // through this single call.
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 45");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(45);
        }

        /// <summary>
        /// Extends Movimento_Mesa and seeds four GOURMET_CONFIG settings for Filial 1. Each setting
        /// is inserted only when no row with the same Config and Tela exists.
        /// </summary>
        public static void upVersion46()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de Movimento_Mesa");
            UpdateAutomaticUI.updateLog();
            // Both columns are added together, and only when neither exists. A table that already
            // has Filial but no Sequencia matches the check, so the block is skipped and Sequencia
            // is not added.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Mesa' 
                        AND (COLUMN_NAME = 'Filial' OR COLUMN_NAME = 'Sequencia'))
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Filial int NOT NULL DEFAULT(0);
                            ALTER TABLE Movimento_Mesa ADD Sequencia int NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Operação Padrão para Gourmet");
            UpdateAutomaticUI.updateLog();
            // Valor is stored as the text '500' rather than a number. The same holds for
            // ClientePadrao's '1' below.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'OperacaoPadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'OperacaoPadrao', '500')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Cliente Padrão para Gourmet");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ClientePadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'ClientePadrao', '1')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Tabela de Preço Padrão para Gourmet");
            UpdateAutomaticUI.updateLog();
            // Copies the value from the VENDA_RAPIDA_CONFIG TabelaPadrao row of Filial 1. For
            // example, if that row holds some GUID G, the new GOURMET_CONFIG row gets G. If the
            // row is missing, the subquery returns NULL and ISNULL substitutes the fixed GUID
            // literal.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'TabelaPadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) SELECT '1' AS Filial, 'GOURMET_CONFIG' AS Tela, 'TabelaPadrao' AS Config,  ISNULL((SELECT Valor FROM Configuracao WHERE Filial = 1 AND Tela = 'VENDA_RAPIDA_CONFIG' AND Config = 'TabelaPadrao'),'00000000-0000-0000-0000-000000000000') AS Valor
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Produto sem estoque para Gourmet");
            UpdateAutomaticUI.updateLog();
            // Seeds ProdSemEstoque as 'False' under the same Config-plus-Tela guard used by the
            // other Gourmet settings.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ProdSemEstoque' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'ProdSemEstoque', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 46");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(46);
        }

        /// <summary>
        /// Creates the Post table, with a clustered primary key on Ide and named default
        /// constraints for Resumo, Versao and LinkAlternativo.
        /// </summary>
        public static void upVersion47()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de post");
            UpdateAutomaticUI.updateLog();
            // Existence is tested through INFORMATION_SCHEMA.COLUMNS filtered by table name, which
            // is false only when no Post table exists. TEXTIMAGE_ON places the varchar(max)
            // columns Conteudo and Resumo on the PRIMARY filegroup.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Post')
                        BEGIN
                            CREATE TABLE [dbo].[Post](
                                [Codigo] [int] NOT NULL,
                                [Ide] [uniqueidentifier] NOT NULL,
                                [Titulo] [varchar](150) NOT NULL,
                                [Conteudo] [varchar](max) NOT NULL,
                                [Tipo] [int] NOT NULL,
                                [Categoria] [int] NOT NULL,
                                [Data] [datetime] NOT NULL,
                                [Criado_Por__UserId] [int] NOT NULL,
                                [Resumo] [varchar](max) NOT NULL CONSTRAINT [DF_Post_Resumo]  DEFAULT (''),
                                [Versao] [varchar](15) NOT NULL CONSTRAINT [DF_Post_Versao]  DEFAULT (''),
                                [LinkAlternativo] [varchar](100) NOT NULL CONSTRAINT [DF_Post_LinkDestino]  DEFAULT (''),
                             CONSTRAINT [PK_Posts] PRIMARY KEY CLUSTERED 
                            (
                                [Ide] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 47");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(47);
        }

        /// <summary>
        /// Adds IPI_CST, a VARCHAR(5) defaulting to an empty string, and IPI_Perc, a decimal(18, 2)
        /// defaulting to 0, to the tax-class-by-operation table.
        /// </summary>
        public static void upVersion48()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de CST e Porcentagem de IPI");
            UpdateAutomaticUI.updateLog();
            // Any of three table names combined with either column spelling counts as already
            // present. In that case the ADD on Classes_Imposto_Operacoes is skipped.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                        AND (COLUMN_NAME = 'IPI_CST' OR COLUMN_NAME = 'IpiCst'))
                        BEGIN
                        ALTER TABLE Classes_Imposto_Operacoes ADD IPI_CST VARCHAR(5) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The default is written as the string '0'. SQL Server converts it to the decimal 0.00
            // for existing rows.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                        AND (COLUMN_NAME = 'IPI_Perc' OR COLUMN_NAME = 'IpiPerc'))
                        BEGIN
                        ALTER TABLE Classes_Imposto_Operacoes ADD IPI_Perc [decimal](18, 2) NOT NULL DEFAULT('0')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 48");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(48);
        }

        /// <summary>
        /// Seeds seven more GOURMET_CONFIG settings for Filial 1, each skipped when a row with the
        /// same Config and Tela exists. Only the first step and the completion add log messages.
        /// </summary>
        public static void upVersion49()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configurações Padrão para Gourmet");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ProdAlteraPreco' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'ProdAlteraPreco', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Calls updateLog again without adding an entry, so logHistory keeps showing the first
            // message while the following inserts run.
            UpdateAutomaticUI.updateLog();
            // Unlike the 'False' settings, CaixaPadrao, BancoPadrao and CartaoPadrao insert the
            // numeric literal 0 into Valor. That value is converted to the Valor column's type on
            // insert.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'CaixaPadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'CaixaPadrao', 0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'BancoPadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'BancoPadrao', 0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'CartaoPadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'CartaoPadrao', 0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            // ClienteAtraso, PermiteCredito and TrocoEmCredito all start as 'False'. An existing
            // row for any of them, whatever its Valor, is left as it is.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ClienteAtraso' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'ClienteAtraso', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'PermiteCredito' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'PermiteCredito', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'TrocoEmCredito' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'TrocoEmCredito', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Version 49 is recorded only after all seven insert batches have returned.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 49");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(49);
        }
    }
}
