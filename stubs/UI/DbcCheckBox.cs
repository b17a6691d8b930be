// Stand-in for the desktop client's data-bound check box (GEst.UI.DbcCheckBox): a plain WinForms check box; the Forms
// screens call none of its own members.
namespace GEst.UI
{
    public class DbcCheckBox : System.Windows.Forms.CheckBox
    {
    }
}
