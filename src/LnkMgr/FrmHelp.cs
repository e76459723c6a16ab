/*
 * Shows a fixed help text in a read-only, vertically scrolling box that is anchored to all four
 * sides, so it follows the form's size; Back only closes the form. The text describes the main
 * screen's rows, their categories and each menu item, so it has to change when those change.
 */
#region Using Directives
using System;
using System.Windows.Forms;
#endregion

namespace LnkMgr
{
	/// <summary>
	/// Tells how to use the main screen and each menu item. Opened modeless from the main menu.
	/// </summary>
	public class FrmHelp : System.Windows.Forms.Form
	{
		#region Class Member Declarations
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnBack;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtHelp;
		#endregion

		#region FrmHelp()
		public FrmHelp()
		{
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtHelp = new System.Windows.Forms.TextBox();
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
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(144)), ((System.Byte)(144)));
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 20);
			this.label1.Text = "Help";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtHelp
			// 
			this.txtHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtHelp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtHelp.Location = new System.Drawing.Point(0, 20);
			this.txtHelp.Multiline = true;
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.ReadOnly = true;
			this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHelp.Size = new System.Drawing.Size(240, 248);
			this.txtHelp.TabIndex = 0;
			this.txtHelp.Text = "Each row is a program or a shortcut: its file, its category and its name. " +
				"The category is the Start Menu folder that holds the shortcut; \"<none>\" means no shortcut, " +
				"\"P*\" stands for the Programs folder and \"\" for the Start Menu itself.\r\n\r\n" +
				"Choose a category to create a shortcut, another category to move it, \"<none>\" to delete it, " +
				"and type a new name to rename it. Up on the first row and Down on the last row scroll the list. " +
				"Edits are saved when the view moves and on Exit.\r\n\r\n" +
				"Reload: scans the device again.\r\n" +
				"Exit: asks to save unsaved rows, then closes.\r\n" +
				"About: the program's name and version.\r\n" +
				"Help: this text.\r\n" +
				"Import: restores the shortcuts of a backup (.lmb) file.\r\n" +
				"Export: backs the shortcuts up to a .lmb file.\r\n" +
				"Link Wizard: creates a shortcut in three steps: file, name and category.\r\n" +
				"Category Editor: creates, renames and deletes Start Menu folders.";
			// 
			// FrmHelp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.txtHelp);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FrmHelp";
			this.Text = "LnkMgr";
			this.ResumeLayout(false);

		}
		#endregion

		#region mnBack_Click(object sender, System.EventArgs e)
		private void mnBack_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
