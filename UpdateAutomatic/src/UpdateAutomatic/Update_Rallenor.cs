/*
 * Applies database schema upgrades for versions 92 through 99, one static method per version on
 * the partial Update class. Each method builds T-SQL scripts and runs them through
 * AtualizaBancoBLL.runCommandDB. The scripts are guarded by INFORMATION_SCHEMA lookups, so running
 * a step again skips the structural changes that are already in place. Progress lines are appended
 * to UpdateAutomaticUI.logHistory and shown with updateLog. Each method then stores
 * UpdateAutomaticUI.stepVersion through Version_UABLL.upLastVersion after all of its scripts have
 * been sent, so the caller must set stepVersion to the matching version before it calls the
 * method.
 */
using System.Windows;
using Util;
using DevExpress.Xpf.Core;
using Entity;
using BLL;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Windows.Controls;
using System.Drawing.Printing;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region Versao 92

        public static void upVersion92()
        {
            // Every script in these methods is assigned before it is run, so the empty initial
            // value is never sent to the database.
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela Produto Fornecedores");
            // The guard checks TABLES by name only, with no schema filter, so a
            // Produto_Fornecedores table in any schema prevents the dbo table from being created.
            // The Ide GUID is the clustered key. The product and supplier codes have no foreign
            // keys here.
            script = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Produto_Fornecedores')
                        BEGIN
                            CREATE TABLE [dbo].[Produto_Fornecedores](
                                [Ide] [uniqueidentifier] NOT NULL,
                                [Produto__Codigo] [varchar](40) NOT NULL,
                                [Cli_For__Codigo] [bigint] NOT NULL,
                                [Codigo_Fornecedor] [varchar](30) NOT NULL,
                                CONSTRAINT [PK_Ide_Produto_Fornecedores] PRIMARY KEY CLUSTERED	([Ide] ASC)
                                WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY]
                        END";
            
            AtualizaBancoBLL.runCommandDB(script);

            // In this step the earlier log line is added without an updateLog call, so it appears
            // on screen together with this completion line.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // Runs only after the script above, so the recorded version moves to stepVersion once
            // the table statement has been issued.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion 

        #region Versao 93

        // INCLUINDO CAMPO DE TIPO DE IMPRESSAO NA TABELA DE OPERACOES

        public static void upVersion93()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Tipo de Impressão na tabela Operações");
            UpdateAutomaticUI.updateLog();
            // The outer check makes sure Operacoes exists, and the inner check makes sure the
            // column is missing. Because the column is NOT NULL with DEFAULT(0), SQL Server fills
            // every existing row with 0 when it is added.
            script = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Operacoes')
                        BEGIN
                        
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Operacoes' 
                            AND COLUMN_NAME = 'Tipo_Impressao_Ticket')
                        BEGIN
                            ALTER TABLE Operacoes ADD Tipo_Impressao_Ticket int NOT NULL DEFAULT(0)
                        END

                        END";
            AtualizaBancoBLL.runCommandDB(script);

            // Runs after the column is added, so every row that just received the default 0 is
            // changed to 1. The statement is not tied to the column being new, so running it again
            // also turns any later row with 0 into 1.
            script = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Operacoes')
                        BEGIN
                        
                        UPDATE Operacoes SET Tipo_Impressao_Ticket = 1 WHERE Tipo_Impressao_Ticket = 0

                        END";
            AtualizaBancoBLL.runCommandDB(script);
            
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion

        #region Versao 94

        public static void upVersion94()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo ID na tabela Funcionarios Permissões");
            UpdateAutomaticUI.updateLog();
            // Removes the key first, because SQL Server refuses to drop a column that a primary
            // key constraint still depends on. The DROP COLUMN below would fail otherwise.
            AtualizaBancoBLL.dropPrimaryKey("FuncionariosPermissoes", "ID");

            // The table and column checks let this run safely on a database where ID was already
            // removed.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'FuncionariosPermissoes') AND
                        EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'FuncionariosPermissoes' 
                            AND COLUMN_NAME = 'ID')
                        BEGIN
                            ALTER TABLE FuncionariosPermissoes DROP COLUMN ID
                        END";

            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo Ide na tabela Funcionarios Permissões");
            UpdateAutomaticUI.updateLog();

            // The new column needs a default because the table may already hold rows and the
            // column is NOT NULL. Every existing row gets the same placeholder literal, which the
            // later step replaces.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'FuncionariosPermissoes') AND
                        NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'FuncionariosPermissoes' 
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE FuncionariosPermissoes ADD Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";

            AtualizaBancoBLL.runCommandDB(script);

            // The key check keeps the constraint from being added a second time when the step is
            // run again. An ADD CONSTRAINT on a table that already has that key would fail.
            if (!AtualizaBancoBLL.HasPrimaryKey("FuncionariosPermissoes", "Ide"))
            {
                // NEWID() must run before the key is created. Without it, every existing row would
                // share the placeholder value and the clustered primary key would fail on
                // duplicates. The WHERE uses the same literal as the default, so only rows still
                // holding the placeholder get new identifiers.
                script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'FuncionariosPermissoes') AND
                            EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'FuncionariosPermissoes' 
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            UPDATE FuncionariosPermissoes SET Ide = NEWID() WHERE (Ide = '00000000-0000-0000-0000-000000000000')
                            ALTER TABLE FuncionariosPermissoes ADD CONSTRAINT PK_FuncionarioPermissao PRIMARY KEY CLUSTERED ( Ide ASC ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";

                AtualizaBancoBLL.runCommandDB(script);
            }

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion

        #region Versao 95

        // ADICIONANDO CAMPOS NO MOVIMENTO PARA CONSISTIR EFETIVACAO OU DESEFETIVACAO DO ESTOQUE NO BRIDGE

        public static void upVersion95()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de estoque no Movimento para o Bridge");
            UpdateAutomaticUI.updateLog();

            // This check and the next one test only for the column, not for the table, so
            // Movimento is assumed to exist. Existing rows get 0 for each flag through the NOT
            // NULL default.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Efetivado_Estoque_Bridge')
                        BEGIN
                            ALTER TABLE Movimento ADD Efetivado_Estoque_Bridge BIT NOT NULL DEFAULT(0)
                        END";

            AtualizaBancoBLL.runCommandDB(script);

            // This flag is kept separate from Efetivado_Estoque_Bridge, so a movement can record
            // each of the two stock actions on its own.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Bridge')
                        BEGIN
                            ALTER TABLE Movimento ADD Desefetivado_Estoque_Bridge BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion


        #region Versao 96

        // CRIANDO A ESTRUTURA DE  REMOVER DESPESA ACESSÓRIA

        public static void upVersion96()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Removendo coluna de despesas acessorias");
            UpdateAutomaticUI.updateLog();

            // Called before the column is dropped, because SQL Server will not drop a column while
            // a constraint such as a default still refers to it.
            AtualizaBancoBLL.dropConstraint("Movimento", "DespesaAcessoria");

            // The existence check makes the drop a no-op when DespesaAcessoria is already gone, so
            // the step can be repeated.
            script = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'DespesaAcessoria'))
                        BEGIN
                            ALTER TABLE Movimento DROP COLUMN DespesaAcessoria
                        END";

            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion
        
        #region Versao 97

        // CRIANDO A ESTRUTURA DE ALTERAÇÕES DOS BANCOS DE FABRICACAO E FORMA DE PAGAMENTO

        public static void upVersion97()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Data Alteração na tabela Fabricação");
            UpdateAutomaticUI.updateLog();
            // The guard accepts either table name and either column spelling. For example, if
            // Producao already has a DataAlteracao column, the NOT EXISTS is false and Fabricacao
            // is left unchanged. When nothing matches, the column is always added to Fabricacao.
            // Existing rows get the 1900-01-01 date.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao')
                            AND (COLUMN_NAME = 'Data_Alteracao' OR COLUMN_NAME = 'DataAlteracao'))
                        BEGIN
                            ALTER TABLE Fabricacao ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Data Alteração na tabela Forma Pagamento");
            UpdateAutomaticUI.updateLog();
            // This follows the same pattern as the Fabricacao step: a match on Formas_Pagamento or
            // FormaPagamento with either column spelling skips the ALTER. Otherwise the column is
            // added to Formas_Pagamento.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Formas_Pagamento'  OR TABLE_NAME = 'FormaPagamento')
                            AND (COLUMN_NAME = 'Data_Alteracao' OR COLUMN_NAME = 'DataAlteracao'))
                        BEGIN
                            ALTER TABLE Formas_Pagamento ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion

        #region Versao 98

        // IMPLEMENTAR QUANTIDADE DE PESSOAS

        public static void upVersion98()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de quantidade de pessoas na tabela Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento_Mesa rows get 0 through the NOT NULL default, so the column has a
            // value for all rows immediately.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Mesa' 
                            AND COLUMN_NAME = 'Qtde_Pessoas')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD Qtde_Pessoas INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion

        #region Versao 99

        // ALTERAR ESTRUTURA PARA USUÁRIO E DATA DE CANCELAMENTO DO ITEM DA COMANDA

        public static void upVersion99()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Cancelamento na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Existing items get the 1900-01-01 date through the default, so a NOT NULL date
            // column can be added to a table that already holds rows.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Cancelado_Data')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Cancelado_Data DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Funcionario Cancelamento na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Existing items receive 0 in this column through the NOT NULL default.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Cancelado_Funcionario')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Cancelado_Funcionario INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Comentario Cancelamento na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // The comment column holds at most 30 characters. The default fills it for existing
            // rows, as with the two cancellation columns added just before.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Cancelado_Comentario')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Cancelado_Comentario VARCHAR(30) NOT NULL DEFAULT('')
                        END";
            AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // As in every step in this file, the version is stored last. The three column
            // additions before it are each guarded, so running this step again after a stop before
            // this line changes nothing.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }

        #endregion
    }
}
