/*
 * WPF user-control code-behind whose two constructors both just load the XAML-declared layout; the
 * control keeps no state of its own.
 */
using CefSharp;
using System.Windows;
using System.Windows.Controls;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for WebPageViewer.xaml
    /// </summary>
    public partial class WebPageViewer : UserControl
    {
        public WebPageViewer()
        {
            InitializeComponent();
        }
        public WebPageViewer(string url)
        {
            InitializeComponent();
        }
    }
}
