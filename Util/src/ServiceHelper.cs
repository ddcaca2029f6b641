using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Util
{
    /// <summary>
    /// Windows service settings that ServiceController does not change by itself.
    /// </summary>
    public static class ServiceHelper
    {
        private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ChangeServiceConfig(IntPtr hService, uint nServiceType, uint nStartType, uint nErrorControl,
            string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId, string lpDependencies,
            string lpServiceStartName, string lpPassword, string lpDisplayName);

        /// <summary>
        /// Sets how the service starts (Automatic, Manual, Disabled) in the service control manager.
        /// </summary>
        public static void ChangeStartMode(ServiceController svc, ServiceStartMode mode)
        {
            if (!ChangeServiceConfig(svc.ServiceHandle.DangerousGetHandle(), SERVICE_NO_CHANGE, (uint)mode, SERVICE_NO_CHANGE,
                                     null, null, IntPtr.Zero, null, null, null, null))
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Não foi possível alterar o modo de inicialização do serviço " + svc.ServiceName);
        }
    }
}
