/*
 * Holds the shared pieces of the input forms: the operation kind, the process-wide web service and
 * message caption, a message box wrapper, and a factory for request data sets.
 */
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
	public enum OperationObjectKind { Insert, Update, Browse }

	public class StaticVariable
	{
		/// <summary>
		/// Process-wide and replaced by each assignment; Main sets it once, and the tests set it
		/// again before opening each form.
		/// </summary>
		public static WebService sZENLEREXWebService;
		public static string MessageBoxTitle = "系统提示";
	}

	public class MessageWindow
	{
		public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
		{
			return MessageBox.Show(Text, Caption, Buttons, Icon);
		}
	}

	public class AccessDataSet
	{
		// 后台按数据集名称识别操作
		public DataSet CreatInDataSet(string ObjectCode)
		{
			// The stub WebService dispatches on this name, using its _QueryOne or _Update suffix.
			return new DataSet(ObjectCode);
		}
	}
}
