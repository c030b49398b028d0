/*
 * Code-behind for a WPF user control that adds no behavior of its own: its constructor only loads
 * the layout declared in its XAML.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using Rectangle = System.Drawing.Rectangle;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;
using Point = System.Drawing.Point;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public UserControl1()
        {
            // Must run first so the named XAML elements exist before anything uses them.
            InitializeComponent();
        }

    }
}
