/*
 * Database schema migrations for successive program versions, each a static method of the partial
 * class Update that changes a SQL Server database in place. Every step adds a line to
 * UpdateAutomaticUI.logHistory, refreshes the display with updateLog, and sends T-SQL through
 * AtualizaBancoBLL.runCommandDB. Most statements are wrapped in INFORMATION_SCHEMA existence
 * checks, or filtered to rows still holding a column's default, so a repeated run finds the work
 * done and skips it. Each method ends by passing UpdateAutomaticUI.stepVersion to
 * Version_UABLL.upLastVersion. upVersion86 carries most of the logic: it moves Movimento and
 * several dependent tables to uniqueidentifier Ide keys, then fills the new link columns by
 * joining on branch and sequence.
 */
using BLL;
using Entity;
using System.Data.Sql;
using System.Data.SqlClient;
using System.ServiceProcess;
using Util;

namespace UpdateAutomatic
{
    public partial class Update
    {


        /// <summary>
        /// Statements here depend on order. Movimento.Ide must be renamed and filled before its
        /// primary key is built. It must also be filled before any child table copies it into a
        /// Movimento__Ide link column. Moving a step earlier in the method would make the key
        /// creation fail or copy unfilled values.
        /// </summary>
        public static void upVersion86()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo campo ID do Movimento");
            UpdateAutomaticUI.updateLog();

            // The ID column is dropped only when hasPrimaryKeyClustered returns true for
            // Movimento. Otherwise ID stays in the table, and the method still goes on with the
            // steps below.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Movimento DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Renomeando campo de Identificação do Movimento");
            UpdateAutomaticUI.updateLog();

            // sp_rename keeps the column's data and only changes its name. On a second run
            // Identificador no longer exists, so the IF EXISTS skips the rename instead of letting
            // sp_rename raise an error.
            sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            EXEC sp_rename 'Movimento.Identificador', 'Ide';
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Ajustando os Identificadores do Movimento");
            UpdateAutomaticUI.updateLog();

            // Each row whose Ide equals the constant gets its own NEWID value. This runs before
            // the clustered primary key on Ide is added, because that constraint rejects duplicate
            // values. Two rows left with the same constant would make the ADD CONSTRAINT below
            // fail.
            sql = $@"UPDATE Movimento SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000');";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo chave primária Filial e Sequencia do Movimento");
            UpdateAutomaticUI.updateLog();

            // The old key is removed through two calls, one naming Filial and one naming
            // Sequencia. A SQL Server table can hold only one primary key, so this must happen
            // before PK_Ide is created.
            AtualizaBancoBLL.dropPrimaryKey("Movimento", "Filial");
            AtualizaBancoBLL.dropPrimaryKey("Movimento", "Sequencia");

            // There are two guards here. HasPrimaryKey skips the step when Ide is already the key,
            // and the IF EXISTS inside the SQL skips it when the renamed column is absent.
            if (!AtualizaBancoBLL.HasPrimaryKey("Movimento", "Ide"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Movimento ADD CONSTRAINT
                            PK_Ide PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide para Troca no Movimento");
            UpdateAutomaticUI.updateLog();

            // The new column is NOT NULL with a default, so SQL Server writes that default into
            // every existing row. The next UPDATE treats rows still holding the default as not yet
            // linked.
            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Troca__Ide'))
                        BEGIN
                            ALTER TABLE Movimento ADD Troca__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Movimento is joined to itself. For each row (alias Troca) whose Troca_Sequencia
            // matches another row's Sequencia in the same Filial__Codigo, the Ide of that other
            // row is copied into Troca__Ide. For example, a branch 3 row with Troca_Sequencia 42
            // gets the Ide of the branch 3 row with Sequencia 42. Rows with Troca_Sequencia 0 keep
            // the default. Rows already filled are skipped, so a rerun leaves earlier links
            // unchanged.
            sql = $@"UPDATE Troca SET 
                        Troca.Troca__Ide = Mov.Ide
                        FROM Movimento as Mov, Movimento as Troca
                        WHERE Mov.Filial__Codigo = Troca.Filial__Codigo AND 
                              Mov.Sequencia = Troca.Troca_Sequencia AND 
                              Troca.Troca__Ide = '00000000-0000-0000-0000-000000000000' AND 
                              Troca.Troca_Sequencia <> 0";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo campo ID do Movimento Produto");
            UpdateAutomaticUI.updateLog();

            // This uses the same guarded drop as Movimento. The ID column of Movimento_Produto is
            // removed only when hasPrimaryKeyClustered is true for that table.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_Produto"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Movimento_Produto DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide do Movimento no Movimento Produto");
            UpdateAutomaticUI.updateLog();

            // The link column is added with a default, just as Troca__Ide was. The default marks
            // rows that the following UPDATE has not yet linked.
            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Movimento__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // This copies Movimento.Ide into each product row whose Filial__Codigo and Sequencia
            // match a Movimento row. It must run after the NEWID step above, or it would copy the
            // constant. A product row with no matching Movimento keeps the default.
            sql = $@"UPDATE Movimento_Produto SET 
                        Movimento__Ide = Movimento.Ide
                        FROM Movimento, Movimento_Produto
                        WHERE Movimento.Filial__Codigo = Movimento_Produto.Filial__Codigo AND 
                              Movimento.Sequencia = Movimento_Produto.Sequencia AND 
                              Movimento__Ide = '00000000-0000-0000-0000-000000000000'";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide no Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // Movimento_Financeiro has no Identificador to rename, unlike Movimento. Its Ide
            // column is created here from scratch, with the default value in every row.
            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Financeiro' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Ajustando os Identificadores do Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // Fresh NEWID values are assigned before PK_Movimento_Financeiro_Ide is created
            // further down. Otherwise every row would share the default, and the key could not be
            // built.
            sql = $@"UPDATE Movimento_Financeiro SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000');";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide do Movimento no Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Financeiro' 
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Movimento__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // In Movimento_Financeiro the branch column is named Filial, not Filial__Codigo. The
            // join pairs it with Movimento.Filial__Codigo, together with Sequencia.
            sql = $@"UPDATE Movimento_Financeiro SET 
                        Movimento__Ide = Movimento.Ide
                        FROM Movimento, Movimento_Financeiro
                        WHERE Movimento.Filial__Codigo = Movimento_Financeiro.Filial AND 
                              Movimento.Sequencia = Movimento_Financeiro.Sequencia AND 
                              Movimento__Ide = '00000000-0000-0000-0000-000000000000'";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo chave primária ID Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // The primary key on ID is dropped first and the key on Ide is added next. The ID
            // column itself is dropped only afterwards, because SQL Server will not drop a column
            // that a primary key constraint still uses.
            AtualizaBancoBLL.dropPrimaryKey("Movimento_Financeiro", "ID");
            if (!AtualizaBancoBLL.HasPrimaryKey("Movimento_Financeiro", "Ide"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Financeiro' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Movimento_Financeiro ADD CONSTRAINT
                            PK_Movimento_Financeiro_Ide PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo campo ID do Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // This block comes after the key on ID was replaced. The hasPrimaryKeyClustered check
            // then decides whether ID is removed.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_Financeiro"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Financeiro' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Movimento_Financeiro DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Renomeando campo de Identificação do Movimento NFe");
            UpdateAutomaticUI.updateLog();

            // Movimento_NFe follows the Movimento pattern: rename Identificador to Ide, fill it,
            // then swap the primary key.
            sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_NFe' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            EXEC sp_rename 'Movimento_NFe.Identificador', 'Ide';
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Ajustando os Identificadores do Movimento NFe");
            UpdateAutomaticUI.updateLog();

            // Rows are given distinct Ide values before PK_Movimento_NFe_Ide is built, for the
            // same uniqueness reason as in Movimento.
            sql = $@"UPDATE Movimento_NFe SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000');";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo chave primária ID do Movimento NFe");
            UpdateAutomaticUI.updateLog();

            // The ID key is dropped before the Ide key is added, because only one primary key may
            // exist on the table.
            AtualizaBancoBLL.dropPrimaryKey("Movimento_NFe", "ID");
            if (!AtualizaBancoBLL.HasPrimaryKey("Movimento_NFe", "Ide"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_NFe' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Movimento_NFe ADD CONSTRAINT
                            PK_Movimento_NFe_Ide PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo campo ID do Movimento NFe");
            UpdateAutomaticUI.updateLog();

            // The ID column is dropped only after the key has moved to Ide, and only when
            // hasPrimaryKeyClustered is true.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Movimento_NFe"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_NFe' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Movimento_NFe DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide do Movimento no Movimento NFe");
            UpdateAutomaticUI.updateLog();

            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_NFe' 
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Movimento__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The join pairs Movimento_NFe.Filial and Sequencia with Movimento. Only rows still
            // holding the default are written.
            sql = $@"UPDATE Movimento_NFe SET 
                        Movimento__Ide = Movimento.Ide
                        FROM Movimento, Movimento_NFe
                        WHERE Movimento.Filial__Codigo = Movimento_NFe.Filial AND 
                              Movimento.Sequencia = Movimento_NFe.Sequencia AND 
                              Movimento__Ide = '00000000-0000-0000-0000-000000000000'";
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add($@"          > Renomeando campo de Identificação do Financeiro Caixa");
            UpdateAutomaticUI.updateLog();

            // Financeiro_Caixa goes through rename, fill and column drop here. No primary key is
            // added on Ide in this block.
            sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            EXEC sp_rename 'Financeiro_Caixa.Identificador', 'Ide';
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Ajustando os Identificadores do Financeiro_Caixa");
            UpdateAutomaticUI.updateLog();

            sql = $@"UPDATE Financeiro_Caixa SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000');";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo campo ID do Financeiro_Caixa");
            UpdateAutomaticUI.updateLog();

            // The ID column is removed only when hasPrimaryKeyClustered is true for
            // Financeiro_Caixa.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Caixa"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Financeiro_Caixa DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide do Movimento no Financeiro Caixa");
            UpdateAutomaticUI.updateLog();

            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa' 
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD Movimento__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Financeiro_Caixa stores its Movimento reference in Movimento_Filial and
            // Movimento_Sequencia. Those two columns are the join keys here.
            sql = $@"UPDATE Financeiro_Caixa SET 
                        Movimento__Ide = Movimento.Ide
                        FROM Movimento, Financeiro_Caixa
                        WHERE Movimento.Filial__Codigo = Financeiro_Caixa.Movimento_Filial AND 
                              Movimento.Sequencia = Financeiro_Caixa.Movimento_Sequencia AND 
                              Movimento__Ide = '00000000-0000-0000-0000-000000000000'";
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add($@"          > Renomeando campo de Identificação do Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            // Financeiro_Conta follows the same sequence as Movimento_NFe: rename, fill, key swap,
            // drop ID, then link to Movimento.
            sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            EXEC sp_rename 'Financeiro_Conta.Identificador', 'Ide';
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Ajustando os Identificadores do Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            sql = $@"UPDATE Financeiro_Conta SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000');";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo chave primária ID do Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            // The key on ID is dropped before PK_Financeiro_Conta_Ide is added, and before the ID
            // column is removed below.
            AtualizaBancoBLL.dropPrimaryKey("Financeiro_Conta", "ID");
            if (!AtualizaBancoBLL.HasPrimaryKey("Financeiro_Conta", "Ide"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Financeiro_Conta ADD CONSTRAINT
                            PK_Financeiro_Conta_Ide PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Removendo campo ID do Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Conta"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Financeiro_Conta DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide do Movimento no Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Movimento__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The join uses Filial__Codigo and Sequencia, which share their names with the
            // Movimento columns.
            sql = $@"UPDATE Financeiro_Conta SET 
                        Movimento__Ide = Movimento.Ide
                        FROM Movimento, Financeiro_Conta
                        WHERE Movimento.Filial__Codigo = Financeiro_Conta.Filial__Codigo AND 
                              Movimento.Sequencia = Financeiro_Conta.Sequencia AND 
                              Movimento__Ide = '00000000-0000-0000-0000-000000000000'";
            AtualizaBancoBLL.runCommandDB(sql);



            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo de Ide do Movimento no Fabricacao");
            UpdateAutomaticUI.updateLog();

            // The guard looks for Movimento__Ide in either Fabricacao or Producao. If either table
            // already has the column, the ALTER on Fabricacao is skipped.
            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao')
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            ALTER TABLE Fabricacao ADD Movimento__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The UPDATE is wrapped in its own check on Fabricacao. The back-fill therefore runs
            // only when the column exists in that table, whichever branch of the previous guard
            // was taken. The branch column here is FilialIde.
            sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Fabricacao')
                        AND (COLUMN_NAME = 'Movimento__Ide'))
                        BEGIN
                            UPDATE Fabricacao SET 
                            Movimento__Ide = Movimento.Ide
                            FROM Movimento, Fabricacao
                            WHERE Movimento.Filial__Codigo = Fabricacao.FilialIde AND 
                                  Movimento.Sequencia = Fabricacao.Sequencia AND 
                                  Movimento__Ide = '00000000-0000-0000-0000-000000000000'
                        END";
            AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add($@"          > Aumentando tamanho da descrição no Financeiro Conta");
            // This statement has no existence guard, so it runs on every call of this method.
            // Because the column is NOT NULL, any existing NULL in Descricao would make the ALTER
            // fail.
            sql = $@"ALTER TABLE Financeiro_Conta ALTER COLUMN Descricao VARCHAR(100) NOT NULL";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();

            // The version is recorded only after every statement above has been sent. This is the
            // step that marks this migration as applied.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);

        }

        /// <summary>
        /// Adds a single column to Financeiro_Caixa_Mov and records the version.
        /// </summary>
        public static void upVersion87()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando data alteração no Financeiro Caixa Mov");
            UpdateAutomaticUI.updateLog();

            // NOT NULL with a fixed default date gives every existing row a value when the column
            // is added. The existence check makes a rerun do nothing.
            sql = $@"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Caixa_Mov' 
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Mov ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Drops the ID column of Financeiro_Caixa_Link and records the version.
        /// </summary>
        public static void upVersion88()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add($@" > Removendo coluna ID do Financeiro Caixa Link");
            UpdateAutomaticUI.updateLog();

            // The drop runs only when hasPrimaryKeyClustered returns true for the table named in
            // this call, Financeiro_Conta. Inside the SQL, a second check confirms that
            // Financeiro_Caixa_Link still has ID.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Financeiro_Conta"))
            {
                sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa_Link' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Link DROP COLUMN ID
                        END";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add($@"          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates Conta_Corrente_Mov and adds a reference to it in Movimento_Financeiro.
        /// </summary>
        public static void upVersion89()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add($@"          > Criando tabela Conta Corrente Movimentacao");
            UpdateAutomaticUI.updateLog();

            // The table is created only if neither Conta_Corrente_Mov nor ContaBancariaMov exists.
            // When only ContaBancariaMov is present, nothing is created. The new table's primary
            // key is clustered on Ide.
            sql = $@"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Conta_Corrente_Mov' OR TABLE_NAME = 'ContaBancariaMov')
                        BEGIN
                        CREATE TABLE [dbo].[Conta_Corrente_Mov](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Conta_Corrente__Ide] [uniqueidentifier] NOT NULL,
                            [Data] [datetime] NOT NULL,
                            [Valor] [decimal](18, 2) NOT NULL,
                            [Descricao] [varchar](100) NOT NULL,
                            [Referencia] [varchar](30) NOT NULL,
                            [TransactionID] [varchar](50) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [PK_Conta_Corrente_Mov] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);



            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando Conta Corrente no Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // The column is NOT NULL with a default, so existing financial rows get the default
            // rather than a link to an account.
            sql = $@"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Financeiro' 
                            AND COLUMN_NAME = 'Conta_Corrente__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Conta_Corrente__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);

            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates Area_Impressao and adds a reference column for it to the product table.
        /// </summary>
        public static void upVersion90()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add($@"          > Criando tabela Area Impressao");
            UpdateAutomaticUI.updateLog();

            // The table is created with a clustered primary key on Ide, and only if no table of
            // that name exists.
            sql = $@"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Area_Impressao')
                        BEGIN
                            CREATE TABLE Area_Impressao(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Codigo INT NOT NULL,
                                Nome VARCHAR(50) NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,

                                CONSTRAINT PK_Area_Impressao PRIMARY KEY CLUSTERED(Ide ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);



            UpdateAutomaticUI.logHistory.Add($@"          > Adicionando campo Ide de Area Impressao na tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // The guard accepts either Produtos or Produto as the table holding
            // Area_Impressao__Ide. If Produto already has the column, the ALTER on Produtos is
            // skipped.
            sql = $@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Area_Impressao__Ide'))
                        BEGIN
                            ALTER TABLE Produtos ADD 
                                Area_Impressao__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }


        /// <summary>
        /// Removes the Cancelado column from Movimento_Produto and records the version.
        /// </summary>
        public static void upVersion91()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add($@"          > Removento campo de cancelamento na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // dropConstraint is called before the column is dropped. SQL Server refuses to drop a
            // column that a default or other constraint still refers to.
            AtualizaBancoBLL.dropConstraint("Movimento_Produto", "Cancelado");
            // The IF EXISTS lets a repeated run pass once Cancelado has been removed.
            sql = $@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'Cancelado'))
                        BEGIN
                            ALTER TABLE Movimento_Produto DROP COLUMN Cancelado;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add($@"          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }


    }
}
