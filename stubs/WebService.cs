// 后台 Web 服务的替身：读写一个 XML 存储文件，按请求数据集的名称执行操作。
using System;
using System.Data;

namespace ZENLEREX.Win.Common
{
	public class WebService
	{
		private string StorePath;

		public WebService(string StorePath)
		{
			this.StorePath = StorePath;
		}

		public bool Execute(DataSet DataSetIn, ref DataSet DataSetOut)
		{
			try
			{
				DataSet Store = new DataSet();
				Store.ReadXml(StorePath);
				DataTable MainTable = Store.Tables["MainTable"];
				string ObjectCode = DataSetIn.DataSetName;
				if (ObjectCode.EndsWith("_QueryOne"))
				{
					DataSetOut = Store;
					return true;
				}
				if (!ObjectCode.EndsWith("_Update")) throw new Exception("后台不支持此操作：" + ObjectCode);
				if (MainTable.Rows.Count == 0) throw new Exception("记录不存在，无法保存！");
				DataTable TableIn = DataSetIn.Tables["MainTable"];
				foreach (DataColumn Column in TableIn.Columns) MainTable.Rows[0][Column.ColumnName] = TableIn.Rows[0][Column];
				Store.WriteXml(StorePath, XmlWriteMode.WriteSchema);
				DataSetOut = new DataSet();
				return true;
			}
			catch (Exception Error)
			{
				DataSetOut = new DataSet();
				DataSetOut.Tables.Add("Exception").Columns.Add("Message");
				DataSetOut.Tables["Exception"].Rows.Add(Error.Message);
				return false;
			}
		}
	}
}
