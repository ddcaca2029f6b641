/*
 * Applies database schema and data migrations for versions 50 to 59, one public static method per
 * version on the partial Update class. Every method follows the same sequence: append a progress
 * message to UpdateAutomaticUI.logHistory and call updateLog, send one or more T-SQL batches
 * through BLL.AtualizaBancoBLL.runCommandDB, log completion, and record its version number with
 * BLL.Version_UABLL.upLastVersion. Most batches are wrapped in INFORMATION_SCHEMA.COLUMNS or
 * row-existence checks, so a repeated run skips them; the plain UPDATE and ALTER COLUMN batches
 * carry no such check. Inside a method the step order matters: columns are renamed, text values
 * are normalized to GUID form, and only then are columns converted to uniqueidentifier.
 */
namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds e-mail and contact-name columns to the Filial table in a single guarded batch.
        /// </summary>
        public static void upVersion50()
        {
            // scriptSQL is reused for every batch in these methods; each assignment replaces the
            // previous text before the next runCommandDB call.
            string scriptSQL = string.Empty;

            // Each progress message is appended to logHistory and followed by an updateLog call, a
            // pattern repeated around every step in this file.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de contador e e-mail na filial");
            UpdateAutomaticUI.updateLog();
            // The block runs only when none of the four column names exists on Filial; if any one
            // is already present, all four ALTERs are skipped. Each column is NOT NULL with an
            // empty-string default, so rows that already exist receive '' and the NOT NULL
            // constraint can be applied.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial' 
                        AND (COLUMN_NAME = 'Contador_Email' OR COLUMN_NAME = 'Contador_Email2' OR COLUMN_NAME = 'Contador_Nome' OR COLUMN_NAME = 'Email' ))
                        BEGIN
                            ALTER TABLE Filial ADD Email VARCHAR(50) NOT NULL DEFAULT('');
                            ALTER TABLE Filial ADD Contador_Email VARCHAR(50) NOT NULL DEFAULT('');
                            ALTER TABLE Filial ADD Contador_Email2 VARCHAR(50) NOT NULL DEFAULT('');
                            ALTER TABLE Filial ADD Contador_Nome VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            // The batch is a constant literal with no parameters, sent as one command.
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 50");
            UpdateAutomaticUI.updateLog();

            // Called after the scripts above so that the stored version moves to 50 only once
            // every batch in the method has been sent.
            BLL.Version_UABLL.upLastVersion(50);
        }

        /// <summary>
        /// Inserts QRcodeURL rows into NFe_WebServices for RJ and SP, each state in its own batch.
        /// </summary>
        public static void upVersion51()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando URLs de QR Code (Prod./Homo.) nas filiais de RJ e SP");
            UpdateAutomaticUI.updateLog();
            // The outer check runs the inserts only when NFe_WebServices has no column named Ide.
            // The inner check looks only for the Ambiente 1 row, yet both Ambiente 1 and 2 rows
            // are inserted together. For example, if an RJ row with Ambiente 1 already exists and
            // none with Ambiente 2, nothing is inserted for RJ.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'NFe_WebServices' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                        IF NOT EXISTS(
                                    SELECT * 
                                    FROM NFe_WebServices 
                                    WHERE Servico = 'QRcodeURL' AND UF = 'RJ' AND Ambiente = 1) 
                        BEGIN
                         INSERT INTO NFe_WebServices ([UF], [Ambiente], [URL], [Servico], [Versao]) VALUES('RJ', 1, 'http://www4.fazenda.rj.gov.br/consultaNFCe/QRCode?', 'QRcodeURL', '3.1000')
                         INSERT INTO NFe_WebServices ([UF], [Ambiente], [URL], [Servico], [Versao]) VALUES('RJ', 2, 'http://www4.fazenda.rj.gov.br/consultaNFCe/QRCode?', 'QRcodeURL', '3.1000')
                        END
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Same structure as the RJ batch. Because it is a separate batch, SP is decided on its
            // own regardless of RJ. Here the two Ambiente rows carry different URLs, while the RJ
            // rows share one.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'NFe_WebServices' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                        IF NOT EXISTS(
                                    SELECT * 
                                    FROM NFe_WebServices 
                                    WHERE Servico = 'QRcodeURL' AND UF = 'SP' AND Ambiente = 1) 
                        BEGIN
                         INSERT INTO NFe_WebServices ([UF], [Ambiente], [URL], [Servico], [Versao]) VALUES ('SP', 1, 'https://www.nfce.fazenda.sp.gov.br/NFCeConsultaPublica/Paginas/ConsultaQRCode.aspx', 'QRcodeURL', '3.1000')
                         INSERT INTO NFe_WebServices ([UF], [Ambiente], [URL], [Servico], [Versao]) VALUES ('SP', 2, 'https://www.homologacao.nfce.fazenda.sp.gov.br/NFCeConsultaPublica/Paginas/ConsultaQRCode.aspx', 'QRcodeURL', '3.1000')
                        END
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 51");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(51);
        }

        /// <summary>
        /// Seeds a single Configuracao row for the GOURMET_CONFIG screen.
        /// </summary>
        public static void upVersion52()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Ordem Padrão Gourmet");
            UpdateAutomaticUI.updateLog();
            // The existence check matches Config and Tela but not Filial, so an OrdemPadrao row
            // for any filial prevents the insert. The new row is always created for Filial 1 with
            // value 'C'.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'OrdemPadrao' AND Tela = 'GOURMET_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'GOURMET_CONFIG', 'OrdemPadrao', 'C')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 52");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(52);
        }

        /// <summary>
        /// Widens Movimento_Financeiro.Cartao_Numero to varchar(30) NOT NULL.
        /// </summary>
        public static void upVersion53()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Aumentando tamanho do campo 'Número do cartão' no banco");
            UpdateAutomaticUI.updateLog();
            // Unlike the other batches, this one has no existence check and runs on every call.
            // Reapplying the same column definition is accepted by SQL Server. The NOT NULL part
            // fails if any row still holds NULL in Cartao_Numero.
            scriptSQL = @"BEGIN
                            ALTER TABLE dbo.Movimento_Financeiro
                            ALTER COLUMN Cartao_Numero varchar(30) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 53");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(53);
        }

        /// <summary>
        /// Adds a commission-type flag to products and creates the Produto_Comissao table.
        /// </summary>
        public static void upVersion54()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Tipo de Comissão");
            UpdateAutomaticUI.updateLog();
            // The check accepts either the Produtos or the Produto table name as already having
            // Tipo_Comissao, but the ALTER always targets Produtos. The default of 0 fills
            // existing rows.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Tipo_Comissao'))
                        BEGIN
                            ALTER TABLE Produtos ADD Tipo_Comissao INT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // A table has rows in INFORMATION_SCHEMA.COLUMNS once it exists, so any match here
            // means Produto_Comissao is already present and is not recreated. Ide is the clustered
            // primary key, and Produto__Codigo follows the double-underscore naming that versions
            // 55 and 58 apply to foreign-code columns.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Produto_Comissao')
                        BEGIN
                            CREATE TABLE [dbo].[Produto_Comissao](
                                [Ide] [uniqueidentifier] NOT NULL,
                                [Produto__Codigo] [varchar](30) NOT NULL,
                                [Margem_Inicial] [decimal](18,2) NOT NULL,
                                [Margem_Final] [decimal](18,2) NOT NULL,
                                [Comissao_Perc] [decimal](18,2) NOT NULL,
                                [Comissao_Valor] [decimal](18,2) NOT NULL,
                             CONSTRAINT [PK_Produto_Comissao] PRIMARY KEY CLUSTERED 
                            (
                                [Ide] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 54");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(54);
        }

        /// <summary>
        /// Renames Movimento columns, turns identifier columns on Movimento and Movimento_NFe into
        /// uniqueidentifier NOT NULL, then renames columns on Movimento_Financeiro and
        /// Movimento_Produto. Conversion comes last because ALTER COLUMN to uniqueidentifier
        /// succeeds only when every existing value parses as a GUID.
        /// </summary>
        public static void upVersion55()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificadores dos movimentos");
            UpdateAutomaticUI.updateLog();
            // The block runs while at least one old column name is still present. After it runs,
            // none of the six names remain, so a second call skips it.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME IN ('Filial', 'Operacao', 'Cli_For', 'Operador', 'Vendedor', 'Caixa')))
                        BEGIN
                            EXEC sp_rename 'Movimento.Filial', 'Filial__Codigo';
                            EXEC sp_rename 'Movimento.Operacao', 'Operacao__Codigo';
                            EXEC sp_rename 'Movimento.Cli_For', 'Cli_For__Codigo';
                            EXEC sp_rename 'Movimento.Operador', 'Operador__Codigo';
                            EXEC sp_rename 'Movimento.Vendedor', 'Vendedor__Codigo';
                            EXEC sp_rename 'Movimento.Caixa', 'Caixa__Codigo';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // The UPDATE is wrapped in EXEC because a static statement naming a column that does
            // not exist fails when the batch is compiled, even inside a false IF; EXEC defers that
            // until the check has passed. Inside the EXEC string, doubled quotes stand for single
            // quotes. REPLACE turns every '0' in the template into the class [0-9a-fA-F], giving a
            // LIKE pattern for 8-4-4-4-12 hex text. A value such as 'abc' fails the pattern and
            // gets a fresh NEWID().
            scriptSQL = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            EXEC ('UPDATE Movimento_NFe
                                SET Identificador = NEWID()
                                WHERE (Identificador NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificador da NF-e do Movimento");
            UpdateAutomaticUI.updateLog();

            // This step must run before the NOT LIKE step that follows. An empty value first
            // becomes the all-zero GUID, which matches the hex pattern because 0 is a hex digit,
            // so the next UPDATE leaves it alone instead of giving it a random GUID. Comparing
            // through CAST to VARCHAR keeps the test as text.
            scriptSQL = @"UPDATE Movimento
                        SET NFe_Identificador = '00000000-0000-0000-0000-000000000000'
                        WHERE (CAST(NFe_Identificador AS VARCHAR(50)) = '')";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Any remaining value that is not in GUID text form, for example 'NF123', is replaced
            // by NEWID(). This statement has no column-existence check, unlike the Identificador
            // updates.
            scriptSQL = @"UPDATE Movimento
                        SET NFe_Identificador = NEWID()
                        WHERE (NFe_Identificador NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]'))";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificador da NFC-e do Movimento");
            UpdateAutomaticUI.updateLog();

            // Same empty-to-zero step as for NFe_Identificador, applied to NFCe_Identificador
            // before its pattern check.
            scriptSQL = @"UPDATE Movimento
                        SET NFCe_Identificador = '00000000-0000-0000-0000-000000000000'
                        WHERE (CAST(NFCe_Identificador AS VARCHAR(50)) = '')";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Values that are not in GUID form receive NEWID(), after empty values have already
            // been set to the zero GUID by the previous statement.
            scriptSQL = @"UPDATE Movimento
                        SET NFCe_Identificador = NEWID()
                        WHERE (NFCe_Identificador NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]'))";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Uses the same EXEC deferral as the Movimento_NFe update, since
            // Movimento.Identificador may be absent.
            scriptSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            EXEC ('UPDATE Movimento
                                SET Identificador = NEWID()
                                WHERE (Identificador NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificador do Movimento de NF");
            UpdateAutomaticUI.updateLog();

            // The conversions are placed after all of the cleanup above so that every value can be
            // cast to uniqueidentifier. A single leftover non-GUID string makes this ALTER fail.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_NFe' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            ALTER TABLE Movimento_NFe ALTER COLUMN Identificador uniqueidentifier NOT NULL ;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'NFe_Identificador'))
                        BEGIN
                            ALTER TABLE Movimento ALTER COLUMN NFe_Identificador uniqueidentifier NOT NULL ;
                        END";
            // Converts NFe_Identificador only after both of its cleanup updates have run.
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'NFCe_Identificador'))
                        BEGIN
                            ALTER TABLE Movimento ALTER COLUMN NFCe_Identificador uniqueidentifier NOT NULL ;
                        END";
            // Converts NFCe_Identificador under the same condition, after its empty and non-GUID
            // values were replaced.
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            ALTER TABLE Movimento ALTER COLUMN Identificador uniqueidentifier NOT NULL ;
                        END";
            // Converts Movimento.Identificador, which was normalized by the EXEC-wrapped update
            // earlier in this method.
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos do Movimento Financeiro");
            UpdateAutomaticUI.updateLog();

            // Forma_Pagamento is renamed with the __Ide suffix, while Banco and Admin_Cartao get
            // __Codigo. The block runs while any of the three old names still exists.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Financeiro' 
                        AND (COLUMN_NAME IN ('Forma_Pagamento', 'Banco', 'Admin_Cartao')))
                        BEGIN
                            EXEC sp_rename 'Movimento_Financeiro.Forma_Pagamento', 'Forma_Pagamento__Ide';
                            EXEC sp_rename 'Movimento_Financeiro.Banco', 'Banco__Codigo';
                            EXEC sp_rename 'Movimento_Financeiro.Admin_Cartao', 'Admin_Cartao__Codigo';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos do Movimento Produto");
            UpdateAutomaticUI.updateLog();

            // Filial and Produto get the __Codigo suffix, while Desconto becomes Desc_Valor rather
            // than following that pattern.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME IN ('Filial', 'Produto', 'Desconto')))
                        BEGIN
                            EXEC sp_rename 'Movimento_Produto.Filial', 'Filial__Codigo';
                            EXEC sp_rename 'Movimento_Produto.Produto', 'Produto__Codigo';
                            EXEC sp_rename 'Movimento_Produto.Desconto', 'Desc_Valor';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 55");
            UpdateAutomaticUI.updateLog();

            // Records version 55 only after all renames, cleanups and conversions above have been
            // sent.
            BLL.Version_UABLL.upLastVersion(55);
        }

        /// <summary>
        /// Adds a three-decimal flag column to products.
        /// </summary>
        public static void upVersion56()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo 3 casas decimais nos produtos");
            UpdateAutomaticUI.updateLog();
            // Either column name on either table name counts as done. For example, an existing
            // Utiliza_Mais_De_2_Casas_Decimais column on Produto skips the ALTER. When the block
            // runs, the BIT column is added to Produtos with a default of 0.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Utiliza_3_Casas_Decimais' OR COLUMN_NAME = 'Utiliza_Mais_De_2_Casas_Decimais'))
                        BEGIN
                            ALTER TABLE Produtos ADD Utiliza_3_Casas_Decimais BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);


            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 56");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(56);
        }
        /// <summary>
        /// Adds a parent-movement reference to Movimento_Mesa.
        /// </summary>
        public static void upVersion57()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de movimento_pai na tabela Movimento_Mesa");
            UpdateAutomaticUI.updateLog();
            // Existing rows receive the all-zero GUID through the default, which satisfies NOT
            // NULL without pointing at any movement.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Mesa' 
                        AND (COLUMN_NAME = 'Movimento_Pai__Ide'))
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Movimento_Pai__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 57");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(57);
        }

        /// <summary>
        /// Normalizes Financeiro_Conta.Identificador, Ide_Origem and Ide_Destino to
        /// uniqueidentifier NOT NULL, then renames seven of its columns to the __Codigo form.
        /// </summary>
        public static void upVersion58()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificadores do Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // Uses the same EXEC deferral and hex LIKE pattern as version 55. Identificador values
            // that are not in GUID form get NEWID().
            scriptSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Conta' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            EXEC ('UPDATE Financeiro_Conta
                                SET Identificador = NEWID()
                                WHERE (Identificador NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Inside the EXEC string, '''' becomes '' for the dynamic statement, so this targets
            // empty Identificador values, which also receive NEWID().
            scriptSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Conta' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            EXEC ('UPDATE Financeiro_Conta
                                SET Identificador = NEWID()
                                WHERE (CAST(Identificador AS VARCHAR(50)) = '''')')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Runs after both Identificador updates so the cast to uniqueidentifier finds only
            // GUID text.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            ALTER TABLE Financeiro_Conta ALTER COLUMN Identificador uniqueidentifier NOT NULL ;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Ide de Origem do Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            // Unlike Identificador, an Ide_Origem value that is not in GUID form is set to the
            // all-zero GUID instead of a new one. For example, 'x1' becomes
            // '00000000-0000-0000-0000-000000000000'. This statement has no column-existence
            // check.
            scriptSQL = @"UPDATE Financeiro_Conta
                        SET Ide_Origem = '00000000-0000-0000-0000-000000000000'
                        WHERE (Ide_Origem NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]'))";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Empty Ide_Origem values are also set to the zero GUID, so that the conversion below
            // can succeed.
            scriptSQL = @"UPDATE Financeiro_Conta
                        SET Ide_Origem = '00000000-0000-0000-0000-000000000000'
                        WHERE (CAST(Ide_Origem AS VARCHAR(50)) = '')";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Converts Ide_Origem only after both of its cleanup updates have run.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'Ide_Origem'))
                        BEGIN
                            ALTER TABLE Financeiro_Conta ALTER COLUMN Ide_Origem uniqueidentifier NOT NULL ;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Ide Destino do Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            // Ide_Destino follows the same rule as Ide_Origem: values that are not in GUID form
            // become the zero GUID, not a random one.
            scriptSQL = @"UPDATE Financeiro_Conta
                        SET Ide_Destino = '00000000-0000-0000-0000-000000000000'
                        WHERE (Ide_Destino NOT LIKE REPLACE('00000000-0000-0000-0000-000000000000', '0', '[0-9a-fA-F]'))";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Empty Ide_Destino values are set to the zero GUID before the type conversion.
            scriptSQL = @"UPDATE Financeiro_Conta
                        SET Ide_Destino = '00000000-0000-0000-0000-000000000000'
                        WHERE (CAST(Ide_Destino AS VARCHAR(50)) = '')";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            // Converts Ide_Destino once all of its values are in GUID text form.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME = 'Ide_Destino'))
                        BEGIN
                            ALTER TABLE Financeiro_Conta ALTER COLUMN Ide_Destino uniqueidentifier NOT NULL ;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);


            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos do Financeiro Conta");
            UpdateAutomaticUI.updateLog();

            // The block runs while any of the seven old names is present. Each column gets the
            // __Codigo suffix, matching the renames made on Movimento in version 55.
            scriptSQL = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Conta' 
                        AND (COLUMN_NAME IN ('Filial', 'Caixa', 'Cliente', 'Plano_Conta', 'Vendedor', 'Cartao_Administradora', 'Cheque_Banco')))
                        BEGIN
                            EXEC sp_rename 'Financeiro_Conta.Filial', 'Filial__Codigo';
                            EXEC sp_rename 'Financeiro_Conta.Caixa', 'Caixa__Codigo';
                            EXEC sp_rename 'Financeiro_Conta.Cliente', 'Cliente__Codigo';
                            EXEC sp_rename 'Financeiro_Conta.Plano_Conta', 'Plano_Conta__Codigo';
                            EXEC sp_rename 'Financeiro_Conta.Vendedor', 'Vendedor__Codigo';
                            EXEC sp_rename 'Financeiro_Conta.Cartao_Administradora', 'Cartao_Administradora__Codigo';
                            EXEC sp_rename 'Financeiro_Conta.Cheque_Banco', 'Cheque_Banco__Codigo';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 58");
            UpdateAutomaticUI.updateLog();

            // Records version 58 only after the identifier conversions and renames above have been
            // sent.
            BLL.Version_UABLL.upLastVersion(58);
        }

        /// <summary>
        /// Adds a one-character status column to Movimento_Mesa.
        /// </summary>
        public static void upVersion59()
        {
            string scriptSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Status na tabela Movimento_Mesa");
            UpdateAutomaticUI.updateLog();
            // Existing rows receive an empty string through the default, since the column is NOT
            // NULL.
            scriptSQL = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Mesa' 
                        AND (COLUMN_NAME = 'StatusMesa'))
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD StatusMesa varchar(1) not null DEFAULT '';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(scriptSQL);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 59");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(59);
        }
    }
}
