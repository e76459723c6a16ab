/*
 * Lists Start Menu folders as categories and lets the user add, rename or delete those folders on
 * disk. On Load it fills the list box from Functions.GetMenuCategories. A category is a path
 * relative to the Start Menu folder, and a "P*" inside it stands for the last segment of the
 * Programs folder path. Load stores that segment in the static programsFolderName before any
 * handler reads it. Save, Delete and the directory helpers expand "P*" the same way and then work
 * under the Start Menu folder. Leaving the form through Back, or the form losing activation, calls
 * FrmMain.Init on the main form.
 */
#region Using Directives

using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

#endregion

namespace LnkMgr
{
	public class FrmCategoryEditor : System.Windows.Forms.Form
	{
		#region Class Member Declarations
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ListBox lbxCategories;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MenuItem mnBack;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.TextBox txtItem;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Main form passed in by the caller; it supplies ConvertStringToProperCase for renamed
		/// paths and has Init called when this form is left.
		/// </summary>
		private FrmMain m_fMainForm;
		/// <summary>
		/// Filled by Functions.GetMenuCategories on Load; the capacity of 16 only presizes the
		/// list.
		/// </summary>
		private System.Collections.ArrayList alCategories;
		/// <summary>
		/// Static, so it is shared by every instance; it stays empty until Load runs.
		/// </summary>
		private static string programsFolderName = "";
		#endregion

		#region FrmCategoryEditor()
		public FrmCategoryEditor(FrmMain f)
		{
			InitializeComponent();

			m_fMainForm = f;
			alCategories = new ArrayList(16);
		}
		#endregion

		#region Component Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnBack = new System.Windows.Forms.MenuItem();
			this.lbxCategories = new System.Windows.Forms.ListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.txtItem = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnBack);
			// 
			// mnBack
			// 
			this.mnBack.Text = "&Back";
			this.mnBack.Click += new System.EventHandler(this.mnBack_Click);
			// 
			// lbxCategories
			// 
			this.lbxCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbxCategories.Items.Add("1");
			this.lbxCategories.Items.Add("2");
			this.lbxCategories.Location = new System.Drawing.Point(0, 18);
			this.lbxCategories.Name = "lbxCategories";
			this.lbxCategories.Size = new System.Drawing.Size(240, 142);
			this.lbxCategories.TabIndex = 0;
			this.lbxCategories.SelectedIndexChanged += new System.EventHandler(this.lbxCategories_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.txtItem);
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Controls.Add(this.btnClear);
			this.panel1.Location = new System.Drawing.Point(0, 162);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 28);
			// 
			// btnDelete
			// 
			this.btnDelete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnDelete.Location = new System.Drawing.Point(149, 5);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(48, 20);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// txtItem
			// 
			this.txtItem.Location = new System.Drawing.Point(3, 4);
			this.txtItem.Name = "txtItem";
			this.txtItem.Size = new System.Drawing.Size(108, 21);
			this.txtItem.TabIndex = 2;
			// 
			// btnSave
			// 
			this.btnSave.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnSave.Location = new System.Drawing.Point(112, 5);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(36, 20);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClear
			// 
			this.btnClear.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnClear.Location = new System.Drawing.Point(198, 5);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(40, 20);
			this.btnClear.TabIndex = 0;
			this.btnClear.Text = "&Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(144)), ((System.Byte)(144)));
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 20);
			this.label1.Text = "Category Editor";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FrmCategoryEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lbxCategories);
			this.Menu = this.mainMenu1;
			this.Name = "FrmCategoryEditor";
			this.Text = "LnkMgr";
			this.Deactivate += new System.EventHandler(this.FrmCategoryEditor_Deactivate);
			this.Load += new System.EventHandler(this.FrmCategoryEditor_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region FrmCategoryEditor_Load(object sender, System.EventArgs e)
		private void FrmCategoryEditor_Load(object sender, System.EventArgs e)
		{
			programsFolderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
			// Keeps only the last path segment; for example, a Programs path ending in "\Programs"
			// yields "Programs".
			programsFolderName = programsFolderName.Substring(programsFolderName.LastIndexOf('\\') + 1);
			Functions.GetMenuCategories(alCategories);
			
			// Removes the designer's placeholder items "1" and "2" before the real categories are
			// added.
			lbxCategories.Items.Clear();
			
			if (alCategories.Count > 0)
			{
				foreach (string s in alCategories)
				{
					if (s != "<none>" && s.Length > 0) lbxCategories.Items.Add(s);
				}
			}
		}
		#endregion

		#region lbxCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		private void lbxCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 after Clear, Save or Delete reset it, and SelectedItem would
			// then be null.
			if (lbxCategories.SelectedIndex == -1) return;
			txtItem.Text = lbxCategories.SelectedItem.ToString();
		}
		#endregion
		#region btnSave_Click(object sender, System.EventArgs e)
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// With no selection, Save adds: the text goes to the top of the list and its folder is
			// created if missing. With a selection, the code below renames the selected folder
			// instead.
			if (lbxCategories.SelectedIndex == -1)
			{
				lbxCategories.Items.Insert(0,txtItem.Text);
				createDirectory(txtItem.Text);
				txtItem.Text = "";
				return;
			}

			if (txtItem.Text.Length == 0) return;

			string oldPath = lbxCategories.Items[lbxCategories.SelectedIndex].ToString();
			// An empty entry, or "P*" on its own (compared case-insensitively), is refused, so the
			// Programs folder itself is never renamed.
			if (oldPath.Length == 0 || string.Compare(oldPath,"P*",true) == 0) return;
			if (oldPath.IndexOf("P*") != -1)
			{
				// For example, "P*\Games" with programsFolderName "Programs" becomes
				// "Programs\Games", and the next line prefixes the Start Menu path.
				oldPath = oldPath.Replace("P*",programsFolderName);
			}
			oldPath = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu) + "\\" + oldPath;

			string newPath = txtItem.Text;
			if (newPath.IndexOf("P*") != -1)
			{
				newPath = newPath.Replace("P*",programsFolderName);
			}
			newPath = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu) + "\\" + newPath;
			// Proper case is applied to the full new path, but the list entry inserted below keeps
			// txtItem.Text as typed.
			newPath = m_fMainForm.ConvertStringToProperCase(newPath);
			
			DirectoryInfo di = new DirectoryInfo(oldPath);
			// MoveTo throws if the source is missing or the target already exists. Its message is
			// shown, and the list is changed only after it succeeds.
			try
			{
				di.MoveTo(newPath);
			}
			catch (IOException ioex)
			{
				MessageBox.Show(ioex.Message,"LnkMgr");
				return;
			}
			
			// The old entry is removed and the new text inserted at the top. Resetting the
			// selection to -1 puts Save back into add mode.
			lbxCategories.Items.RemoveAt(lbxCategories.SelectedIndex);
			lbxCategories.Items.Insert(0,txtItem.Text);
			lbxCategories.SelectedIndex = -1;
			
			txtItem.Text = "";
		}
		#endregion
		#region btnClear_Click(object sender, System.EventArgs e)
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			// With no selection, the next Save adds a folder instead of renaming one.
			lbxCategories.SelectedIndex = -1;
			txtItem.Text = "";
		}
		#endregion

		#region mnBack_Click(object sender, System.EventArgs e)
		private void mnBack_Click(object sender, System.EventArgs e)
		{
			// The wait cursor is shown while the main form's Init runs, and the default cursor is
			// restored before closing.
			Cursor.Current = Cursors.WaitCursor;

			m_fMainForm.Init();
			Cursor.Current = Cursors.Default;

			Close();
		}
		#endregion

		#region createDirectory(string path)
		/// <summary>
		/// Expands "P*", builds the path under the Start Menu folder and creates the directory only
		/// if it does not exist yet.
		/// </summary>
		private void createDirectory(string path)
		{
			if (path.IndexOf("P*") != -1)
			{
				path = path.Replace("P*",programsFolderName);
			}
			DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + path);
			if (di.Exists == false)
			{
				di.Create();
			}
		}
		#endregion
		#region doesDirectoryContainFolderOrFiles(string path)
		/// <summary>
		/// Returns true when the expanded folder holds at least one subfolder or file, and false
		/// when it is empty or missing. Delete uses this to refuse non-empty folders.
		/// </summary>
		private bool doesDirectoryContainFolderOrFiles(string path)
		{
			if (path.IndexOf("P*") != -1)
			{
				path = path.Replace("P*",programsFolderName);
			}
			DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + path);
			if (di == null) return false;
			if (di.Exists == false) return false;

			DirectoryInfo[] dirs = di.GetDirectories();
			FileInfo[] files = di.GetFiles();

			if (dirs.Length > 0 || files.Length > 0) return true;
			return false;
		}
		#endregion
		#region deleteDirectory(string path)
		/// <summary>
		/// Delete(true) is recursive. btnDelete_Click calls this only after finding the folder
		/// empty, and a missing folder is skipped.
		/// </summary>
		private void deleteDirectory(string path)
		{
			if (path.IndexOf("P*") != -1)
			{
				path = path.Replace("P*",programsFolderName);
			}
			DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + path);
			if (di.Exists == true)
			{
				di.Delete(true);
			}
		}
		#endregion

		#region btnDelete_Click(object sender, System.EventArgs e)
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, Delete only clears the text box.
			if (lbxCategories.SelectedIndex  == -1)
			{
				txtItem.Text = "";
				return;
			}

			string path = lbxCategories.Items[lbxCategories.SelectedIndex].ToString();
			// Same guard as in Save: the bare "P*" entry, which is the Programs folder, is never
			// deleted.
			if (path.Length == 0 || string.Compare(path,"P*",true) == 0) return;
			
			if (doesDirectoryContainFolderOrFiles(path) == true)
			{
				MessageBox.Show("Can not delete folder, it contains files or folders.","LnkMgr");
				return;
			}
			deleteDirectory(path);
			
			// The list entry is removed only after deleteDirectory returns, so an exception from
			// the file system leaves the list unchanged.
			lbxCategories.Items.RemoveAt(lbxCategories.SelectedIndex);
			lbxCategories.SelectedIndex = -1;
			
			txtItem.Text = "";
		}
		#endregion

		/// <summary>
		/// Init runs each time this form loses activation as well as on Back.
		/// </summary>
		private void FrmCategoryEditor_Deactivate(object sender, System.EventArgs e)
		{
			m_fMainForm.Init();
		}
	}
}
