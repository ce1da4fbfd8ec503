using System.Collections;
using System.IO;

namespace DM2500
{
	/// <summary>
	/// One user mark. X and Y are in thousandths of an arc-second. MARKNO below 100 is a map icon,
	/// 100 and up a marker icon; isMark false shows STRING instead of the icon.
	/// </summary>
	public class CUserMark
	{
		public int		X;
		public int		Y;
		public byte		MARKNO;
		public byte		COLOR;
		public byte		SIZE;
		public bool		isMark;
		public string	STRING;
	}

	/// <summary>
	/// The user marks of one UNIT square, kept in one .MRK file: a count, then each mark's fields.
	/// </summary>
	public class CMarker
	{
		// One arc-minute.
		public const int UNIT=60000;

		public CMarker()
		{
			m_marks=new ArrayList();
		}

		public int X{
			get{ return m_x; }
		}

		public int Y{
			get{ return m_y; }
		}

		public ArrayList GetMarks()
		{
			return m_marks;
		}

		public bool Hit(int x,int y)
		{
			return x/UNIT==m_x && y/UNIT==m_y;
		}

		/// <summary>
		/// Takes the square that holds x,y; a null reader leaves it with no marks.
		/// </summary>
		public bool Load(BinaryReader reader,int x,int y)
		{
			m_x=x/UNIT;
			m_y=y/UNIT;
			if( reader==null )
				return true;
			try
			{
				int num=reader.ReadInt32();
				for( int i=0;i<num;i++ )
				{
					CUserMark mark=new CUserMark();
					mark.X=reader.ReadInt32();
					mark.Y=reader.ReadInt32();
					mark.MARKNO=reader.ReadByte();
					mark.COLOR=reader.ReadByte();
					mark.SIZE=reader.ReadByte();
					mark.isMark=reader.ReadBoolean();
					mark.STRING=reader.ReadString();
					m_marks.Add(mark);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool Save(BinaryWriter writer)
		{
			writer.Write(m_marks.Count);
			foreach( CUserMark mark in m_marks )
			{
				writer.Write(mark.X);
				writer.Write(mark.Y);
				writer.Write(mark.MARKNO);
				writer.Write(mark.COLOR);
				writer.Write(mark.SIZE);
				writer.Write(mark.isMark);
				writer.Write(mark.STRING);
			}
			return true;
		}

		public void Dispose()
		{
			m_marks.Clear();
		}

		private ArrayList	m_marks;
		private int			m_x;
		private int			m_y;
	}
}
