using System;
using System.Windows;
using BLL;
using Entity;

namespace SPED
{
    /// <summary>
    /// Start of SPED.exe, which MibeVio runs with "-l filial|funcionario": it logs that user in and opens the
    /// SPED window (EFD generation, settings and field adjustments).
    /// </summary>
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            CommonBLL.handleArguments(e.Args);
            ShutdownMode = ShutdownMode.OnLastWindowClose;
            try
            {
                new SpedUI().Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
                Shutdown();
            }
        }
    }
}
