/*
 * Runs xUnit tests that drive the system-control form against temporary copies of SysControl.xml.
 * Store loads that file, lets a test edit it, and writes it to a temp file. Open points the shared
 * web service at that file and shows a new form, and Stored rereads the saved first MainTable row.
 * A WinForms timer closes modal forms so that dialogs opened by the form do not block a test.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Chhs;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Chhs.Tests
{
	public class SysControlTests : IDisposable
	{
		// 消息框是模态的：定时关闭，测试不会挂起
		private Timer MessageCloser = new Timer { Interval = 100 };

		public SysControlTests()
		{
			// On each tick, closes the first open Form whose Modal is true and stops looking until
			// the next tick.
			MessageCloser.Tick += (sender, e) =>
			{
				foreach (Form Open in Application.OpenForms)
					if (Open.Modal) { Open.Close(); return; }
			};
			MessageCloser.Start();
		}

		public void Dispose()
		{
			MessageCloser.Dispose();
		}

		private static string Store(Action<DataSet> Change)
		{
			DataSet Data = new DataSet();
			Data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysControl.xml"));
			Change(Data);
			string FileName = Path.GetTempFileName();
			// WriteSchema keeps a cleared MainTable as a table in the file, so the stub finds it
			// and reports the missing record instead of failing on null.
			Data.WriteXml(FileName, XmlWriteMode.WriteSchema);
			return FileName;
		}

		private static Chhs_SysControl Open(string FileName, DataTable QueryData = null)
		{
			// Replaces the process-wide service for every form.
			StaticVariable.sZENLEREXWebService = new WebService(FileName);
			Chhs_SysControl Form = new Chhs_SysControl { QueryData = QueryData };
			// Show runs OnLoad, so a form that closes itself while loading comes back disposed.
			Form.Show();
			return Form;
		}

		private static DataRow Stored(string FileName)
		{
			DataSet Data = new DataSet();
			Data.ReadXml(FileName);
			return Data.Tables["MainTable"].Rows[0];
		}

		[Fact]
		public void OpenShowsRecordAndLocksFieldsByBaseData()
		{
			Chhs_SysControl Form = Open(Store(Data => { }));
			Assert.Equal("移动平均", Form.FindControl("Chhs_EvalModel").Text);
			Assert.Equal("1", Form.FindControl("EvalModelValue").Text);
			Assert.Equal("0", Form.FindControl("Chhs_Clcy").Text);
			Assert.True(Form.FindControl("Chhs_Clcy").Enabled);
			Form.Close();
			// Any row in BaseDataTable is expected to disable all three fields.
			Form = Open(Store(Data => Data.Tables["BaseDataTable"].Rows.Add("A")));
			Assert.False(Form.FindControl("EvalModelValue").Enabled);
			Assert.False(Form.FindControl("Chhs_Clcy").Enabled);
			Assert.False(Form.FindControl("Chhs_EvalModel").Enabled);
			Form.Close();
		}

		[Fact]
		public void OpenOnDeletedRecordOrFailedQueryClosesForm()
		{
			Assert.True(Open(Store(Data => Data.Tables["MainTable"].Clear())).IsDisposed);
			// The file does not exist, so the stub's ReadXml throws and the query reports failure.
			Assert.True(Open(Path.Combine(Path.GetTempPath(), "missing.xml")).IsDisposed);
		}

		[Fact]
		public void SaveStoresValuesReloadsQueryDataAndCloses()
		{
			string FileName = Store(Data => { });
			DataTable QueryData = new DataTable();
			Chhs_SysControl Form = Open(FileName, QueryData);
			Form.FindControl("EvalModelValue").Text = "2";
			Form.SaveButton.PerformClick();
			Assert.True(Form.IsDisposed);
			Assert.Equal("2", Stored(FileName)["EvalModelValue"]);
			// QueryData starts with no columns; the merge supplies them along with the saved row.
			Assert.Equal("2", QueryData.Rows[0]["EvalModelValue"]);
		}

		[Fact]
		public void SaveWithBlankRequiredFieldSendsNothing()
		{
			string FileName = Store(Data => { });
			Chhs_SysControl Form = Open(FileName);
			// A single space is blank after Trim, so validation fails and nothing reaches the
			// store.
			Form.FindControl("Chhs_EvalModel").Text = " ";
			Form.SaveButton.PerformClick();
			Assert.False(Form.IsDisposed);
			Assert.Equal("移动平均", Stored(FileName)["Chhs_EvalModel"]);
			Form.Close();
		}

		[Fact]
		public void SaveFailingAtBackEndKeepsFormOpen()
		{
			string FileName = Store(Data => { });
			Chhs_SysControl Form = Open(FileName);
			// Overwrites the store after loading with an empty MainTable, so the stub's update
			// throws and returns false.
			File.Copy(Store(Data => Data.Tables["MainTable"].Clear()), FileName, true);
			Form.SaveButton.PerformClick();
			Assert.False(Form.IsDisposed);
			Form.Close();
		}

		[Fact]
		public void CancelClosesWithoutSaving()
		{
			string FileName = Store(Data => { });
			Chhs_SysControl Form = Open(FileName);
			Form.FindControl("EvalModelValue").Text = "2";
			Form.CancelOperationButton.PerformClick();
			Assert.True(Form.IsDisposed);
			// The store still holds its original value, because Cancel sends nothing.
			Assert.Equal("1", Stored(FileName)["EvalModelValue"]);
		}

		[Fact]
		public void BrowseTurnsSaveOff()
		{
			Chhs_SysControl Form = Open(Store(Data => { }));
			// The setter raises OperationStateChange; the test expects the Save button to be
			// disabled as a result.
			Form.OperationState = OperationObjectKind.Browse;
			Assert.False(Form.SaveButton.Enabled);
			Form.Close();
		}
	}
}
