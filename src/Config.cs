/*
 * Keeps the editor's settings in config.xml beside the executable, as an XmlDocument with an
 * appSettings section and an Option section. The constructor loads the file or builds a new
 * document, then runs Check to add any missing key with its default, and writes the result back at
 * once, so every key exists after construction. SetMain applies the stored window bounds and
 * maximized flag to the form passed in. Save records that form's current window state and writes
 * the file, and Root exposes the tree so other code can read values.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace AlriRex
{
	/// <summary>
	/// EditorのConfigurationクラス
	/// </summary>
	public class Config
	{
		// XMLドキュメントのインスタンス
		private XmlDocument ConfigXml = new XmlDocument();

		// ドキュメントのルートノード
		private XmlNode ConfigRoot;

		// MainFormのインスタンス
		private System.Windows.Forms.Form MainForm;

		/// <summary>
		/// イニシャライズ
		/// </summary>
		/// <param name="parent">メインフォーム</param>
		public Config(System.Windows.Forms.Form parent)
		{
			// コンフィグファイルがあるかの確認
			string p = Application.StartupPath + "\\config.xml";
			// The path is the startup folder joined with config.xml. When no file is there, a
			// fresh document is built, completed by Check and saved, so the next start takes the
			// load branch.
			if (!File.Exists(p))
			{
				// コンフィグファイルが無い場合はそれを作成
				XmlDeclaration xmldecl;
				xmldecl = ConfigXml.CreateXmlDeclaration("1.0", "shift_jis", null);
				ConfigXml.AppendChild(xmldecl);
				ConfigRoot = ConfigXml.CreateElement("configuration");
				// The new root element is not yet part of the document here; Check fills it with
				// both sections and appends it as its last step.
				Check();

				// コンフィグファイルの保存
				ConfigXml.Save(p);
			}
			else
			{
				// コンフィグファイルがある場合は読み込む
				ConfigXml.Load(p);
				// The loaded file's root element is used whatever its name. A file that is not
				// well-formed XML makes Load throw, and the constructor does not catch it.
				ConfigRoot = ConfigXml.DocumentElement;
				// Check keeps every existing value and only adds keys that are absent, so a file
				// lacking some keys is topped up with defaults and saved straight away.
				Check();

				// XMLの保存
				ConfigXml.Save(p);
			}

			// インスタンス保持
			MainForm = parent;
		}

		/// <summary>
		/// 環境情報のルートノードプロパティ
		/// </summary>
		public XmlNode Root
		{
			get{return ConfigRoot;}
		}

		/// <summary>
		/// 環境情報の保存メソッド
		/// </summary>
		public void Save()
		{
			System.Drawing.Rectangle rect;
			// Window values are recorded only when the stored form's Name is MainForm, which the
			// form's designer code sets; the file itself is written in either case.
			if(MainForm.Name == "MainForm")
			{
				XmlNode AppSettingsNode = ConfigRoot["appSettings"];

				// MainFormの最大化か否かを取得
				if(MainForm.WindowState == FormWindowState.Maximized)
				{
					// XMLにMainFormが最大化だった事を記録
					AppSettingsNode["MainForm.WindowMax"].InnerText
						= Boolean.TrueString;
				}
				else
				{
					// MainFormを元に戻した後情報を取得
					MainForm.WindowState = FormWindowState.Normal;
					// Switching a minimized form to Normal first makes DesktopBounds report its
					// restored size and position. When the form is maximized, only the flag is
					// written and the bounds already in the file stay as they were.
					AppSettingsNode["MainForm.WindowMax"].InnerText
						= Boolean.FalseString;

					// MainFormの情報を取得
					rect = MainForm.DesktopBounds;

					// XMLにMainFormの情報を記録
					AppSettingsNode["MainForm.Width"].InnerText
						= Convert.ToString(rect.Width);
					AppSettingsNode["MainForm.Height"].InnerText
						= Convert.ToString(rect.Height);
					AppSettingsNode["MainForm.Top"].InnerText
						= Convert.ToString(rect.Y);
					AppSettingsNode["MainForm.Left"].InnerText
						= Convert.ToString(rect.X);
				}
			}

			// XMLの保存
			string p = Application.StartupPath + "\\config.xml";
			// The whole tree is written, so changes made to it through Root are saved as well.
			ConfigXml.Save(p);
		}

		/// <summary>
		/// MainFormの環境情報の適用メソッド
		/// </summary>
		public void SetMain()
		{
			// MainFormのサイズ等を適用する
			XmlNode AppSettingsNode = ConfigRoot["appSettings"];

			// 情報の取得
			int Width = Convert.ToInt32(AppSettingsNode["MainForm.Width"].InnerText);
			int Height = Convert.ToInt32(AppSettingsNode["MainForm.Height"].InnerText);
			int Top = Convert.ToInt32(AppSettingsNode["MainForm.Top"].InnerText);
			int Left = Convert.ToInt32(AppSettingsNode["MainForm.Left"].InnerText);
			// A stored height above 180 is shortened by 20 before it is applied, so 400 becomes
			// 380 while 180 or less is used unchanged. Convert.ToInt32 throws FormatException if
			// any of these texts is not an integer, since Check only ensures the keys exist.
			if(Height > 180){Height -= 20;}

			// サイズ情報セット
			MainForm.DesktopBounds = new System.Drawing.Rectangle(Left,Top,Width,Height);

			// 以前最大化で閉じていたら最大化する。
			if(AppSettingsNode["MainForm.WindowMax"].InnerText == "True")
			{
				MainForm.WindowState = FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// コンフィグ構成チェック
		/// </summary>
		private void Check()
		{
			// 出来ていないパートはXMLファイルを修正する。
			XmlNode node;
			// node holds the appSettings section and chNode holds each newly created key in turn.
			// Both sections are found or created the same way, and only keys that are missing get
			// a default.
			XmlNode chNode;
			
			// appSettingsエレメントの有無
			if(ConfigRoot["appSettings"] == null)
			{
				// XMLファイルにappSettingsエレメントを作成する。
				node = ConfigXml.CreateElement("appSettings");
				ConfigRoot.AppendChild(node);
			}
			else{node = ConfigRoot["appSettings"];}

			// MainFormの構成チェック
			// MainFormの幅
			if(node["MainForm.Width"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("MainForm.Width");
				// The default of 300 by 200 matches the form's MinimumSize of 300 by 200.
				chNode.InnerText = "300";
				node.AppendChild(chNode);
			}
			// MainFormの高さ
			if(node["MainForm.Height"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("MainForm.Height");
				chNode.InnerText = "200";
				node.AppendChild(chNode);
			}
			// MainFormの初期の位置
			if(node["MainForm.Top"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("MainForm.Top");
				chNode.InnerText = "0";
				node.AppendChild(chNode);
			}
			if(node["MainForm.Left"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("MainForm.Left");
				chNode.InnerText = "0";
				node.AppendChild(chNode);
			}
			// MainFormは最大化しているか
			if(node["MainForm.WindowMax"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("MainForm.WindowMax");
				chNode.InnerText = Boolean.FalseString;
				node.AppendChild(chNode);
			}

			// Option構造チェック
			// Optionエレメントの有無
			XmlNode OptionNode;
			// The Option section is read by MainForm.Reset and BeforeClose, which index these keys
			// directly and rely on this method having created them.
			if(ConfigRoot["Option"] == null)
			{
				// XMLファイルにOptionエレメントを作成する。
				OptionNode = ConfigXml.CreateElement("Option");
				ConfigRoot.AppendChild(OptionNode);
			}
			else{OptionNode = ConfigRoot["Option"];}

			// 基本：自動保存するか
			if(OptionNode["Basic.AutoSave"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Basic.AutoSave");
				chNode.InnerText = Boolean.TrueString;
				OptionNode.AppendChild(chNode);
			}
			// 基本：元に戻すX回復活出来る最大値
			if(OptionNode["Basic.UndoRedoMax"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Basic.UndoRedoMax");
				chNode.InnerText = "10";
				OptionNode.AppendChild(chNode);
			}
			// 題名：font名
			if(OptionNode["Title.Font.Family"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Title.Font.Family");
				// Font family, style, size and both colors are stored as plain text for the title
				// and the body alike, and Reset converts them when building fonts and colors.
				chNode.InnerText = "MS UI Gothic";
				OptionNode.AppendChild(chNode);
			}
			// 題名：fontスタイル
			if(OptionNode["Title.Font.Style"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Title.Font.Style");
				chNode.InnerText = "Regular";
				OptionNode.AppendChild(chNode);
			}
			// 題名：fontサイズ
			if(OptionNode["Title.Font.Size"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Title.Font.Size");
				chNode.InnerText = "14";
				OptionNode.AppendChild(chNode);
			}
			// 題名：font色
			if(OptionNode["Title.Font.Color"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Title.Font.Color");
				chNode.InnerText = "Black";
				OptionNode.AppendChild(chNode);
			}
			// 題名：背景色
			if(OptionNode["Title.Back.Color"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Title.Back.Color");
				chNode.InnerText = "White";
				OptionNode.AppendChild(chNode);
			}
			// 記事：font名
			if(OptionNode["Edit.Font.Family"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Edit.Font.Family");
				chNode.InnerText = "MS UI Gothic";
				OptionNode.AppendChild(chNode);
			}
			// 記事：fontスタイル
			if(OptionNode["Edit.Font.Style"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Edit.Font.Style");
				chNode.InnerText = "Regular";
				OptionNode.AppendChild(chNode);
			}
			// 記事：fontサイズ
			if(OptionNode["Edit.Font.Size"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Edit.Font.Size");
				chNode.InnerText = "14";
				OptionNode.AppendChild(chNode);
			}
			// 記事：font色
			if(OptionNode["Edit.Font.Color"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Edit.Font.Color");
				chNode.InnerText = "Black";
				OptionNode.AppendChild(chNode);
			}
			// 記事：背景色
			if(OptionNode["Edit.Back.Color"] == null)
			{
				// XMLファイルにキーを作成しデフォルト値をセット
				chNode = ConfigXml.CreateElement("Edit.Back.Color");
				chNode.InnerText = "White";
				OptionNode.AppendChild(chNode);
			}

            // 上記のノード構成をドキュメントに追加
            ConfigXml.AppendChild(ConfigRoot);
		}

		/// <summary>
		/// コンフィグオプションの内容を反映
		/// </summary>
		private void SetOption()
		{
			// オプション内容の取得
			XmlNode OptionNode = ConfigRoot["Option"];
		}
	}
}
