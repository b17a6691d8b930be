// Stand-in for the desktop client's base of the entry windows (g.EntryFormBase): a plain WinForms form; the Forms
// screens call none of its own members.
namespace g
{
    public class EntryFormBase : System.Windows.Forms.Form
    {
    }
}
