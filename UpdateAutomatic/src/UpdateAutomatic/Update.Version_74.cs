/*
 * Brings the database to version 74 by creating the Usuarios_Ativos_Log table, adding
 * Filial__Codigo to Usuarios_Ativos, and swapping that table's ID column for a GUID column Ide as
 * its clustered primary key. Each batch checks INFORMATION_SCHEMA.COLUMNS first, so a rerun skips
 * work already done. The order matters: the old PK_Usuarios_Ativos constraint and the ID column
 * are removed before Ide is added, because the new key reuses the same constraint name and a table
 * holds only one primary key.
 */
using BLL;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        public static void upVersion74()
        {
            string sSQLUpdate = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela Usuarios Ativos Log");
            UpdateAutomaticUI.updateLog();
            // The check matches any column of Usuarios_Ativos_Log, which amounts to testing
            // whether the table exists; every column is NOT NULL and carries a default, and Ide is
            // the clustered key.
            sSQLUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos_Log')
                        BEGIN
                        CREATE TABLE [dbo].[Usuarios_Ativos_Log]
                        (
                            [Ide] [uniqueidentifier] NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000'),
                            [Micro] [varchar](50) NOT NULL DEFAULT(''),
                            [MAC] [varchar](50) NOT NULL DEFAULT(''),
                            [Data_Login] [datetime] NOT NULL DEFAULT(('1900-01-01')),
                            [Inativado] [datetime] NOT NULL DEFAULT(('1900-01-01')),
                            [Tipo] [int] NOT NULL DEFAULT(0),
                            [Status] [varchar](2) NOT NULL DEFAULT(''),
                            [Filial__Codigo] [int] NOT NULL DEFAULT(0),
                            CONSTRAINT [PK_Usuarios_Ativos_Log] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END;";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Filial Codigo na tabela Usuarios Ativos");
            UpdateAutomaticUI.updateLog();
            // Existing Usuarios_Ativos rows get Filial__Codigo 0 through the default.
            sSQLUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Usuarios_Ativos' 
                            AND COLUMN_NAME = 'Filial__Codigo')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos ADD Filial__Codigo INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo ID nos Usuarios Ativos");
            UpdateAutomaticUI.updateLog();
            // The primary key constraint must be dropped first, since SQL Server will not drop a
            // column that a constraint still references; both statements run only while ID is
            // still present.
            sSQLUpdate =
                    @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Usuarios_Ativos' 
                        AND (COLUMN_NAME = 'ID'))
                        BEGIN
                            ALTER TABLE dbo.Usuarios_Ativos DROP CONSTRAINT [PK_Usuarios_Ativos];
                            ALTER TABLE dbo.Usuarios_Ativos DROP COLUMN ID;
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Ide nos Usuarios Ativos");
            UpdateAutomaticUI.updateLog();
            // Existing rows are given a distinct Ide before the clustered primary key below is
            // created; the UPDATE runs through EXEC since the column is new to this batch.
            sSQLUpdate =
                    @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Usuarios_Ativos' 
                        AND (COLUMN_NAME = 'Ide'))
                        BEGIN
                            ALTER TABLE Usuarios_Ativos ADD Ide uniqueidentifier NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000');
                            EXEC('UPDATE dbo.Usuarios_Ativos SET Ide = NEWID()');
                            ALTER TABLE dbo.Usuarios_Ativos ADD CONSTRAINT
                            PK_Usuarios_Ativos PRIMARY KEY CLUSTERED (Ide) 
                            WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 74");
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(74);
        }
    }
}
