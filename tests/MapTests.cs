/*
 * Reads sheets and marker squares through CFileCache from the sample map data and checks what the
 * reader yields. GetFile is checked for bounds, the split of figures into back and fore lists and
 * their decoded fields, the skip of a 255 byte not followed by 01, the null for a missing sheet
 * and the reuse of a cached map. The marker test writes a square through PutMarker and reads it
 * back with a second cache, so the file itself, not the cached object, is checked.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace DM2500
{
	/// <summary>
	/// Sheets and marker squares read through CFileCache from the sample data beside the exe.
	/// </summary>
	public class MapTests
	{
		/// <summary>
		/// 503100000 thousandths is 503100 seconds, 139*3600 plus 45*60; LAT likewise is 35*3600
		/// plus 40*60 seconds.
		/// </summary>
		private const int LON=503100000;	// 139°45'
		private const int LAT=128400000;	// 35°40'

		[Fact]
		public void GetFileSplitsASheetsFiguresIntoBackAndFore()
		{
			CMap map=new CFileCache().GetFile(3,7);

			Assert.Equal(3,map.ZX);
			Assert.Equal(7,map.ZY);
			// lu.x and rd.y stick out past ld, so they give the lower bounds.
			Assert.Equal(LON-100,map.GetMinDegX());
			Assert.Equal(LAT-50,map.GetMinDegY());
			// The upper bounds sit 30000 thousandths, half a UNIT, past the corner.
			Assert.Equal(LON+30000,map.GetMaxDegX());
			Assert.Equal(LAT+30000,map.GetMaxDegY());

			CFig[] back=map.GetBack().Cast<CFig>().ToArray();
			CFig[] fore=map.GetFore().Cast<CFig>().ToArray();
			// Each list keeps the figures in the order the sheet holds them.
			Assert.Equal(new[]{ FigType.LAYER,FigType.MARK,FigType.LINE,FigType.POLYGON,
				FigType.POLYGON2,FigType.CHAR,FigType.COMBINE },back.Select(f=>f.FIGTYPE).ToArray());
			Assert.Equal(new[]{ FigType.LAYER,FigType.MARK,FigType.CHAR,FigType.COMBINE,
				FigType.LINE },fore.Select(f=>f.FIGTYPE).ToArray());

			Assert.Equal(1,((CFigLayer)back[0]).GetLayerNo());
			Assert.Equal(5,((CFigMark)back[1]).GetMarkNo());
			Assert.Equal(new Point(100,200),((CFigMark)back[1]).GetPoint());
			Assert.Equal(new[]{ new Point(0,0),new Point(1000,500),new Point(2000,1500) },
				((CFigLine)back[2]).GetPoint());
			Assert.Equal(new Point(300,300),((CFigPolygon)back[3]).GetPoint()[2]);
			// The text after the polygon with its big-endian ring is read from the right place.
			Assert.Equal("日比谷通り",((CFigChar)back[5]).GetString());
			Assert.Equal(new Point(500,600),((CFigChar)back[5]).GetPoint());
			CFigCombine combine=(CFigCombine)back[6];
			Assert.Equal(7,combine.GetMarkNo());
			Assert.Equal(new Point(700,800),combine.GetPoint());
			Assert.Equal("丸の内ビル",combine.GetString());

			Assert.Equal(2,((CFigLayer)fore[0]).GetLayerNo());
			// Negative point coordinates come through unchanged.
			Assert.Equal(new Point(-20,30),((CFigMark)fore[1]).GetPoint());
			Assert.Equal("東京駅",((CFigCombine)fore[3]).GetString());
			Assert.Equal(new Point(-5,25000),((CFigLine)fore[4]).GetPoint()[1]);
		}

		[Fact]
		public void GetFileSkipsA255NotFollowedBy01()
		{
			CMap map=new CFileCache().GetFile(3,8);

			// The figures kept on sheet 3,8 once the reader skips past the lone 255.
			Assert.Equal(new[]{ FigType.LAYER,FigType.POLYGON,FigType.POLYGON2,FigType.CHAR },
				map.GetBack().Cast<CFig>().Select(f=>f.FIGTYPE).ToArray());
			Assert.Equal("大手町",((CFigChar)map.GetBack()[3]).GetString());
			Assert.Equal(new[]{ FigType.LAYER,FigType.MARK,FigType.COMBINE },
				map.GetFore().Cast<CFig>().Select(f=>f.FIGTYPE).ToArray());
			Assert.Equal(11,((CFigMark)map.GetFore()[1]).GetMarkNo());
		}

		[Fact]
		public void GetFileGivesNullForAMissingSheetAndTheCachedMapForARepeat()
		{
			CFileCache cache=new CFileCache();

			Assert.Null(cache.GetFile(2,7));	// outside the file's range
			Assert.Null(cache.GetFile(4,7));	// inside it, but not in the file
			CMap map=cache.GetFile(4,8);
			Assert.Equal("八重洲通り",((CFigChar)map.GetBack()[1]).GetString());
			// The repeat call returns the same object rather than reading the sheet again.
			Assert.Same(map,cache.GetFile(4,8));
		}

		[Fact]
		public void PutMarkerSavesASquareThatGetMarkerReadsBack()
		{
			// Both places map to one square by integer division by UNIT: 503114900/60000 is 8385
			// and 128411950/60000 is 2140, as are x+1000 and y-1000.
			int x=LON+14900,y=LAT+11950;
			string file=new CFileCache().GetBaseDir()+"20C1085C.MRK";
			File.Delete(file);
			try
			{
				CFileCache cache=new CFileCache();
				// Without the create flag a square with no file gives null.
				Assert.Null(cache.GetMarker(x,y));
				CMarker marker=cache.GetMarker(x,y,true);
				Assert.Empty(marker.GetMarks());
				// Another place in the same square is the same cached marker.
				Assert.Same(marker,cache.GetMarker(x+1000,y-1000));

				CUserMark mark=new CUserMark();
				mark.X=x;
				mark.Y=y;
				mark.MARKNO=101;
				mark.COLOR=3;
				mark.SIZE=2;
				mark.isMark=false;
				mark.STRING="集合場所";
				marker.GetMarks().Add(mark);
				// PutMarker writes the whole square, which a fresh cache then loads.
				Assert.True(cache.PutMarker(marker));

				CUserMark read=new CFileCache().GetMarker(x,y).GetMarks().Cast<CUserMark>().Single();
				// Every field comes back as written, since Load reads in the same order Save
				// writes.
				Assert.Equal(new object[]{ x,y,(byte)101,(byte)3,(byte)2,false,"集合場所" },
					new object[]{ read.X,read.Y,read.MARKNO,read.COLOR,read.SIZE,read.isMark,read.STRING });
			}
			finally
			{
				// The file is removed even after a failed assertion, so the next run starts with
				// no square.
				File.Delete(file);
			}
		}
	}
}
