/*
 * Points the shared web service at the first argument, or at SysControl.xml beside the executable,
 * then runs the system-control form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Chhs
{
	static class Program
	{
		[STAThread]
		static void Main(string[] Args)
		{
			StaticVariable.sZENLEREXWebService = new WebService(Args.Length > 0 ? Args[0] : Path.Combine(Application.StartupPath, "SysControl.xml"));
			Application.Run(new Chhs_SysControl());
		}
	}
}
