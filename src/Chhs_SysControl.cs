/*
 * Edits one system control record that is loaded from and saved to a backend web service through
 * dataset-based operation codes. On load the form forces Update state and browses the record
 * through the query operation. If browsing fails, the form marks operation as not allowed. Each
 * successful query also enables three input controls when BaseDataTable is empty and disables them
 * otherwise. Saving validates the input, builds a request dataset for the current state and fills
 * it from the controls. It then executes the request, reruns the query to refresh any query data
 * and reports the result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl.XPButton;

namespace ZENLEREX.Client.Chhs
{
	public class Chhs_SysControl : FrmCommonlyInput
    {
        private System.ComponentModel.Container components = null;
		#region --构造函数--
		public Chhs_SysControl()
		{
			InitializeComponent();
		}
		#endregion
		#region --清理资源--
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		#region --Windows 窗体设计器生成的代码--
		/// <summary>
		/// The query and update object codes set here are what loading and saving send to the
		/// service; the input styles code selects the input layout.
		/// </summary>
		private void InitializeComponent()
		{    
			this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
			this.CancelOperationButton.Name ="CancelOperationButton";
			this.CancelOperationButton.Click +=new EventHandler(CancelOperationButton_Click);
			this.SaveButton.Location = new System.Drawing.Point(221, 14);
			this.SaveButton.Name ="SaveButton";
			this.SaveButton.Click +=new EventHandler(SaveButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 271);
			this.InputControlsStylesCode = "Chhs_SysControl";
			this.Name = "Chhs_SysControl";
			this.ServerQueryOperationObjectCode = "Chhs_SysControl_QueryOne";
			this.ServerUpdateOperationObjectCode = "Chhs_SysControl_Update";
			this.Text = "FrmCommonlyInput---新增";
			this.OperationStateChange += new System.EventHandler(Chhs_SysControl_OperationStateChange);
			this.Load += new System.EventHandler(Chhs_SysControl_Load);        
		}
		#endregion
		#region --保存操作--
		private bool SaveOperation()
		{
			// Invalid input returns false before any request is built or sent.
			if (!CommonlyInputDataValidity())	return false;//数据输入不完整
			bool ReturnValue = false;
			System.Data.DataSet DataSetIn = null;
			System.Data.DataSet DataSetOut = null;
			// Insert and Update each build a request from their own object code; any other state
			// leaves DataSetIn null.
			if (OperationState == OperationObjectKind.Insert)
			{
//				操作记录的创建人、最后修改人、创建日期、最后修改日期需后台填充
				DataSetIn = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode); 
				CommonlyInputGetData(DataSetIn);
			}
			if (OperationState == OperationObjectKind.Update)
			{
//				操作记录的最后修改人、最后修改日期需后台填充
				DataSetIn = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);
				CommonlyInputGetData(DataSetIn);
			}
			if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(DataSetIn,ref DataSetOut))
			{
				// When query data is present, the query is rerun with refreshed conditions and its
				// main table replaces the displayed data.
				if (QueryData!=null)
				{
					UpdateQueryCondition();
					System.Data.DataSet DataSetSource;
					if (QueryOperation(this.ServerQueryOperationObjectCode ,out DataSetSource))	UpdateQueryData(DataSetSource.Tables[MainTableName]);
				}
				ReturnValue = true;
				ZENLEREX.Win.Common.MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle ,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
				ZENLEREX.Win.Common.MessageWindow.Show(DataSetOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim() ,StaticVariable.MessageBoxTitle ,MessageBoxButtons.OK,MessageBoxIcon.Stop);
			return ReturnValue;
		}
		#endregion
		#region --浏览指定记录操作--
		private bool BrowseOperation()
		{
			System.Data.DataSet DataSetSource;
			if (QueryOperation(this.ServerQueryOperationObjectCode ,out DataSetSource))
			{
				// An empty main table is treated as a deleted record, and the false result makes
				// Load disallow operation.
				if (DataSetSource.Tables[MainTableName].Rows.Count == 0)
				{
					MessageWindow.Show("当前记录已被删除！",StaticVariable.MessageBoxTitle ,MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return false;//当前记录已被删除
				}
				CommonlyInputBrowseData(DataSetSource);
				return true;				
			}
			else
				return false;
		}
		#endregion
		#region --从后台取数据操作--
		private bool QueryOperation(string ObjectCode,out System.Data.DataSet OutDataSet)
		{
			System.Data.DataSet DataSetIn = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet(ObjectCode);        
			OutDataSet = null;
			bool ReturnValue =ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(DataSetIn,ref OutDataSet);
			if (ReturnValue)
			{
                if (OutDataSet != null)
                {
                    // With no BaseDataTable rows the three controls stay editable; once any row
                    // exists they become read-only.
                    if (OutDataSet.Tables["BaseDataTable"].Rows.Count == 0)
                    {
                        base.FindControl("EvalModelValue").Enabled = true;
                        base.FindControl("Chhs_Clcy").Enabled = true;
                        base.FindControl("Chhs_EvalModel").Enabled = true;
                    }
                    else
                    {
                        base.FindControl("EvalModelValue").Enabled = false;
                        base.FindControl("Chhs_Clcy").Enabled = false;
                        base.FindControl("Chhs_EvalModel").Enabled = false;
                    }
                }
				// The request dataset is disposed on both branches once the call returns.
				DataSetIn.Dispose();
			}
			else
			{
				DataSetIn.Dispose();
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim() ,StaticVariable.MessageBoxTitle ,MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
			return ReturnValue;
		}
		#endregion
		#region --FrmCommonlyInput功能实现--
		#region --FrmCommonlyInput加载事件--
		private void Chhs_SysControl_Load(object sender, System.EventArgs e)
		{
            // Because the state is set to Update here, the condition below always holds, so the
            // record is always browsed on load.
            OperationState = OperationObjectKind.Update;
			if ((OperationState == OperationObjectKind.Update) || (OperationState == OperationObjectKind.Browse) || (Copy))
				if (BrowseOperation() == false)	this.IsAllowOperation = false ;
		}
		#endregion		
		#region --保存按钮点击事件--
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			// After a successful save, the form closes unless the state is Insert, in which case
			// it stays open.
			if (SaveOperation())
			{
				if (OperationState == OperationObjectKind.Insert)	OperationState = OperationObjectKind.Insert;
				else this.Close();
			}
		}
		#endregion
		#region --取消操作按钮点击事件--
		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion        
		#region --操作状态改变事件--
		private void Chhs_SysControl_OperationStateChange(object sender, System.EventArgs e)
		{
			// Only Browse disables Save; other states leave the button as it was.
			if (OperationState == OperationObjectKind.Browse) 
			{
				SaveButton.Enabled = false ;
			}	
		}
		#endregion
		#endregion
    }
}
