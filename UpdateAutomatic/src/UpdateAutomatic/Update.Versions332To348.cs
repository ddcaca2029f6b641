/*
 * Applies the database schema steps for versions 332 through 348, one public static method per
 * version, on the shared partial Update class. Each step appends a message to
 * UpdateAutomaticUI.logHistory and calls updateLog to show it. It then hands a T-SQL batch to
 * AtualizaBancoBLL.runCommandDB, and some steps first call AtualizaBancoBLL.dropConstraint or
 * hasConstraintValue. Most batches test INFORMATION_SCHEMA.COLUMNS before adding or altering, so
 * they can run on a database that already has the change. No method here calls another, and within
 * a method the steps run strictly in the order written.
 */
using BLL;


using Util;

namespace UpdateAutomatic
{
    public partial class Update
    {

        /// <summary>
        /// Each upVersion method is one schema step. All of them log first, then run guarded DDL
        /// through AtualizaBancoBLL.runCommandDB, so a step can run again on a database that
        /// already has it.
        /// </summary>
        public static void upVersion348()
        {
            // qr is always replaced before it is used, so its empty starting value is never sent
            // to the database. It only holds the text of the next batch passed to runCommandDB.
            string qr = string.Empty;

            // The message is added and displayed before the batch executes, so if the batch does
            // not complete, the log already names the step that was in progress.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na TabelaPreço para comunicação com o sistema Mercos");
            UpdateAutomaticUI.updateLog();

            // upVersion338 holds this same guarded ADD on TabelaPreco.IdMercos, so whichever of
            // the two runs second finds the column and changes nothing. Because the new column is
            // NOT NULL with a default, SQL Server fills every existing row with 0, and the ADD
            // works on a table that already holds data.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'TabelaPreco' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE TabelaPreco ADD IdMercos INT NOT NULL DEFAULT 0;
                        END";

            // The IF test and the ALTER travel together in one string, so the existence check and
            // the change run on the server as one batch rather than as two separate calls from
            // here.
            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion347()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de TemplateDigital na tabela Funcionario");
            UpdateAutomaticUI.updateLog();

            // The column is nullable, so adding it leaves existing Funcionario rows holding NULL
            // rather than ''. The '' default only applies to rows inserted later that omit
            // TemplateDigital, so readers must handle both NULL and the empty string.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionario' 
                            AND COLUMN_NAME = 'TemplateDigital')
                        BEGIN
                            ALTER TABLE Funcionario ADD TemplateDigital VARCHAR(MAX) NULL DEFAULT('')
                        END";

            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion346()
        {
            string qr = string.Empty;

            // The three batches in this method are independent, each with its own existence check.
            // A column that is already present is skipped while the remaining ones are still
            // added.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo NatRecPisCofins para a tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            // The guard accepts the column on either a Produtos or a Produto table, but the ALTER
            // inside always targets Produtos.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'NatRecPisCofins')
                        BEGIN
                            ALTER TABLE Produtos ADD NatRecPisCofins VARCHAR(10) NOT NULL DEFAULT ('')
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo NatRecPisCofins na tabela de Movimento Produto");
            UpdateAutomaticUI.updateLog();

            // The column on Movimento_Produto has the same VARCHAR(10) width and '' default as the
            // product column above, so a value copied between the two tables always fits.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'NatRecPisCofins')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD NatRecPisCofins VARCHAR(10) NOT NULL DEFAULT ('');
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cli_For__Ide na tabela de AdministradoraCartao");
            UpdateAutomaticUI.updateLog();

            // The column is declared NOT NULL with a default, so each existing
            // AdministradoraCartao row gets the default expression's value when the column is
            // added, and the ADD does not fail on a table that has rows.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'Cli_For__Ide')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD Cli_For__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";

            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion345()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campo Caixas Com em Fornecedor do Produto");
            UpdateAutomaticUI.updateLog();

            // Existing Caixa_Com values must fit DECIMAL(18, 5), which leaves 13 digits before the
            // point. A larger value aborts the change, and extra decimals are rounded to five
            // places.
            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Caixa_Com')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ALTER COLUMN Caixa_Com DECIMAL(18, 5) NOT NULL
                        END";

            // This step uses IF EXISTS rather than IF NOT EXISTS because it changes a column
            // instead of creating one. When Caixa_Com is absent nothing runs, and a rerun simply
            // applies the same type and nullability again.
            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion344()
        {
            string qr = string.Empty;

            // Apart from the IDENTITY Id, none of these columns has a default, so every insert
            // must supply Ide, Produto__Codigo, Validade, DataAlteracao and Status itself.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela ProdutoValidade");
            UpdateAutomaticUI.updateLog();

            // Existence is tested on INFORMATION_SCHEMA.COLUMNS by table name only. This is true
            // as soon as the table has any column, so a rerun skips CREATE TABLE.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ProdutoValidade')
                        BEGIN
                           CREATE TABLE ProdutoValidade (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Produto__Codigo VARCHAR(30) NOT NULL,
                                Validade DATETIME NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_ProdutoValidade] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            // The key layout splits the two roles. The IDENTITY Id carries the unique clustered
            // index that orders storage, while Ide is the nonclustered primary key.
            // Produto__Codigo is declared without a foreign key, so the database does not check
            // that the code exists.
            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion343()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campos para impressão na tabela Filial");
            UpdateAutomaticUI.updateLog();

            // Being NOT NULL with a default, the new column is filled with that default on every
            // existing Filial row. Any code reading it must treat the default value as meaning no
            // layout has been chosen.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'LayoutImpressaoRecebivel__Ide')
                            BEGIN
                                ALTER TABLE Filial ADD LayoutImpressaoRecebivel__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";

            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion342()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdMercos para a tabela de Cli_For");
            UpdateAutomaticUI.updateLog();

            // Like the other IdMercos columns added between upVersion338 and upVersion348, this
            // one is INT NOT NULL DEFAULT(0), so existing Cli_For rows start at 0.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Cli_For ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            // This message is added after the command runs and is not followed by updateLog here.
            UpdateAutomaticUI.logHistory.Add("          > Adicionado o campo de IdMercos para a tabela de Cli_For");
        }

        /// <summary>
        /// Same shape as upVersion342: a guarded ADD of IdMercos INT NOT NULL DEFAULT(0), then a
        /// closing log line with no updateLog call after it.
        /// </summary>
        public static void upVersion341()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdMercos para a tabela de Classes");
            UpdateAutomaticUI.updateLog();

            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Classes' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Classes ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Adicionado o campo de IdMercos para a tabela de Classes");
        }

        /// <summary>
        /// Same pattern again, applied to ProdutoPreco. The closing log line is added after
        /// runCommandDB returns.
        /// </summary>
        public static void upVersion340()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdMercos para a tabela de ProdutoPreco");
            UpdateAutomaticUI.updateLog();

            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE ProdutoPreco ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Adicionado o campo de IdMercos para a tabela de ProdutoPreco");
        }

        public static void upVersion339()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdMercos para a tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            // The guard here accepts either table name, just as in upVersion346, while the ALTER
            // always names Produtos.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Produtos ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Adicionado o campo de IdMercos para a tabela de Produtos");
        }

        public static void upVersion338()
        {
            string qr = string.Empty;

            // This step targets TabelaPreco, the same column that upVersion348 adds again under
            // the same guard.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdMercos para a tabela de preco");
            UpdateAutomaticUI.updateLog();

            // The guard makes the step repeatable. If IdMercos already exists on TabelaPreco,
            // nothing is altered.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'TabelaPreco' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE TabelaPreco ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion337()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando colunas Save_Machine_Name");
            UpdateAutomaticUI.updateLog();

            // ALTER COLUMN must restate NOT NULL, because without it SQL Server makes the column
            // nullable. The change widens the column to 250 characters, and any row already
            // holding NULL here makes the statement fail.
            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            // Each ALTER is sent as its own call, so every table gets its own existence check and
            // its own execution.
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Financeiro'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_Financeiro ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Mesa'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_Mesa ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_NFe'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_NFe ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            // Movimento_OS appears only in this Save_Machine_Name group. The
            // Machine_Name_Alteracao group below leaves it out and adds Financeiro_Caixa and
            // Financeiro_Conta instead.
            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_OS'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_OS ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Produto'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_Produto ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_TEF'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_TEF ALTER COLUMN Save_Machine_Name VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            // Each table is probed on its own with IF EXISTS, so a table lacking the column is
            // skipped instead of stopping the remaining steps.
            UpdateAutomaticUI.logHistory.Add("          > Alterando colunas Machine_Name_Alteracao");
            UpdateAutomaticUI.updateLog();

            // The same NOT NULL restatement applies here. A row in any of these tables holding
            // NULL in Machine_Name_Alteracao makes that table's ALTER fail.
            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Financeiro'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_Financeiro ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Mesa'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_Mesa ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_NFe'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_NFe ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Produto'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_Produto ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_TEF'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_TEF ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            // Financeiro_Caixa and Financeiro_Conta are changed only for Machine_Name_Alteracao.
            // Their Save_Machine_Name columns, if they have any, are not touched by this step.
            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Financeiro_Caixa'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Financeiro_Caixa ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Financeiro_Conta'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Financeiro_Conta ALTER COLUMN Machine_Name_Alteracao VARCHAR(250) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion336()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para CstIcmsDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            // NOT NULL with DEFAULT 0 means every existing Financeiro_Conta row reads CstIcmsDfe
            // as 0 after the change.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'CstIcmsDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD CstIcmsDfe INT NOT NULL DEFAULT 0
                        END";

            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion335()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela MotivoCancelamento");
            // The table is created before the referencing column below. The column carries no
            // foreign key, so the database does not enforce the link between the two.
            UpdateAutomaticUI.updateLog();

            // Same table-existence guard and Id/Ide key layout as ProdutoValidade, so rerunning
            // this step leaves an existing table untouched.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MotivoCancelamento')
                        BEGIN
                           CREATE TABLE MotivoCancelamento (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Nome VARCHAR(50) NOT NULL,
                                Tipo INT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MotivoCancelamento] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo MotivoCancelamento__Ide na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Existing Movimento_Produto rows receive the default because the column is NOT NULL.
            // Rows created before this step therefore all share one MotivoCancelamento__Ide value.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'MotivoCancelamento__Ide') 
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD MotivoCancelamento__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";

            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion334()
        {
            string qr = string.Empty;

            // The message is logged whether or not the change below applies, so the log alone does
            // not show whether the default and data were rewritten.
            UpdateAutomaticUI.logHistory.Add("          > Atualizando campo ExibirAgendaInicial do Funcionário");
            UpdateAutomaticUI.updateLog();

            // The rewrite only runs when this check reports that ExibirAgendaInicial's default
            // constraint holds the value "1". Otherwise the method only logs, and existing default
            // and data stay as they are.
            if (AtualizaBancoBLL.hasConstraintValue("Funcionario", "ExibirAgendaInicial", "1"))
            {
                // SQL Server allows one default constraint per column, so the old one has to be
                // dropped before the ADD DEFAULT below can succeed.
                AtualizaBancoBLL.dropConstraint("Funcionario", "ExibirAgendaInicial");

                // Besides changing the default to 0, this overwrites ExibirAgendaInicial for every
                // existing employee row, not only for rows that still held the old default.
                qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'ExibirAgendaInicial')
                        BEGIN
                            ALTER TABLE Funcionario ADD DEFAULT 0 FOR ExibirAgendaInicial;
                            UPDATE Funcionario SET ExibirAgendaInicial = 0;
                        END";

                // The ADD DEFAULT names no constraint, so SQL Server generates the name. Later
                // code has to find this default by table and column, as dropConstraint does above.
                AtualizaBancoBLL.runCommandDB(qr);
            }
        }

        public static void upVersion333()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela ObrigacaoIcms");
            // Like the other new tables, Ide has no default, so inserts must supply it while Id is
            // generated by IDENTITY.
            UpdateAutomaticUI.updateLog();

            // Every column except Ide and Id has a default, so inserts may omit them.
            // DataAlteracao then becomes 1900-01-01 and the text codes become ''.
            qr = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                             WHERE TABLE_NAME = 'ObrigacaoIcms')
                         BEGIN
                             CREATE TABLE ObrigacaoIcms (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Filial__Codigo INT NOT NULL DEFAULT (0),
                                UF VARCHAR(2) NOT NULL DEFAULT (''),
                                IcmsCodObrigacao VARCHAR(20) NOT NULL DEFAULT (''), 
                                IcmsStSaidaUfCodObrigacao VARCHAR(20) NOT NULL DEFAULT (''), 
                                IcmsStSaidaOutraUfCodObrigacao VARCHAR(20) NOT NULL DEFAULT (''),
                                DataAlteracao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00'),
                                Status INT NOT NULL DEFAULT 0,
                                CONSTRAINT [PK_Ide_ObrigacaoIcms] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                         END";

            // The table-only existence test means a rerun leaves an existing ObrigacaoIcms
            // untouched, even if its columns differ from this definition.
            AtualizaBancoBLL.runCommandDB(qr);
        }

        public static void upVersion332()
        {
            string qr = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Passando coluna SerieDfe para string no tabela Financeiro_Conta");
            // dropConstraint is called outside the guarded batch, so it is attempted even when the
            // IF EXISTS test below later finds no SerieDfe column.
            UpdateAutomaticUI.updateLog();
            
            // The default constraint is dropped first because SQL Server refuses ALTER COLUMN on a
            // column that still has a default bound to it. The new '' default is added back inside
            // the same batch.
            AtualizaBancoBLL.dropConstraint("Financeiro_Conta", "SerieDfe");

            // Converting to VARCHAR(2) turns each existing value into its text form, so 1 becomes
            // '1' and 12 becomes '12'. A stored value needing more than two characters makes the
            // ALTER fail.
            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'SerieDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ALTER COLUMN SerieDfe VARCHAR(2) NOT NULL;
                            ALTER TABLE Financeiro_Conta ADD DEFAULT '' FOR SerieDfe
                        END";

            // Traced on a rerun: the column is already VARCHAR(2) with a '' default.
            // dropConstraint removes that default, the ALTER applies the same type and the ADD
            // restores ''. The schema ends as it started.
            AtualizaBancoBLL.runCommandDB(qr);

            UpdateAutomaticUI.logHistory.Add("          > Passando coluna SubserieDfe para string no tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            // Same drop-alter-readd sequence as SerieDfe. The same two-character limit applies to
            // existing SubserieDfe values.
            AtualizaBancoBLL.dropConstraint("Financeiro_Conta", "SubserieDfe");

            qr = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'SubserieDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ALTER COLUMN SubserieDfe VARCHAR(2) NOT NULL;
                            ALTER TABLE Financeiro_Conta ADD DEFAULT '' FOR SubserieDfe
                        END";

            // As with SerieDfe, the default is removed before the batch and put back inside it.
            // The column therefore keeps a default unless the batch fails between the ALTER and
            // the ADD.
            AtualizaBancoBLL.runCommandDB(qr);
        }
    }
}
