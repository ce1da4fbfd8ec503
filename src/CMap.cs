/*
 * Decodes one map tile from a reader into drawable figures split between background and foreground
 * lists, along with the tile's zone numbers, four corner points and bounding extent. Build reads a
 * fixed header, then a run of type-tagged figure records, each handed to the matching CFig
 * subclass. The run ends at an end marker or at any tag it does not know.
 */
using System.IO;
using System.Collections;


namespace DM2500
{
	public class CMap
	{
		public CMap()
		{
			m_fore= new ArrayList(50);
			m_back= new ArrayList(100);
			m_corner= new SDFOURCORNER();
		}

		public int ZX{
			get{ return m_zx; }
		}

		public int ZY{
			get{ return m_zy; }
		}

		public int	GetMinDegX()
		{
			return m_minx;
		}

		public int	GetMinDegY()
		{
			return m_miny;
		}

		public int	GetMaxDegX()

		{
			return m_maxx;
		}

		public int	GetMaxDegY()

		{
			return m_maxy;
		}

		public ArrayList GetBack()
		{
			return m_back;
		}

		public ArrayList GetFore()
		{
			return m_fore;
		}

		public SDFOURCORNER	GetCorner()
		{
			return m_corner;
		}



		public bool	Build( BinaryReader reader )
		{
			long	hpos;
			bool	isfore=false;

			// hpos marks the tile start; the header size and the foreground offset are measured
			// from it.
			hpos=reader.BaseStream.Position;
			
			// ヘッダ読み込み
			m_headersize=reader.ReadByte();
			reader.ReadByte();
			m_zx=reader.ReadByte();
			m_zy=reader.ReadByte();
			m_corner.ld.x=reader.ReadUInt32();
			m_corner.ld.y=reader.ReadUInt32();
			m_corner.rd.x=reader.ReadUInt32();
			m_corner.rd.y=reader.ReadUInt32();
			m_corner.ru.x=reader.ReadUInt32();
			m_corner.ru.y=reader.ReadUInt32();
			m_corner.lu.x=reader.ReadUInt32();
			m_corner.lu.y=reader.ReadUInt32();
			// The extent takes the smaller x of ld and lu, the larger x of rd and ru, the smaller
			// y of ld and rd, and the larger y of lu and ru.
			m_minx=(int)(m_corner.ld.x<=m_corner.lu.x?m_corner.ld.x:m_corner.lu.x);
			m_maxx=(int)(m_corner.rd.x>=m_corner.ru.x?m_corner.rd.x:m_corner.ru.x);
			m_miny=(int)(m_corner.ld.y<=m_corner.rd.y?m_corner.ld.y:m_corner.rd.y);
			m_maxy=(int)(m_corner.lu.y>=m_corner.ru.y?m_corner.lu.y:m_corner.ru.y);
			// Figures starting before this byte offset from the tile start go to m_back, and those
			// at or after it go to m_fore.
			ushort foreoffset=reader.ReadUInt16();


			// 図形解析
			reader.BaseStream.Position=hpos+m_headersize*2;
			// The loop leaves only through the break when no figure object was made.
			for(;;){
				// Once set, isfore is never cleared.
				if( !isfore && reader.BaseStream.Position-hpos>=foreoffset ){
					isfore=true;
				}

				byte	figtype;
				CFig	cfig=null;

				figtype=reader.ReadByte();
				switch(figtype){
				case 0:	// ﾚｲﾔ
					cfig=new CFigLayer();
					break;

				case 2:	// 地図記号
					cfig=new CFigMark();
					break;

				case 3:	// 線
					cfig=new CFigLine();
					break;

				case 4:	// ﾎﾟﾘｺﾞﾝ
					cfig=new CFigPolygon();
					break;

				case 5:	// ﾎﾟﾘｺﾞﾝ2
					cfig=new CFigPolygon2();
					break;

				case 9:	// 文字
					cfig=new CFigChar();
					break;

				case 10:	// 合成ﾏｰｶｰ
					cfig=new CFigCombine();
					break;

				// Tag 255 followed by 0x01 ends the tile. Any other second byte is skipped, and
				// parsing resumes at the next tag.
				case 255:
					byte	isend=reader.ReadByte();
					if( isend!=0x01 )
						continue;
					break;

				// Unknown tags, including 1 and 6 to 8, end parsing, because their record length
				// cannot be known.
				default:
					break;
				}

				if( cfig==null )
					break;

				// A figure whose Build returns false is dropped and parsing goes on from wherever
				// the reader stopped. A read past the end in this method's own ReadByte throws out
				// of Build instead.
				if( cfig.Build(reader) )
				{
					if( isfore )
						m_fore.Add(cfig);
					else
						m_back.Add(cfig);
				}
			}

			// ここまでの読み込みで自動ﾌｨｯﾄで必要な分だけ確保してしまう
			m_back.TrimToSize();
			m_fore.TrimToSize();
			
			// This method never returns false itself; failures surface as exceptions, which
			// GetFile turns into null.
			return true;
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// 図形データ格納用
		/// </summary>
		//--------------------------------------------------------------------
		private ArrayList				m_fore;
		private ArrayList				m_back;
		private byte					m_headersize;
		private byte					m_zx;
		private byte					m_zy;
		private SDFOURCORNER			m_corner;
		private int						m_minx;
		private int						m_miny;
		private int						m_maxx;
		private int						m_maxy;
	}
}
