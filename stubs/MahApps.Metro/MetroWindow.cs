// Stand-in for the MahApps.Metro library, which no package registry here serves: its MetroWindow
// is a plain WPF Window, so the program's windows build and open without the Metro styling.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
