#region Using Directives

using System;
using System.IO;
using System.Collections;

#endregion

namespace LnkMgr
{
	/// <summary>
	/// Helpers shared by the forms: the Start Menu's categories, and the parts of a shortcut file.
	/// A category is a folder relative to the Start Menu, with "P*" for the Programs folder.
	/// </summary>
	public static class Functions
	{
		#region GetMenuCategories(ArrayList categories)
		/// <summary>
		/// Adds "&lt;none&gt;" (no shortcut), "" (the Start Menu folder itself), then every folder
		/// under the Start Menu folder at any depth.
		/// </summary>
		public static void GetMenuCategories(ArrayList categories)
		{
			categories.Add("<none>");
			categories.Add("");
			addCategoriesRecursively(categories, Environment.GetFolderPath(Environment.SpecialFolder.StartMenu));
		}

		/// <summary>
		/// The full path is built from the folder names joined with "\", so ExtractCategory reads
		/// it the same way it reads a shortcut's folder.
		/// </summary>
		private static void addCategoriesRecursively(ArrayList categories, string folder)
		{
			DirectoryInfo di = new DirectoryInfo(folder + "\\");
			if (!di.Exists) return;

			foreach (DirectoryInfo subdi in di.GetDirectories())
			{
				string path = folder + "\\" + subdi.Name;
				categories.Add(ExtractCategory(path));
				addCategoriesRecursively(categories, path);
			}
		}
		#endregion

		#region ExtractCategory(string folder)
		/// <summary>
		/// The category of a folder's full path: its path relative to the Start Menu, with "P*"
		/// for the Programs folder name as Link and the Category Editor expand it. A folder outside
		/// the Start Menu gives "&lt;none&gt;", as in Link.Import.
		/// </summary>
		public static string ExtractCategory(string folder)
		{
			string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
			if (string.Compare(folder, startMenu, true) == 0) return "";
			if (!folder.StartsWith(startMenu + "\\", StringComparison.CurrentCultureIgnoreCase)) return "<none>";

			string category = folder.Substring(startMenu.Length + 1);
			string programsFolderName = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
			programsFolderName = programsFolderName.Substring(programsFolderName.LastIndexOf('\\') + 1);
			if (string.Compare(category, programsFolderName, true) == 0) return "P*";
			if (category.StartsWith(programsFolderName + "\\", StringComparison.CurrentCultureIgnoreCase))
			{
				return "P*" + category.Substring(programsFolderName.Length);
			}
			return category;
		}
		#endregion

		#region ExtractDisplayName(string fileName)
		/// <summary>
		/// "Solitaire.lnk" gives "Solitaire".
		/// </summary>
		public static string ExtractDisplayName(string fileName)
		{
			return Path.GetFileNameWithoutExtension(fileName);
		}
		#endregion

		#region ExtractTargetFilePathAndArguments(string shortcutFile, ref string destinationPath)
		/// <summary>
		/// Reads a shortcut of the form "23#"\Windows\solitare.exe" -x". destinationPath gets the
		/// text after '#'. Returns the target path, without quotes, and its arguments ("" when
		/// none). A quoted target ends at its closing quote, an unquoted one at the first space.
		/// </summary>
		public static string[] ExtractTargetFilePathAndArguments(string shortcutFile, ref string destinationPath)
		{
			StreamReader sr = new StreamReader(shortcutFile);
			string s = sr.ReadLine();
			sr.Close();
			if (s == null) s = "";

			destinationPath = s.Substring(s.IndexOf('#') + 1);

			string target = destinationPath.Trim();
			int end;
			if (target.StartsWith("\""))
			{
				target = target.Substring(1);
				end = target.IndexOf('"');
			}
			else
			{
				end = target.IndexOf(' ');
			}
			if (end == -1) return new string[] {target, ""};

			return new string[] {target.Substring(0, end), target.Substring(end + 1).Trim()};
		}
		#endregion
	}
}
