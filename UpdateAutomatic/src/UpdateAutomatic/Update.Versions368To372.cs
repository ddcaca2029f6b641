/*
 * Adds and removes database columns and creates one table, split across five static methods of the
 * partial Update class, one for each schema version from 368 to 372. Every step follows the same
 * pattern: append a progress line to UpdateAutomaticUI.logHistory, call updateLog, then either
 * hand a T-SQL batch to AtualizaBancoBLL.runCommandDB or call one of its drop helpers. Each SQL
 * batch checks INFORMATION_SCHEMA before it changes anything, so it can run again without failing
 * on objects that already exist. The methods share no state besides that log list.
 */
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds Codigo to FormaPagamento and CodigoCcmPedido to Cli_For, then adds NroPedidoCcm and
        /// PendenteCcmPedido to Movimento. Each new column is NOT NULL with a DEFAULT. In SQL
        /// Server the default fills every existing row, and that is what lets a NOT NULL column be
        /// added to a table that already holds data.
        /// </summary>
        public static void upVersion372()
        {
            string comando = string.Empty;

            // updateLog follows every logHistory.Add, so the message is on screen before the batch
            // runs; if a batch fails, the last line shown names that step.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de Código na tabela de Forma de Pagamento");
            UpdateAutomaticUI.updateLog();

            // The guard looks up the table and column names in INFORMATION_SCHEMA.COLUMNS. If
            // Codigo is already there, for example on a second run, the BEGIN block is skipped and
            // no ALTER is sent.
            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'FormaPagamento' AND COLUMN_NAME = 'Codigo')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD Codigo VARCHAR(100) NOT NULL DEFAULT('');
                        END";

            AtualizaBancoBLL.runCommandDB(comando);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de CodigoCcmPedido na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CodigoCcmPedido')
                        BEGIN
                            ALTER TABLE Cli_For ADD CodigoCcmPedido INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(comando);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de NroPedidoCcm na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'NroPedidoCcm')
                        BEGIN
                            ALTER TABLE Movimento ADD NroPedidoCcm INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(comando);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo PendenteCcmPedido na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'PendenteCcmPedido')
                        BEGIN
                            ALTER TABLE Movimento ADD PendenteCcmPedido BIT NOT NULL DEFAULT (0);
                        END";

            AtualizaBancoBLL.runCommandDB(comando);
        }

        /// <summary>
        /// Adds ViasTef to FormaPagamento as INT NOT NULL with a default of 1, so every existing
        /// FormaPagamento row gets 1 rather than 0.
        /// </summary>
        public static void upVersion371()
        {
            string comando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo ViasTef na tabela de FormaPagamento");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FormaPagamento'
                            AND COLUMN_NAME = 'ViasTef')
                        BEGIN
                            ALTER TABLE FormaPagamento ADD ViasTef INT NOT NULL DEFAULT (1);
                        END";

            AtualizaBancoBLL.runCommandDB(comando);
        }

        /// <summary>
        /// Removes the PriorizarTelaSaida column from Filial.
        /// </summary>
        public static void upVersion370()
        {
            string comando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Excluindo campo de Priodidade tela na Filial");
            UpdateAutomaticUI.updateLog();

            // The dropConstraint call on the same table and column comes before DROP COLUMN. SQL
            // Server rejects dropping a column that still has a constraint bound to it, so this
            // order is needed for the drop to succeed.
            AtualizaBancoBLL.dropConstraint("Filial", "PriorizarTelaSaida");
            // This is the reverse of the add steps: IF EXISTS guards the drop, so a run after the
            // column is gone does nothing.
            comando = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial' 
                  AND COLUMN_NAME = 'PriorizarTelaSaida')
                    BEGIN
                        ALTER TABLE Filial DROP COLUMN PriorizarTelaSaida
                    END";
            AtualizaBancoBLL.runCommandDB(comando);
        }

        /// <summary>
        /// Adds IdIfood to Produto, Movimento and Cli_For, and adds PendenteIfood and
        /// ReferenceIfood to Movimento. It also creates MovimentoDeliveryIfoodConhecimento and
        /// removes three columns from Filial.
        /// </summary>
        public static void upVersion369()
        {
            string comando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdIfood na tabela de Produto");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'IdIfood')
                        BEGIN
                            ALTER TABLE Produto ADD IdIfood UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(comando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo IdIfood na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'IdIfood')
                        BEGIN
                            ALTER TABLE Movimento ADD IdIfood UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(comando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo PendenteIfood na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'PendenteIfood')
                        BEGIN
                            ALTER TABLE Movimento ADD PendenteIfood BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(comando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de IdIfood na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'IdIfood')
                        BEGIN
                            ALTER TABLE Cli_For ADD IdIfood UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(comando);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela MovimentoDeliveryIfoodConhecimento");
            UpdateAutomaticUI.updateLog();

            // Filtering INFORMATION_SCHEMA.COLUMNS by table name alone works as a table-existence
            // test: any table has at least one column row there, so CREATE TABLE is skipped once
            // the table exists. The table is clustered on the IDENTITY column Id, so rows are
            // stored in Id order. Ide is the primary key, enforced through a separate nonclustered
            // index.
            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoDeliveryIfoodConhecimento')
                        BEGIN
                           CREATE TABLE MovimentoDeliveryIfoodConhecimento (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                CorrelationId VARCHAR(100) NOT NULL,
                                IdIfood UNIQUEIDENTIFIER NOT NULL,
                                Tipo INT NOT NULL,
                                DataCriacao DATETIME NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MovimentoDeliveryIfoodConhecimento] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            AtualizaBancoBLL.runCommandDB(comando);

            UpdateAutomaticUI.logHistory.Add("          > Removendo campos do Ifood na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // These drops come after the table is created and before ReferenceIfood is added. No
            // SQL in this method reads the three Filial columns, so removing them here does not
            // affect the other steps.
            AtualizaBancoBLL.dropColumn("Filial", "IdRestauranteIfood");
            AtualizaBancoBLL.dropColumn("Filial", "UsernameRestauranteIfood");
            AtualizaBancoBLL.dropColumn("Filial", "PasswordRestauranteIfood");
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo ReferenceIfood na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'ReferenceIfood')
                        BEGIN
                            ALTER TABLE Movimento ADD ReferenceIfood VARCHAR(100) NOT NULL DEFAULT('');
                        END";

            AtualizaBancoBLL.runCommandDB(comando);
        }

        /// <summary>
        /// Adds Funcionario__Ide to Mesa and ResumoDelivery to Caixas. Both are NOT NULL with
        /// defaults, so rows that already exist are filled when each column is added.
        /// </summary>
        public static void upVersion368()
        {
            string comando = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando campo Funcionario__Ide na tabela Mesa");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Mesa' 
                            AND COLUMN_NAME = 'Funcionario__Ide')
                            BEGIN
                                ALTER TABLE Mesa ADD Funcionario__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            AtualizaBancoBLL.runCommandDB(comando);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo ResumoDelivery na tabela Caixa");
            UpdateAutomaticUI.updateLog();

            comando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' 
                            AND COLUMN_NAME = 'ResumoDelivery')
                            BEGIN
                                ALTER TABLE Caixas ADD ResumoDelivery BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(comando);

        }
    }
}
