using System.Windows;

namespace Patrol
{
    /// <summary>
    /// Start of Patrol.exe, which MibeVio runs when updates wait to be installed: it opens PrincipalUI.
    /// </summary>
    public partial class App : Application
    {
    }
}
