/*
 * Stand-in for MahApps.Metro.Controls: the styled window, here a plain WPF window.
 */
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
