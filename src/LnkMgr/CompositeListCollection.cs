#region Using Directives

using System;
using System.IO;
using System.Collections;

#endregion

namespace LnkMgr
{
	/// <summary>
	/// The list of Links that FrmMain shows: every shortcut, and every program that no shortcut
	/// targets, with Category "&lt;none&gt;". FrmLinkAlreadyExists writes its answers into
	/// Overwrite and PromptAllLinkAlreadyExists.
	/// </summary>
	public class CompositeListCollection
	{
		#region Class Member Declarations
		private ArrayList alItems = new ArrayList(256);
		private bool m_bOverwrite = false;
		private bool m_bPromptAllLinkAlreadyExists = true;
		#endregion

		#region Class Properties
		public Link this[int index]
		{
			get
			{
				return (Link)alItems[index];
			}
			set
			{
				alItems[index] = value;
			}
		}

		public int Count
		{
			get
			{
				return alItems.Count;
			}
		}

		/// <summary>
		/// The answer to the last "Link Already Exists" prompt: true replaces the shortcut.
		/// </summary>
		public bool Overwrite
		{
			get
			{
				return m_bOverwrite;
			}
			set
			{
				m_bOverwrite = value;
			}
		}

		/// <summary>
		/// False once an "...to All" answer was given, so Overwrite holds the answer for the rest.
		/// </summary>
		public bool PromptAllLinkAlreadyExists
		{
			get
			{
				return m_bPromptAllLinkAlreadyExists;
			}
			set
			{
				m_bPromptAllLinkAlreadyExists = value;
			}
		}
		#endregion

		#region Class Functions

		#region Create(ArrayList programs, ArrayList links)
		/// <summary>
		/// Programs that a shortcut already targets (ignoring case) are left out. The result is
		/// sorted by target path.
		/// </summary>
		public void Create(ArrayList programs, ArrayList links)
		{
			alItems.Clear();
			alItems.AddRange(links);
			foreach (Link program in programs)
			{
				if (indexOfTarget(links, program.TargetFilePath, false) == -1) alItems.Add(program);
			}
			alItems.Sort(new LinkComparer());
		}
		#endregion

		#region Clear()
		public void Clear()
		{
			alItems.Clear();
		}
		#endregion

		#region Add(Link link)
		public void Add(Link link)
		{
			alItems.Add(link);
		}
		#endregion

		#region ExportToFile(StreamWriter sw)
		/// <summary>
		/// Writes one line for each entry that has a shortcut.
		/// </summary>
		public void ExportToFile(StreamWriter sw)
		{
			foreach (Link link in alItems)
			{
				if (link.Category != "<none>") link.Export(sw);
			}
		}
		#endregion

		#region ImportFromFile(StreamReader sr)
		/// <summary>
		/// Creates each shortcut of the file. An existing one is replaced only when the prompt is
		/// answered Overwrite. The imported link takes the place of the entry of the same target
		/// that has no shortcut, or is added.
		/// </summary>
		public void ImportFromFile(StreamReader sr)
		{
			PromptAllLinkAlreadyExists = true;
			while (sr.Peek() > -1)
			{
				Link link = new Link("", "", "", "");
				if (!link.Import(sr)) continue;

				if (link.DoesFileLinkExist())
				{
					if (PromptAllLinkAlreadyExists)
					{
						FrmLinkAlreadyExists fe = new FrmLinkAlreadyExists(this, link);
						fe.ShowDialog();
					}
					if (!Overwrite) continue;
					link.DeleteFileLink();
				}
				link.CreateFileLink();

				int index = indexOfTarget(alItems, link.TargetFilePath, true);
				if (index == -1)
				{
					alItems.Add(link);
				}
				else
				{
					alItems[index] = link;
				}
			}
		}
		#endregion

		#region indexOfTarget(ArrayList links, string target, bool withoutShortcutOnly)
		private static int indexOfTarget(ArrayList links, string target, bool withoutShortcutOnly)
		{
			for (int i = 0; i < links.Count; i++)
			{
				Link link = (Link)links[i];
				if (withoutShortcutOnly && link.Category != "<none>") continue;
				if (string.Compare(link.TargetFilePath, target, true) == 0) return i;
			}
			return -1;
		}
		#endregion

		#endregion
	}
}
