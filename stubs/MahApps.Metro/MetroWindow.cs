// Stand-in for MahApps.Metro, a WPF UI toolkit that the package registry here does not serve.
// It holds only the members the player calls: a plain Window as the window base, the XAML
// namespace mapping, Invoke on a dispatcher object and a message dialog.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using MahApps.Metro.Controls;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// The base of the player's windows. The toolkit's own title bar and chrome are not drawn:
    /// it is an ordinary Window.
    /// </summary>
    public class MetroWindow : Window
    {
    }

    public static class DispatcherObjectExtensions
    {
        /// <summary>
        /// Runs the action on the object's dispatcher thread and returns when it has run.
        /// </summary>
        public static void Invoke(this DispatcherObject dispatcherObject, Action action)
        {
            dispatcherObject.Dispatcher.Invoke(action);
        }
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
    }

    public enum MessageDialogResult
    {
        Affirmative,
    }

    public class MetroDialogSettings
    {
        /// <summary>
        /// The text of the confirming button. The message box below keeps its system OK button.
        /// </summary>
        public string AffirmativeButtonText { get; set; }
    }

    public static class DialogExtensions
    {
        /// <summary>
        /// Shows the message under its title in a message box owned by the window, with the one
        /// confirming button that the Affirmative style asks for.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style, MetroDialogSettings settings)
        {
            MessageBox.Show(window, message, title, MessageBoxButton.OK);
            return Task.FromResult(MessageDialogResult.Affirmative);
        }
    }
}
