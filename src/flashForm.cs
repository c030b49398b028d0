/*
 * Metro-styled WinForms form whose constructor just runs its designer-generated initialization.
 */
using System.Windows.Forms;

namespace WpfApplication1
{
    public partial class flashForm : DevComponents.DotNetBar.Metro.MetroForm
    {
        public flashForm()
        {
            InitializeComponent();
        }


    }
}
