using System;
using System.Windows.Forms;

namespace DM2500
{
	/// <summary>
	/// The start: opens DM2500WM.map beside the exe, then runs the main window.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			CGlobal.FileCache=new CFileCache();
			Application.Run(new MainForm());
		}
	}
}
