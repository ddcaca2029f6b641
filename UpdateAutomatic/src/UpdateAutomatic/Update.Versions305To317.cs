/*
 * Each method brings a SQL Server database up to one schema version, from 305 to 317, by running a
 * fixed sequence of steps through BLL.AtualizaBancoBLL. Most steps add a short message to the
 * shared UpdateAutomaticUI.logHistory, call updateLog, and then run a SQL batch or a rename
 * helper. Most batches that add a column first look it up in INFORMATION_SCHEMA.COLUMNS, so
 * running them again leaves the schema unchanged. Within a method the order matters: renames come
 * before statements that use the new names, and value remaps come before the key renames that
 * would stop them from matching. The methods share no state except the log and the database.
 */
using Util;
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {

		/// <summary>
		/// Renames the three chart-of-accounts tables and their columns, working from level 3 down
		/// to level 1. For each table it renames the table first, then adds Status, then renames
		/// the columns. The Status guard and the ALTER both use the new table name. If the rename
		/// ran later, the guard would find no Status column under a name that does not yet exist,
		/// and the ALTER would fail on a missing table.
		/// </summary>
		public static void upVersion317()
		{
			// Reused for every batch in this method; each assignment replaces the previous
			// statement before it runs, so the empty start value is never executed.
			string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Plano_Contas3 para PlanoConta3");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.renameTable("Plano_Contas3", "PlanoConta3");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela PlanoConta3");
            UpdateAutomaticUI.updateLog();
            // Adding a NOT NULL column with a DEFAULT makes SQL Server fill every existing row
            // with that default, so all current PlanoConta3 rows get Status 0. The guard lets a
            // second run skip the ALTER instead of failing on a duplicate column.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'PlanoConta3'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE PlanoConta3 ADD Status INT NOT NULL DEFAULT 0
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna Data_Alteracao para DataAlteracao");
            UpdateAutomaticUI.updateLog();
            // Uses the new table name PlanoConta3, because the table rename above has already
            // happened; the old name Plano_Contas3 would no longer be found.
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta3", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Plano_Contas2 para PlanoConta2");
            UpdateAutomaticUI.updateLog();
            // Follows the same rename, add Status, rename Data_Alteracao pattern as PlanoConta3.
            // PlanoConta2 also gets a Plano_Pai rename, which level 3 does not.
            BLL.AtualizaBancoBLL.renameTable("Plano_Contas2", "PlanoConta2");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela PlanoConta2");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'PlanoConta2'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE PlanoConta2 ADD Status INT NOT NULL DEFAULT 0
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna Data_Alteracao para DataAlteracao");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta2", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna Plano_Pai para PlanoPai");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta2", "Plano_Pai", "PlanoPai");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Plano_Contas1 para PlanoConta1");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.renameTable("Plano_Contas1", "PlanoConta1");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela PlanoConta1");
            UpdateAutomaticUI.updateLog();
            // Same guarded Status addition as for the other two levels; only the indentation
            // inside the string differs.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'PlanoConta1'
                                    AND COLUMN_NAME = 'Status')
                                BEGIN
                                    ALTER TABLE PlanoConta1 ADD Status INT NOT NULL DEFAULT 0
                                END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna Data_Alteracao para DataAlteracao");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta1", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Alterando a coluna Plano_Pai para PlanoPai");
            UpdateAutomaticUI.updateLog();
            // Last step of the method; PlanoConta1 ends up with the same renamed columns as
            // PlanoConta2.
            BLL.AtualizaBancoBLL.renameColumn("PlanoConta1", "Plano_Pai", "PlanoPai");
        }

        /// <summary>
        /// Adds two columns: a bit flag on the products table and a converted-quantity column on
        /// Movimento_Produto. Both are guarded, so rerunning the method is harmless.
        /// </summary>
        public static void upVersion316()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add(" > Adicionando coluna para editar fator na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The guard passes if EditarFator exists in either Produtos or Produto. The ALTER runs
            // only when neither table has the column, and it always targets Produtos. Existing
            // products get 0 (false) from the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                                AND COLUMN_NAME = 'EditarFator')
                            BEGIN
                                ALTER TABLE Produtos ADD EditarFator BIT NOT NULL DEFAULT (0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando QtdeConvertida na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18,5) keeps five decimal places and up to 13 integer digits. For example,
            // 2.333333 is stored as 2.33333. Existing movement rows get 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'QtdeConvertida')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD QtdeConvertida DECIMAL(18,5) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a set of DFe fields to Financeiro_Conta, one guarded ALTER per column. The columns
        /// are model, series, subseries, access key, issue and entry dates, CFOP, and ICMS, ICMS
        /// ST, freight, insurance, other, discount and total amounts. Each one is NOT NULL with a
        /// default, so existing account rows get the default value and code that reads them never
        /// sees NULL.
        /// </summary>
        public static void upVersion315()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ModeloDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ModeloDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ModeloDfe INT NOT NULL DEFAULT 0
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para SerieDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'SerieDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD SerieDfe INT NOT NULL DEFAULT 0
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para SubserieDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'SubserieDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD SubserieDfe INT NOT NULL DEFAULT 0
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ChaveDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            // ChaveDfe holds at most 60 characters. Because the column is NOT NULL, inserts that
            // omit it take the default instead of failing.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ChaveDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ChaveDfe VARCHAR(60) NOT NULL DEFAULT ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para EmissaoDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            // DATETIME columns default to the fixed date 1900-01-01 00:00:00, which existing rows
            // receive in place of a real issue date.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'EmissaoDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD EmissaoDfe DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para DataHoraEntradaDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'DataHoraEntradaDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD DataHoraEntradaDfe DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Repeats the DataHoraEntradaDfe step above with the same guard. Once the column
            // exists, this second batch finds it and changes nothing; only a second log entry is
            // added.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para DataHoraEntradaDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'DataHoraEntradaDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD DataHoraEntradaDfe DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para CfopDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'CfopDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD CfopDfe INT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para BcIcmsDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18,2) keeps two decimal places, and SQL Server rounds values on conversion.
            // For example, 1234.567 becomes 1234.57. The same type is used for every monetary and
            // percentage column below.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'BcIcmsDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD BcIcmsDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorIcmsDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorIcmsDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorIcmsDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para IcmsPercDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            // The percentage is stored with two decimals as well, so 17.5 is kept as 17.50.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'IcmsPercDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD IcmsPercDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para BcIcmsStDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'BcIcmsStDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD BcIcmsStDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorIcmsStDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorIcmsStDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorIcmsStDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorFreteDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorFreteDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorFreteDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorSeguroDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorSeguroDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorSeguroDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorOutrosDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorOutrosDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorOutrosDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorDescontoDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorDescontoDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorDescontoDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna para ValorTotalDfe na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            // Final column of the DFe set. All of these additions run independently, so one column
            // existing does not affect the others.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ValorTotalDfe')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ValorTotalDfe DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds DataCompetencia to both Financeiro_Conta and Movimento_Financeiro with the same
        /// 1900-01-01 default. Unlike the other methods, it writes one log entry before each batch
        /// and another after it.
        /// </summary>
        public static void upVersion314()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando DataCompetencia na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'DataCompetencia')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD DataCompetencia DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // This entry is added only after runCommandDB has returned for the batch above, so its
            // presence in the log follows the batch call.
            UpdateAutomaticUI.logHistory.Add("          > Adicionado DataCompetencia na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            UpdateAutomaticUI.logHistory.Add("          > Adicionando DataCompetencia na tabela Movimento_Financeiro");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'DataCompetencia')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD DataCompetencia DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionado DataCompetencia na tabela Movimento_Financeiro");
            UpdateAutomaticUI.updateLog();
        }

        /// <summary>
        /// Adds one bit flag to ClasseImpostoOperacao; the guard makes repeated runs skip it.
        /// </summary>
        public static void upVersion313()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando classe imposto operação FCP ST");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'FcpStCalculoDifBase')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD FcpStCalculoDifBase BIT NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Rewrites the Configuracao rows for BRIDGE_CONFIG. It first shifts the numeric values of
        /// the synchronization mode, then renames each upper-case key to a mixed-case name. The
        /// order is required. The value remaps match only the old key MODO_SINCRONIZACAO, so once
        /// the rename below has run, a second pass finds nothing to remap and the values are never
        /// shifted twice.
        /// </summary>
        public static void upVersion312()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando configurações do bridge");
            UpdateAutomaticUI.updateLog();
            // Must run before the 0 to 1 remap. If the order were reversed, a stored 0 would
            // become 1 and then 2, and 0 and 1 would end up with the same value. With this order:
            // 1 becomes 2, then 0 becomes 1. The COLLATE clause makes the key comparison
            // case-sensitive, so only the exact upper-case spelling matches.
            sql = @"UPDATE Configuracao 
                            SET Valor = 2 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'MODO_SINCRONIZACAO' COLLATE SQL_Latin1_General_CP1_CS_AS
                            AND Valor = 1;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Valor = 1 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'MODO_SINCRONIZACAO' COLLATE SQL_Latin1_General_CP1_CS_AS
                            AND Valor = 0;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // Each rename is its own UPDATE with a case-sensitive match on the old key, so a key
            // that is already mixed case is left untouched. A key that is missing simply updates
            // zero rows.
            sql = @"UPDATE Configuracao 
                            SET Config = 'ModoAbertura' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'MODO_ABERTURA' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Config = 'ModoSincronizacao' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'MODO_SINCRONIZACAO' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Config = 'DataAtivacao' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'DATA_ATIVACAO' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Config = 'Matriz' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'MATRIZ' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Config = 'FilialPadrao' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'FILIAL_PADRAO' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // This key does not just change case: INTERVALO_ATUALIZACAO becomes
            // IntervaloAtualizacaoBridge, so code reading the new key must use the longer name.
            sql = @"UPDATE Configuracao 
                            SET Config = 'IntervaloAtualizacaoBridge' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'INTERVALO_ATUALIZACAO' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Config = 'BridgeLastSync' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'BRIDGE_LAST_SYNC' COLLATE SQL_Latin1_General_CP1_CS_AS";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Config = 'Ativado' 
                            WHERE Tela = 'BRIDGE_CONFIG' 
                            AND Config = 'ATIVADO' COLLATE SQL_Latin1_General_CP1_CS_AS";
            // Last key rename; only rows whose Tela is BRIDGE_CONFIG are touched, so keys with the
            // same names under other screens stay as they are.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Converts the EmiteNfceAoSolicitarCpf setting of the PDV quick-sale screen from the text
        /// True/False to 1/0. The two updates cannot affect each other, because neither result
        /// value matches the other's filter. After one run, neither filter matches any row, so
        /// rerunning changes nothing.
        /// </summary>
        public static void upVersion311()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando configurações do PDV");
            UpdateAutomaticUI.updateLog();
            sql = @"UPDATE Configuracao 
                            SET Valor = 0 
                            WHERE Tela = 'VENDA_RAPIDA_PDV_CONFIG' 
                            AND Config = 'EmiteNfceAoSolicitarCpf'
                            AND Valor = 'False';";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"UPDATE Configuracao 
                            SET Valor = 1
                            WHERE Tela = 'VENDA_RAPIDA_PDV_CONFIG' 
                            AND Config = 'EmiteNfceAoSolicitarCpf'
                            AND Valor = 'True';";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a guarded bit column to Funcionario; existing employees get 0 from the default.
        /// </summary>
        public static void upVersion310()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ExibirAgendaInicial na tabela de Funcionario");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'ExibirAgendaInicial')
                        BEGIN
                            ALTER TABLE Funcionario ADD ExibirAgendaInicial BIT NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a guarded bit column to Financeiro_Conta; existing accounts get 0. The log entry
        /// here is added without a following updateLog call, unlike the other steps in this file.
        /// </summary>
        public static void upVersion309()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Confirmação de entrega de boleto (conta a pagar) na tabela de Financeiro Conta");
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'ConfirmacaoEntregue')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD ConfirmacaoEntregue BIT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Creates the Moeda table if it is missing and then makes sure the Real row exists. The
        /// table is created before the insert, because the insert guard queries Moeda directly.
        /// </summary>
        public static void upVersion308()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela Moeda");
            UpdateAutomaticUI.updateLog();
            // The guard checks only TABLE_NAME in INFORMATION_SCHEMA.COLUMNS, so any column of an
            // existing Moeda table counts as the table existing, and the CREATE is skipped
            // whatever columns it has. The table is clustered on the identity Id, while the GUID
            // Ide is a separate nonclustered primary key.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Moeda')
                        BEGIN
                           CREATE TABLE Moeda (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo VARCHAR(10) NOT NULL,
                                Nome VARCHAR(50) NOT NULL,
                                Currency__Code VARCHAR(5) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Moeda] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Inserindo Real na tabela Moeda");
            UpdateAutomaticUI.updateLog();
            // The guard uses the same fixed Ide that the insert writes, so a second run finds the
            // row and inserts nothing. Id is omitted from the column list because IDENTITY(1,1)
            // assigns it.
            sql = @"IF NOT EXISTS(SELECT Ide, Currency__Code FROM Moeda WHERE Ide = '00000000-0000-0000-0000-000000000000')
                            BEGIN
                         INSERT INTO Moeda (Ide, Codigo, Nome, Currency__Code, DataAlteracao, Status) VALUES
                            ('00000000-0000-0000-0000-000000000000', 'R$', 'Real', 'BRL', '1900-1-1', 0)
                         END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds a guarded Status column to Servidor_Email; existing server rows get 0.
        /// </summary>
        public static void upVersion307()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na tabela de servidor de email");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Servidor_Email'
                            AND COLUMN_NAME = 'Status') 
                            BEGIN
                                ALTER TABLE Servidor_Email ADD Status INT NOT NULL DEFAULT(0)
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds ResumoFormaPagamento to Caixas. Unlike most flags in this file, it defaults to 1,
        /// so every existing cash register starts with the flag set.
        /// </summary>
        public static void upVersion306()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de ResumoFormaPagamento na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'ResumoFormaPagamento')
                        BEGIN
                            ALTER TABLE Caixas ADD ResumoFormaPagamento BIT NOT NULL DEFAULT(1)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Unlike the other guards, this one uses IF EXISTS: it changes Cli_For.Email only when the
        /// column is already there, widening it to VARCHAR(MAX) NOT NULL. Rerunning it reapplies
        /// the same definition.
        /// </summary>
        public static void upVersion305()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campos na tabela de Cliente");
            UpdateAutomaticUI.updateLog();
            // SQL Server rejects ALTER COLUMN ... NOT NULL while any row holds NULL in that
            // column. In that case the batch fails rather than changing the type.
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Email')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Email VARCHAR(MAX) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
