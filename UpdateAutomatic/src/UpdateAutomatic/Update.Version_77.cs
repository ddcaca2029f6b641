/*
 * Adds a Data_Alteracao DATETIME column to twelve tables, each through its own guarded SQL command
 * sent by AtualizaBancoBLL.runCommandDB, then marks version 77 through
 * Version_UABLL.upLastVersion. The commands do not depend on each other; each reads
 * INFORMATION_SCHEMA.COLUMNS when it runs and decides by itself whether to alter. The guards take
 * four forms: a column check only, a table check nested around a column check, an unbraced double
 * IF, and checks spanning two table names. Progress goes to UpdateAutomaticUI.logHistory and is
 * refreshed with updateLog between groups.
 */
using BLL;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using System.Windows;

namespace UpdateAutomatic
{
	public partial class Update
	{
		/// <summary>
		/// Adds Data_Alteracao to many tables. Each step skips a table that already has the column,
		/// and some also skip a table that does not exist.
		/// </summary>
		public static void upVersion77()
		{
			// Reused for every command below; each assignment replaces the previous SQL text, so
			// only the latest string is run.
			string sSQLUpdate = string.Empty;

			// This one log entry stands for both the Filial and the Filial_Foto steps that follow.
			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao nas tabelas Filial");
			UpdateAutomaticUI.updateLog();
			// Column check only: Filial is expected to exist, since on a database without it NOT
			// EXISTS is true and the ALTER TABLE raises an error instead of being skipped.
			sSQLUpdate =
					@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Filial ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			// Filial_Foto gets the same column-only guard, so it too must exist for this step to
			// succeed.
			sSQLUpdate =
					@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Filial_Foto' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Filial_Foto ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			// One entry covers Funcionarios, Funcionario_Filial and FuncionariosPermissoes.
			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao nas tabela Funcionarios");
			UpdateAutomaticUI.updateLog();
			// The outer check skips Funcionarios entirely on databases that lack the table.
			sSQLUpdate =
						@"IF EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios')
                        BEGIN
                            IF NOT EXISTS(
                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionarios' 
                            AND (COLUMN_NAME = 'Data_Alteracao'))
                            BEGIN
                                ALTER TABLE Funcionarios ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                            END
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			// With no BEGIN after the first IF, the nested IF and its block are the single
			// statement it controls, so this works like the nested form above.
			sSQLUpdate =
						@"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Funcionario_Filial')
                        IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Funcionario_Filial' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Funcionario_Filial ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			// Same unbraced double IF as Funcionario_Filial: a missing FuncionariosPermissoes
			// table makes the outer IF false and the ALTER is never reached.
			sSQLUpdate =
						@"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'FuncionariosPermissoes')
                        IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'FuncionariosPermissoes' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE FuncionariosPermissoes ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Cidades");
			UpdateAutomaticUI.updateLog();
			// Cidades is altered without a table check; every row already there receives the fixed
			// default in the new column.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Cidades' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Cidades ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Configuracao");
			UpdateAutomaticUI.updateLog();
			// Configuracao rows present at this point, whatever their Tela or Config, all receive
			// the same default in the new column.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Configuracao' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Configuracao ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Produto Comissao");
			UpdateAutomaticUI.updateLog();
			// Produto_Comissao follows the column-only pattern and must exist for the step to run
			// without error.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Produto_Comissao' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Produto_Comissao ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data Alteracao na tabela Produto Foto");
			UpdateAutomaticUI.updateLog();
			// Skipped if either Produto_Foto or Foto already has Data_Alteracao or DataAlteracao.
			// The ALTER still targets Produto_Foto, so the table Foto having such a column is
			// enough to skip adding it to Produto_Foto.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produto_Foto' OR TABLE_NAME = 'Foto')
                        AND (COLUMN_NAME = 'Data_Alteracao' OR COLUMN_NAME = 'DataAlteracao'))
                        BEGIN
                            ALTER TABLE Produto_Foto ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			// When neither table has either spelling, the ALTER runs against Produto_Foto, so in
			// that case Produto_Foto must exist even if only Foto does.
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data_Alteracao na tabela  Produtos Composicao");
			UpdateAutomaticUI.updateLog();
			// Same pattern: a matching column in Produtos_Composicao or ProdutoComposicao, under
			// either spelling, skips the add to Produtos_Composicao.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos_Composicao' OR TABLE_NAME = 'ProdutoComposicao')
                        AND (COLUMN_NAME = 'Data_Alteracao' OR COLUMN_NAME = 'DataAlteracao'))
                        BEGIN
                            ALTER TABLE Produtos_Composicao ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			// Likewise, when no match is found under either name, the ALTER targets
			// Produtos_Composicao, which then must exist.
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data_Alteracao na tabela Produtos Insumo");
			UpdateAutomaticUI.updateLog();
			// Grouped differently from the two above: a table named ProdutoInsumo skips this step
			// whatever its columns, and otherwise only Data_Alteracao on Produtos_Insumo counts.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos_Insumo' 
                        AND (COLUMN_NAME = 'Data_Alteracao')) OR (TABLE_NAME = 'ProdutoInsumo'))
                        BEGIN
                            ALTER TABLE Produtos_Insumo ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			// Unlike the two steps above, a DataAlteracao column on Produtos_Insumo does not count
			// here: with only that spelling, the ALTER still adds Data_Alteracao beside it.
			// Example: if only ProdutoInsumo exists, the OR branch matches one of its columns and
			// nothing runs.
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Data_Alteracao na tabela Unidades");
			UpdateAutomaticUI.updateLog();
			// Unidades uses the column-only guard as well and must exist.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Unidades' 
                        AND (COLUMN_NAME = 'Data_Alteracao'))
                        BEGIN
                            ALTER TABLE Unidades ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão 77");
			UpdateAutomaticUI.updateLog();

			// Reached only after all twelve commands return; an exception from any of them leaves
			// 77 unrecorded, and a rerun alters only the tables whose guard still finds the column
			// absent.
			Version_UABLL.upLastVersion(77);
		}
	}
}
