/*
 * Defines the figure records held in a map tile and their binary decoders. CFig carries a type tag
 * and shared helpers for reading big-endian and little-endian integers, single points and counted
 * point arrays. Each subclass's Build reads its own record body, which starts right after the tag
 * byte CMap has already consumed. A read error inside Build is caught and returned as false.
 * Coordinates are signed 16-bit pairs stored in System.Drawing.Point.
 */
using System.IO;
using System.Resources;
using System.Drawing;

namespace DM2500
{
	/// <summary>
	/// 図記号のタイプ定義
	/// </summary>
	public enum FigType:uint
	{
		/// <summary>
		/// These values run from 0 to 7 and are not the tag bytes CMap reads. For example, a layer
		/// record has tag 0 but FIGTYPE 1, and a text record has tag 9 but FIGTYPE 6.
		/// </summary>
		UNKNOWN=0,
		LAYER,
		MARK,
		LINE,
		POLYGON,
		POLYGON2,
		CHAR,
		COMBINE,
	}

	public struct SDPOINT
	{
		public uint x;
		public uint y;

		/// <summary>
		/// The casts drop any fractional part, so 12.9 becomes 12.
		/// </summary>
		public SDPOINT( PointF val)
		{
			x=(uint)val.X;
			y=(uint)val.Y;
		}
	}

	public struct SDSRCPOINT
	{
		public int x;
		public int y;
	}

	public struct SDFOURCORNER
	{
		/// <summary>
		/// CMap takes the left edge from ld and lu, the right edge from rd and ru, the lower edge
		/// from ld and rd, and the upper edge from lu and ru.
		/// </summary>
		public SDPOINT ld;
		public SDPOINT rd;
		public SDPOINT ru;
		public SDPOINT lu;
	}

	//#############################################################################


	/// <summary>
	/// Figの基本クラス
	/// </summary>
	public abstract class CFig
	{
		//---------------------------------------------------------------------
		/// <summary>
		/// 図形の種類を各子クラスが返します
		/// </summary>
		//---------------------------------------------------------------------
		public FigType FIGTYPE{
			get{
				return m_type;
			}
			set{
				m_type=value;
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// 図形の読み込み
		/// </summary>
		//---------------------------------------------------------------------
		public abstract bool Build( BinaryReader reader );
	
		/// <summary>
		/// Every subclass constructor replaces this tag with its own type.
		/// </summary>
		public CFig()
		{
			m_type=FigType.UNKNOWN;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからuintをﾋﾞｯｸﾞｴﾝﾃﾞｨｱﾝで呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		public static uint ReadUInt32Big( BinaryReader reader )
		{
			uint	returnval;

			// The bytes are taken most significant first, so 12 34 56 78 give 0x12345678.
			returnval=(uint)reader.ReadByte()*0x01000000
					+(uint)reader.ReadByte()*0x00010000
					+(uint)reader.ReadByte()*0x00000100
					+(uint)reader.ReadByte();

			return returnval;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからushortをﾋﾞｯｸﾞｴﾝﾃﾞｨｱﾝで呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		public static ushort ReadUInt16Big( BinaryReader reader )
		{
			uint	returnval;

			returnval=reader.ReadUInt16();
			
			// ReadUInt16 reads little-endian, so the halves are swapped. Bytes 01 02 are read as
			// 0x0201 and returned as 0x0102; bits shifted above 16 are cut off by the ushort cast.
			return (ushort)(returnval>>8|returnval<<8);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからshortをﾋﾞｯｸﾞｴﾝﾃﾞｨｱﾝで呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		public static short ReadInt16Big( BinaryReader reader )
		{
			uint	returnval;

			returnval=reader.ReadUInt16();
			
			// After the same swap, the short cast reinterprets the sign. For example, bytes FF FE
			// give 0xFFFE, which is -2.
			return (short)(returnval>>8|returnval<<8);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからpointを呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		protected void	GetPoint( BinaryReader reader,ref Point point )
		{
			// This overload takes big-endian coordinates, unlike GetPointLittle.
			point.X=ReadInt16Big(reader);
			point.Y=ReadInt16Big(reader);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからpointを呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		protected void	GetPointLittle( BinaryReader reader,ref Point point )
		{
			point.X = reader.ReadInt16();
			point.Y = reader.ReadInt16();
		}
				
		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからpointの配列を呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		protected Point[]	GetPoint( BinaryReader reader )
		{
			// The count is one byte, so an array holds at most 255 points; a count of 0 gives an
			// empty array.
			byte	num=reader.ReadByte();
			Point[]	points=new Point[num];
			
			for( uint i=0;i<num;i++ )
			{
				points[i].X=ReadInt16Big(reader);
				points[i].Y=ReadInt16Big(reader);
			}
			return points;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからpointの配列を呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		protected Point[]	GetPointLittle( BinaryReader reader )
		{
			byte num=reader.ReadByte();
			Point[]	points=new Point[num];

			for( uint i=0; i<num;i++ )
			{
				points[i].X=reader.ReadInt16();
				points[i].Y=reader.ReadInt16();
			}
			return points;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからpointの配列を呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		protected Point[]	GetPoint2( BinaryReader reader )
		{
			// Unlike GetPoint, the count here is a big-endian 16-bit value, allowing up to 65535
			// points.
			ushort	num=ReadUInt16Big(reader);
			Point[]	points=new Point[num];
			
			for( uint i=0;i<num;i++ )
			{
				points[i].X=ReadInt16Big(reader);
				points[i].Y=ReadInt16Big(reader);
			}
			return points;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// BinaryReaderからpointの配列を呼び出す
		/// </summary>
		//---------------------------------------------------------------------
		protected Point[]	GetPoint2Little( BinaryReader reader )
		{
			// Both the count and the coordinates are little-endian here, so each point takes 4
			// bytes after a 2-byte count.
			ushort num=reader.ReadUInt16();
			Point[]	points=new Point[num];

			for( uint i=0; i<num;i++ )
			{
				points[i].X=reader.ReadInt16();
				points[i].Y=reader.ReadInt16();
			}
			return points;
		}

		private FigType m_type;
	}

	//#############################################################################



	public class CFigLayer:CFig
	{
		public CFigLayer()
		{
			FIGTYPE=FigType.LAYER;
			m_layerno=0;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// 図形の読み込み
		/// </summary>
		//---------------------------------------------------------------------
		public override bool Build( BinaryReader reader )
		{
			try
			{
				// The record body is 3 bytes: the layer number, then two bytes that are read and
				// ignored.
				m_layerno=reader.ReadByte();
				reader.ReadUInt16();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public int GetLayerNo()
		{
			return m_layerno;
		}


		private	int				m_layerno;
	};// CFigLayer class end



	//#############################################################################


	public class CFigMark:CFig
	{
		public CFigMark()
		{
			FIGTYPE=FigType.MARK;
			m_markno=0;
			m_point=new Point();
		}

		public override bool Build( BinaryReader reader )
		{
			try
			{
				// The record body is 5 bytes: a mark number followed by a little-endian point.
				m_markno=reader.ReadByte();
				GetPointLittle(reader,ref m_point);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public Point GetPoint()
		{
			return m_point;
		}

		public byte GetMarkNo()
		{
			return m_markno;
		}


		private	byte	m_markno;
		private Point	m_point;
	};// CFigMark class end
	//#############################################################################



	//#############################################################################


	public class CFigLine:CFig
	{
		public CFigLine()
		{
			FIGTYPE=FigType.LINE;
		}

		public override bool Build( BinaryReader reader )
		{
			try
			{
				// Lines and polygons share one layout, a one-byte count followed by little-endian
				// points, so a line of 3 points takes 13 bytes.
				m_point=GetPointLittle(reader);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public Point[]	GetPoint()
		{
			return	m_point;
		}

		/// <summary>
		/// This stays null until Build succeeds.
		/// </summary>
		private	Point[]			m_point;
	};// CFigLine class end
	//#############################################################################


	public class CFigPolygon:CFig
	{
		public CFigPolygon()
		{
			FIGTYPE=FigType.POLYGON;
		}

		public override bool Build( BinaryReader reader )
		{
			try
			{			
				m_point=GetPointLittle(reader);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public Point[]	GetPoint()
		{
			return	m_point;
		}

		private	Point[]				m_point;
	};// CFigPolygon class end
	//#############################################################################

	public class CFigPolygon2:CFig
	{
		public CFigPolygon2()
		{
			FIGTYPE=FigType.POLYGON2;
		}

		public override bool Build( BinaryReader reader )
		{
			try
			{
				m_point=GetPointLittle(reader);
				// The outline and the ring count are little-endian, but each ring is read through
				// GetPoint2, which uses a big-endian count and big-endian coordinates.
				ushort num=reader.ReadUInt16();
				m_cpolygon=new Point[num][];
				for ( uint i=0;i<num;i++ )
				{
					m_cpolygon[i]=GetPoint2(reader);				
				}
				return true;
			}
			catch
			{
				return false;
			}
		}


		private Point[]			m_point;
		private Point[][]		m_cpolygon;
	};// CFigPolygon2 class end
	//#############################################################################



	public class CFigChar:CFig
	{
		public CFigChar()
		{
			FIGTYPE=FigType.CHAR;
			m_point=new Point();
		}

		public override bool Build( BinaryReader reader )
		{
			try
			{
				// The length byte comes before the point, but the characters come after it.
				byte nlen=reader.ReadByte();
				GetPointLittle(reader,ref m_point);
				// ReadChars counts characters, not bytes. With the Unicode reader that CFileCache
				// creates, each one takes two bytes, so nlen 4 consumes 8 bytes.
				m_string=new string(reader.ReadChars(nlen));
				return true;
			}
			catch
			{
				return false;
			}
		}

		public Point GetPoint()
		{
			return m_point;
		}

		public string GetString()
		{
			return m_string;
		}


		private Point		m_point;
		private string		m_string;
	};// CFigChar class end
	//#############################################################################


	public class CFigCombine:CFig
	{
		public CFigCombine()
		{
			FIGTYPE=FigType.COMBINE;
			m_point=new Point();
		}


		public override bool Build( BinaryReader reader )
		{
			try
			{
				// The record body is a mark number, a point, a length byte, that many characters,
				// and then one trailing byte that is read and ignored.
				m_markno=reader.ReadByte();
				GetPointLittle(reader,ref m_point);
				byte nlen=reader.ReadByte();
				m_string=new string(reader.ReadChars(nlen));
				reader.ReadByte();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public Point GetPoint()
		{
			return	m_point;
		}

		public byte GetMarkNo()
		{
			return	m_markno;
		}

		public string GetString()
		{
			return	m_string;
		}

		private	byte		m_markno;
		private Point		m_point;
		private string		m_string;

	};// CFigCombine
	//#############################################################################


}
