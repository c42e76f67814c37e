/*
 * Shows a fixed-size dialog with the program name, a version read from the executable at run time,
 * and two link labels whose targets the shell opens; OK closes it. The link handlers cut each
 * target out of the label text with that label's LinkArea, so text and area must be changed
 * together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlriRex
{
	/// <summary>
	/// バージョン情報画面
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		#region コントロールのメンバ
		//表示するコントロール
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.LinkLabel linkLabelUrl;
		private System.Windows.Forms.LinkLabel linkLabelMail;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Label labelVersion2;
		private System.Windows.Forms.Button CloseButton;
		private System.ComponentModel.Container components = null;
		#endregion
		/// <summary>
		/// このクラスの新しいインスタンスを初期化します。
		/// </summary>
		public About()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The version comes from the file named AlriRex.exe in the startup folder, not from
			// the running assembly, and FileVersionInfo.GetVersionInfo throws
			// FileNotFoundException if that file is absent.
			string startPath = Application.StartupPath + @"\";
			//ファイルのバージョンを取得
			System.Diagnostics.FileVersionInfo versionInfo
				= System.Diagnostics.FileVersionInfo.GetVersionInfo(startPath + "AlriRex.exe");
			labelVersion.Text += versionInfo.FileVersion;					//バージョンを表示
			this.CloseButton.Select();//OKにフォーカス移動
		}

		/// <summary>
		///  使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary> 
		///  デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// 	コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.linkLabelUrl = new System.Windows.Forms.LinkLabel();
			this.linkLabelMail = new System.Windows.Forms.LinkLabel();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.CloseButton = new System.Windows.Forms.Button();
			this.labelVersion2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.labelTitle.ForeColor = System.Drawing.Color.Blue;
			this.labelTitle.Location = new System.Drawing.Point(8, 8);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(120, 23);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "AlriRex";
			// 
			// labelVersion
			// 
			this.labelVersion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVersion.Location = new System.Drawing.Point(144, 16);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(48, 16);
			this.labelVersion.TabIndex = 1;
			this.labelVersion.Text = "Ver ";
			// 
			// linkLabelUrl
			// 
			this.linkLabelUrl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkLabelUrl.LinkArea = new System.Windows.Forms.LinkArea(4, 28);
			this.linkLabelUrl.Location = new System.Drawing.Point(8, 80);
			this.linkLabelUrl.Name = "linkLabelUrl";
			this.linkLabelUrl.Size = new System.Drawing.Size(216, 16);
			this.linkLabelUrl.TabIndex = 2;
			this.linkLabelUrl.TabStop = true;
			this.linkLabelUrl.Text = "URL http://www3.alrirex.example/";
			this.linkLabelUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.UrlClick);
			// 
			// linkLabelMail
			// 
			this.linkLabelMail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkLabelMail.LinkArea = new System.Windows.Forms.LinkArea(5, 23);
			this.linkLabelMail.Location = new System.Drawing.Point(8, 104);
			this.linkLabelMail.Name = "linkLabelMail";
			this.linkLabelMail.Size = new System.Drawing.Size(168, 16);
			this.linkLabelMail.TabIndex = 3;
			this.linkLabelMail.TabStop = true;
			this.linkLabelMail.Text = "Mail editor@mailhost.example";
			this.linkLabelMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MailClick);
			// 
			// labelCopyright
			// 
			this.labelCopyright.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelCopyright.Location = new System.Drawing.Point(8, 48);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(168, 16);
			this.labelCopyright.TabIndex = 4;
			this.labelCopyright.Text = "Copyright 2003 Example Works";
			// 
			// CloseButton
			// 
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseButton.Location = new System.Drawing.Point(88, 128);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 5;
			this.CloseButton.Text = "OK";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// labelVersion2
			// 
			this.labelVersion2.Location = new System.Drawing.Point(192, 16);
			this.labelVersion2.Name = "labelVersion2";
			this.labelVersion2.Size = new System.Drawing.Size(16, 16);
			this.labelVersion2.TabIndex = 6;
			this.labelVersion2.Text = "α";
			// 
			// About
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(256, 158);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.labelVersion2,
																																	this.CloseButton,
																																	this.labelCopyright,
																																	this.linkLabelMail,
																																	this.linkLabelUrl,
																																	this.labelVersion,
																																	this.labelTitle});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion
		
		#region イベント

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Substring(Start, Length) with LinkArea(4, 28) takes 28 characters from index 4; if the
		/// text is shortened so Start plus Length exceeds it, Substring throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void UrlClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//リンク先を処理したURLのみ特定
			string Url = linkLabelUrl.Text;
			// LinkArea skips the four-character "URL " prefix.
			Url = Url.Substring(linkLabelUrl.LinkArea.Start, linkLabelUrl.LinkArea.Length);
			//URLをシステムで開く
			System.Diagnostics.Process.Start(Url);
		}

		/// <summary>
		/// Same extraction, here 23 characters from index 5.
		/// </summary>
		private void MailClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//リンク先を処理したメールリンクを特定
			string Url = linkLabelMail.Text;
			// LinkArea skips "Mail ". The mailto: prefix makes the shell open a mail client.
			Url = Url.Substring(linkLabelMail.LinkArea.Start, linkLabelMail.LinkArea.Length);
			//メールリンクをシステムで開く
			System.Diagnostics.Process.Start("mailto:" + Url);
		}
		#endregion
	}
}
