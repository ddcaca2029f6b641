/*
 * Brings the database to version 78 by giving NFe_WebServices, Estoque_Atual, Cidades and
 * Carga_Tributaria a GUID column Ide as their clustered primary key. Each table goes through the
 * same steps in order: dropPrimaryKey on the old column, then, only if HasPrimaryKey reports no
 * key on Ide, add Ide, fill it with NEWID() and create PK_<table> on it. Each statement is a
 * separate runCommandDB call, so the UPDATE sees the column added by the command before it, and
 * upLastVersion(78) comes after all four tables.
 */
using BLL;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using System.Windows;

namespace UpdateAutomatic
{
	public partial class Update
	{
		public static void upVersion78()
		{
			string sSQLUpdate = string.Empty;

			//NFe_WebServices
			UpdateAutomaticUI.logHistory.Add("          > Removendo chave primária do campo ID na NFe WebServices");
			UpdateAutomaticUI.updateLog();
			// The old key has to go first: SQL Server allows one primary key per table, so the ADD
			// CONSTRAINT below would fail while it remains.
			AtualizaBancoBLL.dropPrimaryKey("NFe_WebServices", "ID");

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Ide Chave primária na NFe WebServices");
			UpdateAutomaticUI.updateLog();

			// When Ide already carries the primary key the whole block is skipped, so a rerun does
			// not give existing rows new Ide values.
			if (!AtualizaBancoBLL.HasPrimaryKey("NFe_WebServices", "Ide"))
			{
				// Existing rows all receive the same default value here, which is why the UPDATE
				// below must run before the key is created.
				sSQLUpdate =
                    @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'NFe_WebServices' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.NFe_WebServices ADD Ide uniqueidentifier NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000');
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				// NEWID() yields a different GUID for every row, so the clustered key created next
				// finds no duplicates; this assigns new values to all rows, not only the ones that
				// just got the column.
				sSQLUpdate = @"UPDATE NFe_WebServices SET Ide = NEWID();";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				// The key is named PK_NFe_WebServices; the same PK_<table> naming is used for the
				// other three tables.
				sSQLUpdate =
                    @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'NFe_WebServices' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.NFe_WebServices ADD CONSTRAINT
                            PK_NFe_WebServices PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);
			}

			//Estoque_Atual
			UpdateAutomaticUI.logHistory.Add("          > Removendo chave primária do campo ID na Estoque Atual");
			UpdateAutomaticUI.updateLog();
			// Same sequence as NFe_WebServices, with ID as the old key column.
			AtualizaBancoBLL.dropPrimaryKey("Estoque_Atual", "ID");

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Ide Chave primária na Estoque Atual");
			UpdateAutomaticUI.updateLog();

			if (!AtualizaBancoBLL.HasPrimaryKey("Estoque_Atual", "Ide"))
			{
				sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Estoque_Atual' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Estoque_Atual ADD Ide uniqueidentifier NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000');
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				// As for NFe_WebServices, this fills every Estoque_Atual row before
				// PK_Estoque_Atual is built.
				sSQLUpdate = @"UPDATE Estoque_Atual SET Ide = NEWID();";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				sSQLUpdate =
						@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Estoque_Atual' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Estoque_Atual ADD CONSTRAINT
                            PK_Estoque_Atual PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);
			}

			//Cidades
			UpdateAutomaticUI.logHistory.Add("          > Removendo chave primária do campo Ordem na Cidades");
			UpdateAutomaticUI.updateLog();
			// dropPrimaryKey is given Ordem here instead of ID; the steps after it match the
			// tables above.
			AtualizaBancoBLL.dropPrimaryKey("Cidades", "Ordem");

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Ide Chave primária na Cidades");
			UpdateAutomaticUI.updateLog();

			if (!AtualizaBancoBLL.HasPrimaryKey("Cidades", "Ide"))
			{
				sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Cidades' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Cidades ADD Ide uniqueidentifier NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000');
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				sSQLUpdate = @"UPDATE Cidades SET Ide = NEWID();";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				sSQLUpdate =
						@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Cidades' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Cidades ADD CONSTRAINT
                            PK_Cidades PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);
			}

			//Carga_Tributaria
			UpdateAutomaticUI.logHistory.Add("          > Removendo chave primária do campo Ordem na Carga Tributaria");
			UpdateAutomaticUI.updateLog();
			// Last of the four tables; Carga_Tributaria also got Data_Alteracao in version 73,
			// which this step leaves as it is.
			AtualizaBancoBLL.dropPrimaryKey("Carga_Tributaria", "Ordem");

			UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Ide Chave primária na Carga Tributaria");
			UpdateAutomaticUI.updateLog();

			if (!AtualizaBancoBLL.HasPrimaryKey("Carga_Tributaria", "Ide"))
			{
				sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Carga_Tributaria' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Carga_Tributaria ADD Ide uniqueidentifier NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000');
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				sSQLUpdate = @"UPDATE Carga_Tributaria SET Ide = NEWID();";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);

				sSQLUpdate =
						@"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Carga_Tributaria' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE dbo.Carga_Tributaria ADD CONSTRAINT
                            PK_Carga_Tributaria PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
				AtualizaBancoBLL.runCommandDB(sSQLUpdate);
			}

			UpdateAutomaticUI.logHistory.Add("          > Concluída atualização para a versão 78");
			UpdateAutomaticUI.updateLog();

			Version_UABLL.upLastVersion(78);
		}
	}
}
