/*
 * Upgrades the application's SQL Server schema one numbered version at a time, mostly by adding
 * columns, plus two new tables and one table rename. Each static method appends a progress line to
 * the shared UpdateAutomaticUI.logHistory list and usually calls UpdateAutomaticUI.updateLog to
 * refresh it. It then passes one or more T-SQL batches to BLL.AtualizaBancoBLL.runCommandDB. Each
 * batch is wrapped in an IF EXISTS or IF NOT EXISTS check against INFORMATION_SCHEMA.COLUMNS, so
 * running a method again skips work already done. The methods share no state except that log, and
 * steps inside one method run in the order written.
 */
namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds Veiculo__Ide to Cli_For. The column is NOT NULL, so it needs the DEFAULT clause:
        /// SQL Server fills every existing row with that value, and without a default the ALTER
        /// would fail on any table that already has rows.
        /// </summary>
        public static void upVersion187()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Veiculo__Ide na tabela Clientes");
            UpdateAutomaticUI.updateLog();

            // The check looks only for this exact table and column pair, so a second run finds the
            // column and does nothing.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Veiculo__Ide')
                        BEGIN
                            ALTER TABLE Cli_For ADD Veiculo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds retained-ST tax columns in two places: two percentage columns on the tax class
		/// operation table, then three value columns on Movimento_Produto. Each column goes in its
		/// own guarded batch, so a column that already exists does not stop the others from being
		/// added.
		/// </summary>
		public static void upVersion186()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna FCP com ST retido na classe de imposto");
            UpdateAutomaticUI.updateLog();

            // The check passes if the column already exists under either spelling on any of the
            // three table names, and then nothing is added. The ALTER itself always targets
            // Classes_Imposto_Operacoes.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'FCP_Perc_ST_Ret' OR COLUMN_NAME = 'FcpPercStRet'))
                        BEGIN
                            ALTER TABLE Classes_Imposto_Operacoes ADD FCP_Perc_ST_Ret DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_ST_Ret' OR COLUMN_NAME = 'IcmsPercStRet'))
                        BEGIN
                            ALTER TABLE Classes_Imposto_Operacoes ADD ICMS_Perc_ST_Ret DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Valor BC ST Ret no movimento");
            UpdateAutomaticUI.updateLog();

            // The three Movimento_Produto columns share the same type and default, but each is
            // checked and added on its own.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Base_ICMS_ST_Ret')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Base_ICMS_ST_Ret DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Valor_ICMS_ST_Ret')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Valor_ICMS_ST_Ret DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'ICMS_Perc_ST_Ret')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ICMS_Perc_ST_Ret DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Status to Marca with default 0 for existing rows. The message is appended to
		/// logHistory, but updateLog is not called in this method.
		/// </summary>
		public static void upVersion185()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Status na tabela Marca do Produto");

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Marca'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Marca ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Renames Grupos to Grupo and then adds Status to Grupo. The order matters because the
		/// second batch names only Grupo, so it finds nothing to change until the rename has run.
		/// </summary>
		public static void upVersion184()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Status na tabela Grupos e renomeando a tabela para grupo");
            UpdateAutomaticUI.updateLog();

			// A table appears in INFORMATION_SCHEMA.COLUMNS once for each of its columns, so any
			// row for Grupos shows that the old name is still present. After the rename no row
			// matches, and a second run skips sp_rename.
			sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Grupos') 
                            BEGIN
                                exec sp_rename 'Grupos', 'Grupo'
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Runs after the rename, so on a database that still had Grupos this checks the
            // renamed table.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Grupo'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Grupo ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Status to Familias, default 0, with the same single guarded batch pattern.
		/// </summary>
		public static void upVersion183()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Status na tabela Familias do Produto");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Familias'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Familias ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Status to Financeiro_Conta, default 0, with the same single guarded batch pattern.
		/// </summary>
		public static void upVersion182()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Status na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Desc_ANP to the product table. Existing rows get an empty string, which satisfies
		/// the NOT NULL constraint.
		/// </summary>
		public static void upVersion181()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Desc_ANP na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // The check accepts either Produtos or Produto as the table name, so the column is
            // skipped if either one already has it. The ALTER targets Produtos.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Desc_ANP')
                        BEGIN
                            ALTER TABLE Produtos ADD Desc_ANP VARCHAR(95) NOT NULL DEFAULT ('')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Data_Saida to Movimento. Existing rows receive the fixed DATETIME default given in
		/// the statement, because NOT NULL leaves no other value to use.
		/// </summary>
		public static void upVersion180()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Data_Saida na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Data_Saida')
                        BEGIN
                            ALTER TABLE Movimento ADD Data_Saida DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Desc_Percentual to Cli_For.
		/// </summary>
		public static void upVersion179()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Desc_Percentual na tabela Clientes");
            UpdateAutomaticUI.updateLog();

            // The default is written as the string '0', which SQL Server converts implicitly to
            // the decimal 0.00 for the DECIMAL(18,2) column.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Desc_Percentual')
                        BEGIN
                            ALTER TABLE Cli_For ADD Desc_Percentual [decimal](18, 2) NOT NULL DEFAULT('0')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Creates the Jazigo table if it is not already there. It has no column guard of its own
		/// because the whole CREATE TABLE is skipped once the table exists.
		/// </summary>
		public static void upVersion178()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Jazigos");
            UpdateAutomaticUI.updateLog();

            // The check uses INFORMATION_SCHEMA.COLUMNS with only a table name, which matches as
            // soon as the table has any column. Ide is the nonclustered primary key, and Id is a
            // UNIQUE CLUSTERED identity starting at 1, so rows are stored in Id order while
            // lookups by Ide go through the primary key index. Jardim__Ide has no foreign key
            // constraint in this statement.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Jazigo')
                        BEGIN
                           CREATE TABLE Jazigo(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo VARCHAR(10) NOT NULL,
                                Jardim__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000'),
                                Data_Construcao DATETIME NOT NULL,
                                Ocupantes INT NOT NULL,
                                Construcao_Concluida BIT NOT NULL,
                                Liberado_Para_Venda BIT NOT NULL,
                                Valor DECIMAL(18,2) NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL DEFAULT(0),
                                CONSTRAINT [PK_Ide_Jazigo] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

		/// <summary>
		/// Adds Status to Classes and to Subclasses in two separate guarded batches, so one table
		/// already having the column does not block the other.
		/// </summary>
		public static void upVersion177()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Status nas tabelas Classes e Subclasses do Produto");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Classes'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Classes ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Subclasses'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Subclasses ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		/// <summary>
		/// Adds Status to Cidades, default 0, with the same single guarded batch pattern.
		/// </summary>
		public static void upVersion176()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Status na tabela Cidades");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cidades'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Cidades ADD Status INT NOT NULL DEFAULT(0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		
		/// <summary>
		/// Adds Bloqueado to the product table. The BIT column defaults to 0 for existing rows.
		/// </summary>
		public static void upVersion175()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Bloqueado na tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // The check accepts Produtos or Produto, but the ALTER targets Produtos, as in
            // upVersion181.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Bloqueado')
                        BEGIN
                            ALTER TABLE Produtos ADD Bloqueado BIT NOT NULL DEFAULT 0
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		
		
		/// <summary>
		/// Adds three columns across two tables. Each column gets its own log entry and guarded
		/// batch, so the history shows which column was being worked on.
		/// </summary>
		public static void upVersion174()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Status na tabela Movimento_Financeiro");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Status INT NOT NULL DEFAULT (0)
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Mac_Alteracao na tabela Movimento_TEF");
            UpdateAutomaticUI.updateLog();

            // Existing Movimento_TEF rows get an empty string in this NOT NULL VARCHAR(20) column.
            // The semicolon inside BEGIN...END is optional in T-SQL.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_TEF'
                            AND COLUMN_NAME = 'Machine_Mac_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_TEF ADD Machine_Mac_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Machine_Name_Alteracao na tabela Movimento_TEF");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_TEF'
                            AND COLUMN_NAME = 'Machine_Name_Alteracao')
                        BEGIN
                            ALTER TABLE Movimento_TEF ADD Machine_Name_Alteracao VARCHAR(20) NOT NULL DEFAULT('');
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
		
		/// <summary>
		/// Creates the Jardim table if it is not already there, with the same Ide primary key and
		/// clustered Id identity layout as Jazigo.
		/// </summary>
		public static void upVersion173()
        {
            string sql = string.Empty;
			
			UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Jardim");
            UpdateAutomaticUI.updateLog();

            // Matches on the table name alone, so any existing Jardim table, whatever its columns,
            // makes the CREATE TABLE be skipped.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Jardim')
                        BEGIN
                           CREATE TABLE Jardim(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Nome VARCHAR(50) NOT NULL,
                                Ossuario BIT NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL DEFAULT(0),
                                CONSTRAINT [PK_Ide_Jardim] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
