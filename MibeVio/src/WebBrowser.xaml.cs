/*
 * Window that shows a URL in the Browser control. Before navigating, the constructor writes a
 * FEATURE_BROWSER_EMULATION value for the running executable under HKLM, chosen from the highest
 * Internet Explorer version found by GetBrowserVersion. Registry errors are only shown in a
 * message box, so navigation still happens. setTitle lets callers change the title after
 * construction.
 */
using DevExpress.Xpf.Core;
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.Win32;

namespace MibeVio
{
    /// <summary>
    /// Interaction logic for WebBrowserUI.xaml
    /// </summary>
    public partial class WebBrowserUI : DXWindow
    {
        /// <summary>
        /// Kept from the constructor argument and passed to Browser.Navigate.
        /// </summary>
        string strURL;
        /// <summary>
        /// Sets the registry value before navigating, replaces Resources with the
        /// subWindowResources entry taken from the current resources, then opens strURL.
        /// </summary>
        public WebBrowserUI(string url)
        {
            InitializeComponent();
            SetIEKeyforWebBrowserControl();
            Resources = (ResourceDictionary)Resources["subWindowResources"];
            strURL = url;
            InitializeComponent();
            Browser.Navigate(strURL);
        }

        /// <summary>
        /// Existing values are left alone: the DWORD is written only when the executable has no
        /// value yet, and a second read confirms it was stored. Key is closed in finally on every
        /// path, including the early return.
        /// </summary>
        private void SetIEKeyforWebBrowserControl()
        {
            RegistryKey Key = null;

            try
            {
                // Pegega nome do programa atualmente em execução
                string appName = System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe";

                // Pega a versão do browser instalada
                int ieInstalledVersion = WebBrowserUI.GetBrowserVersion();
                
                // Define a versão que será setada
                int ieSetVersion = 7000;
                // The installed version maps to the value written: 11 or higher gives 11001, 10
                // gives 10001, 9 gives 9999, 8 gives 8888, and anything lower, including 0 when
                // nothing was found, gives 7000.
                if (ieInstalledVersion >= 11)
                    ieSetVersion = 11001;
                else if (ieInstalledVersion == 10)
                    ieSetVersion = 10001;
                else if (ieInstalledVersion == 9)
                    ieSetVersion = 9999;
                else if (ieInstalledVersion == 8)
                    ieSetVersion = 8888;
                else
                    ieSetVersion = 7000;


                // Pegga o diretório do registro
                if (Environment.Is64BitOperatingSystem)
                {
                    // OpenSubKey returns null when the path does not exist, which is handled just
                    // below; an access error when opening for writing is caught by the outer
                    // catch.
                    Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                }
                else
                {
                    Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                }

                if (Key == null)
                {
                    MessageBox.Show("Não foi possivel localizar a chave de registro para alteração do Browser padrão");
                    return;
                }

                // Pega o valor da propriedade atualmente nos registros
                string appCurrentValue = Convert.ToString(Key.GetValue(appName));

                // Se o valor nao estiver preenchido faz o preenchimento
                if (string.IsNullOrEmpty(appCurrentValue))
                    Key.SetValue(appName, ieSetVersion, RegistryValueKind.DWord);

                // Faz nova consulta nos registros, se ainda der vazio, nao encontrou a propriedade no registro para alterar. Apresenta erro
                appCurrentValue = Convert.ToString(Key.GetValue(appName));
                if (string.IsNullOrEmpty(appCurrentValue))
                    throw new Exception("Erro ao configurar versão do IE como browser padrão.");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                if (Key != null)
                    Key.Close();
            }
        }

        /// <summary>
        /// Reads four value names under the Internet Explorer key and returns the highest major
        /// number among them. Each value is cut at the first dot, so "11.0.19041" counts as 11;
        /// missing values default to "0" and unparsable text is skipped, so 0 means none was found.
        /// </summary>
        public static int GetBrowserVersion()
        {
            string strKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer";
            string[] ls_fields = new string[] { "svcVersion", "svcUpdateVersion", "Version", "W2kVersion" };


            int maxVer = 0;
            for (int i = 0; i < ls_fields.Length; ++i)
            {
                object objVal = Microsoft.Win32.Registry.GetValue(strKeyPath, ls_fields[i], "0");
                string strVal = Convert.ToString(objVal);
                if (strVal != null)
                {
                    int iPos = strVal.IndexOf('.');
                    if (iPos > 0)
                        strVal = strVal.Substring(0, iPos);

                    int res;
                    if (int.TryParse(strVal, out res))
                        maxVer = Math.Max(maxVer, res);
                }
            }

            return maxVer;
        }

        public void setTitle(string title)
        {
            this.Title = title;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
