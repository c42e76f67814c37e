/*
 * NUnit tests that open the real MainForm on a temp file holding "Title\nbody" and drive it
 * through its private fields, simulated key presses and menu clicks. SetUp deletes config.xml
 * beside the program, so each test starts without a saved config. Forms opened through Open, or
 * added to forms, are disposed in TearDown. Modal dialogs block the test until they close, so
 * Answer arms timers beforehand that answer each modal form in the order it appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace AlriRex.Tests
{
	/// <summary>
	/// MainFormを実際に開き、メニューとダイアログを通して各機能を試験します。
	/// </summary>
	[TestFixture]
	public class EditorTests
	{
		/// <summary>
		/// This is the same path that Option loads from.
		/// </summary>
		string config = Path.Combine(Application.StartupPath, "config.xml");
		string file;
		List<Form> forms = new List<Form>();

		[SetUp]
		public void SetUp()
		{
			File.Delete(config);
			file = Path.GetTempFileName();
			File.WriteAllText(file, "Title\nbody");
		}

		[TearDown]
		public void TearDown()
		{
			foreach(Form f in forms){f.Dispose();}
			forms.Clear();
			File.Delete(file);
		}

		static T Get<T>(object o, string name)
		{
			// Reads a private instance field by its exact name; a wrong name makes GetField return
			// null and the call throws.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		MainForm Open()
		{
			MainForm f = new MainForm(file);
			forms.Add(f);
			f.Show();
			// Pumps pending messages so that the form's load and show handling runs before the
			// test inspects it.
			Application.DoEvents();
			return f;
		}

		static AlriRex.Control.Edit EditOf(MainForm f)
		{
			return Get<AlriRex.Control.Edit>(f, "edit");
		}

		static void Click(Form f, string item)
		{
			// DoEvents lets any messages posted by the click handler run before the next
			// assertion.
			Get<MenuItem>(f, item).PerformClick();
			Application.DoEvents();
		}

		static void Key(System.Windows.Forms.Control c, char ch)
		{
			// OnKeyPress is protected, so it is invoked by reflection. This raises the KeyPress
			// handlers without inserting any character. The codes (char)26 and (char)25 used below
			// are the control characters for Ctrl+Z and Ctrl+Y.
			typeof(System.Windows.Forms.Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(c, new object[] {new KeyPressEventArgs(ch)});
		}

		// 入力1文字：KeyPressの後に文字を挿入
		static void Type(RichTextBox box, string s)
		{
			// Only the first character is reported as a key press, but AppendText adds the whole
			// string at the end of the text, wherever the caret is.
			Key(box, s[0]);
			box.AppendText(s);
		}

		static string Option(string key)
		{
			XmlDocument d = new XmlDocument();
			d.Load(Path.Combine(Application.StartupPath, "config.xml"));
			return d.DocumentElement["Option"][key].InnerText;
		}

		void WriteConfig(string key, string value)
		{
			// SetUp has deleted config.xml, and the Load below needs the file.
			new Config(new Form());
			XmlDocument d = new XmlDocument();
			d.Load(config);
			d.DocumentElement["Option"][key].InnerText = value;
			d.Save(config);
		}

		// モーダル画面を開かれた順に一つずつ操作するタイマーを仕掛けます。
		static void Answer(params Action<Form>[] steps)
		{
			// All timers share this list: it records the forms already answered, and its Count
			// tells which step is due.
			List<Form> done = new List<Form>();
			for(int i = 0; i < steps.Length; i++)
			{
				// Gives each closure its own step index rather than the shared loop variable.
				int n = i;
				Timer t = new Timer();
				t.Interval = 100;
				t.Tick += delegate
				{
					// Step n waits until steps 0 to n-1 have each claimed a form; with three
					// steps, step 2 ignores every tick until done.Count is 2.
					if(done.Count != n){return;}
					foreach(Form f in Application.OpenForms)
					{
						// Skipping forms already answered keeps a dialog that is still closing
						// from being claimed by a later step.
						if(f.Modal && f.Visible && !done.Contains(f))
						{
							// The timer is stopped before the step runs, because the step may open
							// a nested modal dialog whose message loop keeps timers ticking.
							t.Stop();
							done.Add(f);
							steps[n](f);
							return;
						}
					}
				};
				t.Start();
			}
		}

		static void Ok(Form f)
		{
			((Button)f.AcceptButton).PerformClick();
		}

		static void Cancel(Form f)
		{
			// Setting DialogResult on a modal form closes it without clicking any button.
			f.DialogResult = DialogResult.Cancel;
		}

		[Test]
		public void OpenShowsFileText()
		{
			MainForm f = Open();
			AlriRex.Control.Edit e = EditOf(f);
			Assert.AreEqual("Title\nbody", e.EditArea.Text);
			// 別のファイルを読み込むと、前のファイルの変更表示と履歴は残らない
			e.EditArea.Focus();
			Type(e.EditArea, "x");
			File.WriteAllText(file, "other");
			e.LoadText(file);
			// After LoadText the caption is the bare program name, and the Ctrl+Z below leaves
			// "other", so no edit of the old file survives.
			Assert.AreEqual("AlriRex", f.Text);
			Key(e.EditArea, (char)26);
			Assert.AreEqual("other", e.EditArea.Text);
		}

		[Test]
		public void SaveMergesTitleBackAsFirstLine()
		{
			File.WriteAllText(file, "題名\n本文");
			MainForm f = Open();
			AlriRex.Control.Edit e = EditOf(f);
			Click(f, "menuItemTitleSwitch");
			e.TitleBox.Text = "新しい題名";
			Click(f, "menuItemSave");
			Assert.AreEqual("新しい題名\n本文", File.ReadAllText(file));
			Assert.AreEqual("新しい題名", e.TitleBox.Text);
			Assert.AreEqual("本文", e.EditArea.Text);
		}

		[Test]
		public void TitleSwitchSplitsAndMerges()
		{
			MainForm f = Open();
			AlriRex.Control.Edit e = EditOf(f);
			Click(f, "menuItemTitleSwitch");
			Assert.IsTrue(e.TitleVisible);
			Assert.AreEqual("Title", e.TitleBox.Text);
			Assert.AreEqual("body", e.EditArea.Text);
			Click(f, "menuItemTitleSwitch");
			Assert.IsFalse(e.TitleVisible);
			Assert.AreEqual("", e.TitleBox.Text);
			Assert.AreEqual("Title\nbody", e.EditArea.Text);
		}

		[Test]
		public void UndoRedoStopAtTheLimit()
		{
			// With a limit of 3 and five typed characters, one menu undo and four Ctrl+Z take off
			// only "5", "4" and "3". Undo then turns off, and two redos restore "1234".
			WriteConfig("Basic.UndoRedoMax", "3");
			MainForm f = Open();
			RichTextBox box = EditOf(f).EditArea;
			box.Focus();
			foreach(string s in new string[] {"1", "2", "3", "4", "5"}){Type(box, s);}
			MenuItem menu = Get<MenuItem>(f, "menuItemEdit");
			// PerformSelect raises the Edit menu's Select event, which the assertions expect to
			// refresh each item's Enabled state.
			menu.PerformSelect();
			Click(f, "menuItemUndo");
			Assert.AreEqual("Title\nbody1234", box.Text);
			Key(box, (char)26);
			Key(box, (char)26);
			Key(box, (char)26);
			Key(box, (char)26);
			Assert.AreEqual("Title\nbody12", box.Text);
			menu.PerformSelect();
			Assert.IsFalse(Get<MenuItem>(f, "menuItemUndo").Enabled);
			Assert.IsTrue(Get<MenuItem>(f, "menuItemRedo").Enabled);
			Key(box, (char)25);
			Click(f, "menuItemRedo");
			Assert.AreEqual("Title\nbody1234", box.Text);

			// 後退だけの編集も戻した後にやり直せ、戻した後の削除でやり直しは消える
			f = Open();
			box = EditOf(f).EditArea;
			box.Focus();
			// A backspace edit is simulated by the key event followed by a manual removal of the
			// last character. Undo then redo must give "bod" again.
			Key(box, '\b');
			box.Select(box.TextLength - 1, 1);
			box.SelectedText = "";
			Key(box, (char)26);
			Key(box, (char)25);
			Assert.AreEqual("Title\nbod", box.Text);
			Key(box, (char)26);
			// After undo restores "body", deleting the first character through the menu must clear
			// the redo, so Ctrl+Y changes nothing.
			box.Select(0, 1);
			Click(f, "menuItemDelete");
			Key(box, (char)25);
			Assert.AreEqual("itle\nbody", box.Text);
		}

		[Test]
		public void ClipboardCommandsAndEditMenu()
		{
			MainForm f = Open();
			RichTextBox box = EditOf(f).EditArea;
			MenuItem menu = Get<MenuItem>(f, "menuItemEdit");
			box.Focus();
			box.Select(0, 0);
			menu.PerformSelect();
			Assert.IsFalse(Get<MenuItem>(f, "menuItemCut").Enabled);
			Assert.IsTrue(Get<MenuItem>(f, "menuItemSelectAll").Enabled);
			box.Select(0, 5);
			menu.PerformSelect();
			Assert.IsTrue(Get<MenuItem>(f, "menuItemCopy").Enabled);
			// Cut takes "Title" from the selection (0, 5), and Paste at offset 5 puts it after
			// "body".
			Click(f, "menuItemCut");
			Assert.AreEqual("\nbody", box.Text);
			menu.PerformSelect();
			Assert.IsTrue(Get<MenuItem>(f, "menuItemPaste").Enabled);
			box.Select(5, 0);
			Click(f, "menuItemPaste");
			StringAssert.StartsWith("\nbodyTitle", box.Text);
			box.Select(1, 4);
			Click(f, "menuItemCopy");
			// The first Delete removes the selected "body". The second Delete, with nothing
			// selected, removes the next character "T". The clipboard keeps the copied text
			// throughout.
			Click(f, "menuItemDelete");
			StringAssert.StartsWith("\nTitle", box.Text);
			Click(f, "menuItemDelete");
			StringAssert.StartsWith("\nitle", box.Text);
			Assert.AreEqual("body", Clipboard.GetText());
			Click(f, "menuItemTitleSwitch");
			TextBox title = EditOf(f).TitleBox;
			title.Focus();
			Click(f, "menuItemSelectAll");
			// Removing the selected range leaves nothing, so Select All covered the whole title
			// text.
			Assert.AreEqual("", title.Text.Remove(title.SelectionStart, title.SelectionLength));
			menu.PerformSelect();
			Assert.IsFalse(Get<MenuItem>(f, "menuItemSelectAll").Enabled);
		}

		[Test]
		public void CloseAutoSavesAndKeepsWindowPlace()
		{
			MainForm f = Open();
			EditOf(f).EditArea.Text = "changed";
			f.DesktopBounds = new Rectangle(40, 50, 400, 300);
			f.Close();
			Assert.AreEqual("changed", File.ReadAllText(file));
			f = Open();
			Assert.AreEqual(new Rectangle(40, 50, 400, 280), f.DesktopBounds);
		}

		[Test]
		public void ConfigIsCreatedWithDefaultsAndReadBack()
		{
			MainForm f = Open();
			Assert.AreEqual("True", Option("Basic.AutoSave"));
			Assert.AreEqual(10, EditOf(f).StackLength);
			WriteConfig("Basic.UndoRedoMax", "7");
			Assert.AreEqual(7, EditOf(Open()).StackLength);
		}

		[Test]
		public void OptionOkWritesAndAppliesAtOnce()
		{
			MainForm f = Open();
			// The answer is armed before the click, because the option dialog is modal and Click
			// only returns after it closes.
			Answer(delegate(Form o)
			{
				Get<CheckBox>(o, "checkBoxAutoSave").Checked = false;
				Get<NumericUpDown>(o, "UpDownUndoMax").Value = 4;
				Get<Button>(o, "buttonOk").PerformClick();
			});
			Click(f, "menuItemOption");
			Assert.AreEqual("False", Option("Basic.AutoSave"));
			Assert.AreEqual(4, EditOf(f).StackLength);
		}

		[Test]
		public void OptionStyleButtonChoosesFontAndColours()
		{
			MainForm f = Open();
			Form option = null;
			Answer(delegate(Form o)
			{
				option = o;
				Get<TextBox>(o, "textBoxFontTitle").Text = FontFamily.GenericSansSerif.Name + ",Bold Italic,14,Black,ff102030,";
				Get<TextBox>(o, "textBoxFontRichEdit").Text = FontFamily.GenericSansSerif.Name + ",Bold,9,Red,Blue,";
				Get<Button>(o, "buttonSelectFontTitle").PerformClick();
				Get<Button>(o, "buttonFontRichEdit").PerformClick();
				Get<Button>(o, "buttonOk").PerformClick();
			}, Ok, Ok, Cancel);
			Click(f, "menuItemOption");
			TextBox title = Get<TextBox>(option, "textBoxFontTitle");
			Assert.AreEqual(FontFamily.GenericSansSerif.Name + ",Bold Italic,14,Black,ff102030,", title.Text);
			AlriRex.Control.Edit e = EditOf(f);
			Assert.AreEqual(FontStyle.Bold | FontStyle.Italic, e.TitleBox.Font.Style);
			// ARGB values are compared because Color equality also compares names.
			Assert.AreEqual(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), e.TitleBox.BackColor.ToArgb());
			Assert.AreEqual("ff102030", Option("Title.Back.Color"));
			Assert.AreEqual("Bold", Option("Edit.Font.Style"));
			Assert.AreEqual(Color.Blue, e.EditArea.BackColor);
		}

		[Test]
		public void StyleAndColourConversionsRoundTrip()
		{
			FontStyle all = FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout;
			foreach(FontStyle s in new FontStyle[] {FontStyle.Regular, FontStyle.Bold | FontStyle.Italic, all})
			{
				// The style is written without commas, as the option string needs, then read back
				// through FStyle and converted again.
				string text = new myFontDialog("Arial," + s.ToString().Replace(",", "") + ",9,Red,White,").FStyle;
				Assert.AreEqual(s, myFontDialog.ConvertFontStyle(text));
				StringAssert.DoesNotContain(",", text);
			}
			foreach(Color c in new Color[] {Color.Red, SystemColors.Window, Color.FromArgb(128, 1, 2, 3)})
			{
				// Red and Window are known names, while FromArgb(128, 1, 2, 3) has the hex name
				// "80010203", so both branches of ConvertColor are exercised.
				Assert.AreEqual(c.ToArgb(), myFontDialog.ConvertColor(c.Name).ToArgb());
			}
		}

		[Test]
		public void AboutShowsProgramVersion()
		{
			About a = new About();
			forms.Add(a);
			System.Windows.Forms.Control[] l = a.Controls.Find("labelVersion", false);
			Assert.AreEqual("Ver 1.0.0.0", l[0].Text);
		}

		[Test]
		public void AboutUrlLinkIsTheAddressShown()
		{
			About a = new About();
			forms.Add(a);
			LinkLabel l = Get<LinkLabel>(a, "linkLabelUrl");
			// The link area must cover exactly the text after the "URL " prefix.
			Assert.AreEqual(l.Text.Substring("URL ".Length), l.Text.Substring(l.LinkArea.Start, l.LinkArea.Length));
		}

		[Test]
		public void HelpFileLiesBesideTheProgram()
		{
			// The help file path must start at the program's folder and point to an existing file.
			string help = Get<HelpProvider>(Open(), "helpProvider").HelpNamespace;
			StringAssert.StartsWith(Application.StartupPath, help);
			Assert.IsTrue(File.Exists(help));
		}
	}
}
