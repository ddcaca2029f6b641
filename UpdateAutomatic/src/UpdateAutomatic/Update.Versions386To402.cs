/*
 * Holds one static step for each version from 386 to 402. Each step reports its progress through
 * UpdateAutomaticUI and sends T-SQL to SQL Server through BLL.AtualizaBancoBLL. Every step adds at
 * least one message to the shared UpdateAutomaticUI.logHistory list and calls updateLog before its
 * first statement, so if a command throws, the last line on screen names the work that was
 * running. Most statements wrap their CREATE TABLE, ALTER TABLE or CREATE INDEX in an IF NOT
 * EXISTS or IF EXISTS test against INFORMATION_SCHEMA.COLUMNS or sys.indexes, so running a step a
 * second time leaves the schema as it is. Renames and the one column drop are handed to
 * renameTable, renameColumn and dropColumn, and version 386 fills data rather than changing the
 * schema.
 */
namespace UpdateAutomatic
{
    // Atualiza versão do sistema 
    public partial class Update
    {

        /// <summary>
        /// Cria a tabela de relatórios personalizados
        /// </summary>
        public static void upVersion402()
        {
            // cmdSql is reused for every statement in the method, and its empty starting value is
            // overwritten before anything is executed.
            string cmdSql = string.Empty;
     
            // The message is added to logHistory first and updateLog is called after it, so the
            // screen shows the step before the SQL starts.
            UpdateAutomaticUI.logHistory.Add(" > Criando tabela para Custom reports");
            UpdateAutomaticUI.updateLog();

            // The guard looks for any column row whose TABLE_NAME is CustomReport. A table always
            // has at least one column, so this acts as a table-existence test, and a table of that
            // name in any schema the connection can see also counts. Ide has no default, so every
            // insert must supply the GUID itself. Id is an identity with the unique clustered
            // index, so rows are stored in Id order while the nonclustered primary key on Ide
            // serves GUID lookups. Report is the only nullable column.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'CustomReport')
                        BEGIN
                           CREATE TABLE CustomReport (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Nome VARCHAR(80) NOT NULL,
                                ComandoSql VARCHAR(MAX) NOT NULL,
                                Report VARBINARY(MAX),
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_CustomReport] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                                
                        END";
            // The whole IF ... END batch goes through runCommandDB in one call. When the table
            // already exists, the BEGIN block is skipped and nothing changes.
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

        }

        /// <summary>
        /// Cria a tabela de relatórios favoritos dos funcionários
        /// </summary>
        public static void upVersion401()
        {
            string cmdSql = string.Empty;

            // One log message covers the single CREATE that follows. An exception from
            // runCommandDB leaves this message as the last one shown.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela para Menu favoritos dos relatorios");
            UpdateAutomaticUI.updateLog();

            // FuncionarioRelatorioFavorito has both RelatorioId and CustomReport__Ide as NOT NULL
            // columns and declares no foreign keys. The database therefore does not check that
            // either value points at an existing row, and every insert must fill both columns even
            // when only one is meaningful.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'FuncionarioRelatorioFavorito')
                        BEGIN
                           CREATE TABLE FuncionarioRelatorioFavorito (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Funcionario__Ide UNIQUEIDENTIFIER NOT NULL,
                                RelatorioId INT NOT NULL,
                                CustomReport__Ide UNIQUEIDENTIFIER NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_FuncionarioRelatorioFavorito] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                                
                        END";
            // Uses the same table-existence guard as the other CREATE TABLE steps, so a second run
            // skips the create.
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

        }

        /// <summary>
        /// Cria as tabelas e campos do Simples Nacional
        /// </summary>
        public static void upVersion400()
        {
            string cmdSql = string.Empty;

            // This method runs five guarded statements in sequence, each one preceded by its own
            // log message.
            UpdateAutomaticUI.logHistory.Add("          > Criando Tabela do Simples Nacional");
            UpdateAutomaticUI.updateLog();

            // LimiteInferior, LimiteSuperior, AliquotaNormal and ValorReduzir are DECIMAL(18,2). A
            // value sent with more decimals, such as 7.345, is rounded to two places (7.35) when
            // stored. Nothing in the schema requires LimiteInferior to be below LimiteSuperior.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'TabelaSimplesNacional')
                        BEGIN
                           CREATE TABLE TabelaSimplesNacional (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Anexo INT NOT NULL,
                                LimiteInferior DECIMAL(18,2) NOT NULL,
                                LimiteSuperior DECIMAL(18,2) NOT NULL,
                                AliquotaNormal DECIMAL(18,2) NOT NULL,
                                ValorReduzir DECIMAL(18,2) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_TabelaSimplesNacional] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando campos para Calculo automático na tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();
            // A NOT NULL column added to a table that already has rows needs the DEFAULT in the
            // same statement. Without it, the ALTER fails. With it, every existing
            // ClasseImpostoOperacao row gets CalculoAutomaticoIssPerc = 0.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'CalculoAutomaticoIssPerc')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD CalculoAutomaticoIssPerc BIT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando Tabela do Simples Nacional Faturamento");
            UpdateAutomaticUI.updateLog();

            // FaturamentoTotal is stored as its own column. No constraint makes it equal
            // FaturamentoProduto plus FaturamentoServico, so whatever writes these rows has to
            // keep the three values consistent.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'TabelaSimplesNacionalFaturamento')
                        BEGIN
                           CREATE TABLE TabelaSimplesNacionalFaturamento (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Data DATETIME NOT NULL,
                                Filial__Codigo INT NOT NULL,
                                FaturamentoProduto DECIMAL(18,2) NOT NULL,
                                FaturamentoServico DECIMAL(18,2) NOT NULL,
                                FaturamentoTotal DECIMAL(18,2) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_TabelaSimplesNacionalFaturamento] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando index para coluna de Data na tabela TabelaSimplesNacionalFaturamento");
            UpdateAutomaticUI.updateLog();
            // This check uses sys.indexes, matched on both the index name and OBJECT_ID of the
            // table, rather than INFORMATION_SCHEMA. The index therefore depends on
            // TabelaSimplesNacionalFaturamento existing, which is why the create above must run
            // first. A second run finds the index and skips CREATE INDEX.
            cmdSql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_TabelaSimplesNacionalFaturamento__Data' AND object_id = OBJECT_ID('TabelaSimplesNacionalFaturamento'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_TabelaSimplesNacionalFaturamento__Data ON TabelaSimplesNacionalFaturamento (Data)
                        END;";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo AnexoSimplesNacional na tabela Produto");
            UpdateAutomaticUI.updateLog();
            // Existing Produto rows receive AnexoSimplesNacional = 0. Both this column and
            // TabelaSimplesNacional.Anexo are INT, but no foreign key links them.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto' 
                            AND COLUMN_NAME = 'AnexoSimplesNacional')
                            BEGIN
                                ALTER TABLE Produto ADD AnexoSimplesNacional INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adiciona coluna no banco de dados
        /// </summary>
        public static void upVersion399()
        {
            string cmdSql = string.Empty;

            // A single log message covers all four ALTERs in this method, so a failure in any of
            // them shows the same last line.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campos de dimensões na tabela de Produto");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(8,2) holds values up to 999999.99. A dimension of 1000000 or more fails with
            // an arithmetic overflow when a row is written. Existing products get 0.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Altura')
                        BEGIN
                            ALTER TABLE Produto ADD Altura DECIMAL(8,2) NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // Each dimension column has its own existence guard. If a run stopped after Altura, a
            // later run adds only Largura and the columns after it.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Largura')
                        BEGIN
                            ALTER TABLE Produto ADD Largura DECIMAL(8,2) NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // Same guard-and-add pattern as Altura and Largura, with the same DECIMAL(8,2) range
            // and a default of 0.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Comprimento')
                        BEGIN
                              ALTER TABLE Produto ADD Comprimento DECIMAL(8,2) NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // PreCadastro is a BIT defaulting to 0, so every product that already exists starts
            // with the flag off.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'PreCadastro')
                        BEGIN
                              ALTER TABLE Produto ADD PreCadastro BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adiciona campos para a integração da NFSe
        /// </summary>
        public static void upVersion398()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo NfseTipoIntegracao na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // The default here is 1, not 0, so every existing Filial row starts with
            // NfseTipoIntegracao = 1 instead of zero.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Filial' 
                                    AND COLUMN_NAME = 'NfseTipoIntegracao')
                                    BEGIN
                                        ALTER TABLE Filial ADD NfseTipoIntegracao INT NOT NULL DEFAULT(1);
                                    END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo CodCidade na tabela NFe_WebServices");
            UpdateAutomaticUI.updateLog();
            // CodCidade defaults to 0 for every existing NFe_WebServices row. Rows that need a
            // real city code must be filled afterwards.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'NFe_WebServices' 
                            AND COLUMN_NAME = 'CodCidade')
                        BEGIN
                            ALTER TABLE NFe_WebServices ADD CodCidade INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }


        /// <summary>
        /// Altera o tamanho das colunas PontoReferencia e Complemento
        /// </summary>
        public static void upVersion397()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando os campos PontoReferencia e Complemento na tabela de Cliente");
            UpdateAutomaticUI.updateLog();

            // This is IF EXISTS rather than IF NOT EXISTS, so it only changes a column that is
            // already there and does nothing on a database without it. ALTER COLUMN to varchar(60)
            // NOT NULL fails if any row holds NULL or a text longer than 60 characters. A rerun
            // repeats the same ALTER on a column that already has this type.
            cmdSql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'PontoReferencia')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN PontoReferencia varchar(60) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // Complemento is altered in a separate batch, so the PontoReferencia change can
            // succeed while this one fails on its own data.
            cmdSql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Complemento')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Complemento varchar(60) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adiciona coluna no banco de dados
        /// </summary>
        public static void upVersion396()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de pré-visualização na tabela de Etiqueta Report");
            UpdateAutomaticUI.updateLog();

            // The table name EtiquetaReport is the name given by upVersion393. On a database still
            // holding Etiqueta_Report, the guard finds no column and the ALTER then fails on the
            // missing table, so version 393 must already have run.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'EtiquetaReport' AND COLUMN_NAME = 'PreVisualizar')
                        BEGIN
                            ALTER TABLE EtiquetaReport ADD PreVisualizar BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }


        /// <summary>
        /// Altera tamanho do campo limite da mesa 
        /// </summary>
        public static void upVersion395()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Aumentamos o tamanho do campo limite de mesa");
            UpdateAutomaticUI.updateLog();

            // Changes Limite to DECIMAL(18,2) NOT NULL only when the column exists. The ALTER
            // fails if a row holds NULL or a value whose integer part needs more than 16 digits.
            cmdSql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Mesa' AND COLUMN_NAME = 'Limite')
                        BEGIN
                            ALTER TABLE Mesa ALTER COLUMN Limite DECIMAL(18,2) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adiciona coluna no banco de dados
        /// </summary>
        public static void upVersion394()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de Inativo na tabela de MotivoCancelamento");
            UpdateAutomaticUI.updateLog();

            // Every existing MotivoCancelamento row gets Inativo = 0 through the default.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'MotivoCancelamento' AND COLUMN_NAME = 'Inativo')
                        BEGIN
                            ALTER TABLE MotivoCancelamento ADD Inativo BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);


            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo MotivoCancelamento__Ide e MotivoCancelamento__Codigo na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            // The default is given as a GUID string literal, which SQL Server converts to
            // UNIQUEIDENTIFIER and writes into every existing Movimento row.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'MotivoCancelamento__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD MotivoCancelamento__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // MotivoCancelamento__Ide and MotivoCancelamento__Codigo are added and defaulted
            // independently. No constraint ties them to each other or to a MotivoCancelamento row.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'MotivoCancelamento__Codigo')
                        BEGIN
                            ALTER TABLE Movimento ADD MotivoCancelamento__Codigo INT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

        }


        /// <summary>
        /// Adiciona coluna no banco de dados
        /// </summary>
        public static void upVersion393()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela Etiqueta report");
            UpdateAutomaticUI.updateLog();
            // The table rename must come before the column rename, because renameColumn addresses
            // the table by its new name, EtiquetaReport.
            BLL.AtualizaBancoBLL.renameTable("Etiqueta_Report", "EtiquetaReport");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando coluna da tabela Etiqueta report");
            UpdateAutomaticUI.updateLog();
            // The column is renamed from Data_Alteracao to DataAlteracao, the same name the tables
            // created elsewhere in this class use.
            BLL.AtualizaBancoBLL.renameColumn("EtiquetaReport", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo Tipo na tabela Etiqueta report");
            UpdateAutomaticUI.updateLog();
            // The guard and the ALTER both use the new table name, so this step also depends on
            // the rename above. Existing labels get Tipo = 1.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'EtiquetaReport'
                            AND COLUMN_NAME = 'Tipo')
                        BEGIN
                            ALTER TABLE EtiquetaReport ADD Tipo INT NOT NULL DEFAULT (1);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }


        /// <summary>
        /// Adiciona coluna no banco de dados
        /// </summary>
        public static void upVersion392()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo relacionado na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // After this call the Movimento column is called MovimentoRelacionadoPai__Ide. The
            // item-level column added next has a different name, MovimentoRelacionado__Ide, and
            // lives on Movimento_Produto.
            BLL.AtualizaBancoBLL.renameColumn("Movimento", "Mov_Relacionado__Ide", "MovimentoRelacionadoPai__Ide");

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Movimento relacionado na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // The default CAST(0x0 AS UNIQUEIDENTIFIER) is applied to every existing
            // Movimento_Produto row, which lets the column be NOT NULL from the start.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'MovimentoRelacionado__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD MovimentoRelacionado__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adds two commissioned-client GUID columns on Movimento, two commission amount columns on
        /// Movimento_Produto and a Comissao column on Cli_For. Each is guarded separately, so a
        /// partly applied run adds only what is missing.
        /// </summary>
        public static void upVersion391()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cliente Comissionado na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            // ClienteComissionado1__Ide defaults through the same CAST(0x0 AS UNIQUEIDENTIFIER)
            // expression used elsewhere in this class.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'ClienteComissionado1__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD ClienteComissionado1__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // A separate guard for ClienteComissionado2__Ide means this column is still added when
            // the first one already exists.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'ClienteComissionado2__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD ClienteComissionado2__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);


            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Comissão no Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // ValorComissaoComissionado1 is DECIMAL(18,2) with a default of 0, so existing items
            // carry a zero amount.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'ValorComissaoComissionado1')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD ValorComissaoComissionado1 DECIMAL(18, 2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            // ValorComissaoComissionado2 has the same type and default as the first amount column
            // and is checked independently.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'ValorComissaoComissionado2')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD ValorComissaoComissionado2 DECIMAL(18, 2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);


            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de Comissão na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // Comissao on Cli_For uses DECIMAL(18,2) with a default of 0. Values are stored with
            // two decimals, so 2.5 is kept as 2.50.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For' 
                            AND COLUMN_NAME = 'Comissao')
                        BEGIN
                            ALTER TABLE Cli_For ADD Comissao DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

        }

        /// <summary>
        /// The Produto reference column is added before the InformacaoNutricional table exists. No
        /// foreign key is declared, so the database accepts this order.
        /// </summary>
        public static void upVersion390()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo de informação nutricional na tabela de Produto");
            UpdateAutomaticUI.updateLog();
            // Here DEFAULT comes before NOT NULL, the reverse of the other ALTERs. T-SQL accepts
            // either order with the same result.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto'
                            AND COLUMN_NAME = 'InformacaoNutricional__Ide')
                        BEGIN
                            ALTER TABLE Produto ADD InformacaoNutricional__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de informações nutricionais");
            UpdateAutomaticUI.updateLog();
            // The ...Vd columns are DECIMAL(4,2), so they hold at most 99.99, and a value of 100
            // or more overflows on write. The nutrient amounts are DECIMAL(5,1), up to 9999.9 with
            // one decimal. UnidadePorcao and MedidaCaseiraDecimal hold a single character, and
            // MedidaCaseira holds two.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'InformacaoNutricional')
                        BEGIN
                           CREATE TABLE InformacaoNutricional (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Porcao INT NOT NULL,
                                UnidadePorcao VARCHAR(1) NOT NULL,
                                MedidaCaseiraInteira INT NOT NULL,
                                MedidaCaseiraDecimal VARCHAR(1) NOT NULL,
                                MedidaCaseira VARCHAR(2) NOT NULL,
                                ValorCalorico INT NOT NULL,
                                ValorCaloricoVd DECIMAL(4,2) NOT NULL,
                                Carboidrato DECIMAL(5,1) NOT NULL,   
                                CarboidratoVd DECIMAL(4,2) NOT NULL,   
                                Proteina DECIMAL(5,1) NOT NULL,   
                                ProteinaVd DECIMAL(4,2) NOT NULL,   
                                GorduraTotal DECIMAL(5,1) NOT NULL,   
                                GorduraTotalVd DECIMAL(4,2) NOT NULL,   
                                GorduraSaturada DECIMAL(5,1) NOT NULL,   
                                GorduraSaturadaVd DECIMAL(4,2) NOT NULL,   
                                GorduraTrans DECIMAL(5,1) NOT NULL,   
                                GorduraTransVd DECIMAL(4,2) NOT NULL,   
                                Colesterol INT NOT NULL,  
                                ColesterolVd DECIMAL(4,2) NOT NULL,   
                                Fibra DECIMAL(5,1) NOT NULL,   
                                FibraVd DECIMAL(4,2) NOT NULL,   
                                Calcio DECIMAL(5,1) NOT NULL,   
                                CalcioVd DECIMAL(4,2) NOT NULL,  
                                Ferro DECIMAL(5,1) NOT NULL,   
                                FerroVd DECIMAL(4,2) NOT NULL,  
                                Sodio DECIMAL(5,1) NOT NULL,   
                                SodioVd DECIMAL(4,2) NOT NULL,  
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_InformacaoNutricional] PRIMARY KEY NONCLUSTERED ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adds RetiradaLoja on Movimento, moves the PendenteIfood flag onto
        /// Movimento_Delivery_Status, and then removes the old Movimento column.
        /// </summary>
        public static void upVersion389()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo RetiradaLoja na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'RetiradaLoja')
                            BEGIN
                                ALTER TABLE Movimento ADD RetiradaLoja BIT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);


            UpdateAutomaticUI.logHistory.Add("          > Criando campo PendenteIfood na tabela Movimento Delivery Status");
            UpdateAutomaticUI.updateLog();
            // The new column is added to Movimento_Delivery_Status before the old one is dropped,
            // with every existing status row defaulting to 0.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Delivery_Status' 
                            AND COLUMN_NAME = 'PendenteIfood')
                            BEGIN
                                ALTER TABLE Movimento_Delivery_Status ADD PendenteIfood BIT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);


            UpdateAutomaticUI.logHistory.Add("          > Removendo campo PendenteIfood da tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Nothing in this method copies Movimento.PendenteIfood into the new column, so the
            // values it held are discarded when dropColumn runs.
            BLL.AtualizaBancoBLL.dropColumn("Movimento", "PendenteIfood");
        }

        /// <summary>
        /// Adds two layout GUID columns to Operacao. Each is defaulted through a GUID string
        /// literal so that existing rows satisfy NOT NULL.
        /// </summary>
        public static void upVersion388()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo LayoutTicketCozinha__Ide na tabela de Operacao");
            UpdateAutomaticUI.updateLog();
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'LayoutTicketCozinha__Ide')
                        BEGIN
                            ALTER TABLE Operacao ADD LayoutTicketCozinha__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo LayoutTicketCozinhaCancelamento__Ide na tabela de Operacao");
            UpdateAutomaticUI.updateLog();
            // This column has its own guard, so it is still added if LayoutTicketCozinha__Ide
            // already exists from an earlier partial run.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'LayoutTicketCozinhaCancelamento__Ide')
                        BEGIN
                            ALTER TABLE Operacao ADD LayoutTicketCozinhaCancelamento__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }

        /// <summary>
        /// Adiciona coluna no banco de dados
        /// </summary>
        public static void upVersion387()
        {
            string cmdSql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de PermiteAlterarImposto na tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // The guard matches the column on a table named either Produtos or Produto, while the
            // ALTER always targets Produto. If the column exists on either table, the ALTER is
            // skipped.
            cmdSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'PermiteAlterarImposto')
                        BEGIN
                            ALTER TABLE Produto ADD PermiteAlterarImposto BIT NOT NULL DEFAULT (0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
        }


        /// <summary>
        /// Preenche o Produto__Ide da tabela de grade
        /// </summary>
        public static void upVersion386()
        {
            string cmdSql = string.Empty;

            // The log text refers to update 367. This step only fills Produto__Ide values and does
            // not change the schema.
            UpdateAutomaticUI.logHistory.Add("          > Ajustando update 367 ficou faltando acertar o ProdutoIde da tabela de grade");
            UpdateAutomaticUI.updateLog();

            // COUNT never returns NULL, so the ISNULL wrapper yields the same number. The result
            // is 0 when no Produtos_Grade table in any schema has a Produto__Ide column.
            cmdSql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Produtos_Grade'
                                    AND COLUMN_NAME = 'Produto__Ide'";
            // The UPDATE below runs only when valExists reports the column as present. Otherwise
            // the method does nothing, which avoids an error on a database without the column.
            if (BLL.AtualizaBancoBLL.valExists(cmdSql))
            {
                // The old-style join matches each grade row to the Produto whose Codigo equals
                // Produtos_Grade.Produto and copies that product's Ide. Only rows whose
                // Produto__Ide still equals CAST(0x0 AS UNIQUEIDENTIFIER) are touched, so a rerun
                // leaves filled rows and their Alteracao_Data as they are. For example, a grade
                // row with Produto = 15 takes the Ide of the product with Codigo 15 and gets the
                // current time. If several products share a Codigo, SQL Server uses one of them
                // with no defined choice, and grade rows with no matching product stay unchanged.
                cmdSql = @"UPDATE Produtos_Grade SET Produto__Ide = Produto.Ide, Alteracao_Data = getdate() FROM Produtos_Grade, Produto
                                WHERE Produto.Codigo = Produtos_Grade.Produto AND Produtos_Grade.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
                BLL.AtualizaBancoBLL.runCommandDB(cmdSql);
            }
        }
    }
}
