/*
 * Applies the database schema changes for versions 251 through 259, with one public static method
 * per version, each running a fixed sequence of SQL Server statements. Each step appends a
 * progress line to the shared static list UpdateAutomaticUI.logHistory, often calls updateLog, and
 * then hands a T-SQL batch to AtualizaBancoBLL.runCommandDB or to one of its rename helpers.
 * Almost every batch first checks INFORMATION_SCHEMA.COLUMNS or sys.indexes, so a step that has
 * already taken effect is skipped and a method can run again on the same database. None of these
 * methods calls another, and the log list is the only state they share.
 */
using BLL;
using DAL;
using System.IO.Pipes;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using Util;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds the CFe columns to Operacao, Filial, Movimento, Movimento_NFe and
        /// Usuarios_Ativos_Log, and widens Movimento_NFe.Digest_Value. Each step logs, calls
        /// updateLog and runs one guarded batch, in that order. Only the columns that are still
        /// missing get created, so a database already partly at this version gets just the rest. A
        /// step's log line is added before its batch runs, so if a batch throws, the newest log
        /// entry names the step that was running.
        /// </summary>
        public static void upVersion259()
        {
            // This empty value is never sent to the database, because every step below assigns
            // sqlCommand before passing it to runCommandDB.
            string sqlCommand = string.Empty;

            // The entry is appended and updateLog is called before the batch runs, so the progress
            // line precedes the schema change it describes.
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo permitir emitir CF na tabela Operacao");
            UpdateAutomaticUI.updateLog();
            // The IF NOT EXISTS test lets the ALTER run only while Operacao lacks
            // PermiteEmitirCfe. Adding a NOT NULL column with a DEFAULT makes SQL Server fill
            // every existing row with 0. Without the DEFAULT, the ALTER would be rejected on a
            // table that already holds rows.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'PermiteEmitirCfe')
                        BEGIN
                            ALTER TABLE Operacao ADD PermiteEmitirCfe BIT NOT NULL DEFAULT 0;
                        END";
            // The whole IF ... BEGIN ... END text goes to the server as one batch, so the
            // existence test and the ALTER are judged together. The C# side does not check
            // anything first.
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeModeloEquipamento na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // The check and the ALTER name the same table and column, which is what makes a second
            // run find CFeModeloEquipamento and skip it.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeModeloEquipamento')
                        BEGIN
                            ALTER TABLE Filial ADD CFeModeloEquipamento INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CodigoVinculacaoSat na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // Existing Filial rows receive the column default. The 344-character limit applies to
            // any value written later.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeCodigoVinculacaoSat')
                        BEGIN
                            ALTER TABLE Filial ADD CFeCodigoVinculacaoSat VARCHAR(344) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeCodigoAtivacao na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // The column is added in its own batch, so it is created even when
            // CFeCodigoVinculacaoSat was already there from an earlier partial run.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeCodigoAtivacao')
                        BEGIN
                            ALTER TABLE Filial ADD CFeCodigoAtivacao VARCHAR(20) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeNumeroSessaoSat na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Both the guard and the ALTER name Filial, so this step checks for and creates
            // CFeNumeroSessaoSat in Filial. Existing rows start at 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeNumeroSessaoSat')
                        BEGIN
                            ALTER TABLE Filial ADD CFeNumeroSessaoSat INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeNumero na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // The guard matches on TABLE_NAME, so CFeNumero in Filial is tracked separately from
            // the CFeNumero that Usuarios_Ativos_Log receives further down.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeNumero')
                        BEGIN
                            ALTER TABLE Filial ADD CFeNumero INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeSerie na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // As with CFeNumero, this Filial column is separate from the CFeSerie added to
            // Usuarios_Ativos_Log later in this method.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeSerie')
                        BEGIN
                            ALTER TABLE Filial ADD CFeSerie INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeIdentificador na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // The UNIQUEIDENTIFIER default is a literal constant rather than a generated value, so
            // every existing Movimento row receives that same identifier. The default also stays
            // attached to the column for later inserts that omit CFeIdentificador.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'CFeIdentificador')
                        BEGIN
                            ALTER TABLE Movimento ADD CFeIdentificador UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Aumentando tamanho da coluna Digest_Value da tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // This step checks that the column exists and is still 35 characters long, then widens
            // it to 50. On a rerun the length reads 50, the test fails and nothing happens. A
            // column at any other length is left untouched. ALTER COLUMN restates the whole
            // definition, so NOT NULL is repeated to keep the column non-nullable.
            sqlCommand = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_NFe' AND COLUMN_NAME = 'Digest_Value' AND CHARACTER_MAXIMUM_LENGTH = 35)
                        BEGIN
                            ALTER TABLE Movimento_NFe ALTER COLUMN Digest_Value VARCHAR(50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo NumeroCupomCancelamento na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // From here on the Movimento_NFe additions follow the add-if-missing pattern. Every
            // INT column starts at 0 on existing rows.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'NumeroCupomCancelamento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD NumeroCupomCancelamento INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo NumeroSerieSatEmissao na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // Emission and cancellation serial numbers are separate columns with separate guards,
            // so either one can be created without the other.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'NumeroSerieSatEmissao')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD NumeroSerieSatEmissao INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo NumeroSerieSatCancelamento na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // Guarded by its own column name, so this ALTER runs even if NumeroSerieSatEmissao was
            // added by an earlier run.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'NumeroSerieSatCancelamento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD NumeroSerieSatCancelamento INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo ChaveAcessoCancelamento na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // ChaveAcessoCancelamento is capped at 44 characters. SQL Server rejects any later
            // insert or update with a longer value.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'ChaveAcessoCancelamento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD ChaveAcessoCancelamento VARCHAR(44) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo DigestValueCFeCancelamento na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // This VARCHAR(344) column and the two below are added independently, so a database
            // that already has one of them still gets the others.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'DigestValueCFeCancelamento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD DigestValueCFeCancelamento VARCHAR(344) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo AssinaturaQRCodeCupom na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento_NFe rows get the column default for AssinaturaQRCodeCupom.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'AssinaturaQRCodeCupom')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD AssinaturaQRCodeCupom VARCHAR(344) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo AssinaturaQRCodeCupomCancelado na tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // The guard tests the exact column name, so this cancelled-receipt signature column
            // does not collide with AssinaturaQRCodeCupom above.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'AssinaturaQRCodeCupomCancelado')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD AssinaturaQRCodeCupomCancelado VARCHAR(344) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeTamQrCode na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // CFeTamQrCode is an INT setting on Filial, with 0 on every existing row until it is
            // changed.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeTamQrCode')
                        BEGIN
                            ALTER TABLE Filial ADD CFeTamQrCode INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo CFeModeloImpressao na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // Same add-if-missing step, for CFeModeloImpressao, which starts at 0 on every
            // existing Filial row.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CFeModeloImpressao')
                        BEGIN
                            ALTER TABLE Filial ADD CFeModeloImpressao INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CFe Número na tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();
            // Usuarios_Ativos_Log gets its own CFeNumero. Because the guard filters by TABLE_NAME,
            // the column of the same name already in Filial does not stop this one from being
            // created.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log' 
                            AND COLUMN_NAME = 'CFeNumero')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD CFeNumero INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CFe Serie na tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();
            // The CFeSerie check is likewise limited to Usuarios_Ativos_Log. DEFAULT(0) fills
            // existing log rows with 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log' 
                            AND COLUMN_NAME = 'CFeSerie')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos_Log ADD CFeSerie INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
        }

        /// <summary>
        /// Adds the BIT flag TotalSomaComissao to Operacao, with existing rows set to 0, and skips
        /// the ALTER when the column is already present. Its log entry is appended without an
        /// updateLog call in this method.
        /// </summary>
        public static void upVersion258()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de comissão no total na tabela de Operacao");
            // The guard and the ALTER both name Operacao and TotalSomaComissao, so a rerun finds
            // the column and does nothing.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'TotalSomaComissao')
                        BEGIN
                            ALTER TABLE Operacao ADD TotalSomaComissao  BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
        }

        /// <summary>
        /// Adds the ImprimeDataEmbalagem flag for products in a single guarded step.
        /// </summary>
        public static void upVersion257()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo ImprimeDataEmbalagem na tabela de Produtos");
            UpdateAutomaticUI.updateLog();
            // The check accepts the column in a table named either Produtos or Produto, but the
            // ALTER always targets Produtos. If either table already has ImprimeDataEmbalagem,
            // nothing runs. Otherwise the column is added to Produtos, with existing rows at 0.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'ImprimeDataEmbalagem')
                        BEGIN
                            ALTER TABLE Produtos ADD ImprimeDataEmbalagem BIT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
        }

        /// <summary>
        /// Adds the Compra_Por_Preco flag for products in a single guarded step.
        /// </summary>
        public static void upVersion256()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo Compra por preço na tabela de Produtos");
            UpdateAutomaticUI.updateLog();
            // Uses the same two-name lookup as the other product steps: a match in Produtos or
            // Produto skips the ALTER, and otherwise Produtos gets the column, with existing rows
            // at 0.
            sqlCommand = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Compra_Por_Preco'))
                        BEGIN
                        ALTER TABLE Produtos ADD Compra_Por_Preco BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
        }

        /// <summary>
        /// Adds three Filial columns under one log line: a ForcarEnvioLink flag and two
        /// VARCHAR(MAX) columns. Each column has its own guard, so an earlier run that created only
        /// some of them still gets the rest.
        /// </summary>
        public static void upVersion255()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campos para backup de Xml na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // ForcarEnvioLink starts at 0 on every existing Filial row.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ForcarEnvioLink')
                        BEGIN
                            ALTER TABLE Filial ADD ForcarEnvioLink BIT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // VARCHAR(MAX) gives XmlPathBackup no fixed length limit. Existing rows receive the
            // column default.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'XmlPathBackup')
                        BEGIN
                            ALTER TABLE Filial ADD XmlPathBackup VARCHAR(MAX) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // XmlBackupUrl is added in its own batch, so it is created regardless of whether
            // XmlPathBackup existed before.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'XmlBackupUrl')
                        BEGIN
                            ALTER TABLE Filial ADD XmlBackupUrl VARCHAR(MAX) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
        }

        /// <summary>
        /// Creates twelve single-column nonclustered indexes: four on Movimento and eight on
        /// Movimento_NFe. A single log line and updateLog call come before all twelve batches, so
        /// no further progress appears until the method returns.
        /// </summary>
        public static void upVersion254()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Otimizando campos de pesquisa de Movimentos e NFs");
            UpdateAutomaticUI.updateLog();
            // The guard looks for the index by both name and OBJECT_ID of its table, because SQL
            // Server index names only have to be unique per table. An index with this name on
            // another table is ignored. If Movimento does not exist, OBJECT_ID yields NULL, the
            // guard passes and the CREATE fails.
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__Filial' AND object_id = OBJECT_ID('Movimento'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__Filial ON Movimento (filial__codigo)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // When adding a step like this, the name in the WHERE, the table in OBJECT_ID and the
            // CREATE INDEX must all agree. If they do not, the guard never sees the index, and the
            // second run fails with a duplicate-index error.
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__Modelo' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__Modelo ON Movimento_NFe (modelo)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // The data_autorizacao and data_emissao columns each get a separate index, so a query
            // on one date column does not depend on the other.
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__autorizacao' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__autorizacao ON Movimento_NFe (data_autorizacao)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__emissao' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__emissao ON Movimento_NFe (data_emissao)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Each index covers one column only. A query filtering on several of these columns may
            // use any one of them, but no composite key is created here.
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__tipo_emissao' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__tipo_emissao ON Movimento_NFe (tipo_emissao)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__codStatus' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__codStatus ON Movimento_NFe (codigo_status)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__cancelado' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__cancelado ON Movimento_NFe (cancelado)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // idx_Movimento__Tipo sits on Movimento, not Movimento_NFe, which is why its guard
            // passes OBJECT_ID('Movimento').
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Movimento__Tipo' AND object_id = OBJECT_ID('Movimento'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Movimento__Tipo ON Movimento (tipo)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NF__Inutilizada' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NF__Inutilizada ON Movimento_NFe (inutilizada)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // NFe_Identificador and NFCe_Identificador on Movimento are indexed separately, under
            // their own names and guards.
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Mov_NFe' AND object_id = OBJECT_ID('Movimento'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Mov_NFe ON Movimento (NFe_Identificador)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Mov_NFCe' AND object_id = OBJECT_ID('Movimento'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Mov_NFCe ON Movimento (NFCe_Identificador)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Numero_Nota is the last of the eight Movimento_NFe indexes. Like the rest, it is
            // skipped when an index with the same name already exists on that table.
            sqlCommand = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_NFe_NumeroNota' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_NFe_NumeroNota ON Movimento_NFe (Numero_Nota)
                        END;";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
        }

        /// <summary>
        /// Renames the card-administrator table and related columns, then adds fee columns and
        /// fills in data. The order is required: the table rename comes first because every later
        /// statement uses the name AdministradoraCartao. The Dias backfill comes after Dias and
        /// Taxa are added because it reads both.
        /// </summary>
        public static void upVersion253()
        {
            string sqlCommand = string.Empty;

            #region | Administradoras Cartão e taxas
            UpdateAutomaticUI.logHistory.Add("          > Renomeando a tabela Administradoras Cartao");
            UpdateAutomaticUI.updateLog();
            // renameTable and renameColumn are given fixed old and new names. All statements below
            // refer to AdministradoraCartao, so this call must stay ahead of them.
            AtualizaBancoBLL.renameTable("Administradoras_Cartao", "AdministradoraCartao");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando coluna Data_Alteracao em AdministradoraCartao");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("AdministradoraCartao", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando colunas relacionadas a AdministradoraCartao");
            UpdateAutomaticUI.updateLog();
            // Two columns with different old names, one in Movimento_Financeiro and one in
            // Financeiro_Conta, both end up named AdministradoraCartao__Codigo.
            AtualizaBancoBLL.renameColumn("Movimento_Financeiro", "Admin_Cartao__Codigo", "AdministradoraCartao__Codigo");
            AtualizaBancoBLL.renameColumn("Financeiro_Conta", "Cartao_Administradora__Codigo", "AdministradoraCartao__Codigo");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas para controle de taxas nos cartões");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'Dias')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD Dias INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Taxa is DECIMAL(18,2), so SQL Server rounds stored rates to two places; for example,
            // 2.499 is stored as 2.50.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'Taxa')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD Taxa DECIMAL(18,2) NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Status starts at 0 for every existing AdministradoraCartao row.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // The guard checks only Dias, yet the UPDATE also reads Taxa and Tipo, so it relies on
            // the Taxa step above having run. Rows with Dias 0 and Taxa 0 get Dias 1 when Tipo is
            // 'D' and 30 for any other Tipo, including NULL. For example, Tipo 'D' gives 1 and
            // Tipo 'C' gives 30. A row with Dias 0 and Taxa 3.00 keeps Dias 0. Updated rows no
            // longer match the WHERE, so a rerun leaves them alone.
            sqlCommand = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'AdministradoraCartao' 
                            AND COLUMN_NAME = 'Dias')
                        BEGIN
                            UPDATE AdministradoraCartao
                                SET Dias = (CASE WHEN Tipo = 'D' THEN 1 ELSE 30 END)
                                WHERE (Dias = 0 AND Taxa = 0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando valor liquido no Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // ValorLiquido is added with default 0 so that the next step can spot the rows it has
            // not filled in yet.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorLiquido')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorLiquido DECIMAL(18,2) NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando valor liquido no Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // Copies Valor into ValorLiquido for every row whose ValorLiquido is 0; for example,
            // Valor 150.00 with ValorLiquido 0 becomes 150.00. Because this runs on every call of
            // the method, any row holding 0 at that moment, whatever put it there, is overwritten
            // with its Valor.
            sqlCommand = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Conta' 
                            AND COLUMN_NAME = 'ValorLiquido')
                        BEGIN
                            UPDATE Financeiro_Conta
                                SET ValorLiquido = Valor
                                WHERE (ValorLiquido = 0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
            #endregion
        }

        /// <summary>
        /// Changes Movimento_TEF.Rede_Adquirente to VARCHAR(15) NOT NULL and adds ModeloTEF to
        /// Filial. Both log entries are appended without an updateLog call in this method.
        /// </summary>
        public static void upVersion252()
        {
            string sqlCommand = string.Empty;

            #region | Campos de TEF
            UpdateAutomaticUI.logHistory.Add("          > Alterando campo na tabela de Movimento_TEF");
            // The guard checks only that the column exists, not its current type, so this ALTER
            // runs on every call. SQL Server rejects it if any existing value is longer than 15
            // characters or is NULL.
            sqlCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_TEF'
                            AND COLUMN_NAME = 'Rede_Adquirente')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN Rede_Adquirente VARCHAR(15) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo Modelo TEF na tabela de Filial");
            // ModeloTEF starts at 0 on existing Filial rows, and a rerun skips the step once the
            // column is there.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ModeloTEF')
                        BEGIN
                            ALTER TABLE Filial ADD ModeloTEF INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
            #endregion
        }

        /// <summary>
        /// Adds four fixed-length text columns for medicine registration to Produtos, each with its
        /// own guard.
        /// </summary>
        public static void upVersion251()
        {
            string sqlCommand = string.Empty;

            #region Criação das variaveis necessarias na tabela produtos (registro de medicamentos)
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campos para cadastro de Medicamentos");
            UpdateAutomaticUI.updateLog();
            // The check looks in Produtos and Produto, while the ALTER writes only to Produtos. A
            // match in either table skips the step.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'MedAbc')
                        BEGIN
                            ALTER TABLE Produtos ADD MedAbc VARCHAR(9) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // MedNegPos is limited to three characters. Existing rows receive the column default.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'MedNegPos')
                        BEGIN
                            ALTER TABLE Produtos ADD MedNegPos VARCHAR(3) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // The guard has two conditions joined by AND. MedRegIms is added only when neither
            // MedRegIms nor MedCodigoAnvisa exists in Produtos or Produto, so a database that
            // already has MedCodigoAnvisa never gets MedRegIms.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'MedRegIms')
                        AND NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'MedCodigoAnvisa')
                        BEGIN
                            ALTER TABLE Produtos ADD MedRegIms VARCHAR(13) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // MedPrincipioAtivo, up to 130 characters, is the last column of this version and uses
            // the same Produtos/Produto lookup as the steps above.
            sqlCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'MedPrincipioAtivo')
                        BEGIN
                            ALTER TABLE Produtos ADD MedPrincipioAtivo VARCHAR(130) NOT NULL DEFAULT '';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
            #endregion
        }
    }
}
