/*
 * Brings a SQL Server database schema up through versions 1 to 7, 100 and 101, one static method
 * per version, each sending T-SQL batches through BLL.AtualizaBancoBLL.runCommandDB. Most table
 * and column changes are wrapped in IF EXISTS or IF NOT EXISTS checks against INFORMATION_SCHEMA,
 * so running a step again on a database that already has a column or table skips that change. New
 * columns usually follow three steps: add the column as nullable with a default, set any NULLs to
 * that default, then alter the column to NOT NULL. Every method reports progress by appending to
 * UpdateAutomaticUI.logHistory and calling UpdateAutomaticUI.updateLog. Each method ends by
 * passing its version number to BLL.Version_UABLL.upLastVersion.
 */
using System;
using System.IO.Compression;
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds the Produto_Couvert flag to Produtos. Because the column is declared NOT NULL with
        /// a default in a single ADD, SQL Server fills existing rows with 0, so unlike the older
        /// steps no backfill or second ALTER is needed.
        /// </summary>
        public static void upVersion101()
        {
            string strSQL = string.Empty;

            // The text is appended to the shared history list first and updateLog is called
            // afterwards, so each message is in the list when the display is refreshed.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Produtos Couvert na tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            // The existence check accepts a column on either a Produtos or a Produto table, but
            // the ALTER always targets Produtos.
            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Produto_Couvert')
                        BEGIN
                            ALTER TABLE Produtos ADD Produto_Couvert BIT NOT NULL DEFAULT(0)
                        END";
            // The check and the ALTER are sent as one batch, so the decision to add the column is
            // made on the server when the command runs.
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // The version in the message comes from UpdateAutomaticUI.stepVersion rather than a
            // literal, so the text shows whatever step the UI holds when this method runs.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // The version recorded is also UpdateAutomaticUI.stepVersion, read when this line
            // runs. Versions 1 to 7 pass fixed numbers instead.
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds four INT NOT NULL DEFAULT(0) columns to Usuarios_Ativos_Log: NFe_Numero, NFe_Serie,
        /// NFCe_Numero and NFCe_Serie. Each column has its own guarded batch and log line, so if a
        /// column already exists only that column is skipped.
        /// </summary>
        public static void upVersion100()
        {
            string strSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo NFe Número na tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();

            // NOT NULL together with DEFAULT(0) makes SQL Server give existing rows 0 for the new
            // column, so no separate UPDATE follows.
            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log' 
                            AND COLUMN_NAME = 'NFe_Numero')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD NFe_Numero INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo NFe Série na tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log' 
                            AND COLUMN_NAME = 'NFe_Serie')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD NFe_Serie INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);
            
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo NFCe Número na tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log' 
                            AND COLUMN_NAME = 'NFCe_Numero')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD NFCe_Numero INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo NFCe Série na tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log' 
                            AND COLUMN_NAME = 'NFCe_Serie')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD NFCe_Serie INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds Identificador to Log in two batches. The first adds it as nullable, and the second
        /// replaces NULLs with '' and then makes the column NOT NULL.
        /// </summary>
        public static void upVersion1()
        {
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela de Log");
            UpdateAutomaticUI.updateLog();

            // A nullable column added with a DEFAULT leaves existing rows NULL, because SQL Server
            // applies the default to existing rows only when the column is NOT NULL or WITH VALUES
            // is given. This is why the backfill below is needed.
            string strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Log' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                        ALTER TABLE Log ADD Identificador VARCHAR(50) NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);
            // Called without adding a new history entry, so it only refreshes the display.
            UpdateAutomaticUI.updateLog();

            // The UPDATE has to run before the ALTER, since changing a column to NOT NULL fails
            // while any row still holds NULL. This batch has no existence guard. Running it again
            // does nothing harmful: the UPDATE matches no rows and the column is already NOT NULL.
            strSQL = @"update Log set Identificador = '' WHERE (Identificador IS NULL)

                        ALTER TABLE Log ALTER COLUMN Identificador VARCHAR(50) NOT NULL";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 1");
            UpdateAutomaticUI.updateLog();
            // Here the version is passed as the literal 1, not read from stepVersion.
            BLL.Version_UABLL.upLastVersion(1);
        }

        /// <summary>
        /// Adds a Localizacao VARCHAR(15) column to Produtos, nullable at first, then backfills it
        /// with '' and makes it NOT NULL.
        /// </summary>
        public static void upVersion2()
        {
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de localização nos produtos");
            UpdateAutomaticUI.updateLog();

            // Like the other Produtos checks, this one skips the ADD when a Produto table already
            // has the column.
            string strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Localizacao')
                        BEGIN
                        ALTER TABLE Produtos ADD Localizacao VARCHAR(15) NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // This guard checks only the Produtos table. The backfill and the NOT NULL change
            // therefore run only when the column exists on Produtos, which is the table the ALTER
            // refers to.
            strSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos'
                            AND COLUMN_NAME = 'Localizacao')
                        BEGIN

                        update Produtos set Localizacao = '' WHERE (Localizacao IS NULL);

                        ALTER TABLE Produtos ALTER COLUMN Localizacao VARCHAR(15) NOT NULL

                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 2");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(2);
        }

        /// <summary>
        /// Adds six decimal(18,2) columns to Movimento_Produto and then the same six to Movimento:
        /// Valor_Seguro, Valor_Outro, Base_IPI, Valor_IPI, Base_PIS and Base_COFINS. For each table
        /// it runs six guarded ADDs, then one batch that sets NULLs to 0, then six ALTERs to NOT
        /// NULL.
        /// </summary>
        public static void upVersion3()
        {
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Movimento Produtos");
            UpdateAutomaticUI.updateLog();

            // DEFAULT('0') is a string that SQL Server converts to the decimal 0. The column
            // starts out nullable, so existing rows still hold NULL after this ADD.
            string strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Valor_Seguro')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Valor_Seguro [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Valor_Outro')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Valor_Outro [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Base_IPI')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Base_IPI [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Valor_IPI')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Valor_IPI [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Base_PIS')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Base_PIS [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Base_COFINS')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Base_COFINS [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // Each CASE keeps the existing value and replaces only NULL. For example, a row with
            // Base_IPI 12.50 and Valor_IPI NULL ends with Base_IPI 12.50 and Valor_IPI 0. All six
            // ALTERs in the same batch depend on this UPDATE having removed every NULL first.
            strSQL = @"UPDATE Movimento_Produto SET 
                            Valor_Seguro = (CASE WHEN (Valor_Seguro IS NULL) THEN 0 ELSE Valor_Seguro END),
                            Valor_Outro = (CASE WHEN (Valor_Outro IS NULL) THEN 0 ELSE Valor_Outro END),
                            Base_IPI = (CASE WHEN (Base_IPI IS NULL) THEN 0 ELSE Base_IPI END),
                            Valor_IPI = (CASE WHEN (Valor_IPI IS NULL) THEN 0 ELSE Valor_IPI END),
                            Base_PIS = (CASE WHEN (Base_PIS IS NULL) THEN 0 ELSE Base_PIS END),
                            Base_COFINS = (CASE WHEN (Base_COFINS IS NULL) THEN 0 ELSE Base_COFINS END);

                        ALTER TABLE Movimento_Produto ALTER COLUMN 
                            Valor_Seguro [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN 
                            Valor_Outro [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN  
                            Base_IPI [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN   
                            Valor_IPI [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN  
                            Base_PIS [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN   
                            Base_COFINS [decimal](18, 2) NOT NULL ";
            // The six ALTERs have no guard, so this batch assumes all six columns now exist on
            // Movimento_Produto. The guarded ADDs above make sure of that.
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);


            // The same six columns are now added to the Movimento header table, in the same order
            // and with the same three-step pattern used for Movimento_Produto.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Valor_Seguro')
                        BEGIN
                        ALTER TABLE Movimento ADD Valor_Seguro [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Valor_Outro')
                        BEGIN
                        ALTER TABLE Movimento ADD Valor_Outro [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Base_IPI')
                        BEGIN
                        ALTER TABLE Movimento ADD Base_IPI [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Valor_IPI')
                        BEGIN
                        ALTER TABLE Movimento ADD Valor_IPI [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Base_PIS')
                        BEGIN
                        ALTER TABLE Movimento ADD Base_PIS [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Base_COFINS')
                        BEGIN
                        ALTER TABLE Movimento ADD Base_COFINS [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // This mirrors the Movimento_Produto backfill. Every NULL in the six columns becomes 0
            // before each column is changed to NOT NULL.
            strSQL = @"UPDATE Movimento SET 
                            Valor_Seguro = (CASE WHEN (Valor_Seguro IS NULL) THEN 0 ELSE Valor_Seguro END),
                            Valor_Outro = (CASE WHEN (Valor_Outro IS NULL) THEN 0 ELSE Valor_Outro END),
                            Base_IPI = (CASE WHEN (Base_IPI IS NULL) THEN 0 ELSE Base_IPI END),
                            Valor_IPI = (CASE WHEN (Valor_IPI IS NULL) THEN 0 ELSE Valor_IPI END),
                            Base_PIS = (CASE WHEN (Base_PIS IS NULL) THEN 0 ELSE Base_PIS END),
                            Base_COFINS = (CASE WHEN (Base_COFINS IS NULL) THEN 0 ELSE Base_COFINS END);

                        ALTER TABLE Movimento ALTER COLUMN 
                            Valor_Seguro [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN 
                            Valor_Outro [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN  
                            Base_IPI [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN   
                            Valor_IPI [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN  
                            Base_PIS [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN   
                            Base_COFINS [decimal](18, 2) NOT NULL ";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 3");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(3);
        }

        /// <summary>
        /// Prepares product grades. It creates Produtos_Grade, adds grade columns to
        /// Movimento_Produto, rebuilds the Estoque_Atual key, and adds grade columns to
        /// Estoque_Atual, each group using the nullable, backfill, NOT NULL pattern.
        /// </summary>
        public static void upVersion4()
        {
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos para Grade de Produtos");
            UpdateAutomaticUI.updateLog();

            // The table is skipped if either Produtos_Grade or ProdutoGrade exists. When created,
            // Ordem is an IDENTITY starting at 1 and is the clustered primary key, so rows are
            // numbered by the database and not by the caller.
            string strSQL = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                               WHERE (TABLE_NAME = 'Produtos_Grade' OR TABLE_NAME = 'ProdutoGrade'))
                        BEGIN
                        CREATE TABLE [dbo].[Produtos_Grade](
                            [Ordem] [int] IDENTITY(1,1) NOT NULL,
                            [Ide] [varchar](50) NOT NULL,
                            [Produto] [varchar](30) NOT NULL,
                            [Tamanho] [int] NOT NULL,
                            [Cor] [int] NOT NULL,
                            [Codigo] [varchar](36) NOT NULL,
                            [Alteracao_Data] [datetime] NOT NULL,
                            [Alteracao_Funcionario] [int] NOT NULL,
                         CONSTRAINT [PK_Produtos_Grade] PRIMARY KEY CLUSTERED 
                        (
                            [Ordem] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);



            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Movimento Produtos");
            UpdateAutomaticUI.updateLog();

            // Movimento_Produto receives four new columns: Produto__Tipo varchar(1),
            // Produto__Codigo_Grade varchar(40), and Produto__Tamanho and Produto__Cor as int. The
            // text columns default to '' and the int columns to 0.
            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Produto__Tipo')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Produto__Tipo [varchar](1) NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Produto__Codigo_Grade')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Produto__Codigo_Grade [varchar](40) NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Produto__Tamanho')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Produto__Tamanho [int] NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Produto__Cor')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Produto__Cor [int] NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // The varchar columns are backfilled with '' and the int columns with 0, matching each
            // column's default, before all four are made NOT NULL in the same batch.
            strSQL = @"UPDATE Movimento_Produto SET 
                            Produto__Tipo = (CASE WHEN (Produto__Tipo IS NULL) THEN '' ELSE Produto__Tipo END),
                            Produto__Codigo_Grade = (CASE WHEN (Produto__Codigo_Grade IS NULL) THEN '' ELSE Produto__Codigo_Grade END),
                            Produto__Tamanho = (CASE WHEN (Produto__Tamanho IS NULL) THEN 0 ELSE Produto__Tamanho END),
                            Produto__Cor = (CASE WHEN (Produto__Cor IS NULL) THEN 0 ELSE Produto__Cor END);

                        ALTER TABLE Movimento_Produto ALTER COLUMN 
                            Produto__Tipo [varchar](1) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN 
                            Produto__Codigo_Grade [varchar](40) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN  
                            Produto__Tamanho [int] NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN   
                            Produto__Cor [int] NOT NULL;";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // The Estoque_Atual work has to run in order. First a constraint name is read, then
            // dropPrimaryKey is called, and then a script drops and re-creates a constraint under
            // the name that was read.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Estoque Atual");
            UpdateAutomaticUI.updateLog();

            // The query is not filtered by constraint type, so it lists every constraint on
            // Estoque_Atual. strPKName receives the single string that runReturnString returns
            // from it.
            strSQL = @"SELECT CONSTRAINT_NAME 
                          FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS 
                         WHERE TABLE_NAME = 'Estoque_Atual'";
            string strPKName = BLL.AtualizaBancoBLL.runReturnString(strSQL);

            // This runs before the guarded script below, so the IF EXISTS there is checked against
            // the constraints left after this call.
            BLL.AtualizaBancoBLL.dropPrimaryKey("Estoque_Atual", "Ide");

            // PK_Estoque_Atual_1 is only text to be replaced. The drop and the new primary key on
            // ID both use the name read earlier. If no constraint remains on Estoque_Atual, the
            // whole block is skipped.
            strSQL = @"IF EXISTS(SELECT CONSTRAINT_NAME 
                            FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS 
                            WHERE TABLE_NAME = 'Estoque_Atual')
                        BEGIN
                        ALTER TABLE Estoque_Atual DROP CONSTRAINT PK_Estoque_Atual_1;
                        ALTER TABLE Estoque_Atual ADD CONSTRAINT PK_Estoque_Atual_1 PRIMARY KEY (ID);
                        END";
            // Every occurrence of the placeholder is replaced. For example, if strPKName is
            // PK_Foo, the batch becomes DROP CONSTRAINT PK_Foo and ADD CONSTRAINT PK_Foo PRIMARY
            // KEY (ID).
            strSQL = strSQL.Replace("PK_Estoque_Atual_1", strPKName);
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // On Estoque_Atual the size and colour columns are named Tamanho and Cor, without the
            // Produto__ prefix used on Movimento_Produto. Queries that join the two tables must
            // use the different names.
            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Estoque_Atual' 
                            AND COLUMN_NAME = 'Produto__Codigo_Grade')
                        BEGIN
                        ALTER TABLE Estoque_Atual ADD Produto__Codigo_Grade [varchar](40) NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Estoque_Atual' 
                            AND COLUMN_NAME = 'Tamanho')
                        BEGIN
                        ALTER TABLE Estoque_Atual ADD Tamanho [int] NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Estoque_Atual' 
                            AND COLUMN_NAME = 'Cor')
                        BEGIN
                        ALTER TABLE Estoque_Atual ADD Cor [int] NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // Same backfill pattern: '' for the grade code and 0 for size and colour, followed by
            // three ALTERs to NOT NULL in the same batch.
            strSQL = @"UPDATE Estoque_Atual SET 
                            Produto__Codigo_Grade = (CASE WHEN (Produto__Codigo_Grade IS NULL) THEN '' ELSE Produto__Codigo_Grade END),
                            Tamanho = (CASE WHEN (Tamanho IS NULL) THEN 0 ELSE Tamanho END),
                            Cor = (CASE WHEN (Cor IS NULL) THEN 0 ELSE Cor END);

                        ALTER TABLE Estoque_Atual ALTER COLUMN 
                            Produto__Codigo_Grade [varchar](40) NOT NULL;
                        ALTER TABLE Estoque_Atual ALTER COLUMN  
                            Tamanho [int] NOT NULL;
                        ALTER TABLE Estoque_Atual ALTER COLUMN   
                            Cor [int] NOT NULL;";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 4");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(4);
        }

        /// <summary>
        /// Adds a Comissao decimal(18,2) column to Movimento_Produto. It is added as nullable with
        /// default 0, NULLs are set to 0, and the column is then made NOT NULL.
        /// </summary>
        public static void upVersion5()
        {
            string strSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Comissão");
            UpdateAutomaticUI.updateLog();

            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Comissao')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Comissao [decimal](18, 2) NULL DEFAULT('0')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // This batch has no guard. It relies on the ADD above having left Comissao present,
            // and running it again only repeats a no-op UPDATE and ALTER.
            strSQL = @"UPDATE Movimento_Produto SET 
                            Comissao = (CASE WHEN (Comissao IS NULL) THEN 0 ELSE Comissao END);

                        ALTER TABLE Movimento_Produto ALTER COLUMN 
                            Comissao [decimal](18, 2) NOT NULL;
                        ";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 5");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(5);
        }

        /// <summary>
        /// Creates the CEST table, adds a CEST uniqueidentifier column to Produtos, and then
        /// imports CEST rows from CSV one line at a time. The progress counter for the import is
        /// shown in UpdateAutomaticUI.strStatusRodape.
        /// </summary>
        public static void upVersion6()
        {
            string strSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de CEST");
            UpdateAutomaticUI.updateLog();

            // The table is keyed on the uniqueidentifier column Ide with a clustered primary key.
            // NCM and Nome are varchar(max), which is why TEXTIMAGE_ON is given.
            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                             WHERE TABLE_NAME = 'CEST')
                        BEGIN
                        CREATE TABLE [dbo].[CEST](
                                [Ide] [uniqueidentifier] NOT NULL,
                                [Codigo] [varchar](50) NOT NULL,
                                [NCM] [varchar](max) NOT NULL,
                                [Nome] [varchar](max) NOT NULL,
                                [Inativo] [bit] NOT NULL,
                                [Data_Alteracao] [datetime] NOT NULL,
                             CONSTRAINT [PK_CEST] PRIMARY KEY CLUSTERED 
                            (
                                [Ide] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]

                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CEST nos Produtos");
            UpdateAutomaticUI.updateLog();

            // The column starts nullable with a fixed GUID default. The next batch replaces NULLs
            // with that same value and then makes the column NOT NULL.
            strSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'CEST')
                        BEGIN
                        ALTER TABLE Produtos ADD CEST uniqueidentifier NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            // As in version 2, only the Produtos table is checked here, so the backfill and NOT
            // NULL change run only when CEST exists on Produtos.
            strSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos'
                            AND COLUMN_NAME = 'CEST')
                        BEGIN

                            UPDATE Produtos SET 
                            CEST = (CASE WHEN (CEST IS NULL) THEN '00000000-0000-0000-0000-000000000000' ELSE CEST END);

                            ALTER TABLE Produtos ALTER COLUMN 
                                CEST uniqueidentifier NOT NULL;
                        END
                        ";

            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Importando CESTs");
            UpdateAutomaticUI.updateLog();

            // GetCSV supplies an array of lines, and each element is passed whole to importCEST.
            // How a line is split and stored happens inside CEST_UABLL.
            string[] strCSV = BLL.CEST_UABLL.GetCSV();
            // The counter is 1-based because it is incremented before it is shown. The third line
            // of the array appears as "Importando linha 3".
            int intLine = 0;
            foreach (string strLinha in strCSV)
            {
                intLine += 1;
                // The footer text is set and updateLog is called on every line, so the display
                // refreshes once per imported row.
                UpdateAutomaticUI.strStatusRodape = "Importando linha " + intLine.ToString();
                UpdateAutomaticUI.updateLog();

                BLL.CEST_UABLL.importCEST(strLinha);
            }
            // The footer is cleared after the loop so the last line number does not stay on
            // screen. If the array is empty, the loop never runs and only this reset happens.
            UpdateAutomaticUI.strStatusRodape = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 6");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(6);
        }

        /// <summary>
        /// Changes Movimento.Observacao to varchar(max) NOT NULL. If the column is missing, the
        /// guard skips the change.
        /// </summary>
        public static void upVersion7()
        {
            string strSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando campo de observações tela de vendas");
            UpdateAutomaticUI.updateLog();

            // Unlike the other methods, there is no backfill step here. This ALTER succeeds only
            // if no row of Movimento has a NULL Observacao.
            strSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Observacao')
                        BEGIN
                        ALTER TABLE Movimento ALTER COLUMN Observacao [varchar](max) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 7");
            UpdateAutomaticUI.updateLog();
            // As in the other numbered steps, the version is recorded as the last action, after
            // every schema command in the method has been sent.
            BLL.Version_UABLL.upLastVersion(7);
        }
    }
}
