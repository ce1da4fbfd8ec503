/*
 * Drives the forms through their real buttons and menus against the sample data, with a fresh
 * cache made before each test. Click finds a button by its text, Field reads a form's private
 * controls by reflection, and Run reaches a modal dialog from inside its own message loop by
 * polling with a timer. The main-window test writes a real marker square file in the cache's base
 * directory and deletes it before and after, so runs don't see each other's marks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DM2500
{
	/// <summary>
	/// The forms, driven through their own buttons and menus as a user drives them.
	/// </summary>
	public class FormTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so no cached sheet or marker carries over
		/// between tests.
		/// </summary>
		public FormTests()
		{
			CGlobal.FileCache=new CFileCache();
		}

		private static void Click(Form form,string text)
		{
			// Single throws when no button, or more than one, carries that text.
			form.Controls.OfType<Button>().Single(b=>b.Text==text).PerformClick();
		}

		private static T Field<T>(Form form,string name)
		{
			// A wrong name makes GetField return null and the GetValue call then throws; a wrong T
			// fails the cast.
			return (T)form.GetType().GetField(name,BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Clicks and, once the dialog titled text is open, acts on it from inside its modal
		/// loop. A failure in act closes the dialog and is thrown here.
		/// </summary>
		private static void Run(Action click,string text,Action<Form> act)
		{
			Exception error=null;
			// A Windows Forms timer ticks on the UI thread, and ShowDialog keeps pumping messages,
			// so ticks fire while click is still blocked inside the dialog.
			using( Timer timer=new Timer() )
			{
				timer.Interval=50;
				timer.Tick+=delegate
				{
					Form form=Application.OpenForms.Cast<Form>().FirstOrDefault(f=>f.Text==text&&f.Visible);
					if( form==null )
						return;
					// Stopping first keeps a later tick from acting on the same dialog again while
					// act runs, which may itself open a nested dialog.
					timer.Stop();
					try
					{
						act(form);
					}
					catch( Exception ex )
					{
						error=ex;
						// Closing the dialog ends ShowDialog so click can return and the error is
						// rethrown after the timer is disposed.
						form.Close();
					}
				};
				timer.Start();
				// Returns only once the dialog closes; if no dialog with that title ever shows,
				// act never runs.
				click();
			}
			if( error!=null )
				throw error;
		}

		[Fact]
		public void AddrFormWalksTheTreeWithNextBackAndHere()
		{
			using( AddrForm form=new AddrForm() )
			{
				form.Show();
				ListBox list=form.Controls.OfType<ListBox>().Single();
				// The root lists two wards, compared after trimming any trailing NUL characters.
				Assert.Equal(new[]{ "千代田区","中央区" },list.Items.Cast<string>().Select(s=>s.TrimEnd('\0')));

				// At the root 戻る changes nothing.
				Click(form,"戻る");	// at the root, nothing to climb
				Assert.Equal(2,list.Items.Count);
				list.SelectedIndex=1;
				Click(form,"次へ");
				Assert.Equal("八重洲一丁目",((string)list.Items[0]).TrimEnd('\0'));
				Click(form,"戻る");
				// Climbing back restores the selection made before descending.
				Assert.Equal(1,list.SelectedIndex);

				list.SelectedIndex=0;
				Click(form,"次へ");
				Assert.Equal(3,list.Items.Count);
				list.SelectedIndex=1;
				Click(form,"ここ");
				Assert.Equal(1,form.RetCode);
				AddrForm.SADDRREC ans=form.ans;
				// The picked entry answers sheet 3,8 with offset 20250,5500.
				Assert.Equal(new[]{ 3,8,20250,5500 },new[]{ ans.zx,ans.zy,ans.x,ans.y });
			}
		}

		[Fact]
		public void MarkerFormShowsTheMarkAndOkWritesItBack()
		{
			CUserMark mark=new CUserMark();
			mark.X=503114900;
			mark.Y=128411950;
			mark.MARKNO=101;
			mark.COLOR=3;
			mark.SIZE=2;
			mark.STRING="集合場所";
			using( MarkerForm form=new MarkerForm() )
			{
				form.m_mark=mark;
				form.Show();

				// X 503114900 is 503114.9 seconds: 139° (500400) plus 45' (2700) plus 14.90"; Y
				// 128411950 gives 35°40'11.95" the same way.
				Assert.Equal("東経139°45'14.90\" 北緯35°40'11.95\"",Field<Label>(form,"deg").Text);
				ListView iconview=Field<ListView>(form,"iconview");
				ListView colorview=Field<ListView>(form,"colorview");
				// Map icons come first, so marker number 101 sits at MapIcons.Length+1 and 100 at
				// MapIcons.Length.
				Assert.Equal(CGlobal.MapIcons.Length+1,iconview.SelectedIndices[0]);
				Assert.Equal(3,colorview.SelectedIndices[0]);
				// The size radios are numbered one above SIZE: SIZE 2 checks size3, and size4
				// writes back 3.
				Assert.True(Field<RadioButton>(form,"size3").Checked);
				// The box is checked while isMark is false; unchecking it writes isMark true.
				Assert.True(Field<CheckBox>(form,"btnString").Checked);
				// The remove button stays hidden because m_enableRemove is not set here.
				Assert.False(Field<Button>(form,"remove").Visible);

				iconview.Items[3].Selected=false;
				iconview.Items[CGlobal.MapIcons.Length].Selected=true;
				colorview.Items[3].Selected=false;
				colorview.Items[7].Selected=true;
				Field<RadioButton>(form,"size4").Checked=true;
				Field<CheckBox>(form,"btnString").Checked=false;
				Field<TextBox>(form,"text").Text="駅";
				Click(form,"登録");

				Assert.Equal(new object[]{ (byte)100,(byte)7,(byte)3,true,"駅" },
					new object[]{ mark.MARKNO,mark.COLOR,mark.SIZE,mark.isMark,mark.STRING });
			}
		}

		[Fact]
		public void AboutFormOpensWithItsPictureAndIcon()
		{
			using( AboutForm form=new AboutForm() )
			{
				form.Show();
				Assert.Equal(new System.Drawing.Size(54,40),Field<PictureBox>(form,"pictureBox1").Image.Size);
				Assert.Equal(16,form.Icon.Width);
			}
		}

		[Fact]
		public void MainFormListsThePickedSheetAndKeepsAMarkThere()
		{
			// The square file the test place 503114900,128411950 falls in.
			string file=CGlobal.FileCache.GetBaseDir()+"20C1085C.MRK";
			File.Delete(file);
			try
			{
				using( MainForm form=new MainForm() )
				{
					form.Show();
					ListBox list=form.Controls.OfType<ListBox>().Single();
					MenuItem addr=form.Menu.MenuItems[0],marker=form.Menu.MenuItems[1];

					// 次へ on a leaf picks it.
					Run(addr.PerformClick,"住所選択",f=>{ Click(f,"次へ"); Click(f,"次へ"); });
					// Sheet 3,7's back rows then fore rows, as FigRow formats them.
					Assert.Equal(new[]{ "LAYER","MARK 5","LINE 3","POLYGON 4","POLYGON2","CHAR 日比谷通り",
						"COMBINE 丸の内ビル","LAYER","MARK 9","CHAR 皇居外苑","COMBINE 東京駅","LINE 2" },
						list.Items.Cast<string>().ToArray());

					// A new mark at the picked place, saved with 登録.
					bool removable=true;
					Run(marker.PerformClick,"MarkerForm",f=>{
						removable=Field<Button>(f,"remove").Visible;
						Field<TextBox>(f,"text").Text="集合場所";
						Click(f,"登録");
					});
					// The mark was new, so the dialog hid the remove button.
					Assert.False(removable);
					// A second cache has to read the file, so this checks what PutMarker wrote to
					// disk.
					CUserMark saved=new CFileCache().GetMarker(503114900,128411950).GetMarks().Cast<CUserMark>().Single();
					Assert.Equal(new object[]{ 503114900,128411950,"集合場所" },new object[]{ saved.X,saved.Y,saved.STRING });

					// Opened again it shows the saved mark; 削除 and Yes remove it.
					string shown=null;
					Run(marker.PerformClick,"MarkerForm",f=>{
						shown=Field<TextBox>(f,"text").Text;
						// The confirmation opens from inside MarkerForm's modal loop, so this Run
						// runs within the outer one's act.
						Run(Field<Button>(f,"remove").PerformClick,"削除確認",box=>Click(box,"Yes"));
					});
					Assert.Equal("集合場所",shown);
					// The square still loads, since a missing file would give null, but it now
					// holds no marks.
					Assert.Empty(new CFileCache().GetMarker(503114900,128411950).GetMarks());

					// A place whose sheet the map file lacks.
					Run(addr.PerformClick,"住所選択",f=>{
						Click(f,"次へ");
						f.Controls.OfType<ListBox>().Single().SelectedIndex=2;
						Click(f,"ここ");
					});
					// The third entry's sheet is not in the map file, so the list shows only the
					// no-map row.
					Assert.Equal(new[]{ "地図なし" },list.Items.Cast<string>().ToArray());
				}
			}
			finally
			{
				// Runs even when an assertion fails, so no mark is left for the next run.
				File.Delete(file);
			}
		}
	}
}
