using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using ConstantManager.Messages;

namespace UpdateService
{
    /// <summary>
    /// Start of UpdateService.exe: "-i" installs the MibeVioUpdater service and "-u" removes it
    /// (UpdateAutomatic runs both); without arguments Windows runs it as the service.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string exe = Assembly.GetExecutingAssembly().Location;

            if (args.Length > 0 && args[0].Equals("-i"))
                ManagedInstallerClass.InstallHelper(new[] { exe });
            else if (args.Length > 0 && args[0].Equals(CommonMessageConstant.ARG_AUTO_UNINSTALL))
                ManagedInstallerClass.InstallHelper(new[] { "/u", exe });
            else
                ServiceBase.Run(new MibeVioUpdaterService());
        }
    }
}
