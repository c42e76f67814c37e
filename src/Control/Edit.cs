/*
 * Provides an editor with an optional title line above a body, keeping its own undo and redo
 * stacks per field instead of the boxes' built-in undo. Each TextChanged pushes a snapshot of the
 * focused field onto that field's undo stack, so the top entry normally mirrors the current text.
 * Each typed key, cut, paste or delete first clears that field's redo stack and seeds it with the
 * pre-edit text. Undo, redo, clipboard and delete act on whichever field contains focus. The
 * host's caption gets a change mark by comparing the current text with the text kept at the last
 * load or save.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlriRex.Control
{
	/// <summary>
	/// 編集コントロール
	/// </summary>
	public class Edit : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 編集データ情報取得用構造体
		/// </summary>
		public class EditData
		{
			public string Name;			//名前
			public string Value;		//値(編集文字列)
			public int SelectionStart;	//値の編集位置

			public EditData(string name, string text, int selectionStart)
			{
				Name = name;
				Value = text;
				SelectionStart = selectionStart;
			}
		}

		#region コントロールのメンバ

		/// <summary>
		/// Holds the title row; docked at the top and hidden until TitleVisible is set true.
		/// </summary>
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.RichTextBox EditBox;
		private System.Windows.Forms.ContextMenu contextMenuTitle;
		private System.Windows.Forms.MenuItem menuItemUndo;
		private System.Windows.Forms.MenuItem menuItemRedo;
		private System.Windows.Forms.MenuItem menuItemCut;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;
		private System.Windows.Forms.MenuItem menuItemDel;
		private System.Windows.Forms.MenuItem menuItemAllSelect;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemTitleSwitch;

		/// <summary>
		/// Starts false, matching the panel the designer leaves hidden.
		/// </summary>
		bool tVisible;														//題名表示

		/// <summary>
		/// The top entry of each undo stack is the field's current text, so a stack needs two
		/// entries before Undo can step back.
		/// </summary>
		ArrayList TitleUndoStack;											//題名Undoスタック
		ArrayList TitleRedoStack;											//題名Redoスタック
		ArrayList EditUndoStack;											//本文Undoスタック
		ArrayList EditRedoStack;											//本文Redoスタック
		
		string SavesText;													//保存時の文字列
		/// <summary>
		/// Defaults to 0; with 0 every push trims the stack back to one entry, so undo never
		/// becomes available.
		/// </summary>
		int stackLength;													//スタックの長さ
		/// <summary>
		/// Only suppresses the caption update in the TextChanged handlers; the stacks are still
		/// updated while it is set.
		/// </summary>
		bool underChenge;													//Undo Redo実行中

		/// <summary>
		/// False until the first LoadText, and again while each LoadText loads. While false, body
		/// changes are recorded onto the body undo stack whatever has focus.
		/// </summary>
		bool LoadFlag;														//ロードフラグ

		private System.ComponentModel.Container components = null;

		#endregion
		/// <summary>
		/// このクラスの新しいインスタンスを初期化します。
		/// </summary>
		public Edit()
		{
			// この呼び出しは、Windows.Forms コンポーネント デザイナで必要です。
			InitializeComponent();

			//変数の初期化
			TitleUndoStack = new ArrayList(100);			//スタックの予約(とりあえずデフォルト値)
			TitleRedoStack = new ArrayList(100);			//スタックの予約(とりあえずデフォルト値)
			EditUndoStack = new ArrayList(100);				//スタックの予約(とりあえずデフォルト値)
			EditRedoStack = new ArrayList(100);				//スタックの予約(とりあえずデフォルト値)
			SavesText = null;										//保存された文字は無し
			LoadFlag = false;										//ロードはされていない
		}

		#region コントロールの消去
		/// <summary>
		///  使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region コンポネント デザイナ生成コード
		/// <summary> 
		///  デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// 	コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.contextMenuTitle = new System.Windows.Forms.ContextMenu();
			this.menuItemUndo = new System.Windows.Forms.MenuItem();
			this.menuItemRedo = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemCut = new System.Windows.Forms.MenuItem();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemPaste = new System.Windows.Forms.MenuItem();
			this.menuItemDel = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemAllSelect = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemTitleSwitch = new System.Windows.Forms.MenuItem();
			this.labelTitle = new System.Windows.Forms.Label();
			this.EditBox = new System.Windows.Forms.RichTextBox();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																																									this.textBoxTitle,
																																									this.labelTitle});
			this.panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(384, 40);
			this.panel.TabIndex = 0;
			this.panel.Visible = false;
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxTitle.ContextMenu = this.contextMenuTitle;
			this.textBoxTitle.Location = new System.Drawing.Point(64, 8);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(312, 19);
			this.textBoxTitle.TabIndex = 1;
			this.textBoxTitle.Text = "";
			this.textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
			this.textBoxTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTitle_KeyPress);
			// 
			// contextMenuTitle
			// 
			this.contextMenuTitle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																											this.menuItemUndo,
																																											this.menuItemRedo,
																																											this.menuItem1,
																																											this.menuItemCut,
																																											this.menuItemCopy,
																																											this.menuItemPaste,
																																											this.menuItemDel,
																																											this.menuItem2,
																																											this.menuItemAllSelect,
																																											this.menuItem3,
																																											this.menuItemTitleSwitch});
			// 
			// menuItemUndo
			// 
			this.menuItemUndo.Index = 0;
			this.menuItemUndo.Text = "元に戻す(&U)";
			// 
			// menuItemRedo
			// 
			this.menuItemRedo.Index = 1;
			this.menuItemRedo.Text = "やり直し(&R)";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuItemCut
			// 
			this.menuItemCut.Index = 3;
			this.menuItemCut.Text = "切り取り(&T)";
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Index = 4;
			this.menuItemCopy.Text = "コピー(&C)";
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Index = 5;
			this.menuItemPaste.Text = "貼り付け(&P)";
			// 
			// menuItemDel
			// 
			this.menuItemDel.Index = 6;
			this.menuItemDel.Text = "削除(&D)";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "-";
			// 
			// menuItemAllSelect
			// 
			this.menuItemAllSelect.Index = 8;
			this.menuItemAllSelect.Text = "全て選択(&A)";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 9;
			this.menuItem3.Text = "-";
			// 
			// menuItemTitleSwitch
			// 
			this.menuItemTitleSwitch.Index = 10;
			this.menuItemTitleSwitch.Text = "題名別表示(&T)";
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(8, 8);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(56, 24);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "題名";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EditBox
			// 
			this.EditBox.AutoWordSelection = true;
			this.EditBox.ContextMenu = this.contextMenuTitle;
			this.EditBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EditBox.Location = new System.Drawing.Point(0, 40);
			this.EditBox.Name = "EditBox";
			this.EditBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.EditBox.Size = new System.Drawing.Size(384, 280);
			this.EditBox.TabIndex = 1;
			this.EditBox.Text = "";
			this.EditBox.TextChanged += new System.EventHandler(this.EditBox_TextChanged);
			this.EditBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditBox_KeyPress);
			// 
			// Edit
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.EditBox,
																																	this.panel});
			this.Name = "Edit";
			this.Size = new System.Drawing.Size(384, 320);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 題名欄の表示非表示を切り替えます。
		/// </summary>
		public bool TitleVisible
		{
			get
			{
				return tVisible;
			}
			set
			{
				tVisible = value;
				panel.Visible = tVisible;		//題名欄の表示非表示を切り替え
			}
		}

		/// <summary>
		/// 取り消しが可能な操作であるかどうかを示します。
		/// </summary>
		public bool CanUndo
		{
			get
			{
				//題名欄にフォーカスがある場合
				if(textBoxTitle.ContainsFocus == true)
				{
					// Undo restores the entry below the top, hence more than one entry. Only the
					// focused field is checked; with focus elsewhere the result is false.
					if(TitleUndoStack.Count > 1)
						return true;
				}
					//本文欄にフォーカスがある場合
				else if(EditBox.ContainsFocus)
				{
					if(EditUndoStack.Count > 1)
						return true;
				}
				
				return false;
			}
		}
		/// <summary>
		/// やり直しが可能な操作であるかどうかを示します。
		/// </summary>
		public bool CanRedo
		{
			get
			{
				//題名欄にフォーカスがある場合
				if(textBoxTitle.ContainsFocus == true)
				{
					// Redo never pops the bottom entry, the pre-edit text pushed by the key
					// handlers. Example with StackLength 1 or more: load "x", type "y": redo holds
					// ["x"] and this is false; after Undo it holds ["x","xy"] and this is true.
					if(TitleRedoStack.Count > 1)
						return true;
				}
					//本文欄にフォーカスがある場合
				else if(EditBox.ContainsFocus)
				{
					if(EditRedoStack.Count > 1)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 本文欄を取得または設定します。
		/// </summary>
		public RichTextBox EditArea
		{
			get
			{
				return EditBox;
			}
			set
			{
				EditBox = value;
			}
		}
		/// <summary>
		/// 題名欄を取得または設定します。
		/// </summary>
		public TextBox TitleBox
		{
			get
			{
				return textBoxTitle;
			}
			set
			{
				textBoxTitle = value;
			}
		}
		/// <summary>
		/// Undo,Redoスタックの深さを取得または設定します。
		/// </summary>
		public int StackLength
		{
			get
			{
				return stackLength;
			}
			set
			{
				stackLength = value;
			}
		}

		/// <summary>
		/// 現在Undo,Redo実行中行っているかを示す値を取得または設定します。
		/// </summary>
		public bool UnderChenge
		{
			get
			{
				return underChenge;
			}
			set
			{
				underChenge = value;
			}
		}
		/// <summary>
		/// 現在テキストボックスに入っている値が始めに開いた時と違うか
		/// </summary>
		public bool ChengePoint
		{
			get
			{
				// Before the first load there is no baseline, so nothing counts as changed.
				if(SavesText == null)
					return false;

				string CompareText = "";
				//題名が空白でない場合
				if(textBoxTitle.Text.Length > 0)
				{
					//保存比較用文字列作成
					CompareText = textBoxTitle.Text + "\n" +						//題名文字列
						EditBox.Text;												//本文文字列
				}
				else
				{
					//保存比較用文字列作成
					CompareText = EditBox.Text;										//本文文字列
				}
				//違っていたら
				if(SavesText != CompareText)
					return true;
				
				return false;
			}
		}
		#endregion

		/// <summary>
		/// ファイルから編集画面へ文字列の読み込みを行います
		/// </summary>
		public void LoadText(string FileName)
		{
			EditBox.Focus();													//本文欄へフォーカスを移動
			// Each load starts as a new document: the previous file's history is dropped, and
			// with SavesText null and LoadFlag false the TextChanged push records the loaded text
			// even if Focus did not take, and the caption shows no change.
			TitleUndoStack.Clear();
			TitleRedoStack.Clear();
			EditUndoStack.Clear();
			EditRedoStack.Clear();
			SavesText = null;
			LoadFlag = false;
			EditBox.LoadFile(FileName, RichTextBoxStreamType.PlainText);		//本文欄にファイルの文字列をロード
			LoadFlag = true;													//フラグを立てる
			// Set last, so the TextChanged raised inside LoadFile saw no baseline.
			SavesText = EditBox.Text;											//比較用に本文の文字列を取っておく
		}

		/// <summary>
		/// 編集画面の文字列をファイルへ保存を行います
		/// </summary>
		public void SaveText(string FileName)
		{
			// Writes only the body, in the system default code page.
			System.IO.File.WriteAllText(FileName, EditBox.Text, System.Text.Encoding.Default);	//本文欄の文字列をファイルへ保存
			// Resets the baseline so ChengePoint compares against what was just written.
			SavesText = EditBox.Text;											//比較用に本文の文字列を取っておく
			// Parent must be set; the mark is cleared directly rather than through ChengePoint.
			Parent.Text = MainForm.appTitleText;							//タイトル「変更」を消しておく
		}

		#region イベント
		/// <summary>
		/// KeyChar 26 and 25 are the control characters typed with Ctrl+Z and Ctrl+Y. Other keys
		/// only touch the redo stack; the undo push happens later, in TextChanged.
		/// </summary>
		private void textBoxTitle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Undo,Redoはそれぞれコントロールクラスで行う
			switch (e.KeyChar)
			{
				//Undo
				case (char)26:
					Undo();
					return;
				//Redo
				case (char)25:
					Redo();
					return;
				//文字列が打ち込まれた場合
				default:
					// Printable characters, Backspace and Enter clear redo; other characters below
					// 32 leave it alone. KeyPress runs before the character is inserted, so AddRedo
					// records the text as it was before this key.
					if(e.KeyChar > 31 || e.KeyChar == '\b' || e.KeyChar == '\r')
					{
						ClearRedo();
						AddRedo();
					}
					return;
			}
		}
		private void textBoxTitle_TextChanged(object sender, EventArgs e)
		{
			//警告が出ませんように
			textBoxTitle.Font = textBoxTitle.Font;

			//Undoはテキストボックスクラスで行わない
			textBoxTitle.ClearUndo();
			// Both boxes' built-in undo buffers are emptied on each change so only these stacks
			// hold history.
			EditBox.ClearUndo();

			// After Undo the restored text already equals the top entry, so the duplicate check
			// skips it; after Redo the restored text is pushed here.
			AddUndo();

			//Redo中でなければ
			if(underChenge == false)
			{
				//題名が変更されたら
				if(ChengePoint)
				{
					// Writes the containing control's caption on every change, adding or removing
					// the mark; Parent must be set.
					Parent.Text = MainForm.appTitleText + " [変更]";
				}
				else
				{
					Parent.Text = MainForm.appTitleText;
				}
			}
		}
		private void EditBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Undo,Redoはそれぞれコントロールクラスで行う
			switch (e.KeyChar)
			{
				//Undo
				case (char)26:
					Undo();
					return;
				//Redo
				case (char)25:
					Redo();
					return;
				//文字列が打ち込まれた場合
				default:
					// Same rule as the title handler.
					if(e.KeyChar > 31 || e.KeyChar == '\b' || e.KeyChar == '\r')
					{
						ClearRedo();
						AddRedo();
					}
					return;
			}
		}
		private void EditBox_TextChanged(object sender, EventArgs e)
		{
			//警告が出ませんように
			EditBox.Font = EditBox.Font;

			//Undoはテキストボックスクラスで行わない
			EditBox.ClearUndo();

			// If the title has focus while the body changes, this pushes the title's text instead,
			// or nothing when that matches the title's top entry.
			AddUndo();

			//Redo中でなければ
			if(underChenge == false)
			{
				//内容が変更されたら
				if(ChengePoint)
				{
					Parent.Text = MainForm.appTitleText + " [変更]";
				}
				else
				{
					Parent.Text = MainForm.appTitleText;
				}
			}
		}

		#endregion

		#region Undo処理
		/// <summary>
		/// Undoスタックに現在の情報を追加
		/// </summary>
		public bool AddUndo()
		{
			//題名欄にフォーカスがある場合
			if(textBoxTitle.ContainsFocus == true)
			{
				//スタックにデータがあり
				if(TitleUndoStack.Count > 0)
				{
					EditData data;						//スタックからのデータ取得用
					//一番上のデータを取得
					data = (EditData)TitleUndoStack[TitleUndoStack.Count - 1];

					//スタックのデータと現在のテキストボックスのデータが同じなら
					if(data.Value == textBoxTitle.Text)
					{
						// No push when the text equals the top entry, so repeated events or a
						// restore by Undo add no duplicate.
						return false;
					}
				}

				//キーを打つ毎にスタックに状態をpushしていく
				EditData newData = new EditData(textBoxTitle.Name,				//コントロール名
					textBoxTitle.Text,											//Value
					textBoxTitle.SelectionStart);								//現在の位置

				//スタックの長さチェック(とりあえずデフォルト値までしかスタックしない)
				if(TitleUndoStack.Count - 1 < StackLength)
				{
					//スタックにPush
					TitleUndoStack.Add(newData);
					// A plain push while Count - 1 < StackLength, otherwise the oldest entry goes
					// first, so a stack holds at most StackLength + 1 entries, e.g. StackLength 3
					// keeps the current text plus 3 undo steps.
					return true;										//Undoスタックに追加した
				}
				else if(TitleUndoStack.Count - 1 >= StackLength)
				{
					//一番古い要素を削除
					TitleUndoStack.RemoveAt(0);
					//スタックにPush
					TitleUndoStack.Add(newData);
					// The two conditions are complements, so the title branch returns from one of
					// them.
					return true;										//Undoスタックに追加した
				}
				//本文欄にフォーカスがあるか、文字列の読み込みが完了していないなら
			}
			else if(EditBox.ContainsFocus == true || LoadFlag == false)
			{
				//スタックにデータがあり
				if(EditUndoStack.Count > 0)
				{
					EditData data;						//スタックからのデータ取得用
					//一番上のデータを取得
					data = (EditData)EditUndoStack[EditUndoStack.Count - 1];

					//スタックのデータと現在のテキストボックスのデータが同じなら
					if(data.Value == EditBox.Text)
					{
						return false;
					}
				}

				//キーを打つ毎にスタックに状態をpushしていく
				EditData newData = new EditData(EditBox.Name,					//コントロール名
					EditBox.Text,												//Value
					EditBox.SelectionStart);									//現在の位置

				//スタックの長さチェック(とりあえずデフォルト値までしかスタックしない)
				if(EditUndoStack.Count - 1 < StackLength)
				{
					//スタックにPush
					EditUndoStack.Add(newData);
					return true;										//Undoスタックに追加した
				}
				else if(EditUndoStack.Count - 1 >= StackLength)
				{
					//一番古い要素を削除
					EditUndoStack.RemoveAt(0);
					//スタックにPush
					EditUndoStack.Add(newData);
					return true;										//Undoスタックに追加した
				}
			}			

			// Reached only when neither box contains focus and a load has finished; the change is
			// then not recorded.
			return false;
		}

		/// <summary>
		/// 操作を取り消します
		/// </summary>
		public void Undo()
		{	
			//題名欄にフォーカスがある場合
			if(textBoxTitle.ContainsFocus == true)
			{
				//Undo可能なら
				if(CanUndo)
				{
					// The entry below the top is read first, and AddRedo runs while the box still
					// shows the text being undone, so redo receives that state.
					EditData data;										//スタックからのデータ取得用
					//一つ手前のデータを取得
					data = (EditData)TitleUndoStack[TitleUndoStack.Count - 2];
					//現在の情報をRedoスタックに移す
					AddRedo();
					//一番上のデータを取り出し
					TitleUndoStack.RemoveAt(TitleUndoStack.Count - 1);

					// The popped top is not kept here; it survives only as the redo entry pushed
					// above.
					textBoxTitle.Text = data.Value;						//Valueを戻す
					textBoxTitle.SelectionStart = data.SelectionStart;	//位置を戻す
				}
				//本文欄にフォーカスがある場合
			}
			else if(EditBox.ContainsFocus == true)
			{
				//Undo可能なら
				if(CanUndo)
				{	
					EditData data;										//スタックからのデータ取得用
					//一つ手前のデータを取得
					data = (EditData)(EditUndoStack[EditUndoStack.Count - 2]);
					//現在の情報をRedoスタックに移す
					AddRedo();
					//一番上のデータを取り出し
					EditUndoStack.RemoveAt(EditUndoStack.Count - 1);
				
					EditBox.Text = data.Value;							//Valueを戻す
					EditBox.SelectionStart = data.SelectionStart;		//位置を戻す
				}
			}
		}
		/// <summary>
		/// 保存されているUndoスタックの中身を消去します
		/// </summary>
		public void ClearUndo()
		{
			//題名欄にフォーカスがある場合
			if(textBoxTitle.ContainsFocus == true)
			{
				// Removes the current-text entry too, so undo stays unavailable until two further
				// changes have been pushed.
				TitleUndoStack.Clear();
				//本文欄にフォーカスがある場合
			}
			else if(EditBox.ContainsFocus == true)
			{
				EditUndoStack.Clear();
			}
		}
		#endregion


		#region Redo処理
		/// <summary>
		/// Redoスタックに現在の情報を追加
		/// </summary>
		public bool AddRedo()
		{
			//題名欄にフォーカスがある場合
			if(textBoxTitle.ContainsFocus == true)
			{
				//スタックにデータがあり
				if(TitleRedoStack.Count > 0)
				{
					// Same duplicate check and capacity rule as AddUndo, but LoadFlag is ignored,
					// so with neither box focused nothing is recorded.
					EditData data;					//スタックからのデータ取得用
					//一番上のデータを取得
					data = (EditData)TitleRedoStack[TitleRedoStack.Count - 1];

					//スタックのデータと現在のテキストボックスのデータが同じなら
					if(data.Value == textBoxTitle.Text)
					{
						return false;
					}
				}

				//キーを打つ毎にスタックに状態をpushしていく
				EditData newData = new EditData(textBoxTitle.Name,				//コントロール名
					textBoxTitle.Text,											//Value
					textBoxTitle.SelectionStart);								//現在の位置

				//スタックの長さチェック(とりあえずデフォルト値までしかスタックしない)
				if(TitleRedoStack.Count - 1 < StackLength)
				{
					//スタックにPush
					TitleRedoStack.Add(newData);
					return true;										//Redoスタックに追加した
				}
				else if(TitleRedoStack.Count - 1 >= StackLength)
				{
					//一番古い要素を削除
					TitleRedoStack.RemoveAt(0);
					//スタックにPush
					TitleRedoStack.Add(newData);
					return true;										//Redoスタックに追加した
				}
				//本文欄にフォーカスがある場合
			}
			else if(EditBox.ContainsFocus == true)
			{
				//スタックにデータがあり
				if(EditRedoStack.Count > 0)
				{
					EditData data;					//スタックからのデータ取得用
					//一番上のデータを取得
					data = (EditData)EditRedoStack[EditRedoStack.Count - 1];

					//スタックのデータと現在のテキストボックスのデータが同じなら
					if(data.Value == EditBox.Text)
					{
						return false;
					}
				}

				//キーを打つ毎にスタックに状態をpushしていく
				EditData newData = new EditData(EditBox.Name,					//コントロール名
					EditBox.Text,												//Value
					EditBox.SelectionStart);									//現在の位置

				//スタックの長さチェック(とりあえずデフォルト値までしかスタックしない)
				if(EditRedoStack.Count - 1 < StackLength)
				{
					//スタックにPush
					EditRedoStack.Add(newData);
					return true;										//Redoスタックに追加した
				}
				else if(EditRedoStack.Count - 1 >= StackLength)
				{
					//一番古い要素を削除
					EditRedoStack.RemoveAt(0);
					//スタックにPush
					EditRedoStack.Add(newData);
					return true;										//Redoスタックに追加した
				}
			}
			return false;
		}

		/// <summary>
		/// 操作をやり直します
		/// </summary>
		public void Redo()
		{
			//題名欄にフォーカスがある場合
			if(textBoxTitle.ContainsFocus == true)
			{
				//Redo可能なら
				if(CanRedo)
				{
					// Takes the top entry, unlike Undo, because the redo top is the state Undo
					// left.
					EditData data;								//スタックからのデータ取得用
					//一番上のデータを取得
					data = (EditData)TitleRedoStack[TitleRedoStack.Count - 1];
					//一番上のデータを取り出し
					TitleRedoStack.RemoveAt(TitleRedoStack.Count - 1);

					// TextChanged from this assignment pushes the restored text, so the AddUndo
					// below normally finds a duplicate and returns false.
					textBoxTitle.Text = data.Value;				//Valueを戻す
					textBoxTitle.SelectionStart
						= data.SelectionStart;					//位置を戻す
					//UnderChenge中はスタックはそのままなので
					//UndoのスタックにRedoのスタックの状態を追加しておく
					AddUndo();									//Undoスタックの状態(戻した状態)を保持しておく
				}
				//本文欄にフォーカスがある場合
			}
			else if(EditBox.ContainsFocus == true)
			{
				//Redo可能なら
				if(CanRedo)
				{	
					EditData data;								//スタックからのデータ取得用
					//一番上のデータを取得
					data = (EditData)EditRedoStack[EditRedoStack.Count - 1];
					//一番上のデータを取り出し
					EditRedoStack.RemoveAt(EditRedoStack.Count - 1);

					EditBox.Text = data.Value;					//Valueを戻す
					EditBox.SelectionStart
						= data.SelectionStart;					//位置を戻す
					//UnderChenge中はスタックはそのままなので
					//UndoのスタックにRedoのスタックの状態を追加しておく
					AddUndo();									//Undoスタックの状態(戻した状態)を保持しておく

				}
			}
		}

		/// <summary>
		/// 保存されているRedoスタックの中身を消去します
		/// </summary>
		public void ClearRedo()
		{
			//題名欄にフォーカスがある場合
			if(textBoxTitle.ContainsFocus == true)
			{
				TitleRedoStack.Clear();
				//本文欄にフォーカスがある場合
			}
			else if(EditBox.ContainsFocus == true)
			{
				EditRedoStack.Clear();
			}
		}
		#endregion

		#region コントロール操作処理
		/// <summary>
		/// 現在選択されている内容が編集領域からクリップボードに切り取られます。
		/// </summary>
		public void TextCut()
		{
			// Cut, paste and delete are edits, so like a typed key they clear redo.
			ClearRedo();
			// Seeds redo with the pre-cut text as a typed key does; both steps run even when
			// nothing is selected and nothing is cut.
			AddRedo();
			if(textBoxTitle.ContainsFocus == true && textBoxTitle.SelectionLength > 0)
			{
				textBoxTitle.Cut();
			}
			if(EditBox.ContainsFocus == true && EditBox.SelectionLength > 0)
			{
				EditBox.Cut();
			}
		}

		/// <summary>
		/// 現在選択されている内容が編集領域からクリップボードにコピーされます。
		/// </summary>
		public void TextCopy()
		{
			// Copy leaves both stacks alone because no text changes.
			if(textBoxTitle.ContainsFocus == true && textBoxTitle.SelectionLength > 0)
			{
				textBoxTitle.Copy();
			}
			if(EditBox.ContainsFocus == true && EditBox.SelectionLength > 0)
			{
				EditBox.Copy();
			}
		}

		/// <summary>
		/// クリップボードの内容は現在の位置に挿入されます。
		/// </summary>
		public void TextPaste()
		{
			ClearRedo();
			AddRedo();
			if(textBoxTitle.ContainsFocus == true)
			{
				// Only one box can contain focus, so at most one of these pastes runs.
				textBoxTitle.Paste();
			}
			if(EditBox.ContainsFocus == true)
			{
				EditBox.Paste();
			}
		}
		/// <summary>
		/// 現在の領域の全ての文字列が選択状態になります。
		/// </summary>
		public void TextSelectAll()
		{
			//どちらにフォーカスがあるか判定
			if(textBoxTitle.ContainsFocus == true)
			{
				textBoxTitle.SelectAll();
			}
			if(EditBox.ContainsFocus == true)
			{
				EditBox.SelectAll();
			}
		}

		/// <summary>
		/// 現在選択されている内容が編集領域から削除されます。
		/// 選択されていない場合もKeyPressでは出来ないので<br></br>
		/// 1文字消します。<br></br>
		/// </summary>
		public void TextDelete()
		{
			ClearRedo();
			AddRedo();
			if(this.textBoxTitle.ContainsFocus == true)
			{
				//範囲選択されているなら
				if(textBoxTitle.SelectionLength > 0)
				{
					//選択範囲を空白にします(消去)
					textBoxTitle.SelectedText = "";
				}
				else
				{
					// With no selection, a one-character selection is made at the caret and
					// replaced with nothing, deleting the character after the caret.
					textBoxTitle.SelectionLength = 1;
					textBoxTitle.SelectedText = "";
				}
			}
			if(this.EditBox.ContainsFocus == true)
			{
				//選択なしの場合1文字消去
				//範囲選択されているなら
				if(EditBox.SelectionLength > 0)
				{
					//選択範囲を消去
					EditBox.SelectedText = "";
				}
				else
				{
					EditBox.SelectionLength = 1;
					EditBox.SelectedText = "";
				}
			}
		}
		#endregion
	}
}
