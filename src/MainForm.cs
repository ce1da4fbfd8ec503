/*
 * Lets the user pick one place through the address dialog and then both lists that place's sheet
 * and edits the user mark standing exactly there. addrmenu_Click runs AddrForm, asks
 * CGlobal.FileCache for the sheet the answer names, turns the answer's offset into an absolute
 * place and lists each back figure, then each fore figure, as one row. m_hasPlace, m_x and m_y are
 * the state shared with markermenu_Click, so マーカー does nothing until a pick has found a sheet.
 * markermenu_Click finds or makes the mark at that place, hands it to MarkerForm and writes the
 * square back after OK or Abort.
 */
using System;
using System.Windows.Forms;

namespace DM2500
{
	/// <summary>
	/// Main window. 住所 picks a place and lists its sheet's figures, back then fore; マーカー edits
	/// the user mark at that place.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox list;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem addrmenu;
		private System.Windows.Forms.MenuItem markermenu;
		private System.Windows.Forms.MenuItem aboutmenu;

		// The place the picked address names, in thousandths of an arc-second.
		private bool	m_hasPlace=false;
		private int		m_x;
		private int		m_y;

		public MainForm()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu ();
			this.addrmenu = new System.Windows.Forms.MenuItem ();
			this.markermenu = new System.Windows.Forms.MenuItem ();
			this.aboutmenu = new System.Windows.Forms.MenuItem ();
			this.list = new System.Windows.Forms.ListBox ();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add (this.addrmenu);
			this.mainMenu1.MenuItems.Add (this.markermenu);
			this.mainMenu1.MenuItems.Add (this.aboutmenu);
			// 
			// addrmenu
			// 
			this.addrmenu.Text = "住所";
			this.addrmenu.Click += new System.EventHandler (this.addrmenu_Click);
			// 
			// markermenu
			// 
			this.markermenu.Text = "マーカー";
			this.markermenu.Click += new System.EventHandler (this.markermenu_Click);
			// 
			// aboutmenu
			// 
			this.aboutmenu.Text = "About";
			this.aboutmenu.Click += new System.EventHandler (this.aboutmenu_Click);
			// 
			// list
			// 
			this.list.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size (240, 268);
			this.Controls.Add (this.list);
			this.Menu = this.mainMenu1;
			this.Text = "DM2500";
		}
		#endregion

		private void addrmenu_Click(object sender, System.EventArgs e)
		{
			using( AddrForm form=new AddrForm() )
			{
				form.ShowDialog();
				// Any RetCode but 1 leaves the list and the held place as they were.
				if( form.RetCode!=1 )
					return;
				AddrForm.SADDRREC ans=form.ans;
				CMap map=CGlobal.FileCache.GetFile(ans.zx,ans.zy);
				list.Items.Clear();
				// A pick whose sheet is missing also turns the marker menu off; m_x and m_y keep
				// older values but are not read while m_hasPlace is false.
				m_hasPlace=map!=null;
				if( map==null )
				{
					list.Items.Add("地図なし");
					return;
				}
				// The answer's x,y are added to the sheet's lower bounds; with the test sheet's
				// minimum X of 503099900, an offset of 15000 gives the mark place 503114900.
				m_x=map.GetMinDegX()+ans.x;
				m_y=map.GetMinDegY()+ans.y;
				foreach( CFig fig in map.GetBack() )
					list.Items.Add(FigRow(fig));
				foreach( CFig fig in map.GetFore() )
					list.Items.Add(FigRow(fig));
			}
		}

		/// <summary>
		/// The row is the type name plus one detail: text, mark number or point count; a figure
		/// matching none of the checks, such as LAYER or POLYGON2 in the tests, shows its name
		/// alone.
		/// </summary>
		private static string FigRow(CFig fig)
		{
			string	row=fig.FIGTYPE.ToString();
			if( fig is CFigChar )
				return row+" "+((CFigChar)fig).GetString();
			if( fig is CFigCombine )
				return row+" "+((CFigCombine)fig).GetString();
			if( fig is CFigMark )
				return row+" "+((CFigMark)fig).GetMarkNo();
			if( fig is CFigLine )
				return row+" "+((CFigLine)fig).GetPoint().Length;
			if( fig is CFigPolygon )
				return row+" "+((CFigPolygon)fig).GetPoint().Length;
			return row;
		}

		private void markermenu_Click(object sender, System.EventArgs e)
		{
			if( !m_hasPlace )
				return;
			// Passing true gives an empty marker, rather than null, when the square has no file
			// yet.
			CMarker marker=CGlobal.FileCache.GetMarker(m_x,m_y,true);
			if( marker==null )
				return;
			CUserMark mark=null;
			// If several marks share the place, the last one in the list is edited.
			foreach( CUserMark m in marker.GetMarks() )
			{
				if( m.X==m_x && m.Y==m_y )
					mark=m;
			}
			bool	isnew=mark==null;
			if( isnew )
			{
				mark=new CUserMark();
				mark.X=m_x;
				mark.Y=m_y;
				mark.isMark=true;
				mark.STRING="";
			}
			using( MarkerForm form=new MarkerForm() )
			{
				form.m_mark=mark;
				form.m_enableRemove=!isnew;
				DialogResult ret=form.ShowDialog();
				if( ret==DialogResult.OK )
				{
					// An existing mark is already in the list and is edited in place, so only a
					// new one is added.
					if( isnew )
						marker.GetMarks().Add(mark);
					// The whole square is written again; a cancelled dialog writes nothing and
					// never adds a new mark.
					CGlobal.FileCache.PutMarker(marker);
				}
				else if( ret==DialogResult.Abort )
				{
					// Abort is taken as removal of the shown mark.
					marker.GetMarks().Remove(mark);
					CGlobal.FileCache.PutMarker(marker);
				}
			}
		}

		private void aboutmenu_Click(object sender, System.EventArgs e)
		{
			using( AboutForm form=new AboutForm() )
			{
				form.ShowDialog();
			}
		}
	}
}
