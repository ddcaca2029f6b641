/*
 * Moves a SQL Server schema forward through steps 160 to 172, each a static method of the partial
 * Update class. A step appends a progress line to UpdateAutomaticUI.logHistory, calls updateLog,
 * and hands a T-SQL batch to runCommandDB, which is called unqualified, so it resolves to a member
 * of Update or of the statically imported AtualizaBancoBLL. Every batch is wrapped in an IF NOT
 * EXISTS query on INFORMATION_SCHEMA.TABLES or INFORMATION_SCHEMA.COLUMNS, so a table or column
 * that is already there is left alone and a repeated step changes nothing. All new tables except
 * Etiqueta_Report use a uniqueidentifier Ide as nonclustered primary key, an identity Id with the
 * clustered unique index, and Data_Alteracao and Status columns. Some steps rely on earlier ones:
 * upVersion169 alters Permissao_Grupo, which upVersion165 creates.
 */
using Util;
using System.Windows;
using DevExpress.Xpf.Core;
using static BLL.AtualizaBancoBLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// No schema change is known for this number; the step exists so that the run, which calls
        /// every upVersion in turn, goes on to 173 and records 172.
        /// </summary>
        public static void upVersion172()
        {
        }

        /// <summary>
        /// Adds Contagem_Digitado to Movimento_Produto as DECIMAL(18, 5), which is 18 digits in all
        /// with 5 after the point, so the largest value is 9999999999999.99999. Because the column
        /// is NOT NULL with DEFAULT 0, rows already in the table get 0 when it is added. Without a
        /// default, SQL Server rejects adding a NOT NULL column to a table that has rows.
        /// </summary>
        public static void upVersion171()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Contagem_Digitado na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // The test matches on table and column name only, with no schema filter. A column of
            // this name on a same-named table in any schema therefore also causes the ALTER to be
            // skipped.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Contagem_Digitado')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Contagem_Digitado DECIMAL(18, 5) NOT NULL DEFAULT 0
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Adds two columns to Cli_For, each in its own guarded batch. If Pais__Ide already exists,
        /// only Passaporte is added, and the reverse also holds. Running the step again after one
        /// batch has succeeded completes the other.
        /// </summary>
        public static void upVersion170()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as colunas Pais__Ide e Passaporte na tabela Clientes");
            UpdateAutomaticUI.updateLog();

            // Pais__Ide is a NOT NULL uniqueidentifier with a DEFAULT, so rows already in Cli_For
            // receive the default value. No FOREIGN KEY is declared, so the database does not
            // check the value against the Ide of any Pais row.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Pais__Ide')
                        BEGIN
                            ALTER TABLE Cli_For ADD Pais__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            runCommandDB(sSql);

            // Passaporte holds at most 20 characters. Existing rows receive the column default, so
            // the NOT NULL rule holds for them too.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Passaporte')
                        BEGIN
                            ALTER TABLE Cli_For ADD Passaporte VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Creates Permissao_Grupo_Operacao and then adds Acessa_Todas_Filiais to Permissao_Grupo.
        /// The second guard checks only the column, so it expects Permissao_Grupo to exist already,
        /// which upVersion165 provides. If that table were missing, the test would find no column
        /// and the ALTER would fail on the absent table.
        /// </summary>
        public static void upVersion169()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Permissao_Grupo_Operacao");
            UpdateAutomaticUI.updateLog();

            // With Id INT IDENTITY(1,1), the first row gets 1 and the next gets 2. UNIQUE
            // CLUSTERED stores rows in Id order, while lookups by Ide use the separate
            // nonclustered primary key index. Grupo__Ide and Operacao__Codigo have no FOREIGN KEY,
            // so the database does not tie them to rows in other tables. Every column lacks a
            // default, so an INSERT must supply each one except Id.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Permissao_Grupo_Operacao')
                        BEGIN
                        CREATE TABLE Permissao_Grupo_Operacao(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Grupo__Ide UNIQUEIDENTIFIER NOT NULL,
                            Operacao__Codigo INT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                            CONSTRAINT PK_Ide_Permissao_Grupo_Operacao PRIMARY KEY NONCLUSTERED (Ide))
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna acessa todas filiais na tabela Permissao_Grupo");
            UpdateAutomaticUI.updateLog();

            // The BIT column is NOT NULL with DEFAULT (0), so every group already in
            // Permissao_Grupo reads 0 after the column is added. Only inserts that give a value of
            // 1 change that.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                        WHERE TABLE_NAME = 'Permissao_Grupo' 
                        AND (COLUMN_NAME = 'Acessa_Todas_Filiais'))
                        BEGIN
                            ALTER TABLE Permissao_Grupo ADD Acessa_Todas_Filiais BIT NOT NULL DEFAULT (0);
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Creates the Pais table. Nome is the only column with a DEFAULT, so an INSERT must give
        /// Ide, Codigo, Codigo__Pais, Data_Alteracao and Status. Codigo__Pais holds at most 4
        /// characters and Nome holds at most 100.
        /// </summary>
        public static void upVersion168()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Países");
            UpdateAutomaticUI.updateLog();

            // The WITH options and both ON [PRIMARY] clauses spell out SQL Server's usual index
            // settings and place the table and its key on the PRIMARY filegroup. IGNORE_DUP_KEY =
            // OFF makes an insert with an Ide already present raise an error rather than drop the
            // row silently.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Pais')
                        BEGIN
                        CREATE TABLE Pais(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Codigo INT NOT NULL,
                            Codigo__Pais VARCHAR(4) NOT NULL,
                            Nome VARCHAR(100) NOT NULL DEFAULT(''),
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Pais] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Contagem_Comportamento is VARCHAR(1), so it holds at most one character. Rows already in
        /// Movimento receive the column default, so the NOT NULL rule holds for them.
        /// </summary>
        public static void upVersion167()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Contagem_Comportamento na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Contagem_Comportamento')
                        BEGIN
                            ALTER TABLE Movimento ADD Contagem_Comportamento VARCHAR(1) NOT NULL DEFAULT ''
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Creates Movimento_TEF and then adds Movimento_TEF__Ide to Movimento_Financeiro, each in
        /// its own guarded batch. If the table already exists but the column does not, only the
        /// column is added. The link is stored on both sides,
        /// Movimento_TEF.Movimento_Financeiro__Ide and Movimento_Financeiro.Movimento_TEF__Ide,
        /// with no FOREIGN KEY on either, so the database keeps no check between them.
        /// </summary>
        public static void upVersion166()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Movimento_TEF");
            UpdateAutomaticUI.updateLog();

            // The short VARCHAR columns have DEFAULT(''), so an INSERT may omit them. Several
            // columns have no default, so an INSERT must supply each of them: the ten Arq_
            // VARCHAR(MAX) columns, the INT columns Tipo_Transacao, Tipo_Parcelamento,
            // Qtd_Parcelas, Versao_Interface and Status, the four DATETIME columns,
            // Movimento_Financeiro__Ide and Ide. The length limits are fixed here, for example 12
            // characters for NSU and NSU_Original and 6 for Codigo_Autorizacao.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Movimento_TEF')
                        BEGIN
                        CREATE TABLE Movimento_TEF(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Movimento_Financeiro__Ide UNIQUEIDENTIFIER NOT NULL,
                            Status_TEF VARCHAR(3) NOT NULL DEFAULT(''),
                            Rede_Adquirente VARCHAR(8) NOT NULL DEFAULT(''),
                            Tipo_Transacao INT NOT NULL,
                            NSU VARCHAR(12) NOT NULL DEFAULT(''),
                            Codigo_Autorizacao VARCHAR(6) NOT NULL DEFAULT(''),
                            Tipo_Parcelamento INT NOT NULL,
                            Qtd_Parcelas INT NOT NULL,
                            Data_Comprovante DATETIME NOT NULL,
                            Data_Pre_Datado DATETIME NOT NULL,
                            NSU_Original VARCHAR(12) NOT NULL DEFAULT(''),
                            Data_Rede_Original DATETIME NOT NULL,
                            Codigo_Controle VARCHAR(30) NOT NULL DEFAULT(''),
                            Versao_Interface INT NOT NULL,
                            Versao_MibeVio VARCHAR(20) NOT NULL DEFAULT(''),
                            Arq_Solicitacao_Venda VARCHAR(MAX) NOT NULL,
                            Arq_Status_Venda VARCHAR(MAX) NOT NULL,
                            Arq_Resposta_Venda VARCHAR(MAX) NOT NULL,
                            Arq_Confirmacao_Venda VARCHAR(MAX) NOT NULL,
                            Arq_Status_Confirmacao_Venda VARCHAR(MAX) NOT NULL,
                            Arq_Solicitacao_Cancelamento VARCHAR(MAX) NOT NULL,
                            Arq_Status_Cancelamento VARCHAR(MAX) NOT NULL,
                            Arq_Resposta_Cancelamento VARCHAR(MAX) NOT NULL,
                            Arq_Confirmacao_Cancelamento VARCHAR(MAX) NOT NULL,
                            Arq_Status_Confirmacao_Cancelamento VARCHAR(MAX) NOT NULL,
                            Save_Machine_Name VARCHAR(20) NOT NULL DEFAULT(''),
                            Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT(''),
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Movimento_TEF] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Movimento_TEF__Ide na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // Rows already in Movimento_Financeiro receive the column default for
            // Movimento_TEF__Ide when the column is added. This lets the NOT NULL column be added
            // to a table that already has rows.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Movimento_TEF__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Movimento_TEF__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Creates three tables in order: Permissao_Grupo, Permissao_Grupo_Filial and Permissao.
        /// Each CREATE has its own existence test, so running the step again after a partial run
        /// creates only the tables still missing. The two later tables carry Grupo__Ide with no
        /// FOREIGN KEY to Permissao_Grupo.Ide.
        /// </summary>
        public static void upVersion165()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Permissao_Grupo");
            UpdateAutomaticUI.updateLog();

            // [Default] is bracketed because DEFAULT is a reserved word in T-SQL. Any statement
            // that names this column needs the brackets too. Superusuario and [Default] are BIT
            // NOT NULL with no default, so every INSERT must give both.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Permissao_Grupo')
                        BEGIN
                        CREATE TABLE Permissao_Grupo(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Codigo INT NOT NULL,
                            Nome VARCHAR(50) NOT NULL,
                            Superusuario BIT NOT NULL,
                            [Default] BIT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                            CONSTRAINT PK_Ide_Permissao_Grupo PRIMARY KEY NONCLUSTERED (Ide))
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Permissao_Grupo_Filial");
            UpdateAutomaticUI.updateLog();

            // Each row pairs a Grupo__Ide with a Filial__Codigo, which is an INT code rather than
            // a uniqueidentifier. Apenas_Relatorio is a BIT flag. No unique constraint covers the
            // pair, so the same group and Filial__Codigo can be stored in more than one row.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Permissao_Grupo_Filial')
                        BEGIN
                        CREATE TABLE Permissao_Grupo_Filial(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Grupo__Ide UNIQUEIDENTIFIER NOT NULL,
                            Filial__Codigo INT NOT NULL,
                            Apenas_Relatorio BIT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                            CONSTRAINT PK_Ide_Permissao_Grupo_Filial PRIMARY KEY NONCLUSTERED (Ide))
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Permissao_Grupo_Filial");
            UpdateAutomaticUI.updateLog();

            // This batch tests for and creates Permissao. Its rows pair a Grupo__Ide with
            // Permissao_Id and Permissao_Tipo, both INT. No unique constraint covers these columns
            // together, so the database accepts repeated combinations.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Permissao')
                        BEGIN
                        CREATE TABLE Permissao(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Grupo__Ide UNIQUEIDENTIFIER NOT NULL,
                            Permissao_Id INT NOT NULL,
                            Permissao_Tipo INT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                            CONSTRAINT PK_Ide_Permissao PRIMARY KEY NONCLUSTERED (Ide))
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// The guard accepts either Etiqueta_Report or EtiquetaReport. If a table named
        /// EtiquetaReport exists, nothing is created and Etiqueta_Report stays absent. Unlike the
        /// other new tables, this one has no identity Id column. Its only index is the nonclustered
        /// primary key on Ide, so the table is a heap. Report is varbinary(max) and holds binary
        /// content of any length. Nome holds at most 20 characters.
        /// </summary>
        public static void upVersion164()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela para etiquetas de prodtos");
            UpdateAutomaticUI.updateLog();

            // Neither name test filters on schema. A table of either name in any schema of the
            // database also skips the CREATE.
            sSql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE (TABLE_NAME = 'Etiqueta_Report' OR TABLE_NAME = 'EtiquetaReport'))
                        BEGIN
                        CREATE TABLE Etiqueta_Report(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Nome VARCHAR(20) NOT NULL,
                            [Report] [varbinary](max) NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Etiqueta_Report] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Adds Retorno_Data and Retorno_Por to Delivery in two separately guarded batches. Rows
        /// already in Delivery receive the fixed date literal in Retorno_Data and 0 in Retorno_Por.
        /// </summary>
        public static void upVersion163()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de retorno na tabela Delivery");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Delivery'
                            AND COLUMN_NAME = 'Retorno_Data')
                        BEGIN
                            ALTER TABLE Delivery ADD Retorno_Data DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Delivery'
                            AND COLUMN_NAME = 'Retorno_Por')
                        BEGIN
                            ALTER TABLE Delivery ADD  Retorno_Por INT NOT NULL DEFAULT(0);
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Adds a single INT column, Modo_Sincronia, to Usuarios_Ativos_Log. Existing rows read 0
        /// through DEFAULT(0).
        /// </summary>
        public static void upVersion162()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Modo_Sincronia na tabela Usuarios_Ativos_Log");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Usuarios_Ativos_Log'
                            AND COLUMN_NAME = 'Modo_Sincronia')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD Modo_Sincronia INT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Runs 20 guarded batches. Liberar_Movimento is added as INT to Movimento,
        /// Movimento_Produto, Movimento_Financeiro, Movimento_NFe and Movimento_Mesa.
        /// Solicita_Liberar_Movimento is added as BIT to Operacao. Then a Machine_Mac_Alteracao and
        /// Machine_Name_Alteracao pair is added to those five tables and to Financeiro_Conta and
        /// Financeiro_Caixa. Because each column has its own guard, running the step again adds
        /// only the columns still missing.
        /// </summary>
        public static void upVersion161()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Liberar_Movimento na tabela Movimento");
            // Liberar_Movimento is INT, not BIT, so it can hold any integer. Existing movement
            // rows start at 0.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Liberar_Movimento')
                        BEGIN
                            ALTER TABLE Movimento ADD Liberar_Movimento INT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Liberar_Movimento na tabela Movimento_Produto");
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Liberar_Movimento')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Liberar_Movimento INT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Liberar_Movimento na tabela Movimento_Financeiro");
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Liberar_Movimento')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Liberar_Movimento INT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Liberar_Movimento na tabela Movimento_NFe");
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Liberar_Movimento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Liberar_Movimento INT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Liberar_Movimento na tabela Movimento_Mesa");
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Liberar_Movimento')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Liberar_Movimento INT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Solicita_Liberar_Movimento na tabela Operacao");
            // This flag is BIT NOT NULL, so it holds only 0 or 1. Operacao rows already present
            // read 0.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Solicita_Liberar_Movimento')
                        BEGIN
                            ALTER TABLE Operacao ADD Solicita_Liberar_Movimento BIT NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // The machine columns are VARCHAR(20), so any value stored in them is at most 20
            // characters. Existing rows receive the column default.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Movimento_Financeiro");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Movimento_Financeiro");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Movimento_Mesa");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Movimento_Mesa");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            // Financeiro_Conta and Financeiro_Caixa get only the two machine columns.
            // Liberar_Movimento is added to the five movement tables above and not to these.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Financeiro_Caixa");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Financeiro_Caixa");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            runCommandDB(sSql);
        }

        /// <summary>
        /// Adds Qtde_Estoque_Atual to Movimento_Produto with the same DECIMAL(18,5) precision as
        /// Contagem_Digitado in upVersion171. That allows up to 13 digits before the point and 5
        /// after. Rows already in the table read 0 through DEFAULT(0).
        /// </summary>
        public static void upVersion160()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Qtde_Estoque_Atual na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Qtde_Estoque_Atual')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Qtde_Estoque_Atual DECIMAL(18,5) NOT NULL DEFAULT(0)
                        END";
            runCommandDB(sSql);
        }
    }
}
