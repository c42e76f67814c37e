/*
 * Hosts the editor window. Main starts it with the first command-line argument as the file path,
 * and the constructor loads settings through Config, applies them to the Edit control and the
 * window, then loads the file. Most menu handlers pass commands to the Edit control, while
 * MenuEditSelect enables or disables edit items each time the Edit menu opens. A title mode moves
 * the first line of text into a separate title box and back, and saving merges the title back into
 * the first line while that mode is on. Closing saves the text automatically or after asking, then
 * writes the settings through Config.Save.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace AlriRex
{
	/// <summary>
	/// MainForm のサマリ
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// メインフレームのタイトル文字列
        /// </summary>
		public const string appTitleText = "AlriRex";
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemTool;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.MenuItem menuItemTitleSwitch;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.MenuItem menuItemHelpIndex;
		private System.Windows.Forms.MenuItem menuItemUndo;
		private System.Windows.Forms.MenuItem menuItemRedo;
		private System.Windows.Forms.MenuItem menuItemCut;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;
		private System.Windows.Forms.MenuItem menuItemSelectAll;
		private System.Windows.Forms.MenuItem menuItemOption;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItemSearch;
		private System.Windows.Forms.MenuItem menuItemReplace;
        private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;

        /// <summary>
        /// 編集エリア
        /// </summary>
		private AlriRex.Control.Edit edit;

        /// <summary>
        /// コンフィグ設定のインスタンス
        /// </summary>
        public Config AppConfig;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Set once from the command-line path and used for both loading and saving; nothing in
		/// this form changes it.
		/// </summary>
		private string fileName = "";

		/// <summary>
		/// プログラム起動時に実行されます。
		/// </summary>
		/// <param name="fn"></param>
		public MainForm(string fn)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			// メインフレームの設定
			fileName = fn;

			// ヘルプの設定
			helpProvider.HelpNamespace = Application.StartupPath+"\\AlriRex.CHM";
			
			// 最新の環境設定ファイルを反映
			Reset();
			// Reset must run first because it creates AppConfig. SetMain then applies the saved
			// bounds and maximized state, which takes effect because StartPosition is Manual.
			AppConfig.SetMain();
        
			// ファイル読み込み
			edit.LoadText(fileName);
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemUndo = new System.Windows.Forms.MenuItem();
			this.menuItemRedo = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemCut = new System.Windows.Forms.MenuItem();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemPaste = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemSearch = new System.Windows.Forms.MenuItem();
			this.menuItemReplace = new System.Windows.Forms.MenuItem();
			this.menuItemTool = new System.Windows.Forms.MenuItem();
			this.menuItemTitleSwitch = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItemOption = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpIndex = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.edit = new AlriRex.Control.Edit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemFile,
																					 this.menuItemEdit,
																					 this.menuItemTool,
																					 this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemSave,
																						 this.menuItem1,
																						 this.menuItemClose});
			this.menuItemFile.Text = "ファイル(&F)";
			// 
			// menuItemSave
			// 
			this.menuItemSave.Index = 0;
			this.menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemSave.Text = "保存(&S)";
			this.menuItemSave.Click += new System.EventHandler(this.FileSave);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// menuItemClose
			// 
			this.menuItemClose.Index = 2;
			this.menuItemClose.Text = "終了(&X)";
			this.menuItemClose.Click += new System.EventHandler(this.OnClose);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemUndo,
																						 this.menuItemRedo,
																						 this.menuItem2,
																						 this.menuItemCut,
																						 this.menuItemCopy,
																						 this.menuItemPaste,
																						 this.menuItemDelete,
																						 this.menuItem3,
																						 this.menuItemSelectAll,
																						 this.menuItem4,
																						 this.menuItemSearch,
																						 this.menuItemReplace});
			this.menuItemEdit.Text = "編集(&E)";
			this.menuItemEdit.Select += new System.EventHandler(this.MenuEditSelect);
			// 
			// menuItemUndo
			// 
			this.menuItemUndo.Enabled = false;
			this.menuItemUndo.Index = 0;
			this.menuItemUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.menuItemUndo.Text = "元に戻す(&U)";
			this.menuItemUndo.Click += new System.EventHandler(this.textUndo);
			// 
			// menuItemRedo
			// 
			this.menuItemRedo.Enabled = false;
			this.menuItemRedo.Index = 1;
			this.menuItemRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.menuItemRedo.Text = "やり直し(&R)";
			this.menuItemRedo.Click += new System.EventHandler(this.textRedo);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// menuItemCut
			// 
			this.menuItemCut.Index = 3;
			this.menuItemCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.menuItemCut.Text = "切り取り(&T)";
			this.menuItemCut.Click += new System.EventHandler(this.textCut);
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Index = 4;
			this.menuItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemCopy.Text = "コピー(&C)";
			this.menuItemCopy.Click += new System.EventHandler(this.textCopy);
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Enabled = false;
			this.menuItemPaste.Index = 5;
			this.menuItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuItemPaste.Text = "貼り付け(&P)";
			this.menuItemPaste.Click += new System.EventHandler(this.textPaste);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 6;
			this.menuItemDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.menuItemDelete.Text = "削除(&D)";
			this.menuItemDelete.Click += new System.EventHandler(this.textDelete);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// menuItemSelectAll
			// 
			this.menuItemSelectAll.Index = 8;
			this.menuItemSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemSelectAll.Text = "全て選択(&A)";
			this.menuItemSelectAll.Click += new System.EventHandler(this.textSelectAll);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 9;
			this.menuItem4.Text = "-";
			// 
			// menuItemSearch
			// 
			this.menuItemSearch.Index = 10;
			this.menuItemSearch.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.menuItemSearch.Text = "検索(&F)...";
			// 
			// menuItemReplace
			// 
			this.menuItemReplace.Index = 11;
			this.menuItemReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.menuItemReplace.Text = "置換(&E)...";
			// 
			// menuItemTool
			// 
			this.menuItemTool.Index = 2;
			this.menuItemTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemTitleSwitch,
																						 this.menuItem5,
																						 this.menuItemOption});
			this.menuItemTool.Text = "ツール(&T)";
			// 
			// menuItemTitleSwitch
			// 
			this.menuItemTitleSwitch.Index = 0;
			this.menuItemTitleSwitch.Text = "題名別表示(&T)";
			this.menuItemTitleSwitch.Click += new System.EventHandler(this.TitleSwitch);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			// 
			// menuItemOption
			// 
			this.menuItemOption.Index = 2;
			this.menuItemOption.Text = "オプション(&O)...";
			this.menuItemOption.Click += new System.EventHandler(this.Option);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemHelpIndex,
																						 this.menuItem6,
																						 this.menuItemAbout});
			this.menuItemHelp.Text = "ヘルプ(&H)";
			// 
			// menuItemHelpIndex
			// 
			this.menuItemHelpIndex.Index = 0;
			this.menuItemHelpIndex.Text = "目次(&C)...";
			this.menuItemHelpIndex.Click += new System.EventHandler(this.ViewHelp);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "-";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 2;
			this.menuItemAbout.Text = "バージョン情報(&A)...";
			this.menuItemAbout.Click += new System.EventHandler(this.About);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 384);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(592, 22);
			this.statusBar1.TabIndex = 4;
			this.statusBar1.Text = "statusBar1";
			// 
			// edit
			// 
			this.edit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edit.Name = "edit";
			this.edit.Size = new System.Drawing.Size(592, 384);
			this.edit.StackLength = 0;
			this.edit.TabIndex = 5;
			this.edit.TitleVisible = false;
			// 
			// MainForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(592, 406);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.edit,
																		  this.statusBar1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "AlriRex";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.BeforeClose);
			this.ResumeLayout(false);

		}
		#endregion

    /// <summary>
    /// アプリケーションのメインエントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // With no argument no form is created and the program ends at once; only the first argument
      // is used as the file path.
      if (args.Length > 0)
      {
        Application.Run(new MainForm(args[0]));
       }
    }

    /// <summary>
    /// アプリのタイトル（テキストで）
    /// </summary>
    public string AppTitleText
    {
      get{return appTitleText;}
    }

    /// <summary>
		/// オプションの内容をリセットします
		/// </summary>
		void Reset()
		{
			// Each call builds a new Config, which rereads config.xml from disk, fills missing
			// keys and saves the file, and then replaces the instance held in AppConfig.
			AppConfig = new Config(this);
			
			// 制限値反映
			System.Xml.XmlNode RootNode = AppConfig.Root;

			// ChildNode is the Option section, whose keys Check has filled.
			XmlNode ChildNode = RootNode["Option"];
			// These indexers rely on Check having created every Option key; a non-numeric value
			// makes Convert throw here, for example a Basic.UndoRedoMax of ten rather than 10.
			edit.StackLength = Convert.ToInt32(ChildNode["Basic.UndoRedoMax"].InnerText);

			// 題名反映
			System.Drawing.FontStyle fs;
			float fsize;
			fs = AlriRex.myFontDialog.ConvertFontStyle(ChildNode["Title.Font.Style"].InnerText);
			// Convert.ToSingle parses with the current culture, so the default 14 gives a 14-point
			// font; the style and color texts are handed to the myFontDialog converters as stored.
			fsize = Convert.ToSingle(ChildNode["Title.Font.Size"].InnerText);
			edit.TitleBox.Font = new Font(ChildNode["Title.Font.Family"].InnerText,fsize,fs);
			edit.TitleBox.ForeColor = AlriRex.myFontDialog.ConvertColor(ChildNode["Title.Font.Color"].InnerText);
			edit.TitleBox.BackColor = AlriRex.myFontDialog.ConvertColor(ChildNode["Title.Back.Color"].InnerText);
	
			// 記事反映
			fs = AlriRex.myFontDialog.ConvertFontStyle(ChildNode["Edit.Font.Style"].InnerText);
			fsize = Convert.ToSingle(ChildNode["Edit.Font.Size"].InnerText);
			edit.EditArea.Font = new Font(ChildNode["Edit.Font.Family"].InnerText,fsize,fs);
			edit.EditArea.ForeColor = AlriRex.myFontDialog.ConvertColor(ChildNode["Edit.Font.Color"].InnerText);
			edit.EditArea.BackColor = AlriRex.myFontDialog.ConvertColor(ChildNode["Edit.Back.Color"].InnerText);
		}

		/// <summary>
		/// ファイルを保存する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FileSave(object sender, System.EventArgs e)
		{
			// In title mode the title is first merged back as line one so that the saved file
			// keeps it, then split out again. With title Hello and lines a and b, the file
			// receives Hello, a, b.
			if(menuItemTitleSwitch.Checked){TitleOff();}
			edit.SaveText(fileName);
			if(menuItemTitleSwitch.Checked){TitleOn();}		
		}

		#region ファイルメニューのイベント
		/// <summary>
		/// 終了直前
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BeforeClose(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// 変更がないか確認、ある場合ダイアログを出して聞く。
			if(AppConfig.Root["Option"]["Basic.AutoSave"].InnerText == Boolean.TrueString)
			{
				// With auto-save on, the text is saved on every close without checking
				// edit.ChengePoint.
				FileSave(sender,e);
			}
			else
			{
				if(edit.ChengePoint)
				{
					DialogResult d = MessageBox.Show("この記事変更されています、保存しますか？","終了処理",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
					// Cancel keeps the form open and returns before AppConfig.Save, so settings
					// are not written; No closes without saving the text.
					if(d == DialogResult.Cancel){e.Cancel = true; return;}
					else if(d == DialogResult.Yes){FileSave(sender,e);}
				}
			}
			// Runs for every close that is not cancelled, storing the window size and state
			// through Config.Save.
			AppConfig.Save();
		}

		/// <summary>
		/// 終了
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClose(object sender, System.EventArgs e)
		{
			// Close raises the Closing event, so this path also goes through BeforeClose.
			Close();
		}
		#endregion

		#region ツールメニューのイベント
		/// <summary>
		/// オプション
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Option(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Form f = new Option();
			// Settings are reapplied only when the dialog returns OK; because Reset rereads
			// config.xml, values in the file at that moment take effect.
			if(f.ShowDialog() == DialogResult.OK){Reset();}
			f.Dispose();
		}
		#endregion

		#region ヘルプメニューのイベント

		/// <summary>
		/// ヘルプ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ViewHelp(object sender, System.EventArgs e)
		{
			// Process.Start opens the CHM path set in the constructor with its associated viewer.
			System.Diagnostics.Process.Start(helpProvider.HelpNamespace);
		}

		/// <summary>
		/// バージョン情報
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void About(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Form f = new About();
			f.ShowDialog();
			f.Dispose();
		}
		#endregion
		
		#region 投稿メニューのイベント

		/// <summary>
		/// 題名別表示に変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TitleSwitch(object sender, System.EventArgs e)
		{
			// The menu item's Checked flag is the only record of title mode, and FileSave reads
			// the same item to decide whether to merge.
			MenuItem mi = (MenuItem)sender;

			if(mi.Checked)
			{
				TitleOff();
				edit.TitleVisible = false;
				mi.Checked = false;

				edit.EditArea.Select();
				// Both histories are cleared, and AddUndo and AddRedo are called, only after
				// TitleOff has rearranged the text, so the history starts from the merged layout.
				edit.ClearUndo();
				edit.ClearRedo();
				edit.AddUndo();
				edit.AddRedo();
				edit.EditArea.SelectionLength = 0;
			}
			else
			{
				TitleOn();	
				edit.TitleVisible = true;
				mi.Checked = true;

				edit.TitleBox.Select();
				edit.ClearUndo();
				edit.ClearRedo();
				edit.AddUndo();
				edit.AddRedo();
				edit.TitleBox.SelectionLength = 0;
			}
		}

		/// <summary>
		/// 今まで収録した題名を記事と統合する
		/// </summary>
		private void TitleOff()
		{
			// UnderChenge is held true only while the lines are rewritten, then reset to false.
			edit.UnderChenge = true;
			// The array is one longer than the body so the title can take index 0: title T with
			// lines a and b becomes T, a, b, and an empty title still adds an empty first line.
			string[] c = new string[edit.EditArea.Lines.Length + 1];
			
			for(int i=0;i<edit.EditArea.Lines.Length;i++)
				{c[i+1] = edit.EditArea.Lines[i];}
			c[0] = edit.TitleBox.Text;
			edit.EditArea.Lines = c;
			edit.TitleBox.Text = "";
			edit.UnderChenge = false;
		}

		/// <summary>
		/// 今まで記事にあった題名を収録する。
		/// </summary>
		private void TitleOn()
		{
			edit.UnderChenge = true;
			if(edit.EditArea.Lines.Length > 0)
			{
				edit.TitleBox.Text = edit.EditArea.Lines[0];
			}
			// Math.Max keeps the length at 0 when the body has no lines, and in that case the
			// title box keeps its previous text. Lines T, a, b give title T and body a, b.
			string[] c = new string[Math.Max(edit.EditArea.Lines.Length - 1, 0)];

			for(int i=1;i<edit.EditArea.Lines.Length;i++)
			{c[i-1] = edit.EditArea.Lines[i];}
			edit.EditArea.Lines = c;
			edit.UnderChenge = false;
		}
		#endregion

		#region 編集メニューのイベント

		/// <summary>
		/// 編集イベント（メニューが開かれる前に実行）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuEditSelect(object sender, System.EventArgs e)
		{
			// Paste is enabled only when the clipboard holds text.
			// Mono gives null for an empty clipboard.
			IDataObject idata = Clipboard.GetDataObject();
			if(idata != null && idata.GetDataPresent(DataFormats.Text)){menuItemPaste.Enabled = true;}
			else{menuItemPaste.Enabled = false;}
			
			// When neither box has focus, Select All, Delete, Cut and Copy keep whatever state
			// they had when the menu last opened.
			if(edit.TitleBox.ContainsFocus)
			{
				// 編集内容が全選択済みかでSelectAll切り替える。
				if(edit.TitleBox.Text.Length == edit.TitleBox.SelectionLength){menuItemSelectAll.Enabled = false;}
				else{menuItemSelectAll.Enabled = true;}

				if(edit.TitleBox.SelectionLength == 0)
				{
					menuItemDelete.Enabled = false;
					menuItemCut.Enabled = false;
					menuItemCopy.Enabled = false;
				}
				else
				{
					menuItemDelete.Enabled = true;
					menuItemCut.Enabled = true;
					menuItemCopy.Enabled = true;
				}
			}
			else if(edit.EditArea.ContainsFocus)
			{
				// Select All is off when everything is selected, which also covers empty text,
				// where both lengths are 0.
				if(edit.EditArea.Text.Length == edit.EditArea.SelectionLength){menuItemSelectAll.Enabled = false;}
				else{menuItemSelectAll.Enabled = true;}

				if(edit.EditArea.SelectionLength == 0)
				{
					menuItemDelete.Enabled = false;
					menuItemCut.Enabled = false;
					menuItemCopy.Enabled = false;
				}
				else
				{
					menuItemDelete.Enabled = true;
					menuItemCut.Enabled = true;
					menuItemCopy.Enabled = true;
				}
			}
			
			// Undo and Redo follow the edit control's CanUndo and CanRedo each time the menu
			// opens.
			if(edit.CanUndo) {menuItemUndo.Enabled = true;}
			else {menuItemUndo.Enabled = false;}

			if(edit.CanRedo) {menuItemRedo.Enabled = true;}
			else {menuItemRedo.Enabled = false;}

			
		}

		/// <summary>
		/// 元に戻す
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textUndo(object sender, System.EventArgs e)
		{
			edit.Undo();
		}

		/// <summary>
		/// やり直す
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textRedo(object sender, System.EventArgs e)
		{
			edit.Redo();
		}

		/// <summary>
		/// 切り取りを実行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textCut(object sender, System.EventArgs e)
		{
			edit.TextCut();
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textCopy(object sender, System.EventArgs e)
		{
			edit.TextCopy();
		}

		/// <summary>
		/// 貼り付け
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textPaste(object sender, System.EventArgs e)
		{
			edit.TextPaste();
		}

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textDelete(object sender, System.EventArgs e)
		{
			edit.TextDelete();
		}

		/// <summary>
		/// すべて選択をする。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textSelectAll(object sender, System.EventArgs e)
		{
            // Like the other edit handlers, this only passes the command to the edit control; the
            // enabled states of their menu items come from MenuEditSelect.
            edit.TextSelectAll();
		}
		#endregion
  }
}
