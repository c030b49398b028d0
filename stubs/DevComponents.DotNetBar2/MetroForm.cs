// Stand-in for DevComponents DotNetBar, a WinForms control suite that the package registry here
// does not serve. The player only derives its flashForm from MetroForm.
namespace DevComponents.DotNetBar.Metro
{
    /// <summary>
    /// A plain WinForms Form: the suite's styled frame is not drawn.
    /// </summary>
    public class MetroForm : System.Windows.Forms.Form
    {
    }
}
