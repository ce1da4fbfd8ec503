using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DM2500
{
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.MainMenu mainMenu1;

		public AboutForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposal is left entirely to the base Form.
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(AboutForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu ();
			this.pictureBox1 = new System.Windows.Forms.PictureBox ();
			this.label1 = new System.Windows.Forms.Label ();
			this.label2 = new System.Windows.Forms.Label ();
			this.label3 = new System.Windows.Forms.Label ();
			this.label4 = new System.Windows.Forms.Label ();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject ("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point (9, 64);
			this.pictureBox1.Size = new System.Drawing.Size (54, 40);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point (9, 112);
			this.label1.Size = new System.Drawing.Size (219, 79);
			this.label1.Text = "この地図の作成に当たっては、国土地理院長の承認を得て、同院発行の数値地図2500(空間データ基盤)を使用したものである。(承認番号 平１３総使、第４０４号)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point (69, 64);
			this.label2.Size = new System.Drawing.Size (159, 48);
			this.label2.Text = "COPYRIGHT (C) 2006 CyraRen Co.Ltd, All Rights Reserved";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point (9, 191);
			this.label3.Size = new System.Drawing.Size (219, 18);
			this.label3.Text = "http://www.cyraren.example/";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font ("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point (9, 38);
			this.label4.Size = new System.Drawing.Size (219, 20);
			this.label4.Text = "DM2500forWindowsMobile V1.0";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// AboutForm
			// 
			this.ClientSize = new System.Drawing.Size (240, 268);
			this.Controls.Add (this.label4);
			this.Controls.Add (this.label3);
			this.Controls.Add (this.label2);
			this.Controls.Add (this.label1);
			this.Controls.Add (this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "About";
		}
		#endregion
	}
}
