/*
 * Holds one style option string of the form "Family,Style,Size,FColor,BColor," and lets the user
 * change it through a font dialog and a color dialog. The constructor splits the string to seed
 * both dialogs. ShowDialog shows the font dialog first, and shows the color dialog only after OK.
 * The properties then read the choices back in forms that the static converters turn back into
 * FontStyle and Color.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace AlriRex
{
	/// <summary>
	/// フォントと文字色・背景色の選択画面
	/// </summary>
	public class myFontDialog
	{
		private System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
		private System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();

		/// <summary>
		/// オプション欄の文字列 "Family,Style,Size,FColor,BColor," から初期値をセットします。
		/// </summary>
		public myFontDialog(string text)
		{
			string[] v = text.Split(',');
			// Fields are read by position: 0 is the family, 1 the style, 2 the size, 3 the text
			// color and 4 the back color.
			fontDialog.Font = new Font(v[0], Convert.ToSingle(v[2]), ConvertFontStyle(v[1]));
			fontDialog.ShowColor = true;			//文字色はフォント画面で選ぶ
			fontDialog.Color = ConvertColor(v[3]);
			colorDialog.Color = ConvertColor(v[4]);	//背景色は色の画面で選ぶ
		}

		/// <summary>
		/// フォント画面、続いて背景色の画面を表示します。
		/// </summary>
		public DialogResult ShowDialog()
		{
			if(fontDialog.ShowDialog() != DialogResult.OK){return DialogResult.Cancel;}
			return colorDialog.ShowDialog();
		}

		/// <summary>
		/// フォント名
		/// </summary>
		public string FFamily
		{
			get{return fontDialog.Font.FontFamily.Name;}
		}

		/// <summary>
		/// フォントスタイル（"Bold Italic" のようにカンマを含まない）
		/// </summary>
		public string FStyle
		{
			// Enum.ToString writes combined flags as "Bold, Italic"; dropping the comma gives
			// "Bold Italic", which ConvertFontStyle splits on spaces.
			get{return fontDialog.Font.Style.ToString().Replace(",", "");}
		}

		/// <summary>
		/// フォントサイズ
		/// </summary>
		public float FSize
		{
			get{return fontDialog.Font.Size;}
		}

		/// <summary>
		/// 文字色
		/// </summary>
		public Color FColor
		{
			get{return fontDialog.Color;}
		}

		/// <summary>
		/// 背景色
		/// </summary>
		public Color BColor
		{
			get{return colorDialog.Color;}
		}

		/// <summary>
		/// FStyleの文字列をFontStyleに変換します。
		/// </summary>
		public static FontStyle ConvertFontStyle(string style)
		{
			FontStyle fs = FontStyle.Regular;
			foreach(string s in style.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries))
			{
				fs |= (FontStyle)Enum.Parse(typeof(FontStyle), s);
			}
			return fs;
		}

		/// <summary>
		/// Color.Nameの文字列（色名か16進のARGB）をColorに変換します。
		/// </summary>
		public static Color ConvertColor(string name)
		{
			Color c = Color.FromName(name);
			if(c.IsKnownColor){return c;}
			// A name that is not a known color is read as hex ARGB; for example, "ff102030" gives
			// alpha 255, red 0x10, green 0x20 and blue 0x30.
			return Color.FromArgb(Int32.Parse(name, NumberStyles.HexNumber));
		}
	}
}
