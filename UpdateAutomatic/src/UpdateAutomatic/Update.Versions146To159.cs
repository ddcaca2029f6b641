/*
 * Brings an SQL Server database schema forward through a series of version steps, each a static
 * method of the partial Update class. Every step follows the same pattern: add an indented
 * progress line to the shared UpdateAutomaticUI.logHistory list, call UpdateAutomaticUI.updateLog,
 * then pass a T-SQL batch to AtualizaBancoBLL.runCommandDB. Each batch checks INFORMATION_SCHEMA
 * before it creates, alters, drops or renames anything, so running a step a second time finds its
 * work already done and changes nothing. The steps for versions 146 to 150 also log a completion
 * line and record UpdateAutomaticUI.stepVersion through Version_UABLL.upLastVersion.
 */
using BLL;
using DAL;
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using UpdateAutomatic;
using Util;

namespace UpdateAutomatic
{
    public partial class Update
    {

        /// <summary>
        /// Creates the Email_Log table in one guarded batch. If a table with that name already
        /// exists, the batch does nothing, whatever columns that table has.
        /// </summary>
        public static void upVersion159()
        {
            // Starts empty and is overwritten before each runCommandDB call; no step reads it
            // before assigning it, and every other step declares it the same way.
            String sql = String.Empty;

            // The message goes into the logHistory list before the command runs. If runCommandDB
            // throws, the last logged line names the step that was being attempted.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela para verificação de e-mails");
            UpdateAutomaticUI.updateLog();

            // Ide is the NONCLUSTERED primary key, and Id, an IDENTITY starting at 1 and rising by
            // 1, carries the UNIQUE CLUSTERED index. Rows are therefore stored in Id order, so new
            // rows go at the end instead of at positions set by random GUID values. No column has
            // a default, so every insert must supply every value except Id.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Email_Log')
                        BEGIN
                        CREATE TABLE Email_Log(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Filial INT NOT NULL,
                            Relacionado_Tipo INT NOT NULL,
                            Relacionado_Ide UNIQUEIDENTIFIER NOT NULL,
                            Servico INT NOT NULL,
                            Transaction_ID UNIQUEIDENTIFIER NOT NULL,
                            Email_Data DATETIME NOT NULL,
                            Email_De VARCHAR(MAX) NOT NULL,
                            Email_Para VARCHAR(MAX) NOT NULL,
                            Assunto VARCHAR(200) NOT NULL,
                            Mensagem VARCHAR(MAX) NOT NULL,
                            Mensagem_TXT VARCHAR(MAX) NOT NULL,
                            Data_Envio DATETIME NOT NULL,
                            Usuario_Envio INT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Email_Log] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            // No check is needed on the C# side, because the IF NOT EXISTS inside the batch turns
            // this call into a no-op once Email_Log exists.
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds Fator and Fator_Unidade__Ide to Produtos, each in its own guarded batch, so a
        /// column that is already there does not stop the other one from being added.
        /// </summary>
        public static void upVersion158()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas para cálculo de fator na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The guard looks for a Fator column on a table named either Produtos or Produto, and
            // a match on either name skips the ALTER, which targets Produtos. DECIMAL(10,2) holds
            // eight digits before the point and two after, for example 12345678.99. NOT NULL with
            // DEFAULT(0) gives every existing row 0 when the column is added.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Fator')
                        BEGIN
                            ALTER TABLE Produtos ADD Fator DECIMAL(10,2) NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Uses the same guard on both table names. The NOT NULL DEFAULT fills every existing
            // Produtos row from the default, which lets the column be added to a table that
            // already has data.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Fator_Unidade__Ide')
                        BEGIN
                            ALTER TABLE Produtos ADD Fator_Unidade__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Runs four guarded batches in this order: add Entregador__Codigo to Delivery, drop the
        /// Entregador table, then add the Entregador and Veiculo__Ide columns to Funcionarios.
        /// </summary>
        public static void upVersion157()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Entregador na tabela de Delivery");
            UpdateAutomaticUI.updateLog();
            // Entregador__Codigo is an INT with DEFAULT (0), so existing Delivery rows get 0. It
            // sits beside the UNIQUEIDENTIFIER Entregador__Ide column that upVersion153 creates in
            // this table.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Delivery' 
                        AND (COLUMN_NAME = 'Entregador__Codigo'))
                        BEGIN
                            ALTER TABLE Delivery ADD Entregador__Codigo INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Entregador");
            UpdateAutomaticUI.updateLog();
            // The DROP removes the Entregador table and all its rows, and this step copies nothing
            // out of it first. Because of the IF EXISTS, later runs skip the DROP once the table
            // is gone. This is the same table whose columns upVersion146 changes.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE 
                        TABLE_NAME = 'Entregador')
                        BEGIN
                            DROP TABLE Entregador
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Entregador na tabela de Funcionários");
            UpdateAutomaticUI.updateLog();
            // The outer IF EXISTS looks for any column of Funcionarios, which is true exactly when
            // the table exists, so a database without Funcionarios skips both checks. The inner IF
            // NOT EXISTS guards the ALTER itself. BIT DEFAULT (0) gives existing employees 0.
            sql = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionarios' 
                            AND (COLUMN_NAME = 'Entregador'))
                            BEGIN
                                ALTER TABLE Funcionarios ADD Entregador BIT NOT NULL DEFAULT (0);
                            END
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Veiculo__Ide na tabela Funcionarios");
            UpdateAutomaticUI.updateLog();
            // Uses the same two-level guard as the previous batch, this time for Veiculo__Ide. It
            // is a separate batch, so each column is checked and added on its own.
            sql = @"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                TABLE_NAME = 'Funcionarios'
                                AND COLUMN_NAME = 'Veiculo__Ide')
                            BEGIN
                                ALTER TABLE Funcionarios ADD Veiculo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a Utilizar_TEF BIT column, defaulting to 0, to Formas_Pagamento in one guarded
        /// batch.
        /// </summary>
        public static void upVersion156()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo para TEF na Forma de Pagamento");
            UpdateAutomaticUI.updateLog();
            // The guard accepts two table spellings and two column spellings, and any matching
            // pair skips the ALTER. SQL Server's = comparison ignores trailing spaces, so
            // 'Formas_Pagamento ' with its trailing space still matches the Formas_Pagamento
            // table.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Formas_Pagamento ' OR TABLE_NAME = 'FormaPagamento')
                            AND (COLUMN_NAME = 'Utilizar_TEF' OR COLUMN_NAME = 'UtilizarTef')) 
                            BEGIN
                                ALTER TABLE Formas_Pagamento ADD Utilizar_TEF BIT NOT NULL DEFAULT(0)
                            END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds Ativar_TEF, Caminho_TEF and Registro_Certificacao to Filial, each in its own
        /// guarded batch. Any of them already present is left as it is, and the rest are still
        /// added.
        /// </summary>
        public static void upVersion155()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo para TEF na Filial");
            UpdateAutomaticUI.updateLog();

            // Ativar_TEF is a BIT with DEFAULT(0), so every existing Filial row gets 0 when the
            // column is added.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Ativar_TEF')
                        BEGIN
                            ALTER TABLE Filial ADD Ativar_TEF BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The NOT NULL DEFAULT lets the column be added while Filial already has rows. Stored
            // values are limited to 100 characters.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Caminho_TEF')
                        BEGIN
                            ALTER TABLE Filial ADD Caminho_TEF VARCHAR(100) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Registro_Certificacao follows the same pattern as Caminho_TEF, with a 50-character
            // limit.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Registro_Certificacao')
                        BEGIN
                            ALTER TABLE Filial ADD Registro_Certificacao VARCHAR(50) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds Validade_Dias, an INT defaulting to 0, to Produtos. Like the other Produtos steps,
        /// its guard also accepts a table named Produto.
        /// </summary>
        public static void upVersion154()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Validade_Dias na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Validade_Dias')
                        BEGIN
                            ALTER TABLE Produtos ADD Validade_Dias INT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Creates the Delivery table, drops four old columns from Movimento, then adds
        /// Delivery__Ide to Movimento and Movimento_Produto. The drops run before the adds, and
        /// each drop is a separate batch, so a column that is already gone does not block the
        /// others.
        /// </summary>
        public static void upVersion153()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Delivery");
            UpdateAutomaticUI.updateLog();
            // Uses the same key layout as Email_Log: Ide is a nonclustered GUID primary key and Id
            // is a clustered IDENTITY. Entregador__Ide is the column beside which upVersion157
            // adds an INT Entregador__Codigo.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Delivery')
                        BEGIN
                        CREATE TABLE Delivery(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Entregador__Ide UNIQUEIDENTIFIER NOT NULL,
                            Data DATETIME NOT NULL,
                            Responsavel INT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Delivery] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Removendo campos desnecessários da tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // DROP COLUMN discards the Delivery_Ide value of every Movimento row, and this step
            // does not copy those values anywhere first.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Delivery_Ide')
                        BEGIN
                            ALTER TABLE Movimento DROP COLUMN Delivery_Ide
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Delivery_Data goes the same way, guarded so it is skipped if it is already absent.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Delivery_Data')
                        BEGIN
                            ALTER TABLE Movimento DROP COLUMN Delivery_Data
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Delivery_Por')
                        BEGIN
                            ALTER TABLE Movimento DROP COLUMN Delivery_Por
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Removes Entregador__Ide from Movimento. A column of the same name is still created
            // in the Delivery table above.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Entregador__Ide')
                        BEGIN
                            ALTER TABLE Movimento DROP COLUMN Entregador__Ide
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Delivery na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            // The name has a double underscore, so Delivery__Ide is a different column from the
            // Delivery_Ide dropped earlier. The guard checks the new name, and the add runs after
            // all the drops.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Delivery__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD Delivery__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Delivery na tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            // Gives Movimento_Produto its own Delivery__Ide, with the same type and default as the
            // one on Movimento.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Delivery__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Delivery__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a Save_Machine_Mac VARCHAR(20) column to seven tables: Movimento,
        /// Movimento_Produto, Movimento_Financeiro, Movimento_NFe, Movimento_Mesa, Financeiro_Conta
        /// and Financeiro_Caixa. It also adds Efetivado_Machine_Mac and Desefetivado_Machine_Mac to
        /// Movimento and renames one Movimento_NFe column.
        /// </summary>
        public static void upVersion152()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Each column is NOT NULL with a DEFAULT, so existing rows are filled from the default
            // and later inserts that leave the column out get it as well. Values are limited to 20
            // characters.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Efetivado_Machine_Mac na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Efetivado_Machine_Mac is added only to Movimento, in the same form as
            // Save_Machine_Mac.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Efetivado_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento ADD Efetivado_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Desefetivado_Machine_Mac na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Desefetivado_Machine_Mac completes the trio of machine columns on Movimento.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Desefetivado_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento ADD Desefetivado_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Movimento NFe");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando coluna Bridge_Machine_Name na tabela Movimento NFe");
            UpdateAutomaticUI.updateLog();
            // sp_rename takes the old name qualified as Table.Column and the new name without a
            // qualifier. The IF EXISTS checks the old name, so once the rename is done, later runs
            // find nothing to rename and skip it.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_NFe' 
                        AND (COLUMN_NAME = 'Bridge_Machine_Name'))
                        BEGIN
                            EXEC sp_rename 'Movimento_NFe.Bridge_Machine_Name', 'Save_Machine_Name';
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Save_Machine_Mac na tabela Financeiro Caixa");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Save_Machine_Mac')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD Save_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Creates Movimento_Delivery_Status and adds an INT Delivery_Status column to Movimento,
        /// which gives existing rows 0.
        /// </summary>
        public static void upVersion151()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Movimento Delivery Status");
            UpdateAutomaticUI.updateLog();
            // Uses the same layout as Delivery and Email_Log. Movimento__Ide, Status_Delivery and
            // the date columns have no defaults, so each insert must supply them.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Movimento_Delivery_Status')
                        BEGIN
                        CREATE TABLE Movimento_Delivery_Status(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Movimento__Ide UNIQUEIDENTIFIER NOT NULL,
                            Status_Delivery INT NOT NULL,
                            Data DATETIME NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Movimento_Delivery_Status] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Delivery_Status na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // This Movimento column is separate from the new table. The guard checks only the
            // column name on Movimento.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Delivery_Status')
                        BEGIN
                            ALTER TABLE Movimento ADD Delivery_Status INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds Calculo_Custo to Filial, then logs that the step is complete and records the
        /// version.
        /// </summary>
        public static void upVersion150()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo para Frete no Custo na Filial");
            UpdateAutomaticUI.updateLog();
            // Calculo_Custo is an INT with DEFAULT(0), so every existing Filial row starts at 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Calculo_Custo')
                        BEGIN
                            ALTER TABLE Filial ADD Calculo_Custo INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Unlike the steps for 151 to 159, this one ends by logging completion and recording
            // the version. The message appends whatever stepVersion holds; for example, 150 yields
            // the indented text ending in "versão 150".
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            // If runCommandDB throws, the call here is never reached, so the version is recorded
            // only after the step's batch has returned.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds Calcula_Comissao to Movimento_Produto and records the version.
        /// </summary>
        public static void upVersion149()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Calcula_Comissao na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            // The default is 1, not 0, so existing Movimento_Produto rows, and inserts that leave
            // the column out, get 1.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Calcula_Comissao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Calcula_Comissao BIT NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Creates Produto_Promocao, adds Tipo_Promocao to Produtos, and adds promotion totals to
        /// Movimento and Movimento_Produto, then records the version.
        /// </summary>
        public static void upVersion148()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Promoções para os Produtos");
            UpdateAutomaticUI.updateLog();
            // The guard accepts either Produto_Promocao or ProdutoPromocao, so nothing is created
            // if a table with either name exists. The decimal scales differ by column: Qtde
            // DECIMAL(18,4) keeps four places (2.5000), Perc keeps two (12.50), and Valor keeps
            // ten places with eight integer digits left.
            sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Produto_Promocao' OR TABLE_NAME = 'ProdutoPromocao')
                        BEGIN
                        CREATE TABLE Produto_Promocao (
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Produto__Codigo VARCHAR(30) NOT NULL,
                            Tipo INT NOT NULL,
                            Tabela__Ide UNIQUEIDENTIFIER NOT NULL,
                            Data_IN DATETIME NOT NULL,
                            Data_FN DATETIME NOT NULL,
                            Hora_IN DATETIME NOT NULL,
                            Hora_FN DATETIME NOT NULL,
                            Dia_Semana INT NOT NULL,
                            Qtde DECIMAL(18,4) NOT NULL,
                            Perc DECIMAL(18,2) NOT NULL,
                            Valor DECIMAL(18,10) NOT NULL,
                            Status INT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                        CONSTRAINT [PK_Ide_Produto_Promocao] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Tipo de Promoção nos produtos");
            UpdateAutomaticUI.updateLog();
            // Tipo_Promocao is an INT on Produtos, and existing rows get 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Tipo_Promocao')
                        BEGIN
                            ALTER TABLE Produtos ADD Tipo_Promocao INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Promoção para o Movimento");
            UpdateAutomaticUI.updateLog();
            // Movimento gets Total_Promocao and Movimento_Produto gets Valor_Promocao. Both are
            // DECIMAL(18,2) with a default of 0, and each is added in its own guarded batch.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Total_Promocao')
                        BEGIN
                            ALTER TABLE Movimento ADD Total_Promocao DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Valor_Promocao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Valor_Promocao DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Adds Adicional_Max, an INT defaulting to 0, to Produtos, then records the version.
        /// </summary>
        public static void upVersion147()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Adicional Max na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Adicional_Max')
                        BEGIN
                            ALTER TABLE Produtos ADD Adicional_Max INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        /// <summary>
        /// Works on the Entregador table: it adds Veiculo__Ide and then drops Tipo_Veiculo. Once
        /// upVersion157 has dropped the whole table, both batches here find nothing to do.
        /// </summary>
        public static void upVersion146()
        {
            String sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campo de Veículo na tabela Entregador");
            // The guard has two parts: the column must be missing, and the table must exist, which
            // is tested by looking for any column of Entregador. Without the second part, a
            // database that lacks the table would reach the ALTER.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Entregador' 
                            AND COLUMN_NAME = 'Veiculo__Ide') 
                            AND EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Entregador')
                        BEGIN
                            ALTER TABLE Entregador ADD Veiculo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // The drop runs after Veiculo__Ide is added. Its IF EXISTS skips it when either the
            // column or the whole table is absent.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Entregador' 
                            AND COLUMN_NAME = 'Tipo_Veiculo')
                        BEGIN
                            ALTER TABLE Entregador DROP COLUMN Tipo_Veiculo
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion);
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
    }
}
