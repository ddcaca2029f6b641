/*
 * Upgrades a SQL Server database schema one version at a time, with one static method per version
 * number that adds columns, creates tables, rebuilds keys or rewrites rows. Each step first
 * appends a progress line to UpdateAutomaticUI.logHistory, usually followed by
 * UpdateAutomaticUI.updateLog. It then either sends a T-SQL batch through
 * AtualizaBancoBLL.runCommandDB or calls one of the AtualizaBancoBLL schema helpers. Most batches
 * carry their own existence check, so a step already applied is skipped when the method runs
 * again. Inside a method the steps run in the written order, and several later steps rely on
 * earlier ones having run.
 */
using BLL;
using System;
using System.ServiceProcess;
using System.Windows;
using Util;
using Enumerators = Util.Enumerators;

namespace UpdateAutomatic {
    public partial class Update {

        /// <summary>
        /// Adds the Desefetivado family of columns: five to Transferencia, then seven to
        /// Transferencia_Produto. Every column is NOT NULL with a DEFAULT, which SQL Server needs
        /// in order to fill the rows already in the table when the column is added. Existing rows
        /// thus read 0, an empty string, 1900-01-01 00:00:00 or the all-zero GUID, depending on the
        /// type. No step depends on another, so their order only sets the sequence of log lines.
        /// </summary>
        public static void upVersion475() {
            // One string is reused for every batch. The empty starting value is never sent,
            // because each step assigns a complete command before calling runCommandDB.
            string updateCommand = string.Empty;

            // Each Add/updateLog pair names the column that the batch right after it creates, so
            // log line and command stay paired step by step.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Desefetivado na tabela Transferencia");
            UpdateAutomaticUI.updateLog();

            // Each column add is guarded by a COLUMNS lookup, so running the version again is a
            // no-op for columns already present.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia' AND COLUMN_NAME = 'Desefetivado')
                            BEGIN
                                ALTER TABLE Transferencia ADD Desefetivado BIT NOT NULL DEFAULT(0);
                            END";
            // runCommandDB receives the whole batch, including its IF NOT EXISTS test, so the
            // existence check and the ALTER are decided on the server together rather than in C#.
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoData na tabela Transferencia");
            UpdateAutomaticUI.updateLog();

            // The date default is a string literal that SQL Server converts to DATETIME.
            // 1900-01-01 00:00:00 is also the DATETIME value for 0, so existing transfers get that
            // fixed date rather than a real timestamp.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia' AND COLUMN_NAME = 'DesefetivadoData')
                            BEGIN
                                ALTER TABLE Transferencia ADD DesefetivadoData DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoPor na tabela Transferencia");
            UpdateAutomaticUI.updateLog();

            // DesefetivadoPor is an INT defaulting to 0, and the next step adds
            // DesefetivadoPor__Ide as a separate UNIQUEIDENTIFIER. Nothing here keeps the two
            // columns in step with each other.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia' AND COLUMN_NAME = 'DesefetivadoPor')
                            BEGIN
                                ALTER TABLE Transferencia ADD DesefetivadoPor INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoPor__Ide na tabela Transferencia");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia' AND COLUMN_NAME = 'DesefetivadoPor__Ide')
                            BEGIN
                                ALTER TABLE Transferencia ADD DesefetivadoPor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoVersao na tabela Transferencia");
            UpdateAutomaticUI.updateLog();

            // VARCHAR(20) with an empty-string default, so existing rows hold '' with a DATALENGTH
            // of 0, not NULL.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia' AND COLUMN_NAME = 'DesefetivadoVersao')
                            BEGIN
                                ALTER TABLE Transferencia ADD DesefetivadoVersao VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);



            // From here the target table is Transferencia_Produto and the names carry the
            // DesefetivadoEstoque prefix. Each check filters on this table name, so a same-named
            // column on Transferencia would not cause a skip.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoque na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoque')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoque BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoqueData na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoqueData')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoqueData DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoquePor__Ide na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoquePor__Ide')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoquePor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoqueMachineMac na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            // MachineMac and MachineName are both capped at 20 characters, so whatever writes them
            // must fit that width.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoqueMachineMac')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoqueMachineMac VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoqueMachineName na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoqueMachineName')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoqueMachineName VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoqueVersao na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoqueVersao')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoqueVersao VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DesefetivadoEstoqueBridge na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            // Bridge is a BIT like DesefetivadoEstoque, so existing product rows start at 0.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'DesefetivadoEstoqueBridge')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD DesefetivadoEstoqueBridge BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

        }

        /// <summary>
        /// Adds two columns to Movimento_TEF and one to AdministradoraCartao. Each ALTER is guarded
        /// by a COLUMNS lookup on its own table and column, so a rerun skips the ones already
        /// present, and the three steps do not depend on each other.
        /// </summary>
        public static void upVersion474() {
            string updateCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ModeloTEF na tabela Movimento_TEF");
            UpdateAutomaticUI.updateLog();

            // ModeloTEF is an INT defaulting to 0, so every existing Movimento_TEF row reads 0
            // until something writes a value.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_TEF'
                                    AND COLUMN_NAME = 'ModeloTEF')
                                BEGIN
                                    ALTER TABLE Movimento_TEF ADD ModeloTEF INT NOT NULL DEFAULT (0)
                                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CodigoReferenciaLocal na tabela Movimento_TEF");
            UpdateAutomaticUI.updateLog();

            // CodigoReferenciaLocal holds up to 50 characters, and existing rows get ''.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Movimento_TEF'
                                    AND COLUMN_NAME = 'CodigoReferenciaLocal')
                                BEGIN
                                    ALTER TABLE Movimento_TEF ADD CodigoReferenciaLocal VARCHAR(50) NOT NULL DEFAULT ('')
                                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Adquirente na tabela AdministradoraCartao");
            UpdateAutomaticUI.updateLog();

            // Adquirente is limited to 20 characters with an empty-string default.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'AdministradoraCartao'
                                    AND COLUMN_NAME = 'Adquirente')
                                BEGIN
                                    ALTER TABLE AdministradoraCartao ADD Adquirente VARCHAR(20) NOT NULL DEFAULT ('')
                                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

        }

        /// <summary>
        /// Has one step, which widens ClasseImposto.Nome. The guard is IF EXISTS, the reverse of
        /// the add steps: the ALTER runs only when the column is present, so on a database without
        /// it the method does nothing. A rerun reissues the same type and leaves the column as it
        /// is.
        /// </summary>
        public static void upVersion473() {
            string updateCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Aumentando o tamanho do campo de nome da classe imposto");
            UpdateAutomaticUI.updateLog();

            // Widens Nome to VARCHAR(max). The ALTER restates NOT NULL, so it fails if any row
            // holds NULL.
            updateCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'ClasseImposto'
                        AND COLUMN_NAME = 'Nome'
                        )
                        BEGIN
                            ALTER TABLE ClasseImposto ALTER COLUMN Nome VARCHAR(max) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);
        }

        /// <summary>
        /// Adds TicketImpresso to Movimento, then renames ImpressaoData and ImpressaoPor__Ide to
        /// the TicketImpresso naming through AtualizaBancoBLL.renameColumn. The new column has its
        /// own COLUMNS guard. How a rename behaves when the old name is already gone is decided
        /// inside renameColumn.
        /// </summary>
        public static void upVersion472() {
            string updateCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de TicketImpresso na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // Existing movements are marked as not printed.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'TicketImpresso')
                        BEGIN
                            ALTER TABLE Movimento ADD TicketImpresso BIT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Renomeando os campos Movimento ImpressaoData para TicketImpressoData");
            UpdateAutomaticUI.updateLog();

            // The rename keeps the old data under the TicketImpresso naming added above.
            AtualizaBancoBLL.renameColumn("Movimento", "ImpressaoData", "TicketImpressoData");

            // Same rename pattern for ImpressaoPor__Ide. The two renames touch different columns,
            // so their order does not matter.
            UpdateAutomaticUI.logHistory.Add("          > Renomeando os campos ImpressaoPor__Ide ImpressaoData para TicketImpressoPor__Ide");
            UpdateAutomaticUI.updateLog();

            AtualizaBancoBLL.renameColumn("Movimento", "ImpressaoPor__Ide", "TicketImpressoPor__Ide");

        }


        /// <summary>
        /// Adds one column, Impressora, to LayoutImpressao: up to 50 characters, an empty string
        /// for existing layouts, and skipped if already present.
        /// </summary>
        public static void upVersion471() {
            string updateCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Impressora na tabela de LayoutImpressao");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'LayoutImpressao'
                            AND COLUMN_NAME = 'Impressora')
                        BEGIN
                            ALTER TABLE LayoutImpressao ADD Impressora VARCHAR(50) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);
        }

        /// <summary>
        /// Writes the NFe download web service address into NFe_WebServices for each name in the
        /// Enumerators.UF enum, for Ambiente 1 and 2. Because the list comes from Enum.GetNames, a
        /// name added to the enum gets its rows on the next run, and rows for a name no longer in
        /// the enum are not touched. Each loop sends one batch per name, so a run issues twice as
        /// many batches as the enum has names.
        /// </summary>
        public static void upVersion470() {
            // Every UF points to this single national address rather than a per-state one.
            string url = "https://www1.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx";
            // Left unassigned because both loops assign the complete batch before each
            // runCommandDB call.
            string updateCommand;

            UpdateAutomaticUI.logHistory.Add(" >  Atualizando WebService de download da NFe");
            UpdateAutomaticUI.updateLog();

            // One row per UF for Ambiente 1, with Versao 3.1 and Servico DownloadNFe as part of
            // the match. Missing rows are inserted and existing ones get the URL overwritten, so
            // rerunning only refreshes the URL. Rows with any other Versao are left untouched.
            foreach (string uf in Enum.GetNames(typeof(Enumerators.UF))) {
                // The enum name is spliced between quotes, so for a name N the batch compares UF =
                // 'N' and inserts 'N' as it is; the URL is spliced the same way. An inserted row
                // gets Data_Alteracao 1900-1-1 and a fresh NEWID() as Ide. The ELSE branch changes
                // only URL and leaves Data_Alteracao and Ide as they were.
                updateCommand = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + @"' AND Ambiente = 1 AND Versao = 3.1 AND Servico = 'DownloadNFe')
                BEGIN
                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + url + @"', 'DownloadNFe', 3.1, '1900-1-1', NEWID())
                END
                ELSE
                BEGIN
                    UPDATE NFe_WebServices SET URL='" + url + @"' WHERE UF = '" + uf + @"' AND Ambiente = 1 AND Versao = 3.1 AND Servico = 'DownloadNFe'
                END
                ";
                AtualizaBancoBLL.runCommandDB(updateCommand);
            }
            // Same upsert for Ambiente 2. Both environments receive the same URL.
            foreach (string uf in Enum.GetNames(typeof(Enumerators.UF))) {
                // Ambiente appears three times in this batch, in the check, the INSERT and the
                // UPDATE. Changing it in only one place would make the check and the write
                // disagree.
                updateCommand = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + @"' AND Ambiente = 2 AND Versao = 3.1 AND Servico = 'DownloadNFe')
                BEGIN
                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + url + @"', 'DownloadNFe', 3.1, '1900-1-1', NEWID())
                END
                ELSE
                BEGIN
                    UPDATE NFe_WebServices SET URL='" + url + @"' WHERE UF = '" + uf + @"' AND Ambiente = 2 AND Versao = 3.1 AND Servico = 'DownloadNFe'
                END
                ";
                AtualizaBancoBLL.runCommandDB(updateCommand);
            }
        }

        /// <summary>
        /// Adds one column, LayoutCarne__Ide, to Operacao. Existing operations get the all-zero
        /// GUID default, and a rerun skips the ALTER.
        /// </summary>
        public static void upVersion469() {
            string updateCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo LayoutCarne__Ide na tabela de Operacao");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'LayoutCarne__Ide')
                        BEGIN
                            ALTER TABLE Operacao ADD LayoutCarne__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);
        }

        /// <summary>
        /// Creates ProdutoVariacao, TipoVariacao and Variacao, then adds three TipoVariacao slots
        /// and a Variavel flag to Produto. The three tables share one layout: Ide as a nonclustered
        /// primary key, an Id identity as the unique clustered index, then DataAlteracao and
        /// Status. No FOREIGN KEY is declared between them or to Produto, so links such as
        /// Variacao.TipoVariacao__Ide are held only by the values written.
        /// </summary>
        public static void upVersion468() {
            string updateCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de ProdutoVariacao");
            UpdateAutomaticUI.updateLog();

            // The COLUMNS view returns rows for a table only if it has columns, so this check is
            // true once the table exists.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ProdutoVariacao')
                        BEGIN
                           CREATE TABLE ProdutoVariacao (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                ProdutoVariante__Ide UNIQUEIDENTIFIER NOT NULL,
                                ProdutoFilho__Ide UNIQUEIDENTIFIER NOT NULL,
                                Variacao1__Ide UNIQUEIDENTIFIER NOT NULL,
                                Variacao2__Ide UNIQUEIDENTIFIER NOT NULL,
                                Variacao3__Ide UNIQUEIDENTIFIER NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL
                                CONSTRAINT[PK_Ide_ProdutoVariacao] PRIMARY KEY NONCLUSTERED
                                   ([Ide] ASC)
                                    WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY])
                                    ON[PRIMARY]
                        END";
            // Ide, DataAlteracao and Status have no DEFAULT, so every INSERT into ProdutoVariacao
            // must supply them. Only Id is generated, starting at 1 and rising by 1.
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de TipoVariacao");
            UpdateAutomaticUI.updateLog();

            // TipoVariacao adds Codigo and a 50-character Nome defaulting to ''. Codigo has no
            // default and no uniqueness rule, so duplicate codes are accepted.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'TipoVariacao')
                        BEGIN
                           CREATE TABLE TipoVariacao (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Nome VARCHAR(50) NOT NULL DEFAULT (''),
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL
                                CONSTRAINT[PK_Ide_TipoVariacao] PRIMARY KEY NONCLUSTERED
                                   ([Ide] ASC)
                                    WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY])
                                    ON[PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Variacao");
            UpdateAutomaticUI.updateLog();

            // Variacao repeats the TipoVariacao columns plus TipoVariacao__Ide, which ties each
            // variation to a type only by value.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Variacao')
                        BEGIN
                           CREATE TABLE Variacao (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                TipoVariacao__Ide UNIQUEIDENTIFIER NOT NULL,
                                Nome VARCHAR(50) NOT NULL DEFAULT (''),
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL
                                CONSTRAINT[PK_Ide_Variacao] PRIMARY KEY NONCLUSTERED
                                   ([Ide] ASC)
                                    WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY])
                                    ON[PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna TipoVariacao1__Ide na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // CAST(0x0 AS UNIQUEIDENTIFIER) gives the all-zero GUID, the same value the string
            // literal gives in other steps. Existing products therefore start with no variation
            // type.
            updateCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Produto' AND COLUMN_NAME = 'TipoVariacao1__Ide')
                        BEGIN
                            ALTER TABLE Produto ADD TipoVariacao1__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna TipoVariacao2__Ide na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // Produto gets three slots, matching the three Variacao columns of ProdutoVariacao
            // created above. Each slot is added by its own guarded batch, so a partial earlier run
            // is completed here.
            updateCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Produto' AND COLUMN_NAME = 'TipoVariacao2__Ide')
                        BEGIN
                            ALTER TABLE Produto ADD TipoVariacao2__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna TipoVariacao3__Ide na tabela Produto");
            UpdateAutomaticUI.updateLog();

            updateCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Produto' AND COLUMN_NAME = 'TipoVariacao3__Ide')
                        BEGIN
                            ALTER TABLE Produto ADD TipoVariacao3__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Variavel na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // Variavel defaults to 0, so existing products start with the flag off until changed.
            updateCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Variavel')
                        BEGIN
                            ALTER TABLE Produto ADD Variavel [bit] NOT NULL DEFAULT (0);
                END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

        }

        /// <summary>
        /// Rebuilds the keys of Estoque_Atual and Log, then reshapes Log's columns. For each table
        /// the old clustered key and ID column are dropped, an Id identity column is added as the
        /// unique clustered index, and Ide is made the nonclustered primary key. Log also gains
        /// Status, DataAlteracao and Ide, gets a distinct Ide per row before its key is built, and
        /// has Identificador cleaned and converted to UNIQUEIDENTIFIER. Each key needs the columns
        /// and values prepared by the steps before it, so the order must be kept.
        /// </summary>
        public static void upVersion467() {
            string updateCommand = string.Empty;


            UpdateAutomaticUI.logHistory.Add("          > Removendo index tabela Estoque_Atual");
            // The clustered key is removed, so that a key built on ID no longer holds it, and ID
            // dropped before Id is re-added below. A table allows only one clustered index. Under
            // a case-insensitive collation the 'Id' check below would also match a leftover 'ID'
            // column and skip the add.
            AtualizaBancoBLL.dropClusteredKey("Estoque_Atual");
            AtualizaBancoBLL.dropColumn("Estoque_Atual", "ID");

            UpdateAutomaticUI.logHistory.Add("          > Colocando cluster no campo de Id na tabela Estoque_Atual");
            UpdateAutomaticUI.updateLog();

            // IDENTITY numbers the existing rows when the column is added. UNIQUE CLUSTERED makes
            // Id the table's physical order.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Estoque_Atual' AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Estoque_Atual ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            // When a column named Id is found nothing is added, so a rerun does not try to create
            // a second identity column, which SQL Server rejects.
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Setando primary key Ide para o Estoque_Atual");
            // Ide becomes the nonclustered primary key, because the clustered index is taken by
            // Id. The HasPrimaryKey guard keeps a rerun from adding a second key.
            if (!AtualizaBancoBLL.HasPrimaryKey("Estoque_Atual", "Ide")) {
                updateCommand = "ALTER TABLE Estoque_Atual ADD CONSTRAINT PK_Ide_Estoque_Atual PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(updateCommand);
            }

            UpdateAutomaticUI.logHistory.Add("          > Criando indexes Produto__Ide e ProdutoGrade__Ide no Estoque_Atual");
            // Two single-column nonclustered indexes. Whether an index that already exists is
            // skipped is decided inside createIndexNonclustered.
            AtualizaBancoBLL.createIndexNonclustered("Estoque_Atual", "Produto__Ide");
            AtualizaBancoBLL.createIndexNonclustered("Estoque_Atual", "ProdutoGrade__Ide");



            // Same rebuild as Estoque_Atual: clear the clustered key and the old ID column so Id
            // can be recreated as the clustered identity.
            AtualizaBancoBLL.dropClusteredKey("Log");
            AtualizaBancoBLL.dropColumn("Log", "ID");

            UpdateAutomaticUI.logHistory.Add("          > Colocando cluster no campo de Id na tabela Log");
            UpdateAutomaticUI.updateLog();
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Log' AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Log ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            // Unlike Estoque_Atual, Log then gets its Status, DataAlteracao and Ide columns before
            // its primary key is set.
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Log");
            UpdateAutomaticUI.updateLog();

            // Status is an INT defaulting to 0 for rows already in Log.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Log' AND COLUMN_NAME = 'Status')
                            BEGIN
                                ALTER TABLE Log ADD Status INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DataAlteracao na tabela Log");
            UpdateAutomaticUI.updateLog();

            // Existing log rows get 1900-1-1 here. Rows whose Ide is still the placeholder are
            // then stamped with GETDATE() at 463.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Log' AND COLUMN_NAME = 'DataAlteracao')
                            BEGIN
                                ALTER TABLE Log ADD DataAlteracao DATETIME NOT NULL DEFAULT('1900-1-1');
                            END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando Ide para o Log");
            UpdateAutomaticUI.updateLog();

            // NOT NULL needs a default so existing rows can be filled. The zero GUID is only a
            // placeholder, and 463 then replaces it row by row.
            updateCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Log' AND COLUMN_NAME = 'Ide')
                        BEGIN
	                        ALTER TABLE Log ADD Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            // Wrapped in EXEC so the UPDATE is compiled only when it runs. A batch that names
            // Log.Ide directly would fail to compile on a database where that column is missing.
            // Every row still holding the all-zero placeholder from the step above gets its own
            // NEWID(). This must run before the primary key at 471, or the shared placeholder
            // value would make the key fail on duplicates.
            updateCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Log' AND COLUMN_NAME = 'Ide')
						BEGIN
							EXEC ('UPDATE Log SET Ide = NEWID(), DataAlteracao = GETDATE() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)')
						END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

            UpdateAutomaticUI.logHistory.Add("          > Colocando Ide como primary key na tabela Log");
            // The key is nonclustered because the clustered slot now belongs to the Id column
            // added at 428. It is skipped when it already exists, so the upgrade can be run again.
            if (!AtualizaBancoBLL.HasPrimaryKey("Log", "Ide")) {
                updateCommand = "ALTER TABLE Log ADD CONSTRAINT PK_Ide_Log PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(updateCommand);
            }

            // Removes the constraint on Identificador before its type is changed at 488. SQL
            // Server rejects ALTER COLUMN while a default constraint is still bound to the column.
            if (AtualizaBancoBLL.hasConstraintValue("Log", "Identificador"))
                AtualizaBancoBLL.dropConstraint("Log", "Identificador");

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificador na tabela Log");
            // Prepares Identificador for the type change at 488. Empty values become the zero
            // GUID. Any row whose text does not match the GUID shape is deleted. REPLACE turns
            // each '0' of the template into the class [0-9a-fA-F] and keeps the hyphens, so the
            // LIKE accepts only the 8-4-4-4-12 hex layout. Rows that survive can be converted to
            // UNIQUEIDENTIFIER without a conversion error.
            updateCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Log' 
		                    AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            UPDATE Log SET Identificador = CAST(0x0 AS UNIQUEIDENTIFIER) WHERE DATALENGTH(Identificador) = 0;
                            DELETE FROM Log WHERE (Identificador NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]'));
                        END";
            // Worked case: an empty Identificador is first set to the zero GUID, stored in the
            // text column as 36 characters of zeros and hyphens. That row then passes the LIKE and
            // is kept. On a rerun the column is already UNIQUEIDENTIFIER: DATALENGTH is 16 for
            // every value, so the UPDATE matches nothing, and each value converts to the same
            // 8-4-4-4-12 text, so the DELETE removes nothing.
            AtualizaBancoBLL.runCommandDB(updateCommand);

            // Runs only after the cleanup above, because converting text that is not in GUID form
            // to UNIQUEIDENTIFIER raises an error and would abort the ALTER. The existence check
            // keeps the batch from failing on a database without Identificador.
            updateCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Log' 
		                    AND COLUMN_NAME = 'Identificador')
                        BEGIN
							ALTER TABLE Log ALTER COLUMN Identificador UNIQUEIDENTIFIER NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(updateCommand);

        }
    }
}
