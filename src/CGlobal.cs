namespace DM2500
{
	#region Enumerate
	
	/// <summary>
	/// Values are not contiguous (1 and 6 to 8 are unused), so do not treat them as array indexes.
	/// </summary>
	public enum FigType : int
	{
		UNKNOWN		= -1,
		LAYER			= 0,
		MARK				= 2,
		LINE				= 3,
		POLYGON			= 4,
		POLYGON2		= 5,
		CHAR				= 9,
		COMBINE			= 10,
	}

	#endregion

	#region Structure
	
	/// <summary>
	/// Corner order is left-down, right-down, right-up, left-up.
	/// </summary>
	public struct SDFOURCORNER
	{
		public DPOINT ld;
		public DPOINT rd;
		public DPOINT ru;
		public DPOINT lu;
	}
    
	public struct SMAPDRAWPARAM
	{
		public int zx;
		public int zy;
		public int offsetx;
		public int offsety;
	}
	
	#endregion
}
