/*
 * Brings a SQL Server schema from version 79 to 85, one public static step method per version.
 * Each step adds a progress line to UpdateAutomaticUI.logHistory, refreshes the display with
 * updateLog, and sends its T-SQL batches one at a time to BLL.AtualizaBancoBLL.runCommandDB. It
 * then stores UpdateAutomaticUI.stepVersion through BLL.Version_UABLL.upLastVersion. Most batches
 * are wrapped in an INFORMATION_SCHEMA existence test, so a step that stops partway can be run
 * again without repeating finished changes. The number logged and stored is whatever stepVersion
 * holds when the step runs, not a constant of the method.
 */
using DAL;
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region .: Updates :.

        /// <summary>
        /// Step 79 creates Conta_Corrente and then drops Contas_Bancarias and Permissoes. The
        /// batches only change the schema and copy no rows from the dropped tables, so their data
        /// is gone once this step runs.
        /// </summary>
        public static void upVersion79()
        {
            string sql = string.Empty;
            // Criando tabela de Conta Corrente 
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela Conta Corrente");
            // updateLog follows every Add so that the message is on screen before the command it
            // announces is sent.
            UpdateAutomaticUI.updateLog();
            // Creation is skipped when either Conta_Corrente or ContaBancaria already exists. Both
            // names count as the table being present.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Conta_Corrente' OR TABLE_NAME = 'ContaBancaria')
                        BEGIN
                        CREATE TABLE [dbo].[Conta_Corrente](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Codigo] [int] NOT NULL,
                            [Filial__Codigo] [int] NOT NULL,
                            [Carteira] [varchar](6) NOT NULL,
                            [CarteiraRemessa] [varchar](6) NOT NULL,
                            [Cod_Transmissao] [varchar](20) NOT NULL,
                            [Convenio] [varchar](10) NOT NULL,
                            [Nome] [varchar](30) NOT NULL,
                            [Banco__Codigo] [int] NOT NULL,
                            [Banco_Digito] [varchar](2) NOT NULL,
                            [Agencia] [varchar](10) NOT NULL,
                            [Agencia_Digito] [varchar](2) NOT NULL,
                            [Conta] [varchar](10) NOT NULL,
                            [Conta_Digito] [varchar](2) NOT NULL,
                            [Cedente] [varchar](10) NOT NULL,
                            [Inativo] [bit] NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                            [Ultima_Remessa] [int] NOT NULL,
                            [Nosso_Numero] [varchar](15) NOT NULL,
                            [CCM] [varchar](10) NOT NULL,
                            [Mensagem_Boleto1] [varchar](50) NOT NULL,
                            [Mensagem_Boleto2] [varchar](50) NOT NULL,
                            [Mensagem_Boleto3] [varchar](50) NOT NULL,
                         CONSTRAINT [PK_Conta_Corrente] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            // Every column is NOT NULL and has no default, so an insert into Conta_Corrente has to
            // supply each value. Rows are identified by the clustered primary key on Ide.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Deletando a tabela
            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Contas Bancarias");
            // This drop comes after the create above, so Conta_Corrente or ContaBancaria already
            // exists when Contas_Bancarias is removed.
            UpdateAutomaticUI.updateLog();
            // The existence check uses INFORMATION_SCHEMA.COLUMNS, which returns rows only for a
            // table that has columns. The table is dropped only if it is found, so this step can
            // be rerun.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Contas_Bancarias')
                        BEGIN
                        DROP TABLE Contas_Bancarias
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Deletando a tabela
            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Permissoes");
            UpdateAutomaticUI.updateLog();
            // Same guarded drop for Permissoes. Nothing happens when the table is already gone.
            sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Permissoes')
                        BEGIN
                        DROP TABLE Permissoes
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // The completion message and the stored version both read stepVersion here, so they
            // always agree.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // The version is recorded only after every command of this step has been issued, so
            // the stored version follows the last step run.
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Step 80 rebuilds Codigo_Ordenacao for products whose Codigo starts with '0'. It turns
        /// the code into a right-aligned, fixed-width text key with the leading zeros removed.
        /// </summary>
        public static void upVersion80()
        {
            string sql = string.Empty;

            // Ajustando Codigo_Ordenacao
            UpdateAutomaticUI.logHistory.Add("          > Ajustando ordenação dos códigos");
            UpdateAutomaticUI.updateLog();
            // Runs only when Codigo_Ordenacao exists, and rewrites keys on every run. Rerunning
            // gives the same result for the same Codigo.
            sql = @"IF EXISTS(
                                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                            TABLE_NAME = 'Produtos'
                                            AND (COLUMN_NAME = 'Codigo_Ordenacao'))
                                            BEGIN
                            
                            UPDATE Produtos SET 
                            Codigo_Ordenacao = right('++++++++++++++++++++++++++++++' + rtrim(SUBSTRING(Codigo, PATINDEX('%[^0]%', Codigo+'.'), LEN(Codigo))), 30) 
                            WHERE Codigo LIKE '0%'
                                            END";
            // Example: Codigo '00123'. PATINDEX('%[^0]%', '00123.') finds the first character that
            // is not '0' at position 3, and SUBSTRING from there gives '123'. RIGHT of the '+' run
            // followed by '123' keeps the last 30 characters, which end in '123' with '+' in
            // front. The appended '.' covers an all-zero Codigo: '000.' gives 4, SUBSTRING returns
            // '', and the key is '+' only. A code longer than 30 characters after its zeros are
            // removed keeps only its last 30.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Step 81 adds Codigo_EAN and three sort-key columns to Produtos. It fills each key from
        /// its source with the expression used for Codigo_Ordenacao in step 80. Codigo_EAN is added
        /// first because the last fill reads it.
        /// </summary>
        public static void upVersion81()
        {
            string sql = string.Empty;

            // Produtos
            UpdateAutomaticUI.logHistory.Add("          > Adicionando código EAN");
            UpdateAutomaticUI.updateLog();
            // Skipped if Codigo_EAN exists on either Produtos or Produto. The NOT NULL column gets
            // the '' default, which fills existing rows.
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Codigo_EAN'))
                        BEGIN
                            ALTER TABLE Produtos ADD Codigo_EAN VARCHAR(30) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando código ordenacao fabricante 1");
            UpdateAutomaticUI.updateLog();
            // Added with the '' default. The fill below treats '' as "key not computed yet".
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Codigo_Fabricante1_Ordenacao'))
                        BEGIN
                            ALTER TABLE Produtos ADD Codigo_Fabricante1_Ordenacao VARCHAR(30) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Fills only when the column exists, which the step above normally guarantees.
            sql = @"IF EXISTS(
                                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                            TABLE_NAME = 'Produtos'
                                            AND (COLUMN_NAME = 'Codigo_Fabricante1_Ordenacao'))
                                            BEGIN
                            UPDATE Produtos SET 
                        Codigo_Fabricante1_Ordenacao = right('++++++++++++++++++++++++++++++' + rtrim(SUBSTRING(Codigo_Fabricante1, PATINDEX('%[^0]%', Codigo_Fabricante1+'.'), LEN(Codigo_Fabricante1))), 30)
                        WHERE Codigo_Fabricante1_Ordenacao = ''
                                            END";
            // Unlike step 80, every row with an empty key is filled, whatever its first character.
            // The result is never '': an empty Codigo_Fabricante1 gives PATINDEX 1 on '.', an
            // empty SUBSTRING and a key of '+' only. So a rerun touches only rows still at the ''
            // default, such as rows added later without a key.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando código ordenacao fabricante 2");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Codigo_Fabricante2_Ordenacao'))
                        BEGIN
                            ALTER TABLE Produtos ADD Codigo_Fabricante2_Ordenacao VARCHAR(30) NOT NULL DEFAULT('')
                        END";
            // Codigo_Fabricante2_Ordenacao follows the same add-then-fill pair as the first
            // manufacturer key.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF EXISTS(
                                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                            TABLE_NAME = 'Produtos'
                                            AND (COLUMN_NAME = 'Codigo_Fabricante2_Ordenacao'))
                                            BEGIN
                        UPDATE Produtos SET 
                        Codigo_Fabricante2_Ordenacao = right('++++++++++++++++++++++++++++++' + rtrim(SUBSTRING(Codigo_Fabricante2, PATINDEX('%[^0]%', Codigo_Fabricante2+'.'), LEN(Codigo_Fabricante2))), 30)
                        WHERE Codigo_Fabricante2_Ordenacao = ''
                                            END";
            // Only rows still holding '' are filled, so keys computed on an earlier run stay as
            // they were.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando código ordenacao EAN");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Codigo_EAN_Ordenacao'))
                        BEGIN
                            ALTER TABLE Produtos ADD Codigo_EAN_Ordenacao VARCHAR(30) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF EXISTS(
                                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                            TABLE_NAME = 'Produtos'
                                            AND (COLUMN_NAME = 'Codigo_EAN_Ordenacao'))
                                            BEGIN
                        UPDATE Produtos SET 
                        Codigo_EAN_Ordenacao = right('++++++++++++++++++++++++++++++' + rtrim(SUBSTRING(Codigo_EAN, PATINDEX('%[^0]%', Codigo_EAN+'.'), LEN(Codigo_EAN))), 30)
                        WHERE Codigo_EAN_Ordenacao = ''
                                            END";
            // Rows whose Codigo_EAN is still '' get a key of '+' only. Because the fill skips
            // non-empty keys, a later change to Codigo_EAN is not picked up by rerunning this
            // step.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Step 82 makes Movimento_Financeiro.Forma_Pagamento__Ide required and keeps its type as
        /// uniqueidentifier.
        /// </summary>
        public static void upVersion82()
        {
            string sql = string.Empty;

            // Movimento Financeiro
            UpdateAutomaticUI.logHistory.Add("          > Alterando o campo Forma Pagamento Ide na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                    TABLE_NAME = 'Movimento_Financeiro' 
                                    AND COLUMN_NAME = 'Forma_Pagamento__Ide')
                        BEGIN
                            EXEC ('UPDATE Movimento_Financeiro SET Forma_Pagamento__Ide = ''00000000-0000-0000-0000-000000000000'' WHERE Forma_Pagamento__Ide IS NULL')
                            ALTER TABLE Movimento_Financeiro ALTER COLUMN Forma_Pagamento__Ide [uniqueidentifier] NOT NULL
                        END";
            // Order matters: NULLs are first set to the all-zero GUID, because ALTER COLUMN to NOT
            // NULL fails while any NULL is left. The UPDATE goes through EXEC so that it is
            // compiled only when the branch runs, not with the whole batch. Once no NULLs remain,
            // later runs change no rows and restate the same column type.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Step 83 restates Log.Tela as VARCHAR(200) NOT NULL whenever the column exists, so it
        /// runs again on every call. The ALTER fails if any Tela value is NULL or longer than 200
        /// characters.
        /// </summary>
        public static void upVersion83()
        {
            string sql = string.Empty;

            // Log
            UpdateAutomaticUI.logHistory.Add("          > Alterando o campo Tela na tabela Log");
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                    TABLE_NAME = 'Log' 
                                    AND COLUMN_NAME = 'Tela')
                        BEGIN
                            ALTER TABLE Log ALTER COLUMN Tela VARCHAR(200) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Step 84 adds Movimento_Mesa__Ide to Movimento. It then removes the Sequencia and Filial
        /// columns from Movimento_Mesa, each one after the default constraint bound to it.
        /// </summary>
        public static void upVersion84()
        {
            string sql = string.Empty;

            // Movimento Mesa
            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Ide do Movimento Mesa na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Movimento_Mesa__Ide'))
                        BEGIN
                            ALTER TABLE Movimento ADD Movimento_Mesa__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            // Existing Movimento rows take the all-zero GUID from the default, since a NOT NULL
            // column cannot be added to a table with rows unless it has one.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Deletando campos na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            // The steps below must stay in this order. The default constraint on Sequencia is
            // dropped before the column, because SQL Server will not drop a column that still has
            // a default bound to it.
            sql = @"BEGIN

                            DECLARE @df VARCHAR(50);
                            SET @df = (
                            SELECT o.name FROM sysobjects o 
                            inner join syscolumns c
                            ON o.id = c.cdefault
                            inner join sysobjects t
                            ON c.id = t.id
                            WHERE o.xtype = 'D'
                            and c.name = 'Sequencia'
                            and t.name = 'Movimento_Mesa');

                            DECLARE @sql VARCHAR(1023);
                            SET @sql = 'ALTER TABLE Movimento_Mesa DROP CONSTRAINT ' + @df;
                            EXEC (@sql);

                            IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa' 
                            AND COLUMN_NAME = 'Sequencia')
    
                                ALTER TABLE Movimento_Mesa DROP COLUMN Sequencia;

                       END";
            // @df gets the name of that constraint. syscolumns.cdefault holds the id of the
            // column's default object, xtype 'D' limits the match to default constraints, and the
            // join on t.name keeps it to Movimento_Mesa. The name is spliced into dynamic SQL run
            // by EXEC because DROP CONSTRAINT takes a literal name, not a variable.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // This step updates the log with no new history line of its own, so the last message
            // shown is still the Sequencia one.
            UpdateAutomaticUI.updateLog();
            sql = @"BEGIN

                            DECLARE @df VARCHAR(50);
                            SET @df = (
                            SELECT o.name FROM sysobjects o 
                            inner join syscolumns c
                            ON o.id = c.cdefault
                            inner join sysobjects t
                            ON c.id = t.id
                            WHERE o.xtype = 'D'
                            and c.name = 'Filial'
                            and t.name = 'Movimento_Mesa');

                            DECLARE @sql VARCHAR(1023);
                            SET @sql = 'ALTER TABLE Movimento_Mesa DROP CONSTRAINT ' + @df;
                            EXEC (@sql);

                            IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa' 
                            AND COLUMN_NAME = 'Filial')

                            ALTER TABLE Movimento_Mesa DROP COLUMN Filial;

                       END";
            // Same two-stage removal for Filial: first its default constraint, then the column if
            // it is present.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Step 85 adds SomaComissao to Movimento_Produto. DEFAULT(0) sets it to 0 on every
        /// existing row, so the NOT NULL holds.
        /// </summary>
        public static void upVersion85()
        {
            string sql = string.Empty;

            // Movimento Produto
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de soma de comissão na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'SomaComissao'))
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD SomaComissao bit NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // Records the version reached once the column step has been issued, matching the other
            // steps.
            BLL.Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion
    }
}
