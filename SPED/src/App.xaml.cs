using System;
using System.Windows;
using BLL;
using Entity;

namespace SPED
{
    /// <summary>
    /// Start of SPED.exe, which MibeVio runs with "-l filial|funcionario": it logs that user in and opens the
    /// SPED window (EFD generation, settings and field adjustments), after the licence checks.
    /// </summary>
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            CommonBLL.handleArguments(e.Args);
            // The licence windows may close before the main one opens.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            try
            {
                // Gourmet's start checks: the serial, then registration and release.
                KeysBLL.validSerial();
                MibeVio.App.checarRegistroELiberacao();
                new SpedUI().Show();
                ShutdownMode = ShutdownMode.OnLastWindowClose;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Shutdown();
            }
        }
    }
}
