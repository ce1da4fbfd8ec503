/*
 * Dialog that edits one CUserMark in place. The constructor fills an icon list and an eight-row
 * colour list from embedded icons. The Load handler copies the mark's position, icon, colour, text
 * mode, size and text into the controls, and the OK click writes the choices back. The caller must
 * set m_mark, and m_enableRemove if deletion is allowed, before showing the form, because Load
 * reads them. The dialog closes with OK after the fields are saved, with Cancel leaving the mark
 * untouched, or with Abort once deletion is confirmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DM2500
{
	public class MarkerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label deg;
		private System.Windows.Forms.ListView iconview;
		private System.Windows.Forms.ImageList images;
		private System.Windows.Forms.ListView colorview;
		private System.Windows.Forms.RadioButton size1;
		private System.Windows.Forms.RadioButton size2;
		private System.Windows.Forms.RadioButton size3;
		private System.Windows.Forms.RadioButton size4;
		private System.Windows.Forms.CheckBox btnString;
		private System.Windows.Forms.TextBox text;
		private System.Windows.Forms.Button okbtn;
		private System.Windows.Forms.Button cancelbtn;
		private System.Windows.Forms.Button remove;
		private System.Windows.Forms.MainMenu mainMenu1;

		/// <summary>
		/// Read by Load and written by the OK handler; it is null until the caller assigns it.
		/// </summary>
		public CUserMark m_mark = null;
		public bool m_enableRemove = false;

		public MarkerForm()
		{
			int i = 0;

			InitializeComponent();

			// Map icons come first, then marker icons, so any row at or above MapIcons.Length
			// belongs to the marker group; Load and okbtn_Click both rely on this order.
			images = new ImageList();
			iconview.SmallImageList = images;
			iconview.Columns.Add("", 20, HorizontalAlignment.Left);

			foreach (Icon icon in CGlobal.MapIcons)
			{
				images.Images.Add(icon);
				ListViewItem l = new ListViewItem("");
				l.ImageIndex = i++;
				iconview.Items.Add(l);
			}

			foreach (Icon icon in CGlobal.MarkerIcons)
			{
				images.Images.Add(icon);
				ListViewItem l = new ListViewItem("");
				l.ImageIndex = i++;
				iconview.Items.Add(l);
			}

			// The field is reused for the colour list, whose rows 0 to 7 are the COLOR values
			// themselves.
			images = new ImageList();
			colorview.SmallImageList = images;
			colorview.Columns.Add("", 20, HorizontalAlignment.Left);

			for (i = 0; i <= 7; i++)
			{
				images.Images.Add(CGlobal.GetIcon("Color"+i.ToString()+".ico"));
				ListViewItem l = new ListViewItem("");
				l.ImageIndex = i;
				colorview.Items.Add(l);
			}
		}

		private void MarkerForm_Load(object sender, System.EventArgs e)
		{
			int index, LonD,LonM,LonS,LonSS,LatD,LatM,LatS,LatSS;
			SDEG xy	= new SDEG(m_mark.X, m_mark.Y);

			xy.GetHMS(out LonD, out LonM, out LonS, out LonSS, out LatD, out LatM, out LatS, out LatSS);

			// Thousandths of a second are divided by 10 and shown as two digits, e.g. 250 becomes
			// 25.
			deg.Text = "東経" + LonD + "°" + LonM + "\'" + LonS + "." + (LonSS/10).ToString("00") + "\" 北緯" + LatD + "°" + LatM + "\'" + LatS + "." + (LatSS/10).ToString("00") + "\"";

			index	= m_mark.MARKNO;
			// MARKNO below 100 names a map icon and 100 or more names a marker icon, e.g. 101 with
			// two map icons maps to row 1+2=3; an out-of-range number selects the first icon of
			// its group.
			if (index < 100)
			{
				if (index >= CGlobal.MapIcons.Length)
				{
					index = 0;
				}
			}
			else
			{
				index -= 100;
				if (index >= CGlobal.MarkerIcons.Length)
				{
					index = 0;
				}
				index += CGlobal.MapIcons.Length;
			}

			iconview.Items[index].Selected	= true;
			iconview.Items[index].Focused	= true;
			iconview.EnsureVisible(index);

			index	= m_mark.COLOR;
			colorview.Items[index].Selected	= true;
			colorview.Items[index].Focused	= true;
			colorview.EnsureVisible(index);

			// The box is checked when the mark shows text instead of a symbol.
			btnString.CheckState	= m_mark.isMark ? CheckState.Unchecked : CheckState.Checked;

			switch (m_mark.SIZE)
			{
				case 0 :
					size1.Checked = true;
					break;
				case 1 :
					size2.Checked = true;
					break;
				case 2 :
					size3.Checked = true;
					break;
				default :
					size4.Checked = true;
					break;
			}

			text.Text = m_mark.STRING;

			if (m_enableRemove == true)
			{
				remove.Enabled = true;
				remove.Show();
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.deg = new System.Windows.Forms.Label();
			this.iconview = new System.Windows.Forms.ListView();
			this.colorview = new System.Windows.Forms.ListView();
			this.size1 = new System.Windows.Forms.RadioButton();
			this.size2 = new System.Windows.Forms.RadioButton();
			this.size3 = new System.Windows.Forms.RadioButton();
			this.size4 = new System.Windows.Forms.RadioButton();
			this.btnString = new System.Windows.Forms.CheckBox();
			this.text = new System.Windows.Forms.TextBox();
			this.okbtn = new System.Windows.Forms.Button();
			this.cancelbtn = new System.Windows.Forms.Button();
			this.remove = new System.Windows.Forms.Button();

			//
			// deg
			//
			this.deg.Location = new System.Drawing.Point(3, 0);
			this.deg.Size = new System.Drawing.Size(234, 17);
			this.deg.Text = "東経  北緯";
			this.deg.TextAlign = System.Drawing.ContentAlignment.TopCenter;

			//
			// iconview
			//
			this.iconview.FullRowSelect = true;
			this.iconview.HeaderStyle = ColumnHeaderStyle.None;
			this.iconview.Location = new System.Drawing.Point(3, 20);
			this.iconview.Size = new System.Drawing.Size(41, 147);
			this.iconview.View = View.Details;

			//
			// colorview
			//
			this.colorview.FullRowSelect = true;
			this.colorview.HeaderStyle = ColumnHeaderStyle.None;
			this.colorview.Location = new System.Drawing.Point(48, 20);
			this.colorview.Size = new System.Drawing.Size(24, 147);
			this.colorview.View = View.Details;

			//
			// size1
			//
			this.size1.Font = new System.Drawing.Font("Tahoma", 8.0F, System.Drawing.FontStyle.Regular);
			this.size1.Location = new System.Drawing.Point(73, 49);
			this.size1.Size = new System.Drawing.Size(99, 19);
			this.size1.Text = "文字サイズ１";

			//
			// size2
			//
			this.size2.Font = new System.Drawing.Font("Tahoma", 10.0F, System.Drawing.FontStyle.Regular);
			this.size2.Location = new System.Drawing.Point(73, 74);
			this.size2.Size = new System.Drawing.Size(108, 19);
			this.size2.Text = "文字サイズ２";

			//
			// size3
			//
			this.size3.Font = new System.Drawing.Font("Tahoma", 11.0F, System.Drawing.FontStyle.Regular);
			this.size3.Location = new System.Drawing.Point(73, 99);
			this.size3.Size = new System.Drawing.Size(108, 19);
			this.size3.Text = "文字サイズ３";

			//
			// size4
			//
			this.size4.Font = new System.Drawing.Font("Tahoma", 12.0F, System.Drawing.FontStyle.Regular);
			this.size4.Location = new System.Drawing.Point(73, 124);
			this.size4.Size = new System.Drawing.Size(125, 19);
			this.size4.Text = "文字サイズ４";

			//
			// btnString
			//
			this.btnString.Location = new System.Drawing.Point(73, 20);
			this.btnString.Size = new System.Drawing.Size(164, 23);
			this.btnString.Text = "記号ではなく文字を表示";

			//
			// text
			//
			this.text.Location = new System.Drawing.Point(3, 166);
			this.text.MaxLength = 4096;
			this.text.Multiline = true;
			this.text.Size = new System.Drawing.Size(234, 67);
			this.text.Text = "\r\n";

			//
			// okbtn
			//
			this.okbtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okbtn.Location = new System.Drawing.Point(3, 239);
			this.okbtn.Size = new System.Drawing.Size(75, 26);
			this.okbtn.Text = "登録";
			this.okbtn.Click += new System.EventHandler(this.okbtn_Click);

			//
			// cancelbtn
			//
			this.cancelbtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelbtn.Location = new System.Drawing.Point(162, 239);
			this.cancelbtn.Size = new System.Drawing.Size(75, 26);
			this.cancelbtn.Text = "中止";

			//
			// remove
			//
			this.remove.Location = new System.Drawing.Point(83, 239);
			this.remove.Size = new System.Drawing.Size(75, 26);
			this.remove.Text = "削除";
			this.remove.Visible = false;
			this.remove.Click += new System.EventHandler(this.remove_Click);

			//
			// MarkerForm
			//
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.remove);
			this.Controls.Add(this.cancelbtn);
			this.Controls.Add(this.okbtn);
			this.Controls.Add(this.text);
			this.Controls.Add(this.btnString);
			this.Controls.Add(this.size4);
			this.Controls.Add(this.size3);
			this.Controls.Add(this.size2);
			this.Controls.Add(this.size1);
			this.Controls.Add(this.colorview);
			this.Controls.Add(this.iconview);
			this.Controls.Add(this.deg);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Text = "MarkerForm";
			this.Load += new System.EventHandler(this.MarkerForm_Load);
		}
		#endregion

		private void okbtn_Click(object sender, EventArgs e)
		{
			int index;
			// With no icon chosen, MARKNO keeps its old value.
			if (iconview.SelectedIndices != null && iconview.SelectedIndices.Count > 0)
			{
				index	= iconview.SelectedIndices[0];
				if (index >= CGlobal.MapIcons.Length)
				{
					// Reverses the Load mapping, e.g. row 3 with two map icons becomes 3+98=101.
					index += 100-CGlobal.MapIcons.Length;
				}
				m_mark.MARKNO = (byte)index;
			}

			// With no colour chosen, COLOR keeps its old value and the other fields are still saved.
			if (colorview.SelectedIndices != null && colorview.SelectedIndices.Count > 0)
			{
				m_mark.COLOR = (byte)colorview.SelectedIndices[0];
			}

			m_mark.isMark = btnString.CheckState == CheckState.Unchecked;

			if (size1.Checked)
			{
				m_mark.SIZE = 0;
			}
			else if (size2.Checked)
			{
				m_mark.SIZE = 1;
			}
			else if (size3.Checked)
			{
				m_mark.SIZE = 2;
			}
			else
			{
				m_mark.SIZE = 3;
			}

			m_mark.STRING = text.Text;
		}

		private void remove_Click(object sender, System.EventArgs e)
		{
			// The default button is No; Abort tells the caller to delete the mark, and m_mark is
			// not changed here.
			if (MessageBox.Show("削除OK?", "削除確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				DialogResult = DialogResult.Abort;
			}
		}
	}
}
