/*
 * Link models one Start Menu shortcut: its target file, its category (a folder relative to the
 * Start Menu in which "P*" stands for the Programs folder's name), the folder holding the .lnk
 * file, and its display name. Creating, renaming and existence checks rebuild the folder from the
 * Start Menu path and the expanded category. Deleting uses LinkFilePath instead. Shortcuts are
 * written through coredll's SHCreateShortcut, and moves and deletes go through System.IO. Import
 * and Export read and write one comma-separated line holding folder, target and name. LinkComparer
 * sorts links on one chosen field through Link.CompareTo.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;
using System.Collections;

using System.Runtime.InteropServices;

#endregion

namespace LnkMgr
{
	public class Link : IComparable
	{

		#region Class Member Declarations

		private string m_sTargetFilePath = "";
		private string m_sTargetArguments = "";
		private string m_sCategory = "";
		private string m_sLinkFilePath = "";
		private string m_sLinkDisplayName = "";
		/// <summary>
		/// Set once per process, with a trailing backslash so that a category can be appended
		/// directly.
		/// </summary>
		private static string windowsStartMenu = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu) + "\\";
		private static string programsFolderName = "";

		#endregion	

		#region Class Constructor(s)
		public Link(string targetFile, string category, string linkPath, string linkDisplayName)
		{
			// Every constructor recomputes this static value from the Programs folder path. All
			// methods that read it are instance methods, so it is always set before they use it.
			programsFolderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
			programsFolderName = programsFolderName.Substring(programsFolderName.LastIndexOf('\\') + 1);
						
			// Resets every field through the setters. The LinkFilePath setter turns "" into "\",
			// so an empty link folder is stored and read back as a single backslash.
			Initialize();
			
			// Nulls become "" so that the Trim calls below cannot throw.
			if (targetFile == null) targetFile = "";
			if (category == null) category = "";
			if (linkPath == null) linkPath = "";
			if (linkDisplayName == null) linkDisplayName = "";

			TargetFilePath = targetFile.Trim();
			Category = category.Trim();
			LinkDisplayName = linkDisplayName.Trim();
			LinkFilePath = linkPath.Trim();
		}
		#endregion

		#region Class Properties
		public string TargetFilePath
		{
			get
			{
				if (m_sTargetFilePath == null) return "";
				// trim off " at start and end of file path
				return m_sTargetFilePath.Trim(new char[] {'"'}); 
			}
			set
			{
				m_sTargetFilePath = value;
			}
		}

		public string TargetArguments
		{
			get
			{
				if (m_sTargetArguments == null) return "";
				return m_sTargetArguments;
			}
			set
			{
				m_sTargetArguments = value;
			}
		}

		public string Category
		{
			get
			{
				if (m_sCategory == null) return "";
				return m_sCategory.Trim(new char[] {'"'});
			}
			set
			{
				m_sCategory = value;
			}
		}

		public string LinkFilePath
		{
			get
			{
				if (m_sLinkFilePath == null || m_sLinkFilePath.Length == 0) return "";
				
				if (!m_sLinkFilePath.EndsWith("\\",StringComparison.CurrentCultureIgnoreCase))
				{
					m_sLinkFilePath += "\\";
				}

				return m_sLinkFilePath.Trim(new char[] {'"'}); 
			}
			set
			{
				// Guarantees a trailing backslash. A null value throws here, which is why the
				// constructor replaces nulls first.
				if (!value.EndsWith("\\",StringComparison.CurrentCultureIgnoreCase))
				{
					value += "\\";
				}

				m_sLinkFilePath = value;
			}
		}

		public string LinkDisplayName
		{
			get 
			{
				if (m_sLinkDisplayName == null) return "";
				return m_sLinkDisplayName.Trim(new char[] {'"'}); 
			}
			set
			{
				m_sLinkDisplayName = value;
			}
		}
		#endregion

		#region Class Functions

		#region SHCreateShortcut dll import
		/// <summary>
		/// Windows CE shell call that writes a .lnk file at szShortcut pointing to szTarget.
		/// </summary>
		[DllImport("coredll.dll")]
		private static extern int SHCreateShortcut(StringBuilder szShortcut, StringBuilder szTarget);
		#endregion

		#region CompareTo(object obj)
		public int CompareTo(object obj)
		{
			// Any non-Link argument, null included, throws an ArgumentException.
			if (obj is Link)
			{
				Link l = (Link) obj;
				return TargetFilePath.CompareTo(l.TargetFilePath);
			}
			throw new ArgumentException("Object is not a Link.");
		}
		
		public int CompareTo(Link l2, LinkComparer.ComparisonType comparisonMethod)
		{
			// A null second link counts as equal. None and any unknown method fall through to
			// TargetFilePath ordering.
			if (l2 == null) return 0;
			switch(comparisonMethod)
			{
					case LinkComparer.ComparisonType.TargetFilePath:
						return TargetFilePath.CompareTo(l2.TargetFilePath);
						
					case LinkComparer.ComparisonType.Category:
						return Category.CompareTo(l2.Category);
						
					case LinkComparer.ComparisonType.LinkFilePath:
						return LinkFilePath.CompareTo(l2.LinkFilePath);
						
					case LinkComparer.ComparisonType.LinkDisplayName:
						return LinkDisplayName.CompareTo(l2.LinkDisplayName);

					default:
						return TargetFilePath.CompareTo(l2.TargetFilePath);
			}
		}
		#endregion

		#region Copy()
		public Link Copy()
		{
			// Shallow copy; all fields are strings, which are immutable, so the copy's fields
			// change independently.
			return (Link) this.MemberwiseClone();
		}
		#endregion

		#region CreateFileLink()
		public void CreateFileLink()
		{
			CreateFileLink(this, false);
		}
		#endregion
		#region CreateFileLink(bool overrideWarnings)
		public void CreateFileLink(bool overrideWarnings)
		{
			CreateFileLink(this, overrideWarnings);
		}
		#endregion
		#region CreateFileLink(Link copyFromLink, bool overrideWarnings)
		public void CreateFileLink(Link copyFromLink, bool overrideWarnings)
		{
			if (copyFromLink == null) return;
			
			// Copies the fields from the source link. When the source is this link, as in both
			// overloads above, the setters are simply reapplied to its own values.
			Category = copyFromLink.Category;
			TargetFilePath = copyFromLink.TargetFilePath;
			LinkDisplayName = copyFromLink.LinkDisplayName;
			LinkFilePath = copyFromLink.LinkFilePath;

			// For example, Category "P*\Games" becomes the Start Menu path plus "Programs\Games\".
			string path = windowsStartMenu + Category;
			if (path.IndexOf("P*") > -1)
			{
				path = path.Replace("P*",programsFolderName);
			}
			
			if (!path.EndsWith("\\",StringComparison.CurrentCultureIgnoreCase))
			{
				path += "\\";
			}
			
			if (Directory.Exists(path) == false)
			{
				Directory.CreateDirectory(path);
			}
		
			// LinkFilePath is overwritten with the computed folder, whatever the source held.
			LinkFilePath = path;
			StringBuilder szShortCutPath = new StringBuilder(path + LinkDisplayName + ".lnk");
			// The target is wrapped in quotes. The TargetFilePath getter strips quotes, so they
			// are never doubled.
			StringBuilder szTarget = new StringBuilder("\"" + copyFromLink.TargetFilePath + "\"");
		
			SHCreateShortcut(szShortCutPath, szTarget);
		}
		#endregion
		
		#region RenameMoveFileLink(string category, string newName)
		public void RenameMoveFileLink(string category, string newName)
		{
			// The old location comes from the current Category and the new one from the category
			// argument; both get "P*" expanded.
			string path = windowsStartMenu + Category;
			if (path.IndexOf("P*") > -1)
			{
				path = path.Replace("P*",programsFolderName);
			}
			
			if (!path.EndsWith("\\",StringComparison.CurrentCultureIgnoreCase))
			{
				path += "\\";
			}

			string newPath = windowsStartMenu + category;
			if (newPath.IndexOf("P*") > -1)
			{
				newPath = newPath.Replace("P*",programsFolderName);
			}

			DirectoryInfo di = new DirectoryInfo(newPath);
			if (di.Exists == false)
			{
				di.Create();
			}
			
			if (!newPath.EndsWith("\\",StringComparison.CurrentCultureIgnoreCase))
			{
				newPath += "\\";
			}
			
			// If a .lnk with the new name already exists, nothing moves and the fields stay
			// unchanged. File.Move throws if the old .lnk is missing.
			if (System.IO.File.Exists(newPath + newName + ".lnk") == false)
			{
				System.IO.File.Move(path + LinkDisplayName + ".lnk", newPath + newName + ".lnk");
				LinkFilePath = newPath;
				Category = category;
				LinkDisplayName = newName;
			}
		}
		#endregion

		#region DoesFileLinkExist()
		public bool DoesFileLinkExist()
		{
			// The folder is built from Category, not from LinkFilePath.
			string path  = windowsStartMenu + Category;
			if (path.IndexOf("P*") > -1)
			{
				path = path.Replace("P*",programsFolderName);
			}
			
			if (!path.EndsWith("\\",StringComparison.CurrentCultureIgnoreCase))
			{
				path += "\\";
			}
			FileInfo fi = new FileInfo(path + LinkDisplayName + ".lnk");
			return fi.Exists;
		}
		#endregion
		#region DeleteFileLink()
		public void DeleteFileLink()
		{
			// override read only warning
			string file = LinkFilePath + LinkDisplayName + ".lnk";
			if (File.Exists(file))
			{
				try
				{
					FileInfo fi = new FileInfo(file);
					// The read-only bit is cleared first so that File.Delete can remove the file.
					if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						fi.Attributes = fi.Attributes & ~FileAttributes.ReadOnly;
					}
					File.Delete(file);
				}
				catch(UnauthorizedAccessException uaex)
				{
					// Only access errors are swallowed; any other exception from the attribute
					// change or the delete reaches the caller.
					uaex.ToString();
				}
			}
		}
		#endregion

		#region Import(StreamReader sr)
		public bool Import(StreamReader sr)
		{
			// Precondition: the stream must not be at its end, because ReadLine then returns null
			// and Split throws.
			string s = sr.ReadLine();
			
			string[] values = s.Split(new char[] {','});
			// A line needs exactly three fields, so a comma inside a path or name makes the line
			// be rejected.
			if (values.Length != 3) return false;

			string category = values[0];
			// The Programs test comes before the Start Menu test. For example, "<Programs>\Games\"
			// becomes "P*\Games\".
			if (category.StartsWith((System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs) + "\\"),StringComparison.CurrentCultureIgnoreCase))
			{
				category = "P*" + category.Substring(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs).Length);
			}
			else if (category.StartsWith(windowsStartMenu,StringComparison.CurrentCultureIgnoreCase))
			{
				// A folder such as the Start Menu path plus "Tools\" becomes "Tools\".
				category = category.Replace(windowsStartMenu,"");
			}
			else
			{
				category = "<none>";  // people may move programs, make it easier to select from menu items
			}
			
			TargetFilePath = values[1];
			Category = category;
			// LinkFilePath keeps the full folder from the file, while Category holds the relative
			// form computed above.
			LinkFilePath = values[0];
			LinkDisplayName = values[2];
			
			return true;
		}
		#endregion

		#region Export(StreamWriter sw)
		public void Export(StreamWriter sw)
		{
			// Fields are written in the same order Import reads them: folder (ending in a
			// backslash), target and name.
			string s = LinkFilePath + "," + TargetFilePath + "," + LinkDisplayName;
			sw.WriteLine(s);
		}
		#endregion

		#region Initialize()
		public void Initialize()
		{
			InitializeFile();
			InitializeLink();
		}
		#endregion
		#region InitializeFile()
		public void InitializeFile()
		{
			TargetFilePath = "";
			TargetArguments = "";
		}
		#endregion
		#region InitializeLink()
		public void InitializeLink()
		{
			Category = "";
			LinkDisplayName = "";
			LinkFilePath = "";
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// IComparer that orders links by the field chosen in ComparisonMethod, for use with ArrayList
	/// sorting.
	/// </summary>
	public class LinkComparer : IComparer
	{
		#region Property: ComparisonMethod
		private LinkComparer.ComparisonType _comparisonType;
		public LinkComparer.ComparisonType ComparisonMethod
		{
			get
			{
				return _comparisonType;
			}
			set
			{
				_comparisonType = value;
			}
		}
		#endregion

		#region Compare(object x, object y)
		public int Compare(object x, object y)
		{
			// A null on either side counts as equal instead of sorting first.
			if (x == null) return 0;
			if (y == null) return 0;

			Link l1 = null;
			if (x is Link)
			{
				l1 = x as Link;
			}
            else
			{
				throw new ArgumentException("Object is not of type Link."); 
			}

			Link l2 = null;
			if (y is Link)
			{
				l2 = y as Link;
			}
			else
			{
				throw new ArgumentException("Object is not of type Link."); 
			}
            return l1.CompareTo(l2,_comparisonType);
		}
		#endregion

		/// <summary>
		/// None selects no field of its own; Link.CompareTo handles it in its default branch, which
		/// orders by TargetFilePath.
		/// </summary>
		public enum ComparisonType
		{
			None,
			TargetFilePath,
			Category,
			LinkFilePath,
			LinkDisplayName
		}
	}
}
