/*
 * Applies the database schema changes for versions 112 to 120 to a SQL Server database, one static
 * method per version. Each method builds T‑SQL text in the shared local sqlCommand and passes it
 * to BLL.AtualizaBancoBLL.runCommandDB, one statement at a time and in a fixed order. Most
 * statements are wrapped in an INFORMATION_SCHEMA existence check, so running a method again skips
 * tables and columns that are already in place. Progress messages go into the shared
 * UpdateAutomaticUI.logHistory list, each followed by updateLog. Every method ends by passing
 * UpdateAutomaticUI.stepVersion to BLL.Version_UABLL.upLastVersion, so the version is recorded
 * only after all of its statements have returned.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Creates the two ticket layout tables, renames Operacoes to Operacao, then adds and
        /// removes columns on Operacao. The rename must run before the column steps, because every
        /// later statement names Operacao. On a database that never had Operacoes, the rename check
        /// finds nothing and the later steps work on the existing Operacao table.
        /// </summary>
        public static void upVersion120()
        {
            // Reused for each statement in turn. The empty starting value is never sent to the
            // database.
            var sqlCommand = string.Empty;

            // Each progress line is appended to the shared logHistory list, and updateLog is
            // called right after it. This way the message is handed on before the next database
            // call starts.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Layout Tickets");
            UpdateAutomaticUI.updateLog();

            // Looks in INFORMATION_SCHEMA.COLUMNS for any column of a table with either name. The
            // table is created only when neither Layout_Ticket nor LayoutImpressao exists. Ide is
            // the nonclustered primary key, while the identity Id carries the clustered index.
            // Rows are therefore stored in Id order, not in the order of the GUID values.
            sqlCommand = @"IF NOT EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Layout_Ticket' OR TABLE_NAME = 'LayoutImpressao')
                        BEGIN
                            CREATE TABLE Layout_Ticket (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Nome VARCHAR(50),
                                Data_Alteracao DATETIME NOT NULL DEFAULT '1900-01-01',
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Layout_Ticket] PRIMARY KEY NONCLUSTERED
                                (
                                    Ide ASC
                                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Same guard pattern as the table above, checked against Layout_Ticket_Fields and
            // LayoutImpressaoField. Layout_Ticket__Ide holds the Ide of the owning Layout_Ticket
            // row. This statement declares no foreign key for it, so the link is kept only by the
            // code that writes these rows.
            sqlCommand = @"IF NOT EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Layout_Ticket_Fields' OR TABLE_NAME = 'LayoutImpressaoField')
                        BEGIN
                            CREATE TABLE Layout_Ticket_Fields (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Layout_Ticket__Ide UNIQUEIDENTIFIER NOT NULL,
                                Grupo INT NOT NULL DEFAULT 0,
                                Nome VARCHAR(100),
                                Linha INT NOT NULL DEFAULT 0,
                                Posicao INT NOT NULL DEFAULT 0,
                                Tamanho INT NOT NULL DEFAULT 0,
                                Alinhamento INT NOT NULL DEFAULT 0,
                                Texto VARCHAR(MAX),
                                Data_Alteracao DATETIME NOT NULL DEFAULT '1900-01-01',
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Layout_Ticket_Fields] PRIMARY KEY NONCLUSTERED
                                (
                                    Ide ASC
                                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Atuallizando campos para a Operação");
            UpdateAutomaticUI.updateLog();
            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela Operação");
            UpdateAutomaticUI.updateLog();
            // The rename runs only while a table named Operacoes still exists. After the first
            // successful run the check finds nothing, so a rerun skips it.
            sqlCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacoes') 
                            BEGIN
                                exec sp_rename 'Operacoes', 'Operacao'
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos tabela Operação");
            UpdateAutomaticUI.updateLog();
            // When SQL Server adds a NOT NULL column with a DEFAULT, it fills every existing row
            // with that default. Existing operations therefore get a value at once, and the ALTER
            // succeeds on a table that already has rows.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Layout_Ticket__Ide') 
                            BEGIN
                                ALTER TABLE Operacao ADD Layout_Ticket__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);
            // Same guarded add. Existing Operacao rows start with Solicitar_Ticket set to 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Solicitar_Ticket') 
                            BEGIN
                                ALTER TABLE Operacao ADD Solicitar_Ticket [bit] NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);
            // Same guarded add. Existing Operacao rows start with Solicitar_Impressora set to 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Solicitar_Impressora') 
                            BEGIN
                                ALTER TABLE Operacao ADD Solicitar_Impressora [bit] NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Removendo campos tabela Operação");
            UpdateAutomaticUI.updateLog();
            // Called with the same table and column as the DROP COLUMN below, and before it. SQL
            // Server refuses to drop a column while a constraint still refers to it.
            BLL.AtualizaBancoBLL.dropConstraint("Operacao", "Tipo_Impressao_Ticket");
            // The drop runs only while the column exists, so a rerun does nothing here.
            sqlCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao' 
                            AND COLUMN_NAME = 'Tipo_Impressao_Ticket')
                            BEGIN
                            ALTER TABLE Operacao DROP COLUMN Tipo_Impressao_Ticket;
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);
            // Guarded drop of DestinoOperacao. No dropConstraint call comes before it.
            sqlCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao' 
                            AND COLUMN_NAME = 'DestinoOperacao')
                            BEGIN
                            ALTER TABLE Operacao DROP COLUMN DestinoOperacao;
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Closing log line. It uses the same stepVersion that is recorded on the next lines.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            // This is the last statement, so it runs only after every earlier call has returned.
            // If any earlier call throws, the version is not recorded.
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Single guarded step: existing Cli_For_Contato rows receive Status 0 through the column
        /// default.
        /// </summary>
        public static void upVersion119()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Cli For Contato");
            UpdateAutomaticUI.updateLog();

            // Cli_For_Contato is created by upVersion117. This step relies on that table already
            // being there.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ADD Status INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds Status columns to Movimento and Cli_For_Grupo_Mala_Direta, plus one machine-name
        /// column to Movimento_NFe. Each step is guarded on its own, so a partly applied run can be
        /// repeated.
        /// </summary>
        public static void upVersion118()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // Existing Movimento rows get Status 0 through the NOT NULL default.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Movimento ADD Status INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Cli For Grupo Mala Direta");
            UpdateAutomaticUI.updateLog();

            // Same guarded add for Cli_For_Grupo_Mala_Direta. Existing rows get 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Grupo_Mala_Direta'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Cli_For_Grupo_Mala_Direta ADD Status INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Bridge Machine Name na tabela Movimento NFe");
            UpdateAutomaticUI.updateLog();

            // The guard accepts either column name. If Movimento_NFe already has
            // Save_Machine_Name, Bridge_Machine_Name is not added. The new column is limited to 20
            // characters and filled from its default on existing rows.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND (COLUMN_NAME = 'Bridge_Machine_Name' OR COLUMN_NAME = 'Save_Machine_Name'))
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Bridge_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates the Cli_For_Contato table, then adds the credit limit and base day columns to
        /// Cli_For.
        /// </summary>
        public static void upVersion117()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Contatos de Cliente/Fornecedor");
            UpdateAutomaticUI.updateLog();

            // Unlike the checks on COLUMNS elsewhere, this guard reads INFORMATION_SCHEMA.TABLES.
            // Cli_For__Ide refers to the Ide column that upVersion116 adds to Cli_For. Nome,
            // Documento, Telefone, Email and Data_Alteracao are NOT NULL without defaults, so
            // every insert must supply them.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Cli_For_Contato')
                        BEGIN
                        CREATE TABLE [dbo].[Cli_For_Contato](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Id] [int] NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            [Cli_For__Ide] [uniqueidentifier] NOT NULL,
                            [Tipo] [int] NOT NULL DEFAULT (0),
                            [Nome] [varchar](50) NOT NULL,
                            [Documento] [varchar](50) NOT NULL,
                            [Telefone] [varchar](50) NOT NULL,
                            [Email] [varchar](50) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                        CONSTRAINT [PK_Ide_Cli_For_Contato] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Atuallizando campos de Clientes/Fornecedores");
            UpdateAutomaticUI.updateLog();

            // decimal(18, 2) keeps 2 decimal places and up to 16 integer digits. Existing
            // customers start with a limit of 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Limite_Credito') 
                            BEGIN
                                ALTER TABLE Cli_For ADD Limite_Credito [decimal](18, 2) NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);
            // Existing Cli_For rows start with Dia_Base 0 through the default.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Dia_Base') 
                            BEGIN
                                ALTER TABLE Cli_For ADD Dia_Base [int] NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Gives Cli_For a GUID key and points the tables that refer to customers at that GUID. It
        /// adds Ide, fills it, and moves the primary key onto it. It then adds the clustered
        /// identity Id and copies the GUID into Movimento, Financeiro_Conta,
        /// Cli_For_Grupo_Mala_Direta and Produto_Fornecedores by matching on the old Codigo. Each
        /// backfill touches only rows that still hold the column default, so a rerun leaves rows
        /// that are already filled alone.
        /// </summary>
        public static void upVersion116()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Ide na tabela de Clientes");
            UpdateAutomaticUI.updateLog();

            // Every existing row receives the same default Ide. The next UPDATE replaces that
            // default before any key is built on the column.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE Cli_For ADD 
                                Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Atualizando Ides novos");
            UpdateAutomaticUI.updateLog();

            // NEWID is evaluated once per row, so each row gets its own value. For example, three
            // rows that all hold the default end with three different Ides. This must run before
            // the primary key below, because a primary key rejects duplicate values.
            sqlCommand = @"UPDATE Cli_For SET Ide = NEWID() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Runs only when hasPrimaryKeyClustered returns true for Cli_For. SQL Server allows
            // one primary key and one clustered index per table. The existing key must therefore
            // be dropped before PK_Ide_Cli_For is added, and before the UNIQUE CLUSTERED Id column
            // further down can be created.
            if (BLL.AtualizaBancoBLL.hasPrimaryKeyClustered("Cli_For"))
            {
                // When HasPrimaryKey reports a key on Codigo, that key is dropped. Otherwise
                // dropPrimaryKey is called with Ide instead.
                if (BLL.AtualizaBancoBLL.HasPrimaryKey("Cli_For", "Codigo"))
                    BLL.AtualizaBancoBLL.dropPrimaryKey("Cli_For", "Codigo");
                else
                    BLL.AtualizaBancoBLL.dropPrimaryKey("Cli_For", "Ide");

                // Unguarded, so it runs every time the branch above is taken. It relies on the
                // drop just before it having removed the earlier key.
                sqlCommand = @"ALTER TABLE Cli_For 
                            ADD CONSTRAINT PK_Ide_Cli_For
                            PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);
            }

            // Adding an IDENTITY column to a table that already has rows makes SQL Server number
            // those rows, starting at 1 with step 1. UNIQUE CLUSTERED makes Id the table's
            // clustered index.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Cli_For ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cli_For__Ide na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            // Added with the same default as Cli_For.Ide. That default marks Movimento rows that
            // the next UPDATE has not yet filled.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Cli_For__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD 
                                Cli_For__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Copies Cli_For.Ide into each Movimento row whose Cli_For__Codigo equals a
            // Cli_For.Codigo. For example, a row with Cli_For__Codigo 42 takes the Ide of customer
            // 42. Rows with no matching customer keep the default. This depends on the Cli_For
            // Ides having been generated above.
            sqlCommand = @"UPDATE Movimento SET 
                        Cli_For__Ide = Cli_For.Ide
                        FROM Movimento, Cli_For
                        WHERE Cli_For.Codigo = Movimento.Cli_For__Codigo AND 
                              Movimento.Cli_For__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cli_For__Ide na tabela de Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Cli_For__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD 
                                Cli_For__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Same backfill for Financeiro_Conta. Here the match uses the Cliente__Codigo column.
            sqlCommand = @"UPDATE Financeiro_Conta SET 
                        Financeiro_Conta.Cli_For__Ide = Cli_For.Ide
                        FROM Financeiro_Conta, Cli_For
                        WHERE Cli_For.Codigo = Financeiro_Conta.Cliente__Codigo AND 
                              Financeiro_Conta.Cli_For__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cli_For__Ide na tabela de Grupo_Mala_Direta");
            UpdateAutomaticUI.updateLog();

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Grupo_Mala_Direta'
                            AND COLUMN_NAME = 'Cli_For__Ide')
                        BEGIN
                            ALTER TABLE Cli_For_Grupo_Mala_Direta ADD 
                                Cli_For__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Same backfill for Cli_For_Grupo_Mala_Direta. In this table the customer code is held
            // in a column named Cli_For.
            sqlCommand = @"UPDATE Cli_For_Grupo_Mala_Direta SET 
                        Cli_For_Grupo_Mala_Direta.Cli_For__Ide = Cli_For.Ide
                        FROM Cli_For_Grupo_Mala_Direta, Cli_For
                        WHERE Cli_For.Codigo = Cli_For_Grupo_Mala_Direta.Cli_For AND 
                              Cli_For_Grupo_Mala_Direta.Cli_For__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cli_For__Ide na tabela de Produto_Fornecedores");
            UpdateAutomaticUI.updateLog();

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Cli_For__Ide')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD 
                                Cli_For__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Same backfill for Produto_Fornecedores, matched on Cli_For__Codigo.
            sqlCommand = @"UPDATE Produto_Fornecedores SET 
                        Produto_Fornecedores.Cli_For__Ide = Cli_For.Ide
                        FROM Produto_Fornecedores, Cli_For
                        WHERE Cli_For.Codigo = Produto_Fornecedores.Cli_For__Codigo AND 
                              Produto_Fornecedores.Cli_For__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando configurações");
            UpdateAutomaticUI.updateLog();

            // The guard fires if any setting whose name starts with ClientePadrao has a numeric
            // Valor. The UPDATE itself changes only the row named exactly ClientePadrao, replacing
            // a customer code with that customer's Ide. A GUID string is not numeric, so after
            // conversion that row no longer satisfies the guard.
            sqlCommand = @"IF EXISTS(SELECT * FROM
                        Configuracao WHERE Config LIKE
                        'ClientePadrao%' AND ISNUMERIC(Valor)=1)
                        BEGIN
                            UPDATE Configuracao SET 
                            Configuracao.Valor = Cli_For.Ide 
                            FROM Configuracao, Cli_For WHERE Valor = Cli_For.Codigo AND Config = 'ClientePadrao'
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Single guarded step. Existing Movimento_Mesa rows get Data_Abertura_Original from its
        /// NOT NULL default.
        /// </summary>
        public static void upVersion115()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Data Abertura Original na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();

            // The default is given as a full date and time literal. Existing rows carry it until
            // the application writes a real value.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Data_Abertura_Original') 
                            BEGIN
                                ALTER TABLE Movimento_Mesa ADD Data_Abertura_Original DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Single guarded step adding Movimento_Destino__Ide to Movimento_Mesa. Existing rows take
        /// the column default.
        /// </summary>
        public static void upVersion114()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Movimento destino na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Movimento_Destino__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Movimento_Destino__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates Transferencia and its item table Transferencia_Produto, then links Movimento to
        /// a transfer through Transferencia__Ide. Each step is guarded by a check on
        /// INFORMATION_SCHEMA.COLUMNS.
        /// </summary>
        public static void upVersion113()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionanda tabela Tranferencia");
            UpdateAutomaticUI.updateLog();

            // Sequencia, Situacao and Status are NOT NULL with no default, so inserts must supply
            // them. Most other numeric, bit and date columns fall back to 0 or the 1900-01-01
            // default.
            sqlCommand = @"IF NOT EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Transferencia')
                        BEGIN
                            CREATE TABLE Transferencia (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Filial_Origem INT NOT NULL DEFAULT 0,
                                Filial_Destino INT NOT NULL DEFAULT 0,
                                Data DATETIME NOT NULL DEFAULT '1900-01-01',
                                Sequencia INT NOT NULL,
                                Efetivado BIT NOT NULL DEFAULT 0,
                                Efetivado_Data DATETIME NOT NULL DEFAULT '1900-01-01',
                                Efetivado_Por INT NOT NULL DEFAULT 0,
                                Descricao VARCHAR(100),
                                Confirmacao_Recebimento BIT NOT NULL DEFAULT 0,
                                Recebido BIT NOT NULL DEFAULT 0,
                                Recebido_Data DATETIME NOT NULL DEFAULT '1900-01-01',
                                Recebido_Por INT NOT NULL DEFAULT 0,
                                Data_Alteracao DATETIME NOT NULL DEFAULT '1900-01-01',
                                Situacao INT NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Transferencia] PRIMARY KEY NONCLUSTERED
                                (
                                    Ide ASC
                                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionanda tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            // Transferencia__Ide ties each item to its Transferencia row by Ide, without a
            // declared foreign key. The decimal scales set the value ranges. Qtde(18, 5) allows 13
            // integer digits. Valor_Unit(18, 10) allows only 8, so its largest value is
            // 99999999.9999999999. Valor_Total(18, 2) allows 16.
            sqlCommand = @"IF NOT EXISTS( SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Transferencia_Produto')
                        BEGIN
                            CREATE TABLE Transferencia_Produto(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Transferencia__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER),
                                Produto__Codigo VARCHAR(30) NOT NULL DEFAULT 0,
                                Qtde DECIMAL(18, 5) NOT NULL DEFAULT 0,
                                Valor_Unit DECIMAL(18, 10) NOT NULL DEFAULT 0,
                                Valor_Total DECIMAL(18, 2) NOT NULL DEFAULT 0,
                                Tabela_Preco__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER),
                                Data_Alteracao DATETIME NOT NULL DEFAULT '1900-01-01',
                                Tipo CHAR(1) NOT NULL,
                                Produto__Tipo CHAR(1) NOT NULL,
                                Produto__Codigo_Grade VARCHAR(40) NOT NULL,
                                Produto__Tamanho INT NOT NULL,
                                Produto__Cor INT NOT NULL,
                                CONSTRAINT [PK_Ide_Transferencia_Produto] PRIMARY KEY NONCLUSTERED
                                (
                                    Ide ASC
                                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Transferencia__Ide na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // Existing Movimento rows get the column default, which is the same value
            // Transferencia_Produto uses for Transferencia__Ide.
            sqlCommand = @"IF NOT EXISTS( SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'Transferencia__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD Transferencia__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização da versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates the Centro_Custo table and adds Centro_Custo__Ide to Financeiro_Conta so that
        /// accounts can refer to a cost centre by Ide.
        /// </summary>
        public static void upVersion112()
        {
            var sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Centros de Custo");
            UpdateAutomaticUI.updateLog();

            // Skipped when a table named either Centro_Custo or CentroCusto already exists. Codigo
            // is declared UNIQUE, so two cost centres cannot share a code. The identity Id holds
            // the clustered index, and Ide is the nonclustered primary key.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Centro_Custo' OR TABLE_NAME = 'CentroCusto')
                        BEGIN
                        CREATE TABLE [dbo].[Centro_Custo](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Id] [int] NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            [Codigo] [int] NOT NULL UNIQUE,
                            [Nome] [varchar](50) NOT NULL,
                            [Inativo] [bit] NOT NULL DEFAULT (0),
                            [Data_Alteracao] [datetime] NOT NULL,
                        CONSTRAINT [PK_Ide_Centro_Custo] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add(" > Atuallizando campos de Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            // Existing Financeiro_Conta rows receive the column default through the NOT NULL
            // DEFAULT, so the ALTER succeeds on a table that already has data.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta '
                            AND COLUMN_NAME = 'Centro_Custo__Ide') 
                            BEGIN
                                ALTER TABLE Financeiro_Conta ADD Centro_Custo__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            // The version is recorded only after both statements above have returned.
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
    }
}
