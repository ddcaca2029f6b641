using System;
using System.Windows;
using BLL;

namespace SPED
{
    /// <summary>
    /// Start of SPED.exe, which MibeVio runs with "-l filial|funcionario": it logs that user in and opens the
    /// SPED field adjustments for the previous month, the period an EFD file covers.
    /// </summary>
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            CommonBLL.handleArguments(e.Args);
            DateTime inicio = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            ShutdownMode = ShutdownMode.OnLastWindowClose;
            new SpedFieldConfigUI(inicio, inicio.AddMonths(1).AddDays(-1)).Show();
        }
    }
}
