/*
 * Supplies map tiles and marker blocks to the rest of the program and keeps up to 32 of each in
 * two most-recently-used lists. The constructor opens DM2500WM.map beside the executable, keeps it
 * open, and reads a sorted index of tile key, byte size and file offset. GetFile first scans the
 * cache, then binary-searches that index, copies the tile's bytes into memory and decodes them
 * with CMap.Build. Markers live in separate .MRK files named from hex unit coordinates: GetMarker
 * loads them, or creates an empty one on request, and PutMarker rewrites one.
 */
using System.Collections;
using System.IO;
using System.Reflection;

namespace DM2500
{
	public class CFileCache
	{
		public CFileCache()
		{
			m_cache=new ArrayList();
			m_markcache=new ArrayList();
			m_basedir=Path.GetDirectoryName(
						Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName)
						+"\\";
			 
			string	cachefilename=string.Format("{0}DM2500WM.map",m_basedir);
			m_fs=new FileStream( cachefilename ,FileMode.Open,FileAccess.Read);
			m_reader=new BinaryReader(m_fs);

			// Header layout: byte 0 gives the offset where the index starts, byte 1 is skipped,
			// then a little-endian entry count and four single-byte zone bounds follow.
			int	offset=m_reader.ReadByte();
			m_reader.ReadByte();
			
			int num=m_reader.ReadUInt16();

			m_mapindex=new MAPINDEX[num];
			m_minzx=m_reader.ReadByte();
			m_minzy=m_reader.ReadByte();
			m_maxzx=m_reader.ReadByte();
			m_maxzy=m_reader.ReadByte();

			m_fs.Seek( offset,SeekOrigin.Begin );

			for( int i=0;i<num;i++ )
			{
				// The key is read high byte first and equals zx*256+zy, the same key GetFile
				// builds; the binary search relies on entries being sorted ascending by it.
				m_mapindex[i].zuno=(ushort)(
									m_reader.ReadByte()*256+m_reader.ReadByte());
				m_mapindex[i].size=m_reader.ReadUInt16();
				m_mapindex[i].pos=m_reader.ReadInt32();
			}
		}

		public string GetBaseDir()
		{
			return	m_basedir;
		}

		public CMap GetFile(int zx,int zy)
		{
			int	zuno;
			CMap map=null;

			//キャッシュヒット
			for( int loop=0;loop<m_cache.Count;loop++ )
			{
				// On a hit the entry moves to the front, so the list runs from most to least
				// recently used.
				if( ((CACHEREC)m_cache[loop]).zx==zx){
					if( ((CACHEREC)m_cache[loop]).zy==zy )
					{
						CACHEREC	rec=(CACHEREC)m_cache[loop];		
						m_cache.RemoveAt(loop);
						m_cache.Insert(0,rec);
						return rec.cMap;
					}
				}
			}

			// ファイルから探す
			try
			{
				// Zones outside the file's stored range are rejected before searching.
				if( zx<m_minzx||zx>m_maxzx || zy<m_minzy||zy>m_maxzy )
					return null;

				int low=0,high=m_mapindex.Length-1,mid;
				// For example, zx 3 and zy 5 give key 773.
				zuno=zx*256+zy;

				//検索
				while ( low<=high )
				{
					mid=(low+high)/2;
					if( m_mapindex[mid].zuno<zuno )
						low=mid+1;
					else if ( m_mapindex[mid].zuno>zuno )
						high=mid-1;
					else
					{
						// ヒットしたら
						m_fs.Seek(m_mapindex[mid].pos,SeekOrigin.Begin);
						// Only this read moves m_fs, because the tile is decoded from an in-memory
						// copy of its bytes.
						using( MemoryStream ms=new MemoryStream(
							m_reader.ReadBytes(m_mapindex[mid].size)) )
						{
							BinaryReader reader=
								new BinaryReader(ms,
									System.Text.Encoding.Unicode );
							map=new CMap();
							if( map.Build(reader) )
							{
								CACHEREC	rec=new CACHEREC();
								rec.zx=zx;
								rec.zy=zy;
								rec.cMap=map;
								m_cache.Insert(0,rec);
								// Inserting the 33rd entry evicts the last and least recently used
								// one.
								if( m_cache.Count>MAXCACHE )
									m_cache.RemoveAt(MAXCACHE);
							}
							else
								map=null;
							// A tile whose Build fails is not cached, so the next request reads it
							// again.
							break;
						}
					}
				}


				return	map;
			}
			catch
			{
				return	null;
			}

		}
		
	public CMarker GetMarker(int x,int y)
	{
		return	GetMarker(x,y,false);
	}

	public CMarker GetMarker(int x,int y,bool create)
	{
		int i;

		// ヒットしたら
		i=0;
		CMarker	marker=null;

		for( i=0;i<m_markcache.Count;i++ )
		{
			marker=(CMarker)m_markcache[i];
			// Cached markers are matched through Hit on the exact coordinates, not by their unit
			// numbers.
			if( marker.Hit(x,y) )
			{
				m_markcache.RemoveAt(i);
				m_markcache.Insert(0,marker);
				return marker;
			}
		}

		// キャッシュになかったら
		marker=null;
		int ux,uy;
		ux=x/CMarker.UNIT;
		uy=y/CMarker.UNIT;

		try
		{
			string		filename;
			BinaryReader		reader=null;
			FileStream			fs=null;

			// Each unit number is written as 4 hex digits. For example, ux 26 and uy 255 give
			// "001A00FF.MRK".
			filename=m_basedir+ux.ToString("X4")
					+uy.ToString("X4")+".MRK";
			using(fs=new FileStream( filename,FileMode.Open,FileAccess.Read)){
				reader=new BinaryReader(fs);
				marker=new CMarker();
				if( marker.Load(reader,x,y) )
				{
					m_markcache.Insert(0,marker);
					if( m_markcache.Count>MAXCACHE ){
						((CMarker)m_markcache[m_markcache.Count-1]).Dispose();
						m_markcache.RemoveAt(m_markcache.Count-1);
					}

				}
				else
				{
					marker=null;
				}
			}
		}
		catch( FileNotFoundException )
		{
			// With create set, a missing file yields an empty marker built by Load(null,...),
			// cached without the size check.
			if( create )
			{
				marker=new CMarker();
				marker.Load(null,x,y);				
				m_markcache.Insert(0,marker);
				return marker;
			}
			else
				return null;
		}
		catch
		{
			return	null;
		}
		return	marker;
	}

	public bool PutMarker( CMarker marker )
	{
		int ux,uy;
		ux=marker.X;
		uy=marker.Y;

		try
		{
			string		filename;
			BinaryWriter		writer=null;
			FileStream			fs=null;

			filename=m_basedir+ux.ToString("X4")
				+uy.ToString("X4")+".MRK";
			// FileMode.Create truncates any existing file before Save writes it; a false Save
			// returns false once using has closed the stream.
			using(fs=new FileStream( filename,FileMode.Create,FileAccess.Write))
			{
				writer=new BinaryWriter(fs);
				if( !marker.Save(writer) )
					return false;
			}
		}
		catch
		{
			return false;
		}
		return true;
	}


	/// <summary>
	/// This limit applies to both the map cache and the marker cache.
	/// </summary>
	private const int MAXCACHE=32;

	private BinaryReader	m_reader=null;
	private FileStream		m_fs=null;
	private ArrayList		m_cache;
	private ArrayList		m_markcache;
	private string			m_basedir;
	private int				m_minzx;
	private int				m_minzy;
	private int				m_maxzx;
	private int				m_maxzy;


	private struct MAPINDEX
	{
		public ushort	zuno;
		public ushort	size;
		public int		pos;
	}

	private struct CACHEREC
	{
		public int 	zx;
		public int 	zy;
		public CMap	cMap;
	}

	private MAPINDEX[]	m_mapindex;
	}// CFileCache



}
