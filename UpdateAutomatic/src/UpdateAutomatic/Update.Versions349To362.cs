/*
 * Brings a SQL Server database schema forward one version per method, from 349 up to 362. Each
 * method builds T-SQL strings in a reused local and runs them through
 * BLL.AtualizaBancoBLL.runCommandDB, or calls that class's rename and drop helpers. Progress goes
 * to the shared UpdateAutomaticUI.logHistory list, and updateLog is usually called afterwards.
 * Most statements are wrapped in an INFORMATION_SCHEMA existence test, so running a method on a
 * database that already has the change skips that step. Within a method, later steps often depend
 * on earlier ones: a rename must precede work on the new name, and a type conversion must precede
 * the ALTER.
 */
namespace UpdateAutomatic {
    public partial class Update {
        /// <summary>
        /// Adds a colour column to PlanoConta1 and fills it, renames the parent-plan columns of
        /// PlanoConta1 and PlanoConta2, and converts PlanoConta3.Tipo from letter codes to
        /// integers. The colour fill must come after the column is added, and the Tipo updates must
        /// come before the type change.
        /// </summary>
        public static void upVersion362() {
            string sql = string.Empty;

            // Each log entry carries a fixed indent and "> " marker ahead of the message, and
            // updateLog is called after adding it.
            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando coluna de cor na tabela de Plano Conta 1");
            UpdateAutomaticUI.updateLog();

            // The column is declared NOT NULL with an empty-string default, so rows already in the
            // table receive '' when it is added. The fill statements below rely on '' to find rows
            // that have no colour yet.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta1' AND COLUMN_NAME = 'Cor')
                        BEGIN
                            ALTER TABLE PlanoConta1 ADD Cor VARCHAR(10) NOT NULL DEFAULT('')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Ajustando as cores aleatoriamente, mas nem tanto!");
            UpdateAutomaticUI.updateLog();

            // Gives each row with Codigo below 10000 and an empty Cor one value drawn from the
            // inline VALUES list. OUTER APPLY runs a TOP 1 ... ORDER BY NEWID() subquery. Its
            // WHERE refers to the outer row, so the subquery is tied to each row and picks its own
            // random entry instead of one value shared by every row. Rows whose Cor is already set
            // are left alone, so a second run keeps earlier colours.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta1' AND COLUMN_NAME = 'Cor')
                        BEGIN
                            UPDATE PlanoConta1 SET Cor = PCA.Cor, DataAlteracao = GETDATE()
                            FROM PlanoConta1 PC
                            OUTER APPLY (SELECT TOP 1 Cor 
                                FROM (VALUES('#FFF79646'),('#FF1F497D'),('#FF4F81BD'),('#FFC0504D'),('#FF8064A2'),('#FF4BACC6'),('#FFF79646'),('#FFCBAFED'),('#FFFF9B98'),('#FF9ACCFF'),('#FFE18030'),('#FFE57572'),('#FF6E8E2C'),('#FF1E7F99')) n(Cor)
                                WHERE PC.Codigo = PC.Codigo ORDER BY NEWID()) PCA
                            WHERE PC.Codigo < 10000 AND PC.Cor = ''
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Rows with Codigo above 10000 that are still empty all get one fixed colour.
            // DataAlteracao is stamped in this update too, as it is in the random fill.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta1' AND COLUMN_NAME = 'Cor')
                        BEGIN
                            UPDATE PlanoConta1 SET Cor = '#FF478847', DataAlteracao = GETDATE() WHERE Codigo > 10000 AND Cor = ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Ajustando nome plano pai tabela plano contas");
            UpdateAutomaticUI.updateLog();

            // These two renames run after the colour work and do not depend on it. Whether they
            // skip a column that is already renamed depends on renameColumn.
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta1", "PlanoPai", "PlanoConta2__Codigo");
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta2", "PlanoPai", "PlanoConta3__Codigo");

            UpdateAutomaticUI.logHistory.Add("          > " + "Ajustando tipo plano 3 para int");
            UpdateAutomaticUI.updateLog();

            // Tipo holds letter codes until it becomes INT, with 'D' mapped to 1 and 'R' mapped to
            // 2. Each update is guarded by DATA_TYPE <> 'int'. Once the column is INT, a rerun
            // skips the comparison with 'D', which would otherwise force a character-to-int
            // conversion at run time.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta3' AND COLUMN_NAME = 'Tipo' AND DATA_TYPE <> 'int')
                        BEGIN
                            UPDATE PlanoConta3 SET Tipo = 1, DataAlteracao = GETDATE() WHERE Tipo = 'D'
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Runs before the ALTER below for the same reason as the 'D' step. Every remaining
            // value must be convertible to an integer, or ALTER COLUMN Tipo INT fails.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta3' AND COLUMN_NAME = 'Tipo' AND DATA_TYPE <> 'int')
                        BEGIN
                            UPDATE PlanoConta3 SET Tipo = 2, DataAlteracao = GETDATE() WHERE Tipo = 'R'
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Changes the column type only after both letter codes have been rewritten. The
            // DATA_TYPE guard makes this a no-op once Tipo is already int.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta3' AND COLUMN_NAME = 'Tipo' AND DATA_TYPE <> 'int')
                        BEGIN
                            ALTER TABLE PlanoConta3 ALTER COLUMN Tipo INT;
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds an integer operation-code column to Filial and a bit flag SincronizaWeb to
        /// Produtos. Both are NOT NULL with a default of 0.
        /// </summary>
        public static void upVersion361() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo de operação do Mercos na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // Existing branches receive 0 in the new column through its default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'OperacaoMercos__Codigo')
                        BEGIN
                            ALTER TABLE Filial ADD OperacaoMercos__Codigo INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo de SincronizaWeb na tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            // The existence test accepts the column on either Produtos or Produto, but the ALTER
            // always targets Produtos. If the column is found on Produto, nothing is added.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'SincronizaWeb')
                        BEGIN
                            ALTER TABLE Produtos ADD SincronizaWeb BIT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds one integer identification column to Filial, with 0 as the default for existing
        /// rows.
        /// </summary>
        public static void upVersion360() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Criando campos para identificação da Scanntech na tabela Filial");
            UpdateAutomaticUI.updateLog();

            // The usual IF NOT EXISTS guard on INFORMATION_SCHEMA.COLUMNS makes the ADD run only
            // once.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'IdLocalScanntech')
                            BEGIN
                                ALTER TABLE Filial ADD IdLocalScanntech INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Removes the ApplicationTokenMercos column from Filial. Any constraint on the column is
        /// dropped first, and then the column itself.
        /// </summary>
        public static void upVersion359() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Excluindo campo de ApplicationTokenMercos da Filial");
            UpdateAutomaticUI.updateLog();

            // Called ahead of the DROP COLUMN because SQL Server refuses to drop a column while a
            // constraint, such as a default, still depends on it.
            BLL.AtualizaBancoBLL.dropConstraint("Filial", "ApplicationTokenMercos");

            // Guarded by IF EXISTS, so once the column is gone a rerun does nothing.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial' 
                  AND COLUMN_NAME = 'ApplicationTokenMercos')
                    BEGIN
                        ALTER TABLE Filial DROP COLUMN ApplicationTokenMercos
                    END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds two control columns to Filial: a bit BotZiparArquivos and an integer
        /// BotVerificaPendencias.
        /// </summary>
        public static void upVersion358() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando os campos de controle do BOT na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // The default here is 1, not 0, so every existing Filial row starts with this flag on.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'BotZiparArquivos')
                        BEGIN
                            ALTER TABLE Filial ADD BotZiparArquivos BIT NOT NULL DEFAULT(1);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Integer column with default 0 for existing rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'BotVerificaPendencias')
                        BEGIN
                            ALTER TABLE Filial ADD BotVerificaPendencias INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a VARCHAR(100) user-name column to Funcionario, with an empty-string default.
        /// </summary>
        public static void upVersion357() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo UserMercos para a tabela de Funcionario");
            UpdateAutomaticUI.updateLog();

            // NOT NULL with DEFAULT('') lets the column be added to a populated table; existing
            // employees get ''.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'UserMercos')
                        BEGIN
                            ALTER TABLE Funcionario ADD UserMercos VARCHAR(100) NOT NULL DEFAULT('');
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // This second entry records completion of the step, but it is not followed by an
            // updateLog call in this method.
            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionado o campo de UserMercos para a tabela de Funcionario");
        }

        /// <summary>
        /// Adds the same integer IdMercos column, default 0, to Movimento, Movimento_Produto and
        /// Funcionario. Each table has its own guard, so a partial earlier run only adds what is
        /// missing.
        /// </summary>
        public static void upVersion356() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo IdMercos para a tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            // Existing Movimento rows get 0 through the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Movimento ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionado o campo de IdMercos para a tabela de Movimento");

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo IdMercos para a tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Same column and default on the line-item table Movimento_Produto.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionado o campo de IdMercos para a tabela de Movimento_Produto");

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo IdMercos para a tabela de Funcionario");
            UpdateAutomaticUI.updateLog();

            // Third table with the same column; each ADD is independent of the others.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Funcionario ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionado o campo de IdMercos para a tabela de Funcionario");
        }

        /// <summary>
        /// Adds an integer IdMercos column with default 0 to Financeiro_Conta, then logs
        /// completion.
        /// </summary>
        public static void upVersion355() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo IdMercos para a tabela de Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            // Skipped when the column already exists, so a rerun leaves existing values intact.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Financeiro_Conta' AND COLUMN_NAME = 'IdMercos')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD IdMercos INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionado o campo de IdMercos para a tabela de Financeiro_Conta");
        }

        /// <summary>
        /// Adds a DECIMAL(18,2) minimum-value column to Filial, defaulting to 0.
        /// </summary>
        public static void upVersion354() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicinando os campos de ValorMinimoDescontoVenda na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18,2) holds up to 16 integer digits and 2 decimal places, so a value such as
            // 1234.50 fits exactly.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'ValorMinimoDescontoVenda')
                        BEGIN
                            ALTER TABLE Filial ADD ValorMinimoDescontoVenda DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Reshapes the payment-method table: renames it and most of its columns, drops one column
        /// and adds new ones. It then swaps the clustered index from the Ide key to a new identity
        /// Id column. Finally it adds interest and discount columns to the movement tables and
        /// creates the FormaPagamentoParcela installment table.
        /// </summary>
        public static void upVersion353() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando colunas na forma de pagamento");
            UpdateAutomaticUI.updateLog();

            // The table is renamed first, because every later call in this method addresses
            // FormaPagamento by its new name.
            BLL.AtualizaBancoBLL.renameTable("Formas_Pagamento", "FormaPagamento");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Utilizar_Em", "UtilizarEm");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Tipo_Parcelamento", "TipoParcelamento");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Administradora_Cartao", "AdministradoraCartao__Codigo");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Banco", "Banco__Codigo");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Dividir_Em", "DividirEm");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Tipo_De_Intervalo", "TipoIntervalo");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Dia_Base", "DiaBase");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Com_Entrada", "ComEntradaObrigatoria");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Solicita_Cliente", "SolicitaCliente");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Self_Send_NFCe", "SelfSendNfce");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Conta_Corrente_Carteira__Ide", "ContaBancariaCarteira__Ide");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Utilizar_TEF", "UtilizarTef");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Conta_Corrente__Ide", "ContaBancaria__Ide");
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "Data_Alteracao", "DataAlteracao");
            // Depends on the rename two steps above it: the column must already be SolicitaCliente
            // for this second rename to reach SolicitarCliente.
            BLL.AtualizaBancoBLL.renameColumn("FormaPagamento", "SolicitaCliente", "SolicitarCliente");
            // Runs after all renames and before the ADD statements, which refer only to the new
            // table name.
            BLL.AtualizaBancoBLL.dropColumn("FormaPagamento", "Juros_Mes");

            // Each new column is NOT NULL with a default, so existing payment methods receive 0 or
            // false and the ADD succeeds on a populated table.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'Comportamento')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD Comportamento INT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'SolicitarAutorizacao')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD SolicitarAutorizacao BIT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'ParcelaQtdeMax')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD ParcelaQtdeMax INT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Adds a uniqueidentifier column with a fixed default, guarded like the others.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'TabelaPreco__Ide')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD TabelaPreco__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // DEFAULT 0 without parentheses is equivalent to DEFAULT (0) here.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'ValorMinimoAceito')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD ValorMinimoAceito DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'UsarComoEntrada')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD UsarComoEntrada BIT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD Status INT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'EntradaPercMinimo')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD EntradaPercMinimo DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // A table can have only one clustered index. If the primary key is clustered, it is
            // dropped and recreated as nonclustered on Ide, which frees the clustered slot for the
            // Id column added next. When the key is already nonclustered, this block is skipped.
            if (BLL.AtualizaBancoBLL.hasPrimaryKeyClustered("FormaPagamento")) {
                BLL.AtualizaBancoBLL.dropPrimaryKey("FormaPagamento", "Ide");
                // Recreates the Ide primary key under a fixed constraint name as NONCLUSTERED.
                sql = @"ALTER TABLE FormaPagamento 
                                ADD CONSTRAINT PK_Ide_FormaPagamento
                                PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            // Must run after the primary-key swap above; adding a UNIQUE CLUSTERED constraint
            // while a clustered primary key still exists would fail. IDENTITY(1,1) numbers the
            // existing rows starting at 1.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE FormaPagamento ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando colunas na movimento financeiro");
            UpdateAutomaticUI.updateLog();

            // Movement tables get columns that link to an installment and carry its interest and
            // discount. Each is NOT NULL with a default so existing movements are filled.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'FormaPagamentoParcela__Ide') 
                            BEGIN
                                ALTER TABLE Movimento_Financeiro ADD FormaPagamentoParcela__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // DECIMAL(18,2) columns defaulting to 0 for amounts added by the payment method.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'FormaPagamentoJuros')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD FormaPagamentoJuros DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'FormaPagamentoDesconto')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD FormaPagamentoDesconto DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando colunas no movimento produto");
            UpdateAutomaticUI.updateLog();

            // Per-product interest and discount columns, with the same type and default as on
            // Movimento_Financeiro.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'FormaPagamentoJuros')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD FormaPagamentoJuros DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'FormaPagamentoDesconto')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD FormaPagamentoDesconto DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando colunas no movimento");
            UpdateAutomaticUI.updateLog();

            // Totals on the movement header, again DECIMAL(18,2) with default 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'FormaPagamentoTotalJuros')
                        BEGIN
                            ALTER TABLE Movimento ADD FormaPagamentoTotalJuros DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'FormaPagamentoTotalDesconto')
                        BEGIN
                            ALTER TABLE Movimento ADD FormaPagamentoTotalDesconto DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Criando tabela de parcelas");
            UpdateAutomaticUI.updateLog();

            // Existence is tested through INFORMATION_SCHEMA.COLUMNS filtered only by table name.
            // Any column row for the table means it already exists, and the CREATE is skipped. The
            // table repeats the FormaPagamento layout: Ide is a nonclustered primary key and Id is
            // an identity with a unique clustered index.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'FormaPagamentoParcela')
                        BEGIN
                           CREATE TABLE FormaPagamentoParcela (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                FormaPagamento__Ide UNIQUEIDENTIFIER NOT NULL,
                                Parcela INT NOT NULL,
                                JurosTipo INT NOT NULL,
                                JurosPerc DECIMAL(18,2) NOT NULL,
                                JurosValor DECIMAL(18,2) NOT NULL,
                                ImprimirResumoTicket BIT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_FormaPagamentoParcela] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Widens the scale of two margin columns to DECIMAL(18,5), in TabelaPreco and in Produtos.
        /// </summary>
        public static void upVersion352() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Alterando campo MargemPadrao da tabela TabelaPreco");
            UpdateAutomaticUI.updateLog();

            // Guarded by IF EXISTS rather than IF NOT EXISTS, so it only alters a column that is
            // present. It re-runs on every call because nothing checks the current type.
            // DECIMAL(18,5) keeps 5 decimal places and 13 integer digits; for example 12.34567 is
            // stored without rounding.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'TabelaPreco' AND COLUMN_NAME = 'MargemPadrao'))
                        BEGIN
                            ALTER TABLE TabelaPreco ALTER COLUMN MargemPadrao DECIMAL(18,5) NOT NULL
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Alterando campo Margem da tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // Same change for Produtos.Margem. NOT NULL is restated because ALTER COLUMN resets
            // nullability to the new definition.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' AND COLUMN_NAME = 'Margem'))
                        BEGIN
                            ALTER TABLE Produtos ALTER COLUMN Margem DECIMAL(18,5) NOT NULL
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a VARCHAR(30) text column Adicao to PessoaReceituario, defaulting to an empty
        /// string.
        /// </summary>
        public static void upVersion351() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo Adicao na tabela de PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            // Existing records get '' through the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'Adicao')
                        BEGIN
                            ALTER TABLE PessoaReceituario ADD Adicao VARCHAR(30) NOT NULL DEFAULT ('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds an integer sync flag to Produtos and a uniqueidentifier column to
        /// Classificacao_Mercadologica.
        /// </summary>
        public static void upVersion350() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo SincronizarIfood na tabela de Produto");
            UpdateAutomaticUI.updateLog();

            // As in upVersion361, the test accepts either Produtos or Produto while the ALTER
            // always targets Produtos.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'SincronizarIfood')
                        BEGIN
                            ALTER TABLE Produtos ADD SincronizarIfood INT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando o campo IdIfood na tabela de Classificação Mercadológica");
            UpdateAutomaticUI.updateLog();

            // The new column is NOT NULL with a fixed uniqueidentifier default, so existing rows
            // all receive that same value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Classificacao_Mercadologica' AND COLUMN_NAME = 'IdIfood')
                        BEGIN
                            ALTER TABLE Classificacao_Mercadologica ADD IdIfood UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds three columns to Filial: an integer restaurant id and two VARCHAR(100) text
        /// columns. Each has its own guard and log entry.
        /// </summary>
        public static void upVersion349() {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando os campos de IdRestauranteIfood na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // Integer id column, with 0 as the default for existing branches.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'IdRestauranteIfood')
                        BEGIN
                            ALTER TABLE Filial ADD IdRestauranteIfood INT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionando os campos de UsernameRestauranteIfood na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'UsernameRestauranteIfood')
                        BEGIN
                            ALTER TABLE Filial ADD UsernameRestauranteIfood VARCHAR(100) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > " + "Adicionados os campos de PasswordRestauranteIfood na tabela de Filial");
            UpdateAutomaticUI.updateLog();


            // Stored as plain VARCHAR(100) text with an empty-string default, like the username
            // column before it.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'PasswordRestauranteIfood')
                        BEGIN
                            ALTER TABLE Filial ADD PasswordRestauranteIfood VARCHAR(100) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

    }
}
