using System.Drawing;
using System.Reflection;

namespace DM2500
{
	#region Structure
	
	public struct SMAPDRAWPARAM
	{
		public int zx;
		public int zy;
		public int offsetx;
		public int offsety;
	}

	/// <summary>
	/// A position in thousandths of an arc-second: x east longitude, y north latitude.
	/// </summary>
	public struct SDEG
	{
		public SDEG(int x,int y)
		{
			m_x=x;
			m_y=y;
		}

		/// <summary>
		/// Degrees, minutes, seconds and thousandths of a second, e.g. 503130250 gives
		/// 139, 45, 30, 250.
		/// </summary>
		public void GetHMS(out int LonD,out int LonM,out int LonS,out int LonSS,
							out int LatD,out int LatM,out int LatS,out int LatSS)
		{
			Split(m_x,out LonD,out LonM,out LonS,out LonSS);
			Split(m_y,out LatD,out LatM,out LatS,out LatSS);
		}

		private static void Split(int deg,out int d,out int m,out int s,out int ss)
		{
			d=deg/3600000;
			m=deg/60000%60;
			s=deg/1000%60;
			ss=deg%1000;
		}

		private int	m_x;
		private int	m_y;
	}
	
	#endregion

	/// <summary>
	/// What the whole program shares: the one file cache, and the icons embedded in the assembly.
	/// </summary>
	public class CGlobal
	{
		public static CFileCache	FileCache;
		public static Icon[]		MapIcons={ GetIcon("Map0.ico"),GetIcon("Map1.ico") };
		public static Icon[]		MarkerIcons={ GetIcon("Marker0.ico"),GetIcon("Marker1.ico") };

		/// <summary>
		/// The icon embedded under its file name, e.g. "Color0.ico".
		/// </summary>
		public static Icon GetIcon(string name)
		{
			using( System.IO.Stream st=
					Assembly.GetExecutingAssembly().GetManifestResourceStream(name) )
			{
				return new Icon(st);
			}
		}
	}
}
