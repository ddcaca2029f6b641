/*
 * Brings the database to version 73 by adding a Senha_Bridge text column to Filial and a
 * Data_Alteracao date column to Operacoes, Carga_Tributaria, Keys and NFe_WebServices. Each ALTER
 * is wrapped in a check on INFORMATION_SCHEMA.COLUMNS, so a column already present is left alone
 * and the whole step can be run again. The commands run one by one through runCommandDB, with log
 * lines shown in between, before upLastVersion(73) is called.
 */
using BLL;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using System.Windows;

namespace UpdateAutomatic
{
	public partial class Update
	{
		public static void upVersion73()
		{
			string sSQLUpdate = string.Empty;

			UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de 'Senha Bridge' na tabela Filial");
			UpdateAutomaticUI.updateLog();
			// Existing Filial rows receive the empty string through the default, which is what
			// lets a NOT NULL column be added to a table that has data.
			sSQLUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'Senha_Bridge')
                        BEGIN
                            ALTER TABLE Filial ADD Senha_Bridge VARCHAR(50) NOT NULL DEFAULT('')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de 'Data alteração' nas tabelas Operações, Carga tributária e NFe WebServices");
			UpdateAutomaticUI.updateLog();
			// The outer IF EXISTS looks for any column of Operacoes, so when that table is absent
			// the whole block does nothing; the other three tables have no such outer check.
			sSQLUpdate = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Operacoes')
                        BEGIN

                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Operacoes' 
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Operacoes ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END

                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			// Existing rows in Carga_Tributaria, Keys and NFe_WebServices take the 1900-01-01
			// default as their Data_Alteracao, the same value Operacoes rows get above.
			sSQLUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Carga_Tributaria' 
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Carga_Tributaria ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			sSQLUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Keys' 
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Keys ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			sSQLUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'NFe_WebServices' 
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE NFe_WebServices ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 73");
			UpdateAutomaticUI.updateLog();

			Version_UABLL.upLastVersion(73);
		}
	}
}
