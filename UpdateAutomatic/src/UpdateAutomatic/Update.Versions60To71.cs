/*
 * Brings a SQL Server database from version 60 to version 71 through one static method per
 * version, each sending T-SQL batches to BLL.AtualizaBancoBLL.runCommandDB. Each method appends a
 * progress line to the shared UpdateAutomaticUI.logHistory list and calls updateLog, then runs its
 * batches in a fixed order, and finally calls BLL.Version_UABLL.upLastVersion with its own number.
 * Most batches first query INFORMATION_SCHEMA or the Configuracao table, so a step that is already
 * in place is skipped when a method runs again. The methods share no state besides the log list
 * and the database, but steps inside a method often depend on earlier ones.
 */
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region "MÉTODOS"

        #region "UPGRADE VERSÃO 60"

        /// <summary>
        /// Upgrade 60 moves Financeiro_Caixa and Financeiro_Caixa_Link to GUID primary keys. The
        /// order matters: identifiers are filled before the column is made NOT NULL, old keys are
        /// dropped before new ones are added, and the column renames come last.
        /// </summary>
        public static void upVersion60()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificadores do Financeiro Caixa");
            UpdateAutomaticUI.updateLog();

            // The UPDATE is wrapped in EXEC so it is compiled only after the column check passes;
            // written directly, a reference to a missing Identificador column would fail the whole
            // batch at compile time. Inside the EXEC string every quote is doubled. REPLACE turns
            // each '0' of the template into a hex-digit class, so NULL rows and rows whose text
            // does not have that GUID shape receive NEWID().
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Caixa' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            EXEC ('UPDATE Financeiro_Caixa
                                    SET Identificador = NEWID()
                                    WHERE (Identificador IS NULL OR Identificador NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // Gives a new GUID to any row whose identifier reads as empty text. It uses EXEC for
            // the same reason as above, and the four quotes yield an empty literal once the EXEC
            // string is unescaped.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Caixa' 
                            AND COLUMN_NAME = 'Identificador')
                        BEGIN
                            EXEC ('UPDATE Financeiro_Caixa
                                SET Identificador = NEWID()
                                WHERE (CAST(Identificador AS VARCHAR(50)) = '''')')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // This step must follow the two updates, because ALTER COLUMN to NOT NULL fails while
            // any row is NULL, and a value that cannot convert to uniqueidentifier makes the type
            // change fail. After it succeeds, Identificador can carry the primary key built below.
            query = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa' 
                        AND (COLUMN_NAME = 'Identificador'))
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ALTER COLUMN Identificador uniqueidentifier NOT NULL ;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Identificadores do Link do Financeiro Caixa");
            UpdateAutomaticUI.updateLog();

            UpdateAutomaticUI.updateLog();

            // Adding a NOT NULL column with a DEFAULT fills every existing row with that default.
            // The column is never NULL, but all rows share one value, so it cannot be a key yet.
            query = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa_Link' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Link ADD Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // Replaces the shared default with a fresh GUID per row, so Ide is unique before the
            // clustered key is created. This batch has no column check and relies on the ADD above
            // having run.
            query = @"UPDATE Financeiro_Caixa_Link
                        SET Ide = NEWID()
                        WHERE (Ide = '00000000-0000-0000-0000-000000000000')";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // When the helper reports a primary key on ID, the old constraint is dropped by the
            // name PK_Financeiro_Caixa_Grupo. A table can hold only one primary key, so this must
            // happen before the Ide key is added.
            if (BLL.AtualizaBancoBLL.HasPrimaryKey("Financeiro_Caixa_Link", "ID"))
            {
                UpdateAutomaticUI.logHistory.Add("          > Removendo PK ID do Link do Financeiro Caixa");
                UpdateAutomaticUI.updateLog();

                query = @"ALTER TABLE dbo.Financeiro_Caixa_Link DROP CONSTRAINT [PK_Financeiro_Caixa_Grupo]";
                BLL.AtualizaBancoBLL.runCommandDB(query);

                UpdateAutomaticUI.updateLog();
            }

            // The clustered key on Ide is added only when the helper does not already report it,
            // so a repeat run skips it. With IGNORE_DUP_KEY = OFF, creation fails if duplicate Ide
            // values remain.
            if (!BLL.AtualizaBancoBLL.HasPrimaryKey("Financeiro_Caixa_Link", "Ide"))
            {
                UpdateAutomaticUI.logHistory.Add("          > Alterando PK do Link do Financeiro Caixa");
                UpdateAutomaticUI.updateLog();

                query = @"ALTER TABLE dbo.Financeiro_Caixa_Link ADD CONSTRAINT
                            PK_Financeiro_Caixa_Link PRIMARY KEY CLUSTERED 
                            (
                            Ide
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                BLL.AtualizaBancoBLL.runCommandDB(query);

                UpdateAutomaticUI.updateLog();
            }

            // Dropping PK_Financeiro_Caixa first also frees that constraint name, which the new
            // key on Identificador reuses below.
            if (BLL.AtualizaBancoBLL.HasPrimaryKey("Financeiro_Caixa", "ID"))
            {
                UpdateAutomaticUI.logHistory.Add("          > Removendo PK ID do Financeiro Caixa");
                UpdateAutomaticUI.updateLog();

                query = @"ALTER TABLE dbo.Financeiro_Caixa DROP CONSTRAINT [PK_Financeiro_Caixa]";
                BLL.AtualizaBancoBLL.runCommandDB(query);

                UpdateAutomaticUI.updateLog();
            }

            // The key is built only when the helper reports no primary key on either Identificador
            // or Ide. For example, a table already keyed on Ide makes the second test true, the
            // condition false, and the block is skipped.
            if (!BLL.AtualizaBancoBLL.HasPrimaryKey("Financeiro_Caixa", "Identificador") && !BLL.AtualizaBancoBLL.HasPrimaryKey("Financeiro_Caixa", "Ide"))
            {
                UpdateAutomaticUI.logHistory.Add("          > Alterando PK do Financeiro Caixa");
                UpdateAutomaticUI.updateLog();

                query = @"ALTER TABLE dbo.Financeiro_Caixa ADD CONSTRAINT
                            PK_Financeiro_Caixa PRIMARY KEY CLUSTERED 
                            (
                            Identificador
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                BLL.AtualizaBancoBLL.runCommandDB(query);

                UpdateAutomaticUI.updateLog();
            }

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos do Financeiro Caixa");
            UpdateAutomaticUI.updateLog();

            // The guard passes if any one of the three old column names exists, and then all three
            // sp_rename calls run. After they complete none of the old names remains, so a later
            // run skips the block.
            query = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa' 
                        AND (COLUMN_NAME IN ('Filial', 'Caixa', 'Usuario_Caixa')))
                        BEGIN
                            EXEC sp_rename 'Financeiro_Caixa.Filial', 'Filial__Codigo';
                            EXEC sp_rename 'Financeiro_Caixa.Caixa', 'Caixa__Codigo';
                            EXEC sp_rename 'Financeiro_Caixa.Usuario_Caixa', 'Usuario_Caixa__Codigo';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 60");
            UpdateAutomaticUI.updateLog();

            // Records 60 as the last applied version. This line is reached only after every
            // earlier call in the method has returned.
            BLL.Version_UABLL.upLastVersion(60);
        }

        #endregion

        #region "UPGRADE VERSÃO 61"

        /// <summary>
        /// Upgrade 61 adds the NOT NULL flag Self_Send_NFCe, default 0, to the payment methods
        /// table.
        /// </summary>
        public static void upVersion61()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de envio automatico de nota ");
            UpdateAutomaticUI.updateLog();

            // The check covers both table spellings and both column spellings, so any of the four
            // combinations skips the ALTER. For example, if FormaPagamento already has
            // SelfSendNfce, nothing is added. When the column is added, existing rows get 0
            // because it is NOT NULL with a default.
            query = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Formas_Pagamento'  OR TABLE_NAME = 'FormaPagamento')
                        AND (COLUMN_NAME = 'Self_Send_NFCe' OR COLUMN_NAME = 'SelfSendNfce'))
                        BEGIN
                            ALTER TABLE Formas_Pagamento ADD Self_Send_NFCe BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 61");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(61);
        }

        #endregion

        #region "UPGRADE VERSÃO 62"

        /// <summary>
        /// Upgrade 62 seeds two settings, ComportNovoItem and ImprimeAgrupado, for each of the
        /// SAIDA_CONFIG and VENDA_RAPIDA_CONFIG screens, four rows in all.
        /// </summary>
        public static void upVersion62()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configurações de Saída");
            UpdateAutomaticUI.updateLog();

            // The existence check matches only Config and Tela, not Filial, so a row for any
            // branch blocks the insert. New rows are always written for Filial 1. Values are
            // stored as text: 'N' here and 'False' for ImprimeAgrupado.
            query = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ComportNovoItem' AND Tela = 'SAIDA_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'SAIDA_CONFIG', 'ComportNovoItem', 'N')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.updateLog();

            query = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ImprimeAgrupado' AND Tela = 'SAIDA_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'SAIDA_CONFIG', 'ImprimeAgrupado', 'False')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configurações de Venda Rápida");
            UpdateAutomaticUI.updateLog();

            // Same pair of inserts as above, keyed on the VENDA_RAPIDA_CONFIG screen name so they
            // do not collide with the SAIDA_CONFIG rows.
            query = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ComportNovoItem' AND Tela = 'VENDA_RAPIDA_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'VENDA_RAPIDA_CONFIG', 'ComportNovoItem', 'N')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.updateLog();

            query = @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'ImprimeAgrupado' AND Tela = 'VENDA_RAPIDA_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'VENDA_RAPIDA_CONFIG', 'ImprimeAgrupado', 'False')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 62");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(62);
        }

        #endregion

        #region "UPGRADE VERSÃO 63"

        /// <summary>
        /// Upgrade 63 adds an all-branches access flag to Funcionarios and a table linking
        /// employees to branches.
        /// </summary>
        public static void upVersion63()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo permissões de acesso por filial");
            UpdateAutomaticUI.updateLog();

            // The outer check only asks whether Funcionarios has any column, which means whether
            // the table exists. The inner check skips the ALTER if Acessa_Todas_Filiais is already
            // there. NOT NULL with DEFAULT(1) sets the flag to 1 for every existing employee.
            query = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionarios' 
                            AND (COLUMN_NAME = 'Acessa_Todas_Filiais'))
                            BEGIN
                                ALTER TABLE Funcionarios ADD Acessa_Todas_Filiais BIT NOT NULL DEFAULT(1);
                            END
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // Creates Funcionario_Filial only when no table of that name exists. Ide is the
            // clustered key and has no default, so every insert must supply its own Ide value.
            query = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Funcionario_Filial')
                        BEGIN
                        CREATE TABLE [dbo].[Funcionario_Filial](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Funcionario__Codigo] [int] NOT NULL,
                            [Filial__Codigo] [int] NOT NULL,
                            [Apenas_Relatorio] [bit] NOT NULL,
                         CONSTRAINT [PK_Funcionario_Filial] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);
            
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 63");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(63);
        }

        #endregion

        #region "UPGRADE VERSÃO 64"

        /// <summary>
        /// Upgrade 64 adds Cancelado to Movimento_Produto; as a NOT NULL bit with DEFAULT(0), every
        /// existing row gets 0.
        /// </summary>
        public static void upVersion64()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de cancelamento na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            query = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'Cancelado'))
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Cancelado bit NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 64");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(64);
        }

        #endregion

        #region "UPGRADE VERSÃO 65"

        /// <summary>
        /// Upgrade 65 adds Tipo_Parcelamento to the payment methods table unless either spelling
        /// already exists in either table spelling.
        /// </summary>
        public static void upVersion65()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Verificando Campo Tipo_Parcelamento da tabela Formas_Pagamento");
            UpdateAutomaticUI.updateLog();

            // The new column is nullable and the ADD has no WITH VALUES, so SQL Server leaves
            // existing rows NULL. Only later inserts that omit the column receive 'B'.
            query = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Formas_Pagamento'  OR TABLE_NAME = 'FormaPagamento')
                        AND (COLUMN_NAME = 'Tipo_Parcelamento' OR COLUMN_NAME = 'TipoParcelamento'))
                        BEGIN
                            ALTER TABLE Formas_Pagamento ADD Tipo_Parcelamento varchar(1) DEFAULT 'B'
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 65");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(65);
        }

        #endregion

        #region "UPGRADE VERSÃO 66"

        /// <summary>
        /// Upgrade 66 adds two uniqueidentifier columns, one to Cli_For and one to
        /// Movimento_Produto, each guarded by its own check.
        /// </summary>
        public static void upVersion66()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Tabela Obrigatória na tabela Cli_For");
            UpdateAutomaticUI.updateLog();

            // As a NOT NULL column with a default, the new column gives every existing Cli_For row
            // that default value, so reading code never sees NULL here.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Cli_For' 
                            AND COLUMN_NAME = 'Tabela_Obrigatoria__Ide')
                        BEGIN
                        ALTER TABLE Cli_For ADD Tabela_Obrigatoria__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Tabela de Preço na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Same pattern on Movimento_Produto: existing movement rows get the column default.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Tabela_Preco__Ide')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Tabela_Preco__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 66");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(66);
        }

        #endregion

        #region "UPGRADE VERSÃO 67"

        /// <summary>
        /// Upgrade 67 is a data-only change to Financeiro_Conta.
        /// </summary>
        public static void upVersion67()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando lançamentos de contas a pagar por XML");
            UpdateAutomaticUI.updateLog();

            // No guard is needed for a rerun: after the first run, no payable row keeps Tipo 'P'
            // unless new rows were written that way. For example, a row with Pagar_Receber 'P' and
            // Tipo 'P' becomes Tipo 'G', while a row with Pagar_Receber 'R' and Tipo 'P' is left
            // alone.
            query = @"UPDATE Financeiro_Conta SET Tipo = 'G' WHERE Pagar_Receber = 'P' AND Tipo = 'P'";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 67");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(67);
        }

        #endregion

        #region "UPGRADE VERSÃO 68"

        /// <summary>
        /// Upgrade 68 redefines Movimento_Financeiro.Parcelamento_Numero when that column exists.
        /// </summary>
        public static void upVersion68()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando campo Parcelamento_Numero da tabela de Movimentos Financeiros");
            UpdateAutomaticUI.updateLog();

            // The ALTER fails if any row holds NULL, or text longer than 60 characters. A rerun
            // applies the same definition again.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Financeiro' 
                            AND COLUMN_NAME = 'Parcelamento_Numero')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ALTER COLUMN Parcelamento_Numero VARCHAR(60) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 68");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(68);
        }

        #endregion

        #region "UPGRADE VERSÃO 69"

        /// <summary>
        /// Upgrade 69 creates the Funcionario_Operacao table linking employee codes to operation
        /// codes.
        /// </summary>
        public static void upVersion69()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabelas de Operações por Funcionário");
            UpdateAutomaticUI.updateLog();

            // CREATE TABLE and the primary key share one guarded block, so the key is added only
            // in the run that creates the table. Ide has no default, so inserts must supply it.
            query = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Funcionario_Operacao')
                        BEGIN
                        CREATE TABLE dbo.Funcionario_Operacao
                            (
                            Ide uniqueidentifier NOT NULL,
                            Funcionario__Codigo INT NOT NULL,
                            Operacao__Codigo INT NOT NULL
                            )  ON [PRIMARY]

                        ALTER TABLE dbo.Funcionario_Operacao ADD CONSTRAINT
                            PK_Funcionario_Operacao PRIMARY KEY CLUSTERED 
                            (
                            Ide
                            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 69");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(69);
        }

        #endregion

        #region "UPGRADE VERSÃO 70"

        /// <summary>
        /// Upgrade 70 adds ten decimal(18,2) cost and pricing columns to Produtos_Preco. Each
        /// column has its own guard, so a column added earlier does not block the rest.
        /// </summary>
        public static void upVersion70()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campos adicionais para os preços dos produtos");
            UpdateAutomaticUI.updateLog();

            // The check accepts the column under either table and column spelling. DEFAULT('0') is
            // converted to decimal zero, and NOT NULL fills existing rows with it. decimal(18,2)
            // holds up to 16 digits before the point and 2 after, so 1234.567 is stored as
            // 1234.57.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Custo_Base') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'CustoBase'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Custo_Base [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'ICMS') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Icms'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD ICMS [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'ICMS_ST') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'IcmsSt'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD ICMS_ST [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'IPI') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Ipi'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD IPI [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // For Frete, Seguro, Outros, Markup, Desconto and Comissao the column spelling is the
            // same in both conventions, so only the table name differs between the two halves of
            // the check.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Frete') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Frete'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Frete [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Seguro') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Seguro'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Seguro [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Outros') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Outros'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Outros [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Markup') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Markup'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Markup [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Desconto') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Desconto'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Desconto [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Comissao') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Comissao'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Comissao [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            // Last of the ten; like the others it always adds the column to Produtos_Preco, even
            // though the check also looks at ProdutoPreco.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Custo_Operacional') OR
                            (TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'CustoOperacional'))
                        BEGIN
                        ALTER TABLE Produtos_Preco ADD Custo_Operacional [decimal](18, 2) NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 70");
            UpdateAutomaticUI.updateLog();

            BLL.Version_UABLL.upLastVersion(70);
        }

        #endregion

        #region "UPGRADE VERSÃO 71"

        /// <summary>
        /// Upgrade 71 widens price precision and introduces per-product counts of decimal places
        /// for quantity and price. The later updates depend on the earlier rename and on each
        /// other.
        /// </summary>
        public static void upVersion71()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campos de Produtos_Preco e Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18,10) keeps 10 fractional digits and leaves 8 before the point. A stored
            // price such as 123456789.50 cannot convert, and the ALTER fails, as it does if any
            // row is NULL.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos_Preco' AND COLUMN_NAME = 'Preco'))
                        BEGIN
                            ALTER TABLE Produtos_Preco ALTER COLUMN Preco DECIMAL(18,10) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.updateLog();
            // Same widening for Valor_Unit, with the same 8-integer-digit limit and the same NOT
            // NULL requirement.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Valor_Unit')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN Valor_Unit DECIMAL(18,10) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Qtde_Decimal na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // Existing products get 0 quantity decimals until the update further down changes
            // fractional ones. The check also accepts a table named Produto, but the ALTER always
            // targets Produtos.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Qtde_Decimal')
                        BEGIN
                            ALTER TABLE Produtos ADD Qtde_Decimal INT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Preco_Decimal na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // Existing products start with 2 price decimals. The second update below raises this
            // to 3 for some rows.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Preco_Decimal')
                        BEGIN
                            ALTER TABLE Produtos ADD Preco_Decimal INT NOT NULL DEFAULT(2);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campo Utiliza_3_Casas_Decimais na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The rename must run before the Preco_Decimal update, which refers to the new name.
            // Once renamed, this guard fails and a rerun skips it.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos' 
                            AND COLUMN_NAME = 'Utiliza_3_Casas_Decimais')
                        BEGIN
                            EXEC sp_rename 'Produtos.Utiliza_3_Casas_Decimais', 'Utiliza_Mais_De_2_Casas_Decimais';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando valores do campo Qtde_Decimal na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // Only rows still at 0 are changed, so a value set later by hand is kept. For example,
            // a product with Fracionado 1 and Qtde_Decimal 0 gets 3, while one with Fracionado 0
            // stays at 0.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos' 
                            AND COLUMN_NAME = 'Qtde_Decimal')
                        BEGIN
                            UPDATE Produtos 
                                    SET Qtde_Decimal = 3 
                                    WHERE Fracionado = 1 
                                    AND Qtde_Decimal = 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando valores do campo Preco_Decimal na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // This update relies on the previous one, since it needs Qtde_Decimal = 3. For
            // example, a product with Fracionado 1, the renamed flag 1 and quantity decimals 0
            // first gets 3 quantity decimals, then 3 price decimals. With Fracionado 0 and the
            // flag 1, it stays at 0 and 2. The guard tests Qtde_Decimal, not the renamed column.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos' 
                            AND COLUMN_NAME = 'Qtde_Decimal')
                        BEGIN
                            UPDATE Produtos 
                                    SET Preco_Decimal = 3 
                                    WHERE Utiliza_Mais_De_2_Casas_Decimais = 1 
                                    AND Qtde_Decimal = 3;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 71");
            UpdateAutomaticUI.updateLog();

            // Records 71 as the last applied version, once every batch above has returned.
            BLL.Version_UABLL.upLastVersion(71);
        }

        #endregion
        #endregion
    }
}
