/*
 * Brings the database to version 75 by renaming the Funcionario column of Usuarios_Ativos to
 * Funcionario__Codigo with sp_rename.
 */
using BLL;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using System.Windows;
namespace UpdateAutomatic
{
	public partial class Update
	{
		public static void upVersion75()
		{
			string sSQLUpdate = string.Empty;

			UpdateAutomaticUI.logHistory.Add("          > Alterando nome do campo Funcionario para Funcionario Codigo");
			UpdateAutomaticUI.updateLog();
			// The rename runs only while Funcionario__Codigo is missing, so a second run does
			// nothing; sp_rename takes the old name as table.column and the new one as a bare
			// column name.
			sSQLUpdate =
						@"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Usuarios_Ativos' 
                        AND (COLUMN_NAME = 'Funcionario__Codigo'))
                        BEGIN
                            EXEC sp_rename 'Usuarios_Ativos.Funcionario', 'Funcionario__Codigo';
                        END";
			AtualizaBancoBLL.runCommandDB(sSQLUpdate);

			UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 75");
			UpdateAutomaticUI.updateLog();
			Version_UABLL.upLastVersion(75);
		}
	}
}
