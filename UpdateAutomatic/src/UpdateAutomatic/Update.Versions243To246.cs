/*
 * Schema upgrade steps for database versions 243 through 246, each a static method on the partial
 * Update class. Each method follows one pattern: add a progress message to
 * UpdateAutomaticUI.logHistory, call updateLog, then put a T-SQL batch in the reused sqlCmd string
 * and pass it to AtualizaBancoBLL.runCommandDB, or call an AtualizaBancoBLL helper for renames,
 * key drops and column drops. Most batches first check INFORMATION_SCHEMA.COLUMNS, so a step that
 * has already taken effect is skipped and a method can run again on a database it has already
 * changed. In upVersion244 the order matters: tables and columns are renamed first, and every
 * later step uses the new names.
 */
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Renames Produto_Adicional to Adicional, then adds and renames columns on Adicional, then
        /// adds two flags to Produtos. The rename must come first, because every column step after
        /// it refers only to the name Adicional.
        /// </summary>
        public static void upVersion246()
        {
            string sqlCmd = string.Empty;

            // The message for a step is logged before its SQL runs. If runCommandDB throws, the
            // last entry in logHistory therefore names the step that was in progress.
            UpdateAutomaticUI.logHistory.Add("          > Renomeando a tabela Produto_Adicional");
            UpdateAutomaticUI.updateLog();
            // A table shows up in INFORMATION_SCHEMA.COLUMNS once it has any column, so these
            // checks test whether a table exists. The rename runs only while the old table is
            // present and no Adicional table exists. A second run skips it, and sp_rename is never
            // asked to use a name that is already taken.
            sqlCmd = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Adicional') 
                        AND NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional')
                            BEGIN
                                exec sp_rename 'Produto_Adicional', 'Adicional'
                            END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Modelo na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            // The column is NOT NULL, so the DEFAULT 0 is what lets the ADD succeed on a table
            // that already has rows: SQL Server fills each existing row with the default. The same
            // applies to every NOT NULL column added with a default in this file.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'TipoAdc')
                        BEGIN
                            ALTER TABLE Adicional ADD TipoAdc INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de QtdeMax na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'QtdeMax')
                        BEGIN
                            ALTER TABLE Adicional ADD QtdeMax INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Valor na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18, 2) keeps two decimal places. Existing rows get 0.00, and a value such as
            // 12.345 is stored rounded to 12.35.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'Valor')
                        BEGIN
                            ALTER TABLE Adicional ADD Valor DECIMAL(18, 2) NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de DataAlteracao na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            // Existing rows get the fixed DATETIME literal from the DEFAULT, not the time at which
            // the update ran.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'DataAlteracao')
                        BEGIN
                            ALTER TABLE Adicional ADD DataAlteracao  DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Status na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Adicional ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da coluna Produto_Adicional__Codigo na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            UpdateAutomaticUI.updateLog();
            // The guard tests for the old column name only. After the rename the IF is false, so a
            // rerun does nothing. sp_rename takes the column as 'Table.Column' and the new name
            // without a table prefix.
            sqlCmd = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Adicional' 
                        AND (COLUMN_NAME = 'Produto_Adicional__Codigo'))
                        BEGIN
                            EXEC sp_rename 'Adicional.Produto_Adicional__Codigo', 'Adicional__Codigo';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da coluna Classificacao_Mercadologica__Ide na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            UpdateAutomaticUI.updateLog();
            // The new name keeps the double underscore before Ide, the same form used by the other
            // reference columns in this file, such as ClasseImposto__Codigo and Operacao__Codigo.
            sqlCmd = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Adicional' 
                        AND (COLUMN_NAME = 'Classificacao_Mercadologica__Ide'))
                        BEGIN
                            EXEC sp_rename 'Adicional.Classificacao_Mercadologica__Ide', 'ClassificacaoMercadologica__Ide';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de UtilizaKit na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The guard looks for the column under both table names, Produtos and Produto, and
            // nothing runs if either one has it. The ALTER itself always targets Produtos.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'UtilizaKit')
                        BEGIN
                            ALTER TABLE Produtos ADD UtilizaKit BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de PermiteAlterarKit na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'PermiteAlterarKit')
                        BEGIN
                            ALTER TABLE Produtos ADD PermiteAlterarKit BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
        }

        /// <summary>
        /// Adds the TicketAutomatico flag to the payment-form table. Existing rows get 0 (false)
        /// through the default.
        /// </summary>
        public static void upVersion245()
        {
            string sqlCmd = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Impressao Ticket na Forma Pagamento");
            UpdateAutomaticUI.updateLog();
            // As with Produtos, the check accepts either table name, Formas_Pagamento or
            // FormaPagamento, while the ALTER names Formas_Pagamento.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Formas_Pagamento' OR TABLE_NAME = 'FormaPagamento')
                            AND COLUMN_NAME = 'TicketAutomatico')
                        BEGIN
                            ALTER TABLE Formas_Pagamento ADD TicketAutomatico BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
        }

        /// <summary>
        /// Renames the tax-class and CFOP tables and columns, then moves ClasseImpostoOperacao to a
        /// clustered Id column with a nonclustered primary key on Ide. It converts Ide, and the
        /// matching column in ClasseImpostoOperacaoUf, from text to uniqueidentifier. Next it adds
        /// six BIT flags and copies the old Operacao.SomarICMSTotal value into one of them before
        /// dropping that column.
        /// </summary>
        public static void upVersion244()
        {
            string sqlCmd = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabelas de classe de impsoto e CFOP");
            UpdateAutomaticUI.updateLog();
            // Tables are renamed before any column work, because every later step in this method
            // names the new tables, not the old ones.
            AtualizaBancoBLL.renameTable("Classes_Imposto", "ClasseImposto");
            AtualizaBancoBLL.renameTable("Classe_Imposto_Operacao", "ClasseImpostoOperacao");
            AtualizaBancoBLL.renameTable("Classes_Imposto_Operacoes_UF", "ClasseImpostoOperacaoUf");
            AtualizaBancoBLL.renameTable("CFOPs", "Cfop");

            // The first rename below turns Identificador into Ide. Every key and GUID step later
            // in this method refers to Ide, so this block has to run before them.
            UpdateAutomaticUI.logHistory.Add("          > Renomeando colunas da tabela classe de imposto operação");
            UpdateAutomaticUI.updateLog();
            // Renomeando Colunas em ClasseImpostoOperacao
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Identificador", "Ide");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Classe_Imposto", "ClasseImposto__Codigo");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Operacao", "Operacao__Codigo");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_CST", "IcmsCst");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc", "IcmsPerc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_ST", "IcmsPercSt");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_BCST_MVA", "IcmsBcstMva");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Perc_Cred_ICMS", "PercCredIcms");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Imp_Fiscal_Tipo", "ImpFiscalTipo");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Imp_Fiscal_Perc", "ImpFiscalPerc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "PIS_COFINS_Tipo", "PisCofinsTipo");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "PIS_Perc", "PisPerc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "PIS_Perc_ST", "PisPercSt");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "COFINS_Perc", "CofinsPerc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "COFINS_Perc_ST", "CofinsPercSt");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "IPI_CST", "IpiCst");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "IPI_Perc", "IpiPerc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "FCP_Perc", "FcpPerc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "FCP_Perc_ST", "FcpPercSt");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "FCP_Perc_ST_Ret", "FcpPercStRet");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_ST_Ret", "IcmsPercStRet");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Tipo_BC", "TipoBC");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Tipo_BC_ST", "TipoBcSt");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_Red_BC", "IcmsPercRedBc");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_Red_BC_ST", "IcmsPercRedBcSt");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_Deson", "IcmsPercDeson");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "Motivo_Desonerado", "MotivoDesonerado");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_Diferido", "IcmsPercDiferido");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_BC_MVA", "IcmsBcMva");
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "ICMS_Perc_ST_Ret_UF_Dest", "IcmsPercStRetUfDest");

            // Classe_Operacao_ID becomes ClasseImpostoOperacao__Ide. This is the column that later
            // receives the same GUIDs as ClasseImpostoOperacao.Ide.
            UpdateAutomaticUI.logHistory.Add("          > Renomeando colunas da tabela classe de imposto operação uf");
            UpdateAutomaticUI.updateLog();
            // Renomeando Colunas em ClasseImpostoOperacaoUf
            AtualizaBancoBLL.renameColumn("ClasseImpostoOperacaoUf", "Classe_Operacao_ID", "ClasseImpostoOperacao__Ide");

            UpdateAutomaticUI.logHistory.Add("          > Alterando Index Clusterizado da tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();
            // SQL Server allows only one clustered index per table. When the primary key is
            // clustered, it is rebuilt as a nonclustered key on Ide. That frees the clustered slot
            // for the UNIQUE CLUSTERED Id column added next, and that ADD would fail while a
            // clustered key still existed.
            if (AtualizaBancoBLL.hasPrimaryKeyClustered("ClasseImpostoOperacao"))
            {
                AtualizaBancoBLL.dropPrimaryKey("ClasseImpostoOperacao", "Ide");
                sqlCmd = @"ALTER TABLE ClasseImpostoOperacao 
                            ADD CONSTRAINT PK_Ide_ClasseImpostoOperacao
                            PRIMARY KEY NONCLUSTERED (Ide)";
                AtualizaBancoBLL.runCommandDB(sqlCmd);
            }
            // Id is added as an IDENTITY with a UNIQUE CLUSTERED constraint. Existing rows are
            // numbered rallenorlly when the column is added.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Migrando campo string para Guid da tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();
            // dropPrimaryKey is called for Ide before the type change, because SQL Server refuses
            // ALTER COLUMN on a column that a PRIMARY KEY constraint uses. The constraint is added
            // back under the same name once the column is uniqueidentifier.
            AtualizaBancoBLL.dropPrimaryKey("ClasseImpostoOperacao", "Ide");
            // REPLACE turns the all-zero template into a LIKE pattern of 36 positions. Each hex
            // digit becomes [0-9a-fA-F] and the dashes stay in place. Any Ide not in that text
            // shape gets a GUID taken from an MD5 hash of its old text, so the same text always
            // gives the same GUID; values already shaped like a GUID are kept. After this,
            // the conversion to uniqueidentifier below cannot fail on bad text. The UPDATE sits
            // inside EXEC so that the batch still compiles when the Ide column is absent.
            sqlCmd = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            EXEC ('UPDATE ClasseImpostoOperacao
                                SET Ide = CONVERT(uniqueidentifier, HASHBYTES(''MD5'', CAST(Ide AS NVARCHAR(4000))))
                                WHERE (Ide NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            // After the UPDATE, each remaining Ide value is text in GUID shape, so the conversion
            // can happen in place. NOT NULL is repeated because ALTER COLUMN without it can leave
            // the column nullable, and a nullable column cannot carry the primary key added next.
            sqlCmd = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'ClasseImpostoOperacao' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN Ide uniqueidentifier NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            // The key is made NONCLUSTERED again so that the clustered index stays on Id.
            sqlCmd = @"ALTER TABLE ClasseImpostoOperacao 
                            ADD CONSTRAINT PK_Ide_ClasseImpostoOperacao
                            PRIMARY KEY NONCLUSTERED (Ide)";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Migrando campo string para Guid da tabela ClasseImpostoOperacaoUf");
            UpdateAutomaticUI.updateLog();
            // Both columns of the composite key are passed to dropPrimaryKey before
            // ClasseImpostoOperacao__Ide changes type, for the same ALTER COLUMN rule as on the
            // parent table.
            AtualizaBancoBLL.dropPrimaryKey("ClasseImpostoOperacaoUf", "ClasseImpostoOperacao__Ide");
            AtualizaBancoBLL.dropPrimaryKey("ClasseImpostoOperacaoUf", "UF");
            // This uses the same shape test and the same hash as for ClasseImpostoOperacao, so each
            // replaced value gets the same GUID as the Ide it refers to.
            sqlCmd = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'ClasseImpostoOperacaoUf' 
                            AND COLUMN_NAME = 'ClasseImpostoOperacao__Ide')
                        BEGIN
                            EXEC ('UPDATE ClasseImpostoOperacaoUf
                                SET ClasseImpostoOperacao__Ide = CONVERT(uniqueidentifier, HASHBYTES(''MD5'', CAST(ClasseImpostoOperacao__Ide AS NVARCHAR(4000))))
                                WHERE (ClasseImpostoOperacao__Ide NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            // Once the UPDATE above has run, every value in the column is GUID-shaped text, so
            // this conversion does not fail on bad strings. It also keeps NOT NULL, which is
            // needed for the column to be part of the primary key below.
            sqlCmd = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'ClasseImpostoOperacaoUf' 
                        AND (COLUMN_NAME = 'ClasseImpostoOperacao__Ide'))
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacaoUf ALTER COLUMN ClasseImpostoOperacao__Ide uniqueidentifier NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            // The composite key is added only when HasPrimaryKey finds no key on
            // ClasseImpostoOperacao__Ide and none on a column named Ide. If a table still has a
            // key, that key is left alone and no second ADD CONSTRAINT is attempted. With the key
            // in place, two rows may share a ClasseImpostoOperacao__Ide only when their UF values
            // differ.
            if (!AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "ClasseImpostoOperacao__Ide") && !AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "Ide"))
            {
                sqlCmd = @"ALTER TABLE ClasseImpostoOperacaoUf 
                            ADD CONSTRAINT PK_ClasseImpostoOperacao__Ide_ClasseImpostoOperacaoUf
                            PRIMARY KEY NONCLUSTERED (ClasseImpostoOperacao__Ide, UF)";
                AtualizaBancoBLL.runCommandDB(sqlCmd);
            }

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas na Classe Imposto Operação");
            UpdateAutomaticUI.updateLog();
            // Six BIT flags are added one at a time, each with its own existence check. Existing
            // rows get 0 (false) in each column.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'BcIcmsSomaFrete')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD BcIcmsSomaFrete BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'BcIcmsSomaIpi')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD BcIcmsSomaIpi BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'BcIcmsStSomaFrete')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD BcIcmsStSomaFrete BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'BcIcmsStSomaIpi')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD BcIcmsStSomaIpi BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'BcIpiSomaFrete')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD BcIpiSomaFrete BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IcmsStSomaTotal')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD IcmsStSomaTotal BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Atualizando Classes Imposto com somar ST das Operações");
            UpdateAutomaticUI.updateLog();

            // The COUNT is 1 when Operacao.SomarICMSTotal exists and 0 when it does not. The copy
            // below is attempted only when valExists reports a value for this query. Its UPDATE
            // names SomarICMSTotal directly rather than through EXEC, so the batch is sent only
            // when the column is there.
            sqlCmd = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'SomarICMSTotal'";
            if (AtualizaBancoBLL.valExists(sqlCmd))
            {
                // The inner count looks for both the source and the target column, and it equals 2
                // only when both exist. The INNER JOIN copies SomarICMSTotal from the Operacao row
                // whose Codigo equals Operacao__Codigo. For example, a row pointing at code 5
                // takes the flag from Operacao 5, while a row pointing at a code with no Operacao
                // row keeps the default 0.
                sqlCmd = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            ((SELECT COUNT(TABLE_CATALOG) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                (TABLE_NAME = 'Operacao' AND COLUMN_NAME = 'SomarICMSTotal') 
                                OR 
                                (TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'IcmsStSomaTotal')) = 2)
                            AND
                            (TABLE_NAME = 'Operacao' AND COLUMN_NAME = 'SomarICMSTotal'))
                            BEGIN
                                UPDATE ClasseImpostoOperacao SET IcmsStSomaTotal = Operacao.SomarICMSTotal
                                FROM ClasseImpostoOperacao INNER JOIN Operacao
                                ON ClasseImpostoOperacao.Operacao__Codigo = Operacao.Codigo
                            END";
                AtualizaBancoBLL.runCommandDB(sqlCmd);
            }

            UpdateAutomaticUI.logHistory.Add("          > Removendo coluna Somar ST nas Operações");
            UpdateAutomaticUI.updateLog();
            // The column is dropped only after the copy above, so its values survive in
            // ClasseImpostoOperacao.IcmsStSomaTotal. Swapping the two steps would lose them.
            AtualizaBancoBLL.dropColumn("Operacao", "SomarICMSTotal");
        }

        /// <summary>
        /// Creates the CliForTabelaPrecoPadrao table, adds ClasseImposto__Codigo and Status to
        /// CFOPs, and adds two rounding columns to Cli_For.
        /// </summary>
        public static void upVersion243()
        {
            string sqlCmd = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a tabela CliForTabelaPrecoPadrao");
            UpdateAutomaticUI.updateLog();
            // The new table uses the same key layout that upVersion244 builds for
            // ClasseImpostoOperacao: a nonclustered primary key on the GUID Ide and a clustered
            // IDENTITY Id. Ide, Margem, DataAlteracao and Status have no defaults, so each insert
            // must supply them. Id is numbered 1, 2, 3 and so on as rows are inserted.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'CliForTabelaPrecoPadrao')
                        BEGIN
                           CREATE TABLE CliForTabelaPrecoPadrao(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                CliFor__Ide UNIQUEIDENTIFIER NOT NULL,
                                TabelaPreco__Ide UNIQUEIDENTIFIER NOT NULL,
                                Margem DECIMAL(18,2) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_CliForTabelaPrecoPadrao] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ClasseImposto__Codigo na tabela CFOPs");
            UpdateAutomaticUI.updateLog();
            // The check also counts as "already done" when a table named Cfop exists. upVersion244
            // renames CFOPs to Cfop, and after that rename there is no CFOPs table for this ALTER
            // to target.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'CFOPs' AND COLUMN_NAME = 'ClasseImposto__Codigo') 
                            OR 
                            (TABLE_NAME = 'Cfop'))
                        BEGIN
                            ALTER TABLE CFOPs ADD ClasseImposto__Codigo INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Status na tabela CFOPs");
            UpdateAutomaticUI.updateLog();
            // Same two-part check as the previous step: the ALTER runs only while the table is
            // still named CFOPs and has no Status column.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'CFOPs' AND COLUMN_NAME = 'Status')
                            OR 
                            (TABLE_NAME = 'Cfop'))
                        BEGIN
                            ALTER TABLE CFOPs ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo TipoArredondamento na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'TipoArredondamento')
                        BEGIN
                            ALTER TABLE Cli_For ADD TipoArredondamento INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ValorArredondamento na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // ValorArredondamento is an INT, so it holds whole numbers only, unlike the
            // DECIMAL(18, 2) Valor column added to Adicional.
            sqlCmd = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'ValorArredondamento')
                        BEGIN
                            ALTER TABLE Cli_For ADD ValorArredondamento INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCmd);
        }
    }
}
