/*
 * Runs one guarded CREATE TABLE for Produto_RemarcaPreco through AtualizaBancoBLL.runCommandDB,
 * logs completion and records version 76. The guard reads INFORMATION_SCHEMA.TABLES by name only,
 * so a table already present is left untouched even if its columns differ from the ones listed
 * here.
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
        /// Creates the table for scheduled price changes if it is not there yet. No column has a
        /// default, so every insert must supply all values, Ide included.
        /// </summary>
        public static void upVersion76()
        {
            string sSQLUpdate = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabelal para agendamento remarcação de preços");
            // Preco_Novo keeps 5 decimal places and Margem_Novo keeps 2.
            sSQLUpdate =
                        @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Produto_RemarcaPreco')
                        BEGIN
                        CREATE TABLE [dbo].[Produto_RemarcaPreco](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Movimento__Ide] [uniqueidentifier] NOT NULL,
                            [Data] [datetime] NOT NULL,
                            [Produto__Codigo] [varchar](30) NOT NULL,
                            [Tabela_Preco__Ide] [uniqueidentifier] NOT NULL,
                            [Produto_Preco__Ide] [uniqueidentifier] NOT NULL,
                            [Preco_Novo] [decimal](18, 5) NOT NULL,
                            [Margem_Novo] [decimal](18, 2) NOT NULL,
                         CONSTRAINT [PK_Produto_RemarcaPreco] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            // If this command throws, the lines after it do not run, so version 76 is not recorded
            // and the next run tries the guarded CREATE again.
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 76");
            UpdateAutomaticUI.updateLog();
            // Recorded last; a rerun after this point is still harmless, since the TABLES check
            // skips the CREATE.
            Version_UABLL.upLastVersion(76);
        }
    }
}
