using System.Windows;

namespace MibeVio.Interfaces
{
    /// <summary>
    /// A user control that App.criaWindow hosts in a window built from these settings.
    /// </summary>
    public interface IBuildable
    {
        WindowStartupLocation WindowStartupLocation { get; }
        WindowStyle WindowStyle { get; }
        bool ShowIcon { get; }
        ResizeMode ResizeMode { get; }
        string Title { get; }
        double WindowWidth { get; }
        double WindowHeight { get; }
    }
}
