// Stand-in for the desktop client's date box (GEst.UI.VCLibDateBox): a plain WinForms date picker; the Forms screens
// call none of its own members.
namespace GEst.UI
{
    public class VCLibDateBox : System.Windows.Forms.DateTimePicker
    {
    }
}
