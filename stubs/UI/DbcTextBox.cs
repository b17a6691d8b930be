// Stand-in for the desktop client's data-bound text box (GEst.UI.DbcTextBox): a plain WinForms text box; the Forms
// screens call none of its own members.
namespace GEst.UI
{
    public class DbcTextBox : System.Windows.Forms.TextBox
    {
    }
}
