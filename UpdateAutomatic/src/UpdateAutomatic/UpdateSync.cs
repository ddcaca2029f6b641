/*
 * Applies numbered database upgrades: each static method here is one version step that changes the
 * schema or data. A step writes progress text to UpdateAutomaticUI.logHistory and calls updateLog,
 * sends raw T-SQL strings to AtualizaBancoBLL.runCommandDB, then logs completion and passes
 * UpdateAutomaticUI.stepVersion to Version_UABLL.upLastVersion. The methods take no arguments and
 * read the version number only from that shared static field, so the caller must set stepVersion
 * to the matching version before invoking each one. Most statements sit behind an existence or
 * type check, so re-running a step skips work that is already done.
 */
using System;
using BLL;
using DAL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region Controles de Versionamento

        /// <summary>
        /// Gives a new NEWID() value to each Estoque_Atual row whose Ide equals the cast constant.
        /// A row that has been given a new value no longer matches, so running the step again
        /// touches only rows that still hold the constant. The statement is the same one
        /// upVersion102 runs, so any rows holding that value at this point are swept again.
        /// </summary>
        public static void upVersion111()
        {
            string sql = string.Empty;

            // Each Add is followed by updateLog before the command runs, so the entry is pushed
            // out ahead of the work it describes.
            UpdateAutomaticUI.logHistory.Add("          > Corrigindo Ides tabela de estoque atual");
            UpdateAutomaticUI.updateLog();
            // There is no existence guard; the WHERE clause alone limits the rows. On a table with
            // no matching rows, the update changes nothing and the step still goes on to record
            // its version.
            sql = @"UPDATE Estoque_Atual SET Ide = NEWID() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            AtualizaBancoBLL.runCommandDB(sql);

            // The completion text reads stepVersion, so it reports whichever version the caller
            // set rather than a fixed number.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // Recording the version is the last call, reached only after every runCommandDB call
            // above has returned. The number stored is whatever the caller placed in stepVersion.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds the Relacionado_Ide column to Produtos behind an existence test, then records the
        /// version.
        /// </summary>
        public static void upVersion110()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Produtos Relacionados na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // Because the column is NOT NULL and has a DEFAULT, SQL Server fills every existing
            // Produtos row with the cast constant during the ALTER. That is what lets a NOT NULL
            // column be added to a table that already holds data.
            sql = @"IF NOT EXISTS(
                            SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                COLUMN_NAME = 'Relacionado_Ide')
                        BEGIN
                            ALTER TABLE Produtos ADD 
                                Relacionado_Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates the PDV table only when INFORMATION_SCHEMA.TABLES lists no table of that name.
        /// An existing PDV table is left as it is, whatever columns it has.
        /// </summary>
        public static void upVersion109()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de controle de PDV");
            UpdateAutomaticUI.updateLog();
            // All four columns are NOT NULL with no defaults, so every insert into PDV must supply
            // Ide, Machine_Name (up to 30 characters), Bloqueado_Por and Data_Alteracao. PK_PDV on
            // Ide becomes the table's clustered index, since no other clustered index is declared.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'PDV')
                         BEGIN
                             CREATE TABLE PDV (
                              Ide UNIQUEIDENTIFIER NOT NULL,
                              Machine_Name VARCHAR(30) NOT NULL,
                              Bloqueado_Por int NOT NULL,
                              Data_Alteracao DATETIME NOT NULL,
                              CONSTRAINT PK_PDV PRIMARY KEY (Ide ASC)   
                             )
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds the PriorizarTelaSaida integer column to Filial when it is absent.
        /// </summary>
        public static void upVersion108()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando compo de priorização de tela de saída na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // The test filters on both TABLE_NAME and COLUMN_NAME, so a column with the same name
            // on another table does not block the ALTER. NOT NULL with DEFAULT(0) gives every
            // existing Filial row the value 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'PriorizarTelaSaida')
                        BEGIN
                            ALTER TABLE Filial ADD PriorizarTelaSaida INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds Garcom_Abertura to Movimento_Mesa when it is missing, then records the version.
        /// </summary>
        public static void upVersion107()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Garçom na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento_Mesa rows receive 0 through the NOT NULL default, and later
            // inserts that omit the column also get 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Garcom_Abertura') 
                            BEGIN
                                ALTER TABLE Movimento_Mesa ADD Garcom_Abertura INT NOT NULL DEFAULT(0)
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds a Data_Alteracao DATETIME column to three tables. Each table has its own guarded
        /// statement, so a table that already has the column is skipped without affecting the other
        /// two.
        /// </summary>
        public static void upVersion106()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // Rows that exist when the column is added receive '1900-01-01 00:00:00' through the
            // NOT NULL default. Code reading Data_Alteracao will see that date on every such row
            // until something writes a real value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Data_Alteracao')
                            BEGIN
                                ALTER TABLE Movimento_Financeiro ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Same guarded ALTER for Movimento_NFe, with the same 1900-01-01 default.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Movimento NFe");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Data_Alteracao')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Same guarded ALTER for Movimento_Mesa. It is independent of the Garcom_Abertura
            // column added to this table in upVersion107.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Data_Alteracao')
                            BEGIN
                                ALTER TABLE Movimento_Mesa ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// For each listed table, turns the primary key on Ide from clustered into nonclustered and
        /// adds an identity column Id that carries a unique clustered constraint. Every table goes
        /// through the same three steps, in the same order, before the version is recorded.
        /// </summary>
        public static void upVersion105()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Financeiro Caixa");
            UpdateAutomaticUI.updateLog();
            // The key rebuild runs only when hasPrimaryKeyClustered reports a clustered key for
            // the table. The Id statement below runs in either case and relies on its own SQL
            // existence check.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Caixa"))
            {
                // The old key is dropped first because a table can hold only one clustered index.
                // dropPrimaryKey receives both the table and the key column name.
                AtualizaBancoBLL.dropPrimaryKey("Financeiro_Caixa", "Ide");
                // Re-creates the key on Ide as NONCLUSTERED under the name PK_Ide_ plus the table
                // name. Ide stays unique, but the clustered slot is left free for Id.
                sql = @"ALTER TABLE Financeiro_Caixa 
                            ADD CONSTRAINT PK_Ide_Financeiro_Caixa
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            // IDENTITY(1,1) numbers the existing rows from 1 in steps of 1 when the column is
            // added; a table with 3 rows gets Ids 1, 2 and 3, in an order SQL Server chooses.
            // UNIQUE CLUSTERED can only succeed after the clustered primary key above is gone.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Financeiro_Caixa ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Financeiro Caixa Link");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Financeiro_Caixa_link: check, drop, nonclustered key, then a
            // clustered identity Id.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Caixa_link"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Financeiro_Caixa_link", "Ide");
                sql = @"ALTER TABLE Financeiro_Caixa_link 
                            ADD CONSTRAINT PK_Ide_Financeiro_Caixa_link
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            // The existence test uses the same Financeiro_Caixa_link spelling as the ALTER, so a
            // rerun finds the column and skips it.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_link'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Financeiro_Caixa_link ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Financeiro Caixa Mov");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Financeiro_Caixa_Mov.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Caixa_Mov"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Financeiro_Caixa_Mov", "Ide");
                sql = @"ALTER TABLE Financeiro_Caixa_Mov
                            ADD CONSTRAINT PK_Ide_Financeiro_Caixa_Mov
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_Mov'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Financeiro_Caixa_Mov ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Financeiro_Conta.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Conta"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Financeiro_Conta", "Ide");
                sql = @"ALTER TABLE Financeiro_Conta
                            ADD CONSTRAINT PK_Ide_Financeiro_Conta
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Financeiro_Conta ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Movimento. Its new Id is independent of the audit columns added to
            // this table in upVersion104.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Movimento", "Ide");
                sql = @"ALTER TABLE Movimento 
                            ADD CONSTRAINT PK_Ide_Movimento
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Movimento ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Movimento_Financeiro.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_Financeiro"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Movimento_Financeiro", "Ide");
                sql = @"ALTER TABLE Movimento_Financeiro 
                            ADD CONSTRAINT PK_Ide_Movimento_Financeiro
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Movimento_Financeiro ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Movimento_Mesa.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_Mesa"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Movimento_Mesa", "Ide");
                sql = @"ALTER TABLE Movimento_Mesa
                            ADD CONSTRAINT PK_Ide_Movimento_Mesa
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Movimento_Mesa ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Movimento NFe");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Movimento_NFe.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_NFe"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Movimento_NFe", "Ide");
                sql = @"ALTER TABLE Movimento_NFe 
                            ADD CONSTRAINT PK_Ide_Movimento_NFe
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Same sequence for Movimento_Produto, the last table before the version is recorded.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_Produto"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Movimento_Produto", "Ide");
                sql = @"ALTER TABLE Movimento_Produto 
                            ADD CONSTRAINT PK_Ide_Movimento_Produto
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds machine-name and version text columns in groups. Movimento gets three pairs (Save,
        /// Efetivado, Desefetivado); Movimento_Produto, Movimento_Financeiro and Movimento_Mesa get
        /// only the Save pair; Financeiro_Caixa and Financeiro_Conta get an unprefixed Machine_Name
        /// and Versao.
        /// </summary>
        public static void upVersion104()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de controle na tabela de Movimentos");
            UpdateAutomaticUI.updateLog();
            // Every column in this step is VARCHAR(20) NOT NULL with a default, so existing rows
            // receive that default. Code that later writes these columns must keep machine names
            // and version strings within 20 characters.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Save_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento ADD Save_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Save_Versao')
                        BEGIN
                            ALTER TABLE Movimento ADD Save_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Efetivado_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento ADD Efetivado_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Efetivado_Versao')
                        BEGIN
                            ALTER TABLE Movimento ADD Efetivado_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Desefetivado_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento ADD Desefetivado_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Desefetivado_Versao')
                        BEGIN
                            ALTER TABLE Movimento ADD Desefetivado_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Movimento_Produto receives only the Save pair; the Efetivado and Desefetivado
            // columns above exist only on Movimento.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de controle na tabela de Movimento Produto");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Save_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Save_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Save_Versao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Save_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Save pair for Movimento_Financeiro, guarded column by column like the others.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de controle na tabela de Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Save_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Save_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Save_Versao')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Save_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Save pair for Movimento_Mesa.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de controle na tabela de Movimento Mesa");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Save_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Save_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Save_Versao')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Save_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Financeiro_Caixa gets columns named plainly Machine_Name and Versao, without a Save_
            // prefix, so code reading them must use these exact names.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de controle na tabela de Financeiro Caixa");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Machine_Name')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Versao')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Same unprefixed pair for Financeiro_Conta.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de controle na tabela de Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Machine_Name')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Versao')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Turns Movimento_Mesa.StatusMesa from a varchar letter code into an INT. It runs two
        /// batches in a fixed order: first it rewrites the letters as digits, then it drops the
        /// column's default constraint and changes the type.
        /// </summary>
        public static void upVersion103()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campo StatusMesa na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            // @type receives the current data type name of StatusMesa from sys.columns joined to
            // sys.types. The rewrite runs only while the column exists and that name is 'varchar',
            // so once the column is INT a rerun skips it.
            sql = @"BEGIN 
                            DECLARE @type VARCHAR(20);
                            SET @TYPE = (SELECT t.name
                                             FROM sys.columns c
                                             JOIN sys.types t
                                             ON c.user_type_id = t.user_type_id
                                             WHERE c.object_id    = Object_id('dbo.Movimento_Mesa')
                                             AND c.name = 'StatusMesa');

                            IF EXISTS(
                            SELECT* FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'StatusMesa'
                            AND @type = 'varchar')
                                UPDATE dbo.Movimento_Mesa SET
                                StatusMesa = CASE
                                                WHEN StatusMesa = 'A' THEN 1
                                                WHEN StatusMesa = 'C' THEN 2
                                                WHEN StatusMesa = 'F' THEN 3
                                                WHEN StatusMesa = 'M' THEN 4
                                                WHEN StatusMesa = 'N' THEN 5
                                                ELSE StatusMesa
                                             END
                        END";
            // This batch has to finish before the next one, because ALTER COLUMN to INT converts
            // the stored text in place, and the digit strings written here convert to the numbers
            // 1 to 5.
            AtualizaBancoBLL.runCommandDB(sql);
            // Looks up the name of the default constraint bound to StatusMesa by joining
            // sysobjects (xtype 'D') to syscolumns on cdefault. The name is read from the catalog
            // rather than written in the code, so the DROP statement is built as a string and run
            // with EXEC.
            sql = @"BEGIN

                            DECLARE @df VARCHAR(50);
                            SET @df = (
                            SELECT o.name FROM sysobjects o 
                            inner join syscolumns c
                            ON o.id = c.cdefault
                            inner join sysobjects t
                            ON c.id = t.id
                            WHERE o.xtype = 'D'
                            and c.name = 'StatusMesa'
                            and t.name = 'Movimento_Mesa');

                            DECLARE @sql VARCHAR(1023);
                            SET @sql = 'ALTER TABLE Movimento_Mesa DROP CONSTRAINT ' + @df;
                            EXEC (@sql);

                            IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa' 
                            AND COLUMN_NAME = 'StatusMesa')
                                ALTER TABLE dbo.Movimento_Mesa ALTER COLUMN StatusMesa INT NOT NULL

                       END";
            // If the batch completes, StatusMesa is INT NOT NULL with no default left on it, so
            // inserts into Movimento_Mesa must supply a value.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Runs the same Estoque_Atual Ide repair as upVersion111: each row whose Ide equals the
        /// cast constant gets a fresh NEWID(), and the version is recorded afterwards.
        /// </summary>
        public static void upVersion102()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Corrigindo Ides tabela de estoque atual");
            UpdateAutomaticUI.updateLog();
            sql = @"UPDATE Estoque_Atual SET Ide = NEWID() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // As in every step, the version is recorded only after the SQL above has returned,
            // using the caller-set stepVersion.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        #endregion
    }
}
