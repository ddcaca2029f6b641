using System.Diagnostics;

namespace Util.CustomClasses
{
    /// <summary>
    /// Opens a web address (the help pages the windows link to) in the machine's default browser.
    /// </summary>
    public static class AbrirNavegador
    {
        public static void padrao(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
