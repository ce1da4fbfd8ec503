/*
 * Lets the user walk down a tree of address records stored in ADDR.PM3G and pick one. Record 0 is
 * the root, and each record's nextrecno and inrecnum give the first record and count of its
 * children, which SetList loads into the list box. "次へ" descends into the selected entry and
 * pushes it on a stack. "戻る" pops back to the parent and restores the earlier selection. "ここ" or a
 * leaf ends the walk. After the form closes, the caller reads RetCode, which is 1 with the choice
 * in ans or stays 0 when nothing was chosen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DM2500  
{
	public class AddrForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button back;
		private System.Windows.Forms.ListBox list;
		/// <summary>
		/// Slot 0 holds the root and each descent pushes one entry, so the 8 slots allow seven
		/// levels below the root.
		/// </summary>
		private SADDRREC[] stack;
		/// <summary>
		/// Records currently shown, in the same order as the list box items, so a list index
		/// selects the matching record.
		/// </summary>
		private SADDRREC[] reclist;
		private int stackindex=0;
		private System.Windows.Forms.Button next;
		private System.Windows.Forms.Button end;
		public SADDRREC ans;
		public int RetCode;
		private System.Windows.Forms.MainMenu mainMenu1;

		public AddrForm()
		{
			stack=new SADDRREC[8];
			stackindex=0;
			RetCode=0;
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(AddrForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu ();
			this.back = new System.Windows.Forms.Button ();
			this.list = new System.Windows.Forms.ListBox ();
			this.next = new System.Windows.Forms.Button ();
			this.end = new System.Windows.Forms.Button ();
			// 
			// back
			// 
			this.back.Location = new System.Drawing.Point (196, 0);
			this.back.Size = new System.Drawing.Size (44, 50);
			this.back.Text = "戻る";
			this.back.Click += new System.EventHandler (this.back_Click);
			// 
			// list
			// 
			this.list.Location = new System.Drawing.Point (0, -2);
			this.list.Size = new System.Drawing.Size (187, 268);
			// 
			// next
			// 
			this.next.Location = new System.Drawing.Point (196, 56);
			this.next.Size = new System.Drawing.Size (44, 156);
			this.next.Text = "次へ";
			this.next.Click += new System.EventHandler (this.next_Click);
			// 
			// end
			// 
			this.end.Location = new System.Drawing.Point (196, 218);
			this.end.Size = new System.Drawing.Size (44, 50);
			this.end.Text = "ここ";
			this.end.Click += new System.EventHandler (this.end_Click);
			// 
			// AddrForm
			// 
			this.ClientSize = new System.Drawing.Size (240, 268);
			this.Controls.Add (this.end);
			this.Controls.Add (this.next);
			this.Controls.Add (this.list);
			this.Controls.Add (this.back);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "住所選択";
			this.Load += new System.EventHandler (this.AddrForm_Load);
		}
		#endregion

		private void AddrForm_Load(object sender, System.EventArgs e)
		{
			stackindex=0;
			SADDRREC[] root=LoadRec(0,1);
			// An unreadable address file leaves nothing to pick, so the form closes with RetCode 0.
			if( root==null )
			{
				this.Close();
				return;
			}
			stack[0]=root[0];
			// The root's nextrecno and inrecnum locate its first child and the number of children
			// to list.
			SetList(stack[0].nextrecno,stack[0].inrecnum);
		}

		private void SetList(int recno,int recnum)
		{
			list.Items.Clear();
			reclist=LoadRec(recno,recnum);
			if( reclist==null )
			{
				this.Close();
				return;
			}
			foreach( SADDRREC rec	in	reclist )
			{				
				list.Items.Add(rec.name);
			}
			if( list.Items.Count > 0 )
			{
				list.SelectedIndex=0;
			}
		}

		public struct SADDRREC
		{
			public string	name;
			public int		zx,zy;
			public int		x,y;
			public int		inrecnum;
			public int		nextrecno;

			public void Read( System.IO.BinaryReader reader )
			{
				// The name field is 64 bytes of UTF-16, so up to 32 characters; any zero padding
				// stays in the string as NUL characters.
				byte[] b=reader.ReadBytes(64);
				System.Text.UnicodeEncoding encode=new System.Text.UnicodeEncoding();
				name=new string(encode.GetChars(b));
				zx=reader.ReadUInt16();		zy=reader.ReadUInt16();
				x=reader.ReadUInt16();		y=reader.ReadUInt16();
				inrecnum=reader.ReadUInt16();
				nextrecno=reader.ReadUInt16();
			}
		}


		private SADDRREC[] LoadRec(int recno,int recnum)
		{
			try
			{
				string filename;
				filename=CGlobal.FileCache.GetBaseDir()+"ADDR.PM3G";
				using(System.IO.FileStream fs=
						new System.IO.FileStream(filename,
								System.IO.FileMode.Open,System.IO.FileAccess.Read))
				{
					System.IO.BinaryReader reader=new System.IO.BinaryReader(fs);
					// Each record is 76 bytes: the 64-byte name plus six 2-byte fields. For
					// example, recno 3 starts at byte 228.
					fs.Seek(76*recno,System.IO.SeekOrigin.Begin);

					SADDRREC[] rec=new SADDRREC[recnum];
					for( int i=0;i<recnum;i++ )
					{
						rec[i]=new SADDRREC();
						rec[i].Read(reader);
					}
					reader.Close();
					return rec;
				}

			}
			catch
			{
				// Any failure, such as a missing file or a read past the end, yields null, and
				// both callers then close the form.
				return null;
			}
		}

		private void end_Click(object sender, System.EventArgs e)
		{
			ans=reclist[list.SelectedIndex];
			RetCode=1;
			this.Close();
		}

		private void next_Click(object sender, System.EventArgs e)
		{
			// A record with nextrecno 0 has no children, so Next picks it just as "ここ" would.
			if( reclist[list.SelectedIndex].nextrecno==0 )
			{
				ans=reclist[list.SelectedIndex];
				RetCode=1;
				this.Close();
				return;
			}
			stackindex++;
			stack[stackindex]=reclist[list.SelectedIndex];
			// The pushed copy's zx is overwritten with the selected list index so back_Click can
			// reselect it; reclist keeps the original value.
			stack[stackindex].zx=list.SelectedIndex;
			SetList(stack[stackindex].nextrecno,stack[stackindex].inrecnum);
		}

		private void back_Click(object sender, System.EventArgs e)
		{
			if( stackindex<=0 )
				return;
			// The index saved when this level was pushed is read before popping, then reapplied
			// once the parent's children are listed again.
			int tmpindex=stack[stackindex].zx;
			stackindex--;
			SetList(stack[stackindex].nextrecno,stack[stackindex].inrecnum);
			list.SelectedIndex=tmpindex;
		}

	}


}
