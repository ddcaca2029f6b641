/*
 * Schema migrations for versions 277 through 292 of a SQL Server database, one static method per
 * version on the partial Update class. Each method adds a progress line to
 * UpdateAutomaticUI.logHistory and calls updateLog. It then passes T-SQL text to
 * AtualizaBancoBLL.runCommandDB, or calls an AtualizaBancoBLL helper to rename tables and columns,
 * drop a column or rebuild a primary key. Most statements are wrapped in IF EXISTS or IF NOT
 * EXISTS tests against INFORMATION_SCHEMA.COLUMNS, so running a method again over a migrated
 * database skips them. Within a method, the order of steps matters wherever later SQL uses a name
 * or index that an earlier step creates, renames or frees.
 */
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region Tabelas do Sistema

        /// <summary>
        /// Adds the API token column to Filial. Because the column is NOT NULL with a DEFAULT, SQL
        /// Server fills every existing row with that default when the column is created, so no
        /// separate UPDATE is needed.
        /// </summary>
        public static void upVersion292()
        {
            string sql = string.Empty;

            // Each step adds its message to the shared logHistory list and calls updateLog before
            // its SQL runs, so if a command throws, the last entry added names the step that was
            // running.
            UpdateAutomaticUI.logHistory.Add("          > Criando Token captura dados cliente");
            UpdateAutomaticUI.updateLog();
            // The guard matches on table and column name only, with no TABLE_SCHEMA filter. A
            // second run finds TokenConsultaClienteApi and does nothing, and a same-named table in
            // any schema satisfies the test.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'TokenConsultaClienteApi') 
                            BEGIN
                                ALTER TABLE Filial ADD TokenConsultaClienteApi VARCHAR(128) NOT NULL DEFAULT  ''
                            END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Creates the tables for recipient manifests and their events, then adds an NSU counter
        /// column to Filial. Each of the three steps is guarded on its own, so a run that stopped
        /// partway can be repeated and only the missing pieces are created.
        /// </summary>
        public static void upVersion291()
        {
            string sql = string.Empty;

            // The table keeps two keys. Ide is the GUID primary key, declared NONCLUSTERED, while
            // Id is IDENTITY(1,1) with a UNIQUE CLUSTERED index, so rows are stored in
            // insertion-number order (1, 2, 3…) rather than GUID order. SQL Server allows only one
            // clustered index per table, which is why the primary key cannot also be clustered.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela ManifestoDestinatario");
            UpdateAutomaticUI.updateLog();
            // Testing INFORMATION_SCHEMA.COLUMNS by TABLE_NAME alone works as a table-existence
            // check, because an existing table has at least one column row. If
            // ManifestoDestinatario already exists in any shape, CREATE TABLE is skipped and its
            // columns are not compared with this list.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ManifestoDestinatario')
                        BEGIN
                           CREATE TABLE ManifestoDestinatario(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                TipoAmbiente INT NOT NULL,
                                Nsu VARCHAR(30) NOT NULL,
                                ChaveAcesso VARCHAR(60) NOT NULL,
                                Cnpj VARCHAR(30) NOT NULL,
                                Nome VARCHAR(60) NOT NULL,
                                Inscricao VARCHAR(30) NOT NULL,
                                DataEmissao DATETIME NOT NULL,
                                TipoOperacao INT NOT NULL,
                                ValorNf DECIMAL(18, 2) NOT NULL,
                                DigestValue VARCHAR(50) NOT NULL,
                                DataAutorizacao DATETIME NOT NULL,
                                DataCancelamento DATETIME NOT NULL,
                                Situacao INT NOT NULL,
                                SituacaoManifesto INT NOT NULL,
                                XmlAutorizacao VARCHAR(MAX) NOT NULL,
                                XmlCancelamento VARCHAR(MAX) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_ManifestoDestinatario] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            // Every column here is NOT NULL with no DEFAULT, so an INSERT must supply every value
            // except the IDENTITY Id. This includes DataCancelamento and XmlCancelamento, even for
            // rows with no cancellation.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela ManifestoDestinatarioEvento");
            UpdateAutomaticUI.updateLog();
            // ManifestoDestinatario__Ide holds a parent row's Ide, but no FOREIGN KEY constraint
            // is declared. The database therefore neither checks that the parent exists nor blocks
            // deleting it. The key layout matches the parent table: nonclustered GUID primary key
            // plus a clustered IDENTITY Id.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ManifestoDestinatarioEvento')
                        BEGIN
                           CREATE TABLE ManifestoDestinatarioEvento(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                ManifestoDestinatario__Ide UNIQUEIDENTIFIER NOT NULL,
                                Nsu VARCHAR(30) NOT NULL,
                                ChaveAcesso VARCHAR(60) NOT NULL,
                                DataEvento DATETIME NOT NULL,
                                TipoEvento VARCHAR(6) NOT NULL,
                                Sequencia INT NOT NULL,
                                NomeEvento VARCHAR(60) NOT NULL,
                                DataAutorizacao DATETIME NOT NULL,
                                XmlEvento VARCHAR(MAX) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_ManifestoDestinatarioEvento] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // NfeUltimoNsu starts at 0 on every existing Filial row through its DEFAULT. It is an
            // INT, while the Nsu columns in the two new tables are VARCHAR(30).
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo NfeUltimoNsu  na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'NfeUltimoNsu')
                        BEGIN
                            ALTER TABLE Filial ADD NfeUltimoNsu INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Replaces the Optante_Simples flag on Filial with the integer RegimeTributario in three
        /// ordered steps: add the new column, copy the flag into it, then drop the flag. Reordering
        /// breaks it, because the copies need RegimeTributario to exist and dropping first leaves
        /// nothing to copy.
        /// </summary>
        public static void upVersion290()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Regime Tributário na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // Added with DEFAULT (0), so every existing row starts at 0; the two updates below
            // treat 0 as the mark of a row not yet converted.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'RegimeTributario') 
                            BEGIN
                                ALTER TABLE Filial ADD RegimeTributario INT NOT NULL DEFAULT (0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Atualizando dados do campo RegimeTributario da tabela Filial");
            UpdateAutomaticUI.updateLog();
            // The UPDATE is wrapped in EXEC so it is compiled only when the guard passes. Written
            // inline, the batch would fail to compile once Optante_Simples is gone, since SQL
            // Server resolves column names of existing tables at compile time. The doubled quotes
            // become single quotes inside EXEC. Example: Optante_Simples 'TRUE' with
            // RegimeTributario 0 becomes 1.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Optante_Simples') 
                            BEGIN
                                EXEC ('UPDATE FILIAL SET RegimeTributario = 1 WHERE Optante_Simples = ''TRUE'' AND RegimeTributario = 0');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Rows whose flag is 'FALSE' get 3. The RegimeTributario = 0 condition in both updates
            // leaves rows already holding another value untouched on a rerun. A row whose flag is
            // neither 'TRUE' nor 'FALSE' keeps 0.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Optante_Simples') 
                            BEGIN
                                EXEC ('UPDATE FILIAL SET RegimeTributario = 3 WHERE Optante_Simples = ''FALSE'' AND RegimeTributario = 0');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Excluindo campo Optante_Simples da tabela Filial");
            UpdateAutomaticUI.updateLog();
            // dropColumn comes only after both copy statements, so the flag values have already
            // been carried into RegimeTributario when the column is removed.
            AtualizaBancoBLL.dropColumn("Filial", "Optante_Simples");
        }

        /// <summary>
        /// Adds a Voucher bit flag to AdministradoraCartao. Existing rows get 0 through the
        /// DEFAULT, and the IF NOT EXISTS test makes a rerun skip the ALTER.
        /// </summary>
        public static void upVersion289()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na table de Administradora Cartao");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'Voucher')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD Voucher BIT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        public static void upVersion288()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Formas de pagamento");
            UpdateAutomaticUI.updateLog();
            // Adds the LayoutTicket__Ide GUID column to Formas_Pagamento; the constant GUID in
            // DEFAULT is written into every existing row when the column is created.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Formas_Pagamento' OR TABLE_NAME = 'FormaPagamento')
                            AND COLUMN_NAME = 'LayoutTicket__Ide') 
                            BEGIN
                                ALTER TABLE Formas_Pagamento ADD LayoutTicket__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Converts the two machine-name columns to VARCHAR(40) NOT NULL in each of the three
        /// movement tables. That makes six guarded statements, one per table and column; a missing
        /// column skips only its own statement.
        /// </summary>
        public static void upVersion287()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando colunas das tabelas Movimento, Movimento Produto e Movimento Mesa");
            UpdateAutomaticUI.updateLog();

            // ALTER COLUMN sets type and nullability together, and SQL Server rejects it if any
            // row holds NULL or more than 40 characters. The guard is IF EXISTS, not a size check,
            // so this ALTER runs again on every call.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento ALTER COLUMN Save_Machine_Name VARCHAR(40) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Produto'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_Produto ALTER COLUMN Save_Machine_Name VARCHAR(40) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Mesa'
                                    AND COLUMN_NAME = 'Save_Machine_Name')
                                BEGIN
                                    ALTER TABLE Movimento_Mesa ALTER COLUMN Save_Machine_Name VARCHAR(40) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The same conversion for Machine_Name_Alteracao, giving it the same VARCHAR(40) type
            // as Save_Machine_Name in all three tables.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento ALTER COLUMN Machine_Name_Alteracao VARCHAR(40) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Produto'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_Produto ALTER COLUMN Machine_Name_Alteracao VARCHAR(40) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_Mesa'
                                    AND COLUMN_NAME = 'Machine_Name_Alteracao')
                                BEGIN
                                    ALTER TABLE Movimento_Mesa ALTER COLUMN Machine_Name_Alteracao VARCHAR(40) NOT NULL 
                                END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Moves the clustered index of Usuarios_Ativos_Log from the primary key to a new IDENTITY
        /// column Id, then adds a Token GUID column. The key must be rebuilt as NONCLUSTERED before
        /// Id is added, because a table can hold only one clustered index and the UNIQUE CLUSTERED
        /// on Id would otherwise fail.
        /// </summary>
        public static void upVersion286()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando index para tabela Usuários Ativos Log");
            UpdateAutomaticUI.updateLog();
            // The rebuild runs only when hasPrimaryKeyClustered returns true. A second run finds
            // the key already nonclustered and skips the drop and re-create.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("Usuarios_Ativos_Log"))
            {
                AtualizaBancoBLL.dropPrimaryKey("Usuarios_Ativos_Log", "Ide");
                // This ALTER has no SQL guard of its own; it relies on the C# test above and on
                // the dropPrimaryKey call just before it, so the constraint name
                // PK_Ide_Usuarios_Ativos_Log can be added.
                sql = @"ALTER TABLE Usuarios_Ativos_Log 
                            ADD CONSTRAINT PK_Ide_Usuarios_Ativos_Log
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }

            // Adding an IDENTITY(1,1) column to a table that already has rows makes SQL Server
            // number those rows from 1 upward. The UNIQUE CLUSTERED index built on it then orders
            // storage by that number.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Usuarios_Ativos_Log'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Usuarios_Ativos_Log ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Existing log rows receive the constant GUID default in Token.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Usuarios_Ativos_Log'
                            AND COLUMN_NAME = 'Token')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD Token UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds an INT Status column to Area_Impressao; existing rows get 0, and the guard makes a
        /// rerun leave it alone.
        /// </summary>
        public static void upVersion285()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela Área de Impressão");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Area_Impressao'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Area_Impressao ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Changes Produto_Fornecedores.Codigo_Fornecedor to VARCHAR(60) NOT NULL. The IF EXISTS
        /// guard only skips a missing column and does not see that the size is already 60, so the
        /// ALTER repeats on every run. A NULL or a value over 60 characters makes SQL Server reject
        /// it.
        /// </summary>
        public static void upVersion284()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Aumentando campo de código do produto no fornecedor");
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Produto_Fornecedores'
                        AND COLUMN_NAME = 'Codigo_Fornecedor'
                        )
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ALTER COLUMN Codigo_Fornecedor VARCHAR(60) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Renames Tabela_Precos to TabelaPreco first, because every later step in this method uses
        /// the new name. It then adds Status, renames Data_Alteracao, moves the clustered index off
        /// the primary key and adds the IDENTITY Id column, following the pattern of upVersion286.
        /// </summary>
        public static void upVersion283()
        {
            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Tabela_Precos para TabelaPreco");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameTable("Tabela_Precos", "TabelaPreco");

            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Status na TabelaPreco");
            UpdateAutomaticUI.updateLog();
            // Status is added with DEFAULT 0, so existing price tables start at 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'TabelaPreco'
                        AND COLUMN_NAME = 'Status'
                        )
                        BEGIN
                            ALTER TABLE TabelaPreco ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna a TabelaPreco, Coluna Data_Alteracao para DataAlteracao");
            UpdateAutomaticUI.updateLog();
            // None of the later steps use Data_Alteracao or DataAlteracao, so the rename's place
            // between adding Status and rebuilding the key does not affect them.
            AtualizaBancoBLL.renameColumn("TabelaPreco", "Data_Alteracao", "DataAlteracao");
            // Same rule as in upVersion286: the primary key must become NONCLUSTERED before the
            // UNIQUE CLUSTERED Id column below can be created, and the test stops a rerun from
            // dropping the key again.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("TabelaPreco"))
            {
                AtualizaBancoBLL.dropPrimaryKey("TabelaPreco", "Ide");
                sql = @"ALTER TABLE TabelaPreco 
                            ADD CONSTRAINT PK_Ide_TabelaPreco
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sql);
            }
            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Id na TabelaPreco");
            // The IDENTITY column numbers existing rows from 1 upward, and its UNIQUE CLUSTERED
            // index takes the clustered slot freed above.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'TabelaPreco'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE TabelaPreco ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Resizes six text columns of Movimento_TEF, each in its own guarded batch so a missing
        /// column skips only its own statement. Status_TEF becomes VARCHAR(10) and the other five
        /// become VARCHAR(50), all NOT NULL; a NULL or an over-length value in an existing row
        /// makes that statement fail.
        /// </summary>
        public static void upVersion282()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campos na tabela de Movimento TEF");
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'Status_TEF')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN Status_TEF VARCHAR(10) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'Rede_Adquirente')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN Rede_Adquirente VARCHAR(50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'NSU')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN NSU VARCHAR(50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'Codigo_Autorizacao')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN Codigo_Autorizacao VARCHAR(50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'NSU_Original')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN NSU_Original VARCHAR(50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'Codigo_Controle')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN Codigo_Controle VARCHAR(50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Renames MedRegIms to MedCodigoAnvisa in Produtos, then adds MedPrecoMaximoConsumidor as
        /// DECIMAL(18,2). That type keeps two decimal places, so 12.345 is stored rounded to 12.35;
        /// existing products receive 0.
        /// </summary>
        public static void upVersion281()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome do campo MedRegIms na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("Produtos", "MedRegIms", "MedCodigoAnvisa");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo MedPrecoMaximoConsumidor na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'MedPrecoMaximoConsumidor')
                        BEGIN
                            ALTER TABLE Produtos ADD MedPrecoMaximoConsumidor DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Creates Romaneio with the same Ide/Id key layout as the other new tables, then adds
        /// Romaneio__Ide to Movimento. The two steps are guarded separately.
        /// </summary>
        public static void upVersion280()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na table de Administradora Cartao");
            UpdateAutomaticUI.updateLog();
            // Veiculo__Ide, SituacaoAlteradoPor__Ide and Mdfe__Ide hold GUIDs but have no FOREIGN
            // KEY constraints. Every column is NOT NULL without a default, so an INSERT must give
            // every value except the IDENTITY Id.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Romaneio')
                        BEGIN
                           CREATE TABLE Romaneio(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Numero INT NOT NULL,
                                Filial__Codigo INT NOT NULL,
                                Data DATETIME NOT NULL,
                                Veiculo__Ide UNIQUEIDENTIFIER NOT NULL,
                                Situacao INT NOT NULL,
                                SituacaoData DATETIME NOT NULL,
                                SituacaoAlteradoPor__Ide UNIQUEIDENTIFIER NOT NULL,
                                Descricao VARCHAR(100) NOT NULL,
                                Mdfe__Ide UNIQUEIDENTIFIER NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Romaneio] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na table de Movimento");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento rows get the constant GUID default in Romaneio__Ide; no
            // constraint ties the column to Romaneio.Ide.
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Romaneio__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD Romaneio__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds two columns to ClasseImpostoOperacao and four to Movimento_Produto, each in its own
        /// guarded statement and defaulting to 0 on existing rows.
        /// </summary>
        public static void upVersion279()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo na Classe de Imposto");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'IcmsEfetivoRedBc')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD IcmsEfetivoRedBc DECIMAL(18,4) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'IcmsEfetivoPerc')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD IcmsEfetivoPerc DECIMAL(18,4) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IcmsEfetivoRedBc, IcmsEfetivoPerc and IcmsEfetivoPercRedBc are DECIMAL(18,4),
            // keeping four decimal places, so 17.5 is stored as 17.5000 and up to 14 digits fit
            // before the point.
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'IcmsEfetivoPercRedBc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD IcmsEfetivoPercRedBc DECIMAL(18,4) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IcmsEfetivoBc and IcmsEfetivoValor use DECIMAL(18,2), two places, unlike the
            // four-place columns around them; 10.125 written here is stored rounded to 10.13.
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'IcmsEfetivoBc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD IcmsEfetivoBc DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'IcmsEfetivoPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD IcmsEfetivoPerc DECIMAL(18,4) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'IcmsEfetivoValor')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD IcmsEfetivoValor DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds an INT Status column, default 0, to both Mesa and Setor in two independent guarded
        /// statements.
        /// </summary>
        public static void upVersion278()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando Status nas tabelas Mesa e Setor");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Mesa'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Mesa ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Setor'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Setor ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds DataAlteracao to Cli_For_Grupo_Mala_Direta with a fixed default timestamp that
        /// every existing row receives, and adds Status with default 0 to Cli_For. The two
        /// statements are unrelated, and each is skipped when its column already exists.
        /// </summary>
        public static void upVersion277()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteração na tabela de Cli_For_Grupo_Mala_Direta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Grupo_Mala_Direta'
                            AND COLUMN_NAME = 'DataAlteracao')
                        BEGIN
                            ALTER TABLE Cli_For_Grupo_Mala_Direta ADD DataAlteracao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Cli_For ADD Status INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        #endregion
    }
}
