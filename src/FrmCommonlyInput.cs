/*
 * Provides a base form that builds one labelled text box for each row of InputControlsStyles.xml
 * whose StylesCode equals InputControlsStylesCode. Derived forms then validate required boxes,
 * pack the box text into a one-row MainTableName table for sending, and fill the boxes from the
 * first row of a returned table. They can also refresh the caller's QueryData. Setting
 * OperationState raises OperationStateChange, and the load step closes the form when
 * IsAllowOperation is false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl.XPButton;

namespace ZENLEREX.Win.Frm
{
	public class FrmCommonlyInput : Form
	{
		public XPButton SaveButton = new XPButton();
		public XPButton CancelOperationButton = new XPButton();
		public string InputControlsStylesCode, ServerQueryOperationObjectCode, ServerInsertOperationObjectCode, ServerUpdateOperationObjectCode;
		public string MainTableName = "MainTable";
		public DataTable QueryData;
		public bool Copy;
		public bool IsAllowOperation = true;
		public event EventHandler OperationStateChange;
		private OperationObjectKind FOperationState;
		/// <summary>
		/// Kept in load order, which sets the column order in CommonlyInputGetData and the order in
		/// which validation checks the boxes.
		/// </summary>
		private List<TextBox> Inputs = new List<TextBox>();
		#region --构造函数--
		public FrmCommonlyInput()
		{
			SaveButton.Text = "保存";
			CancelOperationButton.Text = "取消";
			Controls.Add(SaveButton);
			Controls.Add(CancelOperationButton);
		}
		#endregion
		#region --操作状态--
		public OperationObjectKind OperationState
		{
			get { return FOperationState; }
			set
			{
				FOperationState = value;
				// Raised on every assignment, even when the value does not change.
				if (OperationStateChange != null) OperationStateChange(this, EventArgs.Empty);
			}
		}
		#endregion
		#region --加载输入控件--
		protected override void OnLoad(EventArgs e)
		{
			DataSet Styles = new DataSet();
			Styles.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputControlsStyles.xml"));
			foreach (DataRow Style in Styles.Tables[0].Rows)
			{
				if (Style["StylesCode"].ToString() != InputControlsStylesCode) continue;
				// The third matching style gets Top 60 + 2*35 = 130; the label sits 3 pixels lower
				// to line up with the box text.
				int Top = 60 + Inputs.Count * 35;
				Controls.Add(new Label { Text = Style["Caption"].ToString(), Location = new Point(30, Top + 3), AutoSize = true });
				// The Tag holds the style row so validation can read Required and Caption; the
				// Name is the field name used by FindControl and the data columns.
				TextBox Box = new TextBox { Name = Style["FieldName"].ToString(), Tag = Style, Location = new Point(130, Top), Width = 200 };
				Controls.Add(Box);
				Inputs.Add(Box);
			}
			// Raises Load after the boxes exist, so Load handlers can already find them by field
			// name.
			base.OnLoad(e);
			// Checked after base.OnLoad, so a Load handler that clears IsAllowOperation makes the
			// form close right away.
			if (!IsAllowOperation) Close();
		}
		#endregion
		#region --输入数据--
		public Control FindControl(string Name)
		{
			// The string indexer searches only direct children and gives null when no child has
			// that name.
			return Controls[Name];
		}

		public bool CommonlyInputDataValidity()
		{
			foreach (TextBox Box in Inputs)
			{
				DataRow Style = (DataRow)Box.Tag;
				// Only the exact text "true" marks a field required. Whitespace-only text counts
				// as blank, and the loop stops at the first blank box with a single message.
				if (Style["Required"].ToString() == "true" && Box.Text.Trim() == "")
				{
					MessageWindow.Show(Style["Caption"] + "不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return false;
				}
			}
			return true;
		}

		public void CommonlyInputGetData(DataSet DataSetIn)
		{
			// Tables.Add throws DuplicateNameException if the set already holds this table, so
			// pass a fresh set on each call.
			DataTable Table = DataSetIn.Tables.Add(MainTableName);
			foreach (TextBox Box in Inputs) Table.Columns.Add(Box.Name);
			Table.Rows.Add(Inputs.ConvertAll(Box => (object)Box.Text).ToArray());
		}

		public void CommonlyInputBrowseData(DataSet DataSetSource)
		{
			// Throws if the table is absent or empty, or if a box's field name is not a column.
			DataRow Row = DataSetSource.Tables[MainTableName].Rows[0];
			foreach (TextBox Box in Inputs) Box.Text = Row[Box.Name].ToString();
		}
		#endregion
		#region --更新调用者的查询数据--
		public void UpdateQueryCondition()
		{
			QueryData.DefaultView.RowFilter = "";
		}

		public void UpdateQueryData(DataTable Table)
		{
			// Clear keeps the columns; Merge appends the rows and adds any missing columns, so an
			// empty caller table gains the schema.
			QueryData.Clear();
			QueryData.Merge(Table);
		}
		#endregion
	}
}
