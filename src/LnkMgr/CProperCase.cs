#region Using Directives

using System;
using System.Text;

#endregion

namespace LnkMgr
{
	/// <summary>
	/// Proper case for names and folders: the first letter of each word is upper-cased.
	/// </summary>
	public class CProperCase
	{
		#region ProperSentence(string text)
		/// <summary>
		/// A word starts the text or follows any character that is not a letter or digit, such as
		/// a space or "\". Other characters stay as they are. "my games\solitaire" gives
		/// "My Games\Solitaire".
		/// </summary>
		public string ProperSentence(string text)
		{
			if (text == null) return "";

			StringBuilder sb = new StringBuilder(text);
			bool wordStart = true;
			for (int i = 0; i < sb.Length; i++)
			{
				if (wordStart) sb[i] = Char.ToUpper(sb[i]);
				wordStart = !Char.IsLetterOrDigit(sb[i]);
			}
			return sb.ToString();
		}
		#endregion
	}
}
