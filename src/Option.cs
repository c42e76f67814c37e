/*
 * Options dialog that, when constructed, copies settings from the Option node of a Config XML tree
 * into its controls, and on OK writes them back and saves. The title field and the body field each
 * have a style that is kept as one comma-joined string in a read-only text box. That string holds
 * five fields: family, style, size, fore color and back color. ReadOption and SetEditFont build
 * the string and Save splits it, so all three must keep the same field order. ReadOption must run
 * after InitializeComponent, because it fills controls that method creates.
 */
using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlriRex
{
	public class Option : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created in ReadOption and reused by Save, so Save writes into the same XML tree that was
		/// read.
		/// </summary>
		private Config AppConfig;
		private System.Windows.Forms.TabControl tabControlOption;
		private System.Windows.Forms.TabPage tabPageOption1;
		private System.Windows.Forms.TabPage tabPageOption2;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.CheckBox checkBoxAutoSave;
		private System.Windows.Forms.Label labelFontTitle;
		private System.Windows.Forms.TextBox textBoxFontTitle;
		private System.Windows.Forms.Button buttonSelectFontTitle;
		private System.Windows.Forms.TextBox textBoxFontRichEdit;
		private System.Windows.Forms.Button buttonFontRichEdit;
		private System.Windows.Forms.Label labelFontRichEdit;
		private System.Windows.Forms.Label labelUndoMax;
		private System.Windows.Forms.NumericUpDown UpDownUndoMax;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Option()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			ReadOption();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControlOption = new System.Windows.Forms.TabControl();
			this.tabPageOption1 = new System.Windows.Forms.TabPage();
			this.labelUndoMax = new System.Windows.Forms.Label();
			this.UpDownUndoMax = new System.Windows.Forms.NumericUpDown();
			this.checkBoxAutoSave = new System.Windows.Forms.CheckBox();
			this.tabPageOption2 = new System.Windows.Forms.TabPage();
			this.textBoxFontRichEdit = new System.Windows.Forms.TextBox();
			this.buttonFontRichEdit = new System.Windows.Forms.Button();
			this.labelFontRichEdit = new System.Windows.Forms.Label();
			this.textBoxFontTitle = new System.Windows.Forms.TextBox();
			this.buttonSelectFontTitle = new System.Windows.Forms.Button();
			this.labelFontTitle = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.tabControlOption.SuspendLayout();
			this.tabPageOption1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.UpDownUndoMax)).BeginInit();
			this.tabPageOption2.SuspendLayout();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlOption
			// 
			this.tabControlOption.Controls.Add(this.tabPageOption1);
			this.tabControlOption.Controls.Add(this.tabPageOption2);
			this.tabControlOption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlOption.Name = "tabControlOption";
			this.tabControlOption.SelectedIndex = 0;
			this.tabControlOption.Size = new System.Drawing.Size(456, 326);
			this.tabControlOption.TabIndex = 0;
			// 
			// tabPageOption1
			// 
			this.tabPageOption1.Controls.Add(this.labelUndoMax);
			this.tabPageOption1.Controls.Add(this.UpDownUndoMax);
			this.tabPageOption1.Controls.Add(this.checkBoxAutoSave);
			this.tabPageOption1.Location = new System.Drawing.Point(4, 21);
			this.tabPageOption1.Name = "tabPageOption1";
			this.tabPageOption1.Size = new System.Drawing.Size(448, 301);
			this.tabPageOption1.TabIndex = 0;
			this.tabPageOption1.Text = "全般";
			// 
			// labelUndoMax
			// 
			this.labelUndoMax.Location = new System.Drawing.Point(8, 40);
			this.labelUndoMax.Name = "labelUndoMax";
			this.labelUndoMax.Size = new System.Drawing.Size(100, 24);
			this.labelUndoMax.TabIndex = 2;
			this.labelUndoMax.Text = "Undo,Redoの回数";
			this.labelUndoMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UpDownUndoMax
			// 
			this.UpDownUndoMax.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.UpDownUndoMax.Location = new System.Drawing.Point(112, 40);
			this.UpDownUndoMax.Maximum = new System.Decimal(new int[] {
																														999,
																														0,
																														0,
																														0});
			this.UpDownUndoMax.Name = "UpDownUndoMax";
			this.UpDownUndoMax.Size = new System.Drawing.Size(48, 19);
			this.UpDownUndoMax.TabIndex = 1;
			this.UpDownUndoMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.UpDownUndoMax.Value = new System.Decimal(new int[] {
																														10,
																														0,
																														0,
																														0});
			this.UpDownUndoMax.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UpDownUndoMax_KeyUp);
			// 
			// checkBoxAutoSave
			// 
			this.checkBoxAutoSave.Location = new System.Drawing.Point(8, 8);
			this.checkBoxAutoSave.Name = "checkBoxAutoSave";
			this.checkBoxAutoSave.Size = new System.Drawing.Size(168, 24);
			this.checkBoxAutoSave.TabIndex = 0;
			this.checkBoxAutoSave.Text = "終了時に自動的に保存する";
			// 
			// tabPageOption2
			// 
			this.tabPageOption2.Controls.Add(this.textBoxFontRichEdit);
			this.tabPageOption2.Controls.Add(this.buttonFontRichEdit);
			this.tabPageOption2.Controls.Add(this.labelFontRichEdit);
			this.tabPageOption2.Controls.Add(this.textBoxFontTitle);
			this.tabPageOption2.Controls.Add(this.buttonSelectFontTitle);
			this.tabPageOption2.Controls.Add(this.labelFontTitle);
			this.tabPageOption2.Location = new System.Drawing.Point(4, 21);
			this.tabPageOption2.Name = "tabPageOption2";
			this.tabPageOption2.Size = new System.Drawing.Size(448, 301);
			this.tabPageOption2.TabIndex = 1;
			this.tabPageOption2.Text = "エディタ";
			// 
			// textBoxFontRichEdit
			// 
			this.textBoxFontRichEdit.Location = new System.Drawing.Point(128, 40);
			this.textBoxFontRichEdit.Name = "textBoxFontRichEdit";
			this.textBoxFontRichEdit.ReadOnly = true;
			this.textBoxFontRichEdit.Size = new System.Drawing.Size(224, 19);
			this.textBoxFontRichEdit.TabIndex = 5;
			this.textBoxFontRichEdit.Text = "";
			// 
			// buttonFontRichEdit
			// 
			this.buttonFontRichEdit.Location = new System.Drawing.Point(360, 40);
			this.buttonFontRichEdit.Name = "buttonFontRichEdit";
			this.buttonFontRichEdit.Size = new System.Drawing.Size(80, 23);
			this.buttonFontRichEdit.TabIndex = 4;
			this.buttonFontRichEdit.Text = "スタイル指定";
			this.buttonFontRichEdit.Click += new System.EventHandler(this.SetEditFont);
			// 
			// labelFontRichEdit
			// 
			this.labelFontRichEdit.Location = new System.Drawing.Point(8, 40);
			this.labelFontRichEdit.Name = "labelFontRichEdit";
			this.labelFontRichEdit.Size = new System.Drawing.Size(120, 23);
			this.labelFontRichEdit.TabIndex = 3;
			this.labelFontRichEdit.Text = "記事本文欄のスタイル";
			this.labelFontRichEdit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxFontTitle
			// 
			this.textBoxFontTitle.Location = new System.Drawing.Point(128, 8);
			this.textBoxFontTitle.Name = "textBoxFontTitle";
			this.textBoxFontTitle.ReadOnly = true;
			this.textBoxFontTitle.Size = new System.Drawing.Size(224, 19);
			this.textBoxFontTitle.TabIndex = 2;
			this.textBoxFontTitle.Text = "";
			// 
			// buttonSelectFontTitle
			// 
			this.buttonSelectFontTitle.Location = new System.Drawing.Point(360, 8);
			this.buttonSelectFontTitle.Name = "buttonSelectFontTitle";
			this.buttonSelectFontTitle.Size = new System.Drawing.Size(80, 23);
			this.buttonSelectFontTitle.TabIndex = 1;
			this.buttonSelectFontTitle.Text = "スタイル指定";
			this.buttonSelectFontTitle.Click += new System.EventHandler(this.SetEditFont);
			// 
			// labelFontTitle
			// 
			this.labelFontTitle.Location = new System.Drawing.Point(8, 8);
			this.labelFontTitle.Name = "labelFontTitle";
			this.labelFontTitle.Size = new System.Drawing.Size(120, 23);
			this.labelFontTitle.TabIndex = 0;
			this.labelFontTitle.Text = "記事題名欄のスタイル";
			this.labelFontTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel
			// 
			this.panel.Controls.Add(this.buttonHelp);
			this.panel.Controls.Add(this.buttonCancel);
			this.panel.Controls.Add(this.buttonOk);
			this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel.Location = new System.Drawing.Point(0, 286);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(456, 40);
			this.panel.TabIndex = 1;
			// 
			// buttonHelp
			// 
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(368, 8);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 2;
			this.buttonHelp.Text = "ヘルプ";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(280, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "キャンセル";
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOk.Location = new System.Drawing.Point(192, 8);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "登録";
			this.buttonOk.Click += new System.EventHandler(this.Save);
			// 
			// Option
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(456, 326);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.tabControlOption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Option";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.tabControlOption.ResumeLayout(false);
			this.tabPageOption1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.UpDownUndoMax)).EndInit();
			this.tabPageOption2.ResumeLayout(false);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// データ読み込み
		private void ReadOption()
		{
			// Every named child of the Option element must exist, since each lookup result is
			// dereferenced directly.
			AppConfig = new Config(this);
			XmlNode root = AppConfig.Root;
			XmlNode onode = root["Option"];

			// オプションメニュー表示
			checkBoxAutoSave.Checked = Boolean.Parse(onode["Basic.AutoSave"].InnerText);
			// The parsed value must lie between the control's Minimum (default 0) and the Maximum
			// of 999, or setting Value throws.
			UpDownUndoMax.Value = Decimal.Parse(onode["Basic.UndoRedoMax"].InnerText);

			// Each field is followed by a comma, so the string ends with a trailing comma, for
			// example A,Regular,10,Black,White,.
			textBoxFontTitle.Text = onode["Title.Font.Family"].InnerText + ",";
			textBoxFontTitle.Text += onode["Title.Font.Style"].InnerText + ",";
			textBoxFontTitle.Text += onode["Title.Font.Size"].InnerText + ",";
			textBoxFontTitle.Text += onode["Title.Font.Color"].InnerText + ",";
			textBoxFontTitle.Text += onode["Title.Back.Color"].InnerText + ",";

			textBoxFontRichEdit.Text = onode["Edit.Font.Family"].InnerText + ",";
			textBoxFontRichEdit.Text += onode["Edit.Font.Style"].InnerText + ",";
			textBoxFontRichEdit.Text += onode["Edit.Font.Size"].InnerText + ",";
			textBoxFontRichEdit.Text += onode["Edit.Font.Color"].InnerText + ",";
			textBoxFontRichEdit.Text += onode["Edit.Back.Color"].InnerText + ",";
		}

		// フォント設定
		private void SetEditFont(Object sender, System.EventArgs e)
		{
			// Both style buttons share this handler; the button's Name decides which text box
			// seeds the dialog and which receives the result.
			Button btn = (Button)sender;

			myFontDialog fd = null;

			if(btn.Name == "buttonSelectFontTitle") {
				fd = new myFontDialog(textBoxFontTitle.Text);
			}
			else if(btn.Name == "buttonFontRichEdit") {
				fd = new myFontDialog(textBoxFontRichEdit.Text);
			}

			// フォントをセットして
			if(fd.ShowDialog() == DialogResult.OK) {
				if(btn.Name == "buttonSelectFontTitle") {
					textBoxFontTitle.Text = fd.FFamily + ",";
					textBoxFontTitle.Text += fd.FStyle + ",";
					textBoxFontTitle.Text += fd.FSize + ",";
					textBoxFontTitle.Text += fd.FColor.Name + ",";
					textBoxFontTitle.Text += fd.BColor.Name + ",";
				}
				else if(btn.Name == "buttonFontRichEdit") {
					textBoxFontRichEdit.Text = fd.FFamily + ",";
					textBoxFontRichEdit.Text += fd.FStyle + ",";
					textBoxFontRichEdit.Text += fd.FSize + ",";
					textBoxFontRichEdit.Text += fd.FColor.Name + ",";
					textBoxFontRichEdit.Text += fd.BColor.Name + ",";
				}
			}
		}

		// データ保存
		private void Save(Object sender, System.EventArgs e)
		{
			XmlNode root = AppConfig.Root;
			XmlNode onode = root["Option"];

			// 書き込み
			onode["Basic.AutoSave"].InnerText = checkBoxAutoSave.Checked.ToString();
			// ReadOption later reads this text back with Decimal.Parse.
			onode["Basic.UndoRedoMax"].InnerText = UpDownUndoMax.Value.ToString();

			char []termch = {','};
			string[] fonts;
			// Splitting A,Regular,10,Black,White, on the comma yields six parts, the last one
			// empty; only indices 0 to 4 are stored.
			fonts = textBoxFontTitle.Text.Split(termch);
			onode["Title.Font.Family"].InnerText = fonts[0];
			onode["Title.Font.Style"].InnerText = fonts[1];
			onode["Title.Font.Size"].InnerText = fonts[2];
			onode["Title.Font.Color"].InnerText = fonts[3];
			onode["Title.Back.Color"].InnerText = fonts[4];

			fonts = textBoxFontRichEdit.Text.Split(termch);
			onode["Edit.Font.Family"].InnerText = fonts[0];
			onode["Edit.Font.Style"].InnerText = fonts[1];
			onode["Edit.Font.Size"].InnerText = fonts[2];
			onode["Edit.Font.Color"].InnerText = fonts[3];
			onode["Edit.Back.Color"].InnerText = fonts[4];

			// Only the OK button's Click reaches this, before the dialog closes with
			// DialogResult.OK; Cancel leaves the XML nodes unchanged.
			AppConfig.Save();
		}

		private void UpDownUndoMax_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keeps a typed value within the Maximum set in InitializeComponent.
			if(UpDownUndoMax.Value>UpDownUndoMax.Maximum) {
				UpDownUndoMax.Value = UpDownUndoMax.Maximum;
			}
		}
	}
}
