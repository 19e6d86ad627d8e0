/*
 * Stand-in for DevExpress.Xpf.Core: the theme name that App sets at start, the message box and the
 * result type that the client compares its prompts' answers with. The theme is only remembered;
 * the message box is WPF's own.
 */
using System.Windows;

namespace DevExpress.Xpf.Core
{
    /// <summary>Holds the name of the theme chosen for the application.</summary>
    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; }
    }

    /// <summary>A named theme.</summary>
    public class Theme
    {
        public static readonly Theme MetropolisLight = new Theme("MetropolisLight");

        public Theme(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Shows WPF's message box.</summary>
    public static class DXMessageBox
    {
        public static System.Windows.MessageBoxResult Show(string messageBoxText)
        {
            return System.Windows.MessageBox.Show(messageBoxText);
        }
    }

    /// <summary>The answer to a prompt; the values are those of System.Windows.MessageBoxResult.</summary>
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
