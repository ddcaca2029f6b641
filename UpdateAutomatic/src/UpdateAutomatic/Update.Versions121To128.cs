/*
 * Applies the database schema changes for versions 121 through 128, with one public static method
 * per version, sending T-SQL to SQL Server through AtualizaBancoBLL.runCommandDB. Every method
 * follows the same path: it appends a progress line to UpdateAutomaticUI.logHistory and calls
 * updateLog, runs one guarded batch per change, then logs completion and stores
 * UpdateAutomaticUI.stepVersion through Version_UABLL.upLastVersion. The methods keep no state of
 * their own. The only shared values are the static log and stepVersion, and stepVersion must
 * already name the version being applied when a method is called. Versions 125 and 127 replace
 * tables and columns, and the order of their commands matters.
 */
using BLL;
using System.Windows;
using System.Security.AccessControl;
using System.ServiceProcess;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Each upVersion step is written to be rerun: every DDL statement is wrapped in an
        /// existence check, so a partial earlier run can be repeated without errors. The version
        /// number is recorded last, only after all commands have returned.
        /// </summary>
        public static void upVersion128()
        {
            // Reused for every batch in the method; the initial empty value is never sent.
            string sqlcommand = string.Empty;

            // Each log line is followed by updateLog so the step appears before its command runs.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Status do módulo Fuel");
            UpdateAutomaticUI.updateLog();
            // Ide is the nonclustered primary key, while the identity Id carries the unique
            // clustered index, so rows are stored in insertion order rather than by GUID. Most
            // tables created in this class use the same layout. The guard tests only the table
            // name, so an existing Fuel_Status with different columns is left as it is.
            sqlcommand =
                @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Fuel_Status')
                        BEGIN
                        CREATE TABLE Fuel_Status(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Status VARCHAR(100) NOT NULL,
                        CONSTRAINT [PK_Ide_Fuel_Status] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            // The completion line is logged before the version is stored.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            // Recording stepVersion last means a failure in an earlier command leaves the stored
            // version unchanged, so the step runs again next time.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Moves the bank-wallet fields out of Conta_Corrente into their own table
        /// ContaBancariaCarteira and repoints the financial tables to a wallet Ide. The new table is
        /// created and filled from Conta_Corrente before the drops run; the new columns follow.
        /// </summary>
        public static void upVersion127()
        {
            string sqlcommand = string.Empty;

            // Version 127 runs in this order: create the wallet table, copy the data, drop the old
            // columns, then swap the wallet reference columns in the financial tables.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Carteiras Bancarias");
            UpdateAutomaticUI.updateLog();
            // Creation is skipped if either ContaBancariaCarteira or Conta_Corrente_Carteira
            // already exists, so only one of the two names is ever created by this step.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'ContaBancariaCarteira' OR TABLE_NAME = 'Conta_Corrente_Carteira')
                        BEGIN
                        CREATE TABLE [dbo].[ContaBancariaCarteira](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Codigo] [int] NOT NULL UNIQUE CLUSTERED,
                            [Conta_Corrente__Ide] [uniqueidentifier] NOT NULL,
                            [Carteira] [varchar](6) NOT NULL,
                            [CarteiraVariacao] [varchar](6) NOT NULL,
                            [CarteiraRemessa] [varchar](6) NOT NULL,
                            [Cod_Transmissao] [varchar](20) NOT NULL,
                            [Convenio] [varchar](10) NOT NULL,
                            [Convenio_Digito] [varchar](2) NOT NULL,
                            [Cedente] [varchar](10) NOT NULL,
                            [Ultima_Remessa] [int] NOT NULL,
                            [Nosso_Numero] [varchar](15) NOT NULL,
                            [CCM] [varchar](10) NOT NULL,
                            [Mensagem_Boleto1] [varchar](50) NOT NULL,
                            [Mensagem_Boleto2] [varchar](50) NOT NULL,
                            [Mensagem_Boleto3] [varchar](50) NOT NULL,
                            [Inativo] [bit] NOT NULL,
                            [Status] [int] NOT NULL DEFAULT(0),
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [PK_Conta_Corrente_Carteira] PRIMARY KEY NONCLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            // After this batch, ContaBancariaCarteira exists unless Conta_Corrente_Carteira
            // already did; in that case the copy below finds no ContaBancariaCarteira and does
            // nothing. Codigo is unique but not an identity, so every insert must supply it, as
            // the copy does.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Copiando carteiras de Conta Corrente");
            UpdateAutomaticUI.updateLog();
            // The copy runs only while all 11 listed columns are still in Conta_Corrente; once any
            // of them is dropped, the count falls below 11 and the copy is skipped from then on.
            // The INSERT is wrapped in EXEC because SQL Server resolves the columns of an existing
            // table when it compiles a batch, so naming a dropped column directly would fail even
            // inside a false IF. Inside the EXEC string each '''' becomes the literal ''.
            sqlcommand =
                @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'ContaBancariaCarteira')
                        AND (SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Conta_Corrente'
                            AND COLUMN_NAME IN ('Carteira', 'CarteiraRemessa', 'Cod_Transmissao', 'Convenio', 'Cedente', 'Ultima_Remessa', 'Nosso_Numero', 'CCM', 'Mensagem_Boleto1', 'Mensagem_Boleto2', 'Mensagem_Boleto3')) = 11
                        BEGIN
                            EXEC('INSERT INTO ContaBancariaCarteira (Ide, Codigo, Conta_Corrente__Ide, Carteira, CarteiraVariacao, CarteiraRemessa, Cod_Transmissao, Convenio, Convenio_Digito, Cedente, Ultima_Remessa, Nosso_Numero, CCM, Mensagem_Boleto1, Mensagem_Boleto2, Mensagem_Boleto3, Inativo, Status, Data_Alteracao)
                                SELECT NEWID(), (SELECT ISNULL(MAX(Codigo), 0) FROM ContaBancariaCarteira) + ROW_NUMBER() OVER (ORDER BY cc.Ide), cc.Ide,
                                    ISNULL(CAST(cc.Carteira AS VARCHAR(6)), ''''), '''',
                                    ISNULL(CAST(cc.CarteiraRemessa AS VARCHAR(6)), ''''),
                                    ISNULL(CAST(cc.Cod_Transmissao AS VARCHAR(20)), ''''),
                                    ISNULL(CAST(cc.Convenio AS VARCHAR(10)), ''''), '''',
                                    ISNULL(CAST(cc.Cedente AS VARCHAR(10)), ''''),
                                    ISNULL(CAST(cc.Ultima_Remessa AS INT), 0),
                                    ISNULL(CAST(cc.Nosso_Numero AS VARCHAR(15)), ''''),
                                    ISNULL(CAST(cc.CCM AS VARCHAR(10)), ''''),
                                    ISNULL(CAST(cc.Mensagem_Boleto1 AS VARCHAR(50)), ''''),
                                    ISNULL(CAST(cc.Mensagem_Boleto2 AS VARCHAR(50)), ''''),
                                    ISNULL(CAST(cc.Mensagem_Boleto3 AS VARCHAR(50)), ''''),
                                    0, 0, GETDATE()
                                FROM Conta_Corrente cc
                                WHERE cc.Carteira <> '''' AND NOT EXISTS (SELECT 1 FROM ContaBancariaCarteira cbc WHERE cbc.Conta_Corrente__Ide = cc.Ide)')
                        END";
            // Codigo continues from the table's current maximum. With a maximum of 3 and two
            // accounts to copy, the accounts ordered by Ide get 4 and 5; an empty table starts at
            // 1. Only accounts with a non-empty, non-null Carteira and no wallet row yet are
            // copied, so a rerun adds no duplicates. CarteiraVariacao and Convenio_Digito start
            // empty, and Inativo and Status start at 0.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            // The drops must follow the copy, which reads these columns. Values held by accounts
            // whose Carteira is empty or null were not copied, and they go with the columns.
            UpdateAutomaticUI.logHistory.Add("          > Removendo campos de Conta Corrente");
            UpdateAutomaticUI.updateLog();
            // Each column is dropped in its own guarded statement, so a column that is already
            // gone does not stop the others.
            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Carteira')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Carteira
                        END";
            // Once Carteira is gone, the 11-column test in the copy can never pass again.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'CarteiraRemessa')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN CarteiraRemessa
                        END";
            // Like Carteira, this value was cast to VARCHAR(6) in the copy, with null becoming
            // empty text.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Cod_Transmissao')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Cod_Transmissao
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Convenio')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Convenio
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Cedente')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Cedente
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Ultima_Remessa')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Ultima_Remessa
                        END";
            // Ultima_Remessa is the only copied field cast to INT, with null becoming 0.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Nosso_Numero')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Nosso_Numero
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'CCM')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN CCM
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Mensagem_Boleto1')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Mensagem_Boleto1
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Mensagem_Boleto2')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Mensagem_Boleto2
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Conta_Corrente'
                        AND COLUMN_NAME = 'Mensagem_Boleto3')
                        BEGIN
                            ALTER TABLE Conta_Corrente DROP COLUMN Mensagem_Boleto3
                        END";
            // After this last drop, Conta_Corrente holds none of the wallet fields that were
            // moved.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Conta Corrente");
            UpdateAutomaticUI.updateLog();
            // The OR on TABLE_NAME = 'ContaBancaria' also skips the ADD when any column of a table
            // named ContaBancaria exists, so a schema that already has ContaBancaria never gains
            // Conta_Corrente.Status here.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Conta_Corrente'
                            AND COLUMN_NAME = 'Status') OR TABLE_NAME = 'ContaBancaria')
                        BEGIN
                            ALTER TABLE Conta_Corrente ADD Status INT NOT NULL DEFAULT(0)
                        END";
            // Existing rows receive Status 0 through the default.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Ide de Carteira na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // The constraint on Conta_Corrente_Boleto__Ide is dropped first because SQL Server
            // refuses DROP COLUMN while a default or other constraint still references the column.
            AtualizaBancoBLL.dropConstraint("Financeiro_Conta", "Conta_Corrente_Boleto__Ide");
            // This runs after dropConstraint above; on a rerun the column is already gone and the
            // guard skips it.
            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta'
                        AND COLUMN_NAME = 'Conta_Corrente_Boleto__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Conta DROP COLUMN Conta_Corrente_Boleto__Ide
                        END";
            // The drop must precede the ADD below; the two columns are replaced, not renamed, so
            // existing values in the old column are not carried over.
            AtualizaBancoBLL.runCommandDB(sqlcommand);
            // Existing rows are filled with the column's constant default, since a NOT NULL column
            // added to a table that has rows needs one.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta '
                            AND COLUMN_NAME = 'Conta_Corrente_Carteira__Ide') 
                            BEGIN
                                ALTER TABLE Financeiro_Conta ADD Conta_Corrente_Carteira__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            // Movimento_Financeiro goes through the same constraint-drop, column-drop and
            // column-add sequence as Financeiro_Conta.
            UpdateAutomaticUI.logHistory.Add("          > Alterando Ide de Carteira na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // Same order as for Financeiro_Conta: the constraint goes before the column, or the
            // DROP COLUMN below fails.
            AtualizaBancoBLL.dropConstraint("Movimento_Financeiro", "Conta_Corrente_Boleto__Ide");
            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Financeiro'
                        AND COLUMN_NAME = 'Conta_Corrente_Boleto__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro DROP COLUMN Conta_Corrente_Boleto__Ide
                        END";
            // A rerun finds Conta_Corrente_Boleto__Ide gone and skips the drop.
            AtualizaBancoBLL.runCommandDB(sqlcommand);
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro '
                            AND COLUMN_NAME = 'Conta_Corrente_Carteira__Ide') 
                            BEGIN
                                ALTER TABLE Movimento_Financeiro ADD Conta_Corrente_Carteira__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            // The trailing space in 'Movimento_Financeiro ' still matches, because SQL Server pads
            // the shorter string before an = comparison.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando Ide de Carteira na tabela Formas Pagamento");
            UpdateAutomaticUI.updateLog();
            // The guard checks both table names and both column names, but the ALTER always
            // targets Formas_Pagamento; if only FormaPagamento exists, the guard still decides
            // whether the ALTER runs.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Formas_Pagamento ' OR TABLE_NAME = 'FormaPagamento')
                            AND (COLUMN_NAME = 'Conta_Corrente_Carteira__Ide' OR COLUMN_NAME = 'ContaBancariaCarteira__Ide')) 
                            BEGIN
                                ALTER TABLE Formas_Pagamento ADD Conta_Corrente_Carteira__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            // Existing payment rows receive the column's constant default.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }


        /// <summary>
        /// Adds change tracking to Produto_Fornecedores; both columns get defaults so existing rows
        /// satisfy NOT NULL.
        /// </summary>
        public static void upVersion126()
        {
            string sqlcommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Data_Alteracao na tabela Produto Fornecedores");
            UpdateAutomaticUI.updateLog();
            // Existing rows get 1900-01-01 as Data_Alteracao; a rerun finds the column and skips
            // the ADD.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            // Existing rows receive 1900-01-01 as Data_Alteracao.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Produto Fornecedores");
            UpdateAutomaticUI.updateLog();
            // This has its own guard, separate from Data_Alteracao's, so one column already being
            // present does not block the other.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD Status INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Replaces Adicional and Adicional_Produto_Item with Produto_Adicional. The drops must run
        /// before the CREATE, whose guard also looks for Adicional.
        /// </summary>
        public static void upVersion125()
        {
            string sqlcommand = string.Empty;

            // Both old tables are dropped before the CREATE, and no batch here copies their rows
            // into Produto_Adicional, so their data is gone.
            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Adicional");
            UpdateAutomaticUI.updateLog();
            // The Adicional table is dropped only when it has the column C_Mercadologica__Ide; an
            // Adicional table without that column stays.
            sqlcommand = 
                @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'C_Mercadologica__Ide')
                        BEGIN
                            DROP TABLE Adicional
                        END";
            // If Adicional exists without that column, it survives, and the CREATE guard below
            // then skips Produto_Adicional entirely.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Adicional Produto Item");
            UpdateAutomaticUI.updateLog();
            // This guard tests only the table name, so Adicional_Produto_Item is dropped whatever
            // its columns.
            sqlcommand =
                @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE 
                        TABLE_NAME = 'Adicional_Produto_Item')
                        BEGIN
                            DROP TABLE Adicional_Produto_Item
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Produto Adicional");
            UpdateAutomaticUI.updateLog();
            // Existence of a table named Adicional also skips this CREATE, so Produto_Adicional is
            // created only after the drop above removed Adicional or when Adicional never existed.
            sqlcommand =
                @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Produto_Adicional' OR TABLE_NAME = 'Adicional')
                        BEGIN
                        CREATE TABLE Produto_Adicional (
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Produto_Adicional__Codigo VARCHAR(30) NOT NULL,
                            SolicitarObservacao BIT NOT NULL,
                            SolicitarQtde BIT NOT NULL,
                            Ordem INT NOT NULL,
                            Tipo INT NOT NULL,
                            Id int NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Produto__Codigo VARCHAR(30) NOT NULL,
                            Classificacao_Mercadologica__Ide UNIQUEIDENTIFIER NOT NULL,
                            CONSTRAINT PK_Adicional_Produto_Item PRIMARY KEY NONCLUSTERED (Ide))
                        END";
            // The new primary key is named PK_Adicional_Produto_Item. SQL Server requires
            // constraint names to be unique within a schema, so this CREATE succeeds only when no
            // remaining object owns that name; dropping Adicional_Produto_Item first removes any
            // such constraint it carried.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);

        }

        /// <summary>
        /// Adds print-tracking columns to Movimento_Produto with defaults so existing rows are
        /// valid under NOT NULL.
        /// </summary>
        public static void upVersion124()
        {
            string sqlcommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de impressão na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Existing rows get 1900-01-01 as Impressao_Data and 0 as Impressao_Por, because each
            // column is NOT NULL with a default.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Impressao_Data')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Impressao_Data DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);
            // A separate guard for Impressao_Por lets it be added even if Impressao_Data was
            // already present.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Impressao_Por')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Impressao_Por INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates the fueling channel and nozzle tables; each is created only if no column of that
        /// table name exists yet.
        /// </summary>
        public static void upVersion123()
        {
            string sqlcommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Canal Abastecimento");
            UpdateAutomaticUI.updateLog();
            // The guard reads INFORMATION_SCHEMA.COLUMNS, which has rows for every table that has
            // columns, so it still detects an existing Canal_Abastecimento.
            sqlcommand =
                @"IF NOT EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Canal_Abastecimento')
                        BEGIN
                            CREATE TABLE Canal_Abastecimento (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL DEFAULT 0,
                                CONSTRAINT [PK_Ide_Canal_Abastecimento] PRIMARY KEY NONCLUSTERED
                                (
                                    Ide ASC
                                ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            // Codigo defaults to 0, so an insert that omits it stores 0.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Canal Abastecimento Bico");
            UpdateAutomaticUI.updateLog();
            // Unlike Canal_Abastecimento, none of these columns has a default, which works because
            // the table starts empty; every insert must supply all of them except Id.
            // DECIMAL(18,3) holds up to 15 digits before the point and 3 after, for example
            // 123456789012345.678.
            sqlcommand =
                @"IF NOT EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Canal_Abastecimento_Bico')
                        BEGIN
                            CREATE TABLE Canal_Abastecimento_Bico (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo VARCHAR(10) NOT NULL,
                                Produto__Codigo VARCHAR(30) NOT NULL,
                                Tabela_Preco__Ide UNIQUEIDENTIFIER NOT NULL,
                                Canal__Ide UNIQUEIDENTIFIER NOT NULL,
                                Encerramento_Litro DECIMAL(18,3) NOT NULL,
                                Encerramento_Valor DECIMAL (18,3) NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Canal_Abastecimento_Bico] PRIMARY KEY NONCLUSTERED
                                (
                                    Ide ASC
                                ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            // Canal__Ide is a plain UNIQUEIDENTIFIER column; this batch declares no foreign key to
            // Canal_Abastecimento.
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds Nosso_Numero to Financeiro_Conta. Existing rows get an empty string, and the
        /// trailing space in the guarded table name still matches.
        /// </summary>
        public static void upVersion122()
        {
            string sqlcommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos de Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // VARCHAR(15) matches the length of Nosso_Numero in ContaBancariaCarteira from version
            // 127.
            sqlcommand =
                @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta '
                            AND COLUMN_NAME = 'Nosso_Numero') 
                            BEGIN
                                ALTER TABLE Financeiro_Conta ADD Nosso_Numero [varchar](15) NOT NULL DEFAULT('')
                            END";
            AtualizaBancoBLL.runCommandDB(sqlcommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates Etiqueta with defaults on every column except Ide and Id.
        /// </summary>
        public static void upVersion121()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Etiqueta");
            UpdateAutomaticUI.updateLog();
            // The guard tests only the table name. Ide has no default, so each insert must supply
            // it, while the identity fills Id.
            sqlCommand =
                @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Etiqueta')
                        BEGIN
                        CREATE TABLE Etiqueta(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Funcionario__Codigo INT NOT NULL DEFAULT(0),
                            Produto__Codigo VARCHAR(30) NOT NULL DEFAULT(''),
                            Produto__Tipo CHAR(1) NOT NULL DEFAULT(''),
                            Produto__Codigo_Grade VARCHAR(40) NOT NULL DEFAULT(''),
                            Produto__Tamanho INT NOT NULL DEFAULT(0),
                            Produto__Cor  INT NOT NULL DEFAULT(0),
                            Qtde  INT NOT NULL DEFAULT(0),
                            Movimento__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000'),
                            Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00'),
                        CONSTRAINT PK_Ide_Etiqueta PRIMARY KEY NONCLUSTERED (Ide)
                        )
                        END";
            // Columns an insert omits take their defaults: 0 for the integers, empty text for the
            // strings and 1900-01-01 for Data_Alteracao.
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

    }
}
