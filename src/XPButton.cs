/*
 * A plain WinForms Button subclass that adds no behaviour.
 */
namespace ZENLEREX.Win.UserControl.XPButton
{
	public class XPButton : System.Windows.Forms.Button
	{
	}
}
