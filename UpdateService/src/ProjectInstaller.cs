using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace UpdateService
{
    /// <summary>
    /// Registers MibeVioUpdater when UpdateService.exe runs with "-i"; it starts with Windows.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller
            {
                ServiceName = Util.Tool.MibevioUpdaterNameService,
                StartType = ServiceStartMode.Automatic
            });
        }
    }
}
