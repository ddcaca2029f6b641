/*
 * Brings a SQL Server schema forward through versions 318 to 331, with one static step method per
 * version on the partial Update class. Each step adds a progress line to
 * UpdateAutomaticUI.logHistory, which updateLog then shows. The step either runs SQL text through
 * AtualizaBancoBLL.runCommandDB or calls the renameTable, renameColumn and dropConstraint helpers.
 * Most SQL batches first check INFORMATION_SCHEMA and do nothing when the table or column already
 * exists, so those batches can run again without error. The steps share no fields besides the log
 * list. Within a step, a rename must come before any statement that uses the new name.
 */
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Campo1 and Campo2 are renamed before Campo3 to Campo10 are added, so the ten custom OS
        /// fields share one naming scheme and the old equipment data stays in the first two.
        /// </summary>
        public static void upVersion331()
        {
            // One buffer is reused for each statement in turn, and each statement is run before
            // the buffer is overwritten.
            string sSql = string.Empty;

            //Alterar nome de colunas (Identificador_Equip --> Campo1 e Equipamento --> Campo2)
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome de colunas na tabela Movimento OS");
            // updateLog is what makes the queued lines visible, so it is called before the renames
            // it announces. A line that is only added appears at the next refresh.
            UpdateAutomaticUI.updateLog();
            // renameColumn is passed the table name and the old and new column names, in that
            // order. Later steps and any code that reads the custom fields refer to the new names.
            global::BLL.AtualizaBancoBLL.renameColumn("Movimento_OS", "Identificador_Equip", "Campo1");
            // The values already in the two old columns stay in place under the new names, which
            // is why only Campo3 to Campo10 are added below.
            global::BLL.AtualizaBancoBLL.renameColumn("Movimento_OS", "Equipamento", "Campo2");

            //Adicionar colunas para Campos customizados Campo 3 à Campo 10
            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de Campos customizados de OS na tabela Movimento OS");
            // One log line covers all eight additions that follow, so the display does not change
            // between them.
            UpdateAutomaticUI.updateLog();
            // The guard lets the step run again without error. Because the column is nullable, SQL
            // Server leaves existing rows NULL, and the default of '' applies only to rows
            // inserted afterwards.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo3')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo3 VARCHAR(50) NULL DEFAULT ('');
                        END";

            // Each addition runs as its own batch, so each guard tests only its own column. A
            // database that already has some of Campo3 to Campo10 gets just the missing ones.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // The buffer is reassigned only after the previous batch has run. The blocks from here
            // on repeat the Campo3 text with only the column name changed.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo4')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo4 VARCHAR(50) NULL DEFAULT ('');
                        END";

            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // Each block carries its own copy of the column definition, so a change to the type or
            // default must be made in all eight blocks.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo5')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo5 VARCHAR(50) NULL DEFAULT ('');
                        END";

            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo6')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo6 VARCHAR(50) NULL DEFAULT ('');
                        END";

            // The name in the guard and the name in the ALTER must match. If they differ, a rerun
            // would try to add a column that already exists, and the batch would fail.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo7')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo7 VARCHAR(50) NULL DEFAULT ('');
                        END";

            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo8')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo8 VARCHAR(50) NULL DEFAULT ('');
                        END";

            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // As with the earlier blocks, rows already in Movimento_OS hold NULL in Campo9 until
            // the application writes a value.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo9')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo9 VARCHAR(50) NULL DEFAULT ('');
                        END";

            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // Campo10 is the last custom field. The count of ten is fixed by these literal blocks,
            // so an eleventh field needs another block like this one.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_OS'
                            AND COLUMN_NAME = 'Campo10')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD Campo10 VARCHAR(50) NULL DEFAULT ('');
                        END";

            // After this batch Movimento_OS has Campo1 to Campo10. Older rows keep their former
            // values in Campo1 and Campo2 and hold NULL in the rest.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            //Inserindo registros nos novos campos Campo1(Identificador_Equip) e Campo2(Equipamento)
            // que já possuiam valores antes dos campos personalizaveis
            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros dos campos Campo1 e Campo2 que já possuiam valores(Identificador_Equip e Equipamento)");
            UpdateAutomaticUI.updateLog();
            // Each insert is guarded by Tela plus Config, so a rerun never duplicates a row or
            // overwrites a label the user has since changed. The seeded names keep the former
            // captions on the renamed Campo1 and Campo2.
            sSql = @"IF NOT EXISTS (SELECT * FROM Configuracao 
                        WHERE Tela = 'OS_CONFIG' AND Config = 'Campo1.CampoNome')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor, Data_Alteracao, Status) VALUES 
                                (0, 'OS_CONFIG', 'Campo1.CampoNome', 'Identificação', '01-01-1990', 0)
                        END
                        
                        IF NOT EXISTS (SELECT * FROM Configuracao 
                        WHERE Tela = 'OS_CONFIG' AND Config = 'Campo1.CampoObrigatorio')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor, Data_Alteracao, Status) VALUES 
                                (0, 'OS_CONFIG', 'Campo1.CampoObrigatorio', 'False', '01-01-1990', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Configuracao 
                        WHERE Tela = 'OS_CONFIG' AND Config = 'Campo1.Tipo')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor, Data_Alteracao, Status) VALUES 
                                (0, 'OS_CONFIG', 'Campo1.Tipo', 'Texto', '01-01-1990', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Configuracao 
                        WHERE Tela = 'OS_CONFIG' AND Config = 'Campo2.CampoNome')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor, Data_Alteracao, Status) VALUES 
                                (0, 'OS_CONFIG', 'Campo2.CampoNome', 'Descrição', '01-01-1990', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Configuracao 
                        WHERE Tela = 'OS_CONFIG' AND Config = 'Campo2.CampoObrigatorio')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor, Data_Alteracao, Status) VALUES 
                                (0, 'OS_CONFIG', 'Campo2.CampoObrigatorio', 'False', '01-01-1990', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Configuracao 
                        WHERE Tela = 'OS_CONFIG' AND Config = 'Campo2.Tipo')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor, Data_Alteracao, Status) VALUES 
                                (0, 'OS_CONFIG', 'Campo2.Tipo', 'Texto', '01-01-1990', 0)
                        END
                    ";
            // All six guarded inserts go in one batch. Every row is written with Filial 0, Status
            // 0 and the same fixed Data_Alteracao literal. Valor holds the caption, 'False' for
            // the required flag and 'Texto' for the type. Campo3 to Campo10 get no Configuracao
            // rows here.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);
        }

        /// <summary>
        /// Creates a parent table and then a detail table, each in one guarded batch. Like the
        /// other tables created in this file, each has a GUID Ide as a nonclustered primary key and
        /// an IDENTITY Id starting at 1 under a unique clustered index, so rows are stored in Id
        /// order.
        /// </summary>
        public static void upVersion330()
        {
            string sSql = string.Empty;

            //Cria tabela PessoaReceituario
            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();
            // Any row in INFORMATION_SCHEMA.COLUMNS for this table name means the table exists, so
            // the whole CREATE is skipped on a rerun.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'PessoaReceituario')
                        BEGIN
                           CREATE TABLE PessoaReceituario (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Pessoa__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000'),
                                Num INT NOT NULL DEFAULT (0),
                                Data DATETIME NOT NULL,
                                DataEntrega DATETIME NOT NULL,
                                DependenteTipo INT NOT NULL,
                                DependenteNome VARCHAR(100) NOT NULL DEFAULT(''),
                                Obs VARCHAR(MAX) NOT NULL DEFAULT(''),
                                Imprimir BIT NOT NULL DEFAULT(0),
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_PessoaReceituario] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            // In PessoaReceituario, Data, DataEntrega, DependenteTipo, DataAlteracao and Status
            // have no default, so every insert must supply them. Num, DependenteNome, Obs,
            // Imprimir and Pessoa__Ide fall back to their defaults when omitted.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            //Cria tabela PessoaReceituarioDetalhes
            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela PessoaReceituarioDetalhes");
            UpdateAutomaticUI.updateLog();
            // The detail table refers to its parent only through the PessoaReceituario__Ide
            // column. The SQL declares no foreign key, so the database does not enforce the link
            // or the order in which the tables are created.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'PessoaReceituarioDetalhes')
                        BEGIN
                           CREATE TABLE PessoaReceituarioDetalhes (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                PessoaReceituario__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000'),
                                Tipo INT NOT NULL,
                                Olho INT NOT NULL,
                                Esf VARCHAR(30) NOT NULL,
                                Cil VARCHAR(30) NOT NULL,
                                Eixo VARCHAR(30) NOT NULL,
                                Dnp VARCHAR(30) NOT NULL,
                                Alt VARCHAR(30) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_PessoaReceituarioDetalhes] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            // Tipo, Olho, the five VARCHAR(30) values, DataAlteracao and Status have no default,
            // so every insert into PessoaReceituarioDetalhes must supply them or it fails.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);
        }//finaliza upVersion330

        /// <summary>
        /// Adds two token columns to Filial in one guarded batch, then queues a closing log line
        /// without refreshing the display.
        /// </summary>
        public static void upVersion329()
        {
            string sSql = string.Empty;
            
            UpdateAutomaticUI.logHistory.Add("          > Adicionando os campos de token para o Mercos");
            UpdateAutomaticUI.updateLog();
            // Both token columns are added under one guard on CompanyTokenMercos, so they are
            // expected to exist together. Existing Filial rows get the all-zero GUID because the
            // columns are NOT NULL with a default.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'CompanyTokenMercos')
                        BEGIN
                            ALTER TABLE Filial ADD CompanyTokenMercos UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            ALTER TABLE Filial ADD ApplicationTokenMercos UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // If CompanyTokenMercos already exists but ApplicationTokenMercos does not, this batch
            // adds nothing, because only the first name is tested.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // This line is only queued and is not refreshed here. It shows on the next updateLog
            // call.
            UpdateAutomaticUI.logHistory.Add("          > Adicionados os campos de token para o Mercos");
        }

        /// <summary>
        /// Adds one flag column to Movimento_NFe in a single guarded batch.
        /// </summary>
        public static void upVersion328()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo PendenteMultiNf na tabela MovimentoNfe");
            UpdateAutomaticUI.updateLog();
            // Because the column is NOT NULL DEFAULT (0), every existing Movimento_NFe row starts
            // as not pending.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'PendenteMultiNf')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD PendenteMultiNf BIT NOT NULL DEFAULT (0);
                            END";

            // Rerunning the step leaves existing PendenteMultiNf values as they are, since the
            // guard skips the ALTER once the column exists.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);
        }

        /// <summary>
        /// Adds two columns to Movimento_Produto. Each is tested and added in its own batch, so
        /// either one can be added without the other.
        /// </summary>
        public static void upVersion327()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de alteração de XML tabela de Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // The column is NOT NULL with default 0, so existing products start as not altered.
            // The step that follows adds the user column for the same change.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'AlteradoXml ')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD AlteradoXml BIT NOT NULL DEFAULT 0;
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'AlteradoXmlPor') 
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD AlteradoXmlPor UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            // AlteradoXmlPor is a NOT NULL UNIQUEIDENTIFIER, so older rows receive the column
            // default when it is added.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

        }//fim upVersion327

        /// <summary>
        /// Adds one DATETIME column to Movimento in a single guarded batch.
        /// </summary>
        public static void upVersion326()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para NotaEntradaRecebimento na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento rows are filled with 1900-01-01 00:00:00. Code that reads this
            // column must treat that date as "not set".
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'NotaEntradaRecebimento')
                        BEGIN
                            ALTER TABLE Movimento ADD NotaEntradaRecebimento DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);
        }
        /// <summary>
        /// Adds one BIT column to Formas_Pagamento in a single guarded batch.
        /// </summary>
        public static void upVersion325()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Formas de pagamento");
            UpdateAutomaticUI.updateLog();
            // The column counts as present if it is found under either table name, but the ALTER
            // targets Formas_Pagamento only.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Formas_Pagamento' OR TABLE_NAME = 'FormaPagamento')
                            AND COLUMN_NAME = 'FinanciadoAdministradora') 
                            BEGIN
                                ALTER TABLE Formas_Pagamento ADD FinanciadoAdministradora BIT NOT NULL DEFAULT(0)
                            END";
            // For example, if only FormaPagamento has FinanciadoAdministradora, the guard finds
            // it, and Formas_Pagamento is left without the column.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

        }//fim upVersion325

        /// <summary>
        /// Adds two Financeiro_Conta columns. Each is announced, guarded and run on its own.
        /// </summary>
        public static void upVersion324()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ModalidadeFreteDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ModalidadeFreteDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ModalidadeFreteDfe INT NOT NULL DEFAULT 0
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // The second column gets its own log line, so the display shows which of the two
            // additions was reached.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorIsencaoDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorIsencaoDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorIsencaoDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            // DECIMAL(18,2) keeps two places after the point and sixteen before, so SQL Server
            // stores an input of 12.345 as 12.35.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

        }

        /// <summary>
        /// Adds two Filial columns. Each is announced, guarded and run on its own.
        /// </summary>
        public static void upVersion323()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo TokenApiStock na tabela Filial");
            UpdateAutomaticUI.updateLog();
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'TokenApiStock')
                        BEGIN
                            ALTER TABLE Filial ADD TokenApiStock VARCHAR(256) NOT NULL DEFAULT ('');
                        END";
            // VARCHAR(256) caps the stored TokenApiStock value at 256 characters.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo SincronizarMoedaCotacao na tabela Filial");
            UpdateAutomaticUI.updateLog();
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'SincronizarMoedaCotacao')
                        BEGIN
                            ALTER TABLE Filial ADD SincronizarMoedaCotacao BIT NOT NULL DEFAULT (0);
                        END";
            // SincronizarMoedaCotacao is a BIT with default 0, so existing Filial rows start at 0
            // and change only when the application sets them.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

        }

        /// <summary>
        /// Creates the MoedaCotacao table in one guarded batch.
        /// </summary>
        public static void upVersion322()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela MoedaCotacao");
            UpdateAutomaticUI.updateLog();
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MoedaCotacao')
                        BEGIN
                           CREATE TABLE MoedaCotacao (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Data DATETIME NOT NULL,
                                MoedaTo__Code VARCHAR(10) NOT NULL,
                                MoedaFrom__Code VARCHAR(10) NOT NULL,
                                Rate DECIMAL(12,7) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MoedaCotacao] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            // Rate is DECIMAL(12,7), with seven places after the point and five before, so the
            // largest value it can hold is 99999.9999999. MoedaTo__Code and MoedaFrom__Code are
            // plain VARCHAR(10) values, and nothing in this table makes a pair of them unique for
            // a given Data.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);
        }

        /// <summary>
        /// Adds TokenBridge to nine tables, each in its own guarded batch, then calls
        /// migrateBridgeToToken once all nine batches have run.
        /// </summary>
        public static void upVersion321()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos para sincronização do Bridge por token");
            UpdateAutomaticUI.updateLog();
            // Every table gets the same TokenBridge column with an all-zero default, so existing
            // rows across all of them read as not yet synchronised by token.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Financeiro_Caixa' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            // Because each table is tested on its own, a database where some tables already have
            // TokenBridge gets the column added only to the rest.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento_TEF ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            // The nine blocks differ only in the table name, so a change to the column definition
            // has to be repeated in each block.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Financeiro' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_NFe' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Financeiro_Conta' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            // Movimento_OS also receives the Campo columns in upVersion331. The two steps touch
            // different columns and do not depend on each other.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_OS' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento_OS ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Mesa' AND COLUMN_NAME = 'TokenBridge')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD TokenBridge UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            // This is the last of the nine ALTER batches, and migrateBridgeToToken runs after it.
            // That call uses BLL without the global:: prefix used elsewhere, so the name BLL is
            // first looked up from inside the UpdateAutomatic namespace.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            //Migrar o Bridge para token(Serão exportados todos que possuem Bridge pois o Token sempre será ZERADO)
            BLL.Configuracao_UABLL.migrateBridgeToToken();
        }

        /// <summary>
        /// Renames the Layout_Ticket tables and their columns, adds a Tipo column, and adds two
        /// GUID columns to Filial. The renames must come before every statement that names
        /// LayoutImpressao or LayoutImpressaoField.
        /// </summary>
        public static void upVersion320()
        {
            string sSql = string.Empty;

            //Altera nomde da tabela e colunas Layout_Ticket
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da tabela Layout ticket para Layout impressão");
            UpdateAutomaticUI.updateLog();
            // The table is renamed before its columns, and every later call in this method uses
            // the new name LayoutImpressao.
            global::BLL.AtualizaBancoBLL.renameTable("Layout_Ticket ", "LayoutImpressao");
            UpdateAutomaticUI.logHistory.Add("          > Alterando colunas na tabela Layout impressão");
            UpdateAutomaticUI.updateLog();
            // Each rename drops the underscore from a two-word name, matching the DataAlteracao
            // style of the tables created in upVersion330 and upVersion322.
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressao", "Data_Alteracao", "DataAlteracao");
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressao", "Ticket_OS", "TicketOS");
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressao", "Ordenacao_Itens", "OrdenacaoItens");
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressao", "Foto_Cabecalho", "FotoCabecalho");
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressao", "Foto_Rodape", "FotoRodape");

            //Cria coluna Tipo
            UpdateAutomaticUI.logHistory.Add("          > Criando coluna Tipo na tabela Layout impressão");
            // No updateLog call precedes this step, so its log line shows with the next refresh.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'LayoutImpressao'
                            AND COLUMN_NAME = 'Tipo') 
                            BEGIN
                                ALTER TABLE LayoutImpressao ADD Tipo INT NOT NULL DEFAULT (0)
                            END";
            // Existing LayoutImpressao rows get Tipo 0 from the default.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            //Altera nome da tabela e coluna Layout_Ticket_Fields
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da tabela Layout ticket fields para Layout impressão field");
            UpdateAutomaticUI.updateLog();
            // This must follow the parent rename, so that the renamed LayoutImpressao__Ide column
            // matches the new parent table name.
            global::BLL.AtualizaBancoBLL.renameTable("Layout_Ticket_Fields ", "LayoutImpressaoField");
            UpdateAutomaticUI.logHistory.Add("          > Alterando colunas na tabela Layout impressão field");
            UpdateAutomaticUI.updateLog();
            // The key column is renamed to LayoutImpressao__Ide, following the same Table__Ide
            // pattern as PessoaReceituario__Ide. No foreign key is declared on it in this file.
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressaoField", "Layout_Ticket__Ide", "LayoutImpressao__Ide");
            global::BLL.AtualizaBancoBLL.renameColumn("LayoutImpressaoField", "Data_Alteracao", "DataAlteracao");

            //Cria campos para uso na tabela Filiais
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para impressão na tabela Filial");
            // The all-zero GUID means no layout is chosen for this branch.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'LayoutImpressaoNfce__Ide') 
                            BEGIN
                                ALTER TABLE Filial ADD LayoutImpressaoNfce__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            // Each Filial column is guarded and run separately. Neither column has a foreign key,
            // so nothing in the database checks its value against LayoutImpressao.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'LayoutImpressaoCfe__Ide') 
                            BEGIN
                                ALTER TABLE Filial ADD LayoutImpressaoCfe__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

        }

        /// <summary>
        /// Adds a Filial__Codigo column to ManifestoDestinatario, then fills the rows still at 0 in
        /// a second batch.
        /// </summary>
        public static void upVersion319()
        {
            string sSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Filial tabela Manifesto Destinatario");
            UpdateAutomaticUI.updateLog();
            // The column is added first with 0, and the step that follows replaces the 0 values.
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ManifestoDestinatario'
                            AND COLUMN_NAME = 'Filial__Codigo')
                        BEGIN
                            ALTER TABLE ManifestoDestinatario ADD Filial__Codigo INT NOT NULL DEFAULT (0);
                        END";
            // This must run before the UPDATE below, which writes to the new column. The two
            // batches share the one log line above.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);
            // Only rows still at 0 are updated, so a rerun leaves rows that were already assigned
            // unchanged. Each one gets the lowest Filial Codigo. If Filial has no rows, the
            // subquery yields NULL, which this NOT NULL column rejects.
            sSql = @"BEGIN
                            UPDATE ManifestoDestinatario
                            SET Filial__Codigo = (SELECT MIN(Codigo) FROM Filial)
                            WHERE Filial__Codigo = 0;
                        END";
            // For example, with Filial codes 3 and 7, every row still at 0 becomes 3, while a row
            // set to 7 earlier keeps 7. The UPDATE has no INFORMATION_SCHEMA guard and runs on
            // every call. Its WHERE clause makes it touch nothing once all rows are assigned.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

        }

        /// <summary>
        /// Renames Centro_Custo to CentroCusto, adds Status, renames Data_Alteracao and drops a
        /// constraint tied to Codigo, all against the new table name.
        /// </summary>
        public static void upVersion318()
        {
            string sSql = string.Empty;

            //Alterar o nome da tabela Centro_Custo e seus campos
            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Centro_Custo para CentroCusto");
            UpdateAutomaticUI.updateLog();
            // The rename comes first, because every later call in this method addresses
            // CentroCusto.
            global::BLL.AtualizaBancoBLL.renameTable("Centro_Custo", "CentroCusto");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela CentroCusto");
            UpdateAutomaticUI.updateLog();
            sSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'CentroCusto'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE CentroCusto ADD Status INT NOT NULL DEFAULT 0
                        END";
            // Status is added before the column rename, but the two steps do not depend on each
            // other. Both only need the table rename done first.
            global::BLL.AtualizaBancoBLL.runCommandDB(sSql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna Data_Alteracao para DataAlteracao");
            UpdateAutomaticUI.updateLog();
            // This runs after the rename, so it targets CentroCusto.
            global::BLL.AtualizaBancoBLL.renameColumn("CentroCusto", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Alterando campo Codigo");
            UpdateAutomaticUI.updateLog();
            // dropConstraint is passed the table and the column Codigo, and it runs on the renamed
            // table.
            global::BLL.AtualizaBancoBLL.dropConstraint("CentroCusto", "Codigo");

        }
    }
}
