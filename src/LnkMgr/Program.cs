/*
 * Entry point that runs FrmMain as the main form on a single-threaded apartment thread.
 */
#region Using Directives
using System;
using System.Windows.Forms;
#endregion

namespace LnkMgr
{
	static class Program
	{
		#region Main()
		[STAThread]
		static void Main() 
		{ 
			Application.Run(new FrmMain()); 
		}
		#endregion
	}
}
