// Stand-in for DevExpress WPF v21.1 themes and splash screen (DevExpress is not served by any registry): theme names
// are kept (nothing is restyled) and the splash screen is a plain window around the given content.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class Theme
    {
        public Theme(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;

        public static readonly Theme VS2019Light = new Theme("VS2019Light");
        public static readonly Theme HybridApp = new Theme("HybridApp");
        public static readonly Theme Office2013LightGray = new Theme("Office2013LightGray");
    }

    /// <summary>Theme names set on elements (inherited down the tree) and for the whole application.</summary>
    public class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty = DependencyProperty.RegisterAttached(
            "ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetThemeName(DependencyObject d, string value) => d.SetValue(ThemeNameProperty, value);

        public static string ApplicationThemeName
        {
            get => ApplicationThemeHelper.ApplicationThemeName;
            set => ApplicationThemeHelper.ApplicationThemeName = value;
        }

        static readonly HashSet<string> preloaded = new HashSet<string>();

        /// <summary>The stand-in has no theme resources to load; it notes the theme as loaded.</summary>
        public static void PreloadThemeResource(string themeName) { lock (preloaded) preloaded.Add(themeName); }

        /// <summary>Without an exact match a theme of that family would do; the stand-in has only the names.</summary>
        public static void PreloadThemeResource(string themeName, bool exactMatch) => PreloadThemeResource(themeName);

        public static Task PreloadThemeResourceAsync(string themeName) => Task.Run(() => PreloadThemeResource(themeName));
        public static Task PreloadThemeResourceAsync(string themeName, System.Threading.CancellationToken cancellationToken, bool exactMatch) => Task.Run(() => PreloadThemeResource(themeName, exactMatch), cancellationToken);
    }

    public static class ApplicationThemeHelper
    {
        const string SettingKey = "DevExpress.ApplicationThemeName";

        public static string ApplicationThemeName { get; set; }

        /// <summary>Applies ApplicationThemeName to the open windows.</summary>
        public static void UpdateApplicationThemeName()
        {
            if (Application.Current == null) return;
            foreach (Window w in Application.Current.Windows) ThemeManager.SetThemeName(w, ApplicationThemeName);
        }

        /// <summary>Keeps the theme name in the application's properties for the rest of the run.</summary>
        public static void SaveApplicationThemeName()
        {
            if (Application.Current != null) Application.Current.Properties[SettingKey] = ApplicationThemeName;
        }
    }

    public enum SplashScreenClosingMode { Default }

    /// <summary>One splash window at a time, holding an instance of the given content type.</summary>
    public static class DXSplashScreen
    {
        static Window window;

        public static bool IsActive => window != null;

        public static void Show<T>(WindowStartupLocation startupLocation = WindowStartupLocation.CenterScreen, Window owner = null,
            SplashScreenClosingMode closingMode = SplashScreenClosingMode.Default) where T : new()
        {
            if (IsActive) Close();
            window = new Window
            {
                Content = new T(),
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                Topmost = true,
                WindowStartupLocation = startupLocation,
                Owner = owner,
            };
            window.Show();
        }

        /// <summary>Hands a state (such as a progress message) to the splash content as its DataContext.</summary>
        public static void SetState(object state)
        {
            if (window?.Content is FrameworkElement content) content.DataContext = state;
        }

        public static void Close()
        {
            Window w = window;
            window = null;
            w?.Close();
        }
    }
}
