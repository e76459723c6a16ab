/*
 * Builds a fixed About screen in which only the name label is filled at run time, from the running
 * assembly, after the designer layout; the single OK menu item closes the form.
 */
#region Using Directives
using System;
using System.Reflection;
using System.Windows.Forms;
#endregion

namespace LnkMgr
{
	/// <summary>
	/// Shows the program's name, its version and what it does. Opened modal from the main menu.
	/// </summary>
	public class FrmAbout : System.Windows.Forms.Form
	{
		#region Class Member Declarations
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDescription;
		#endregion

		#region FrmAbout()
		public FrmAbout()
		{
			InitializeComponent();

			// The label is filled from the executing assembly when the form is built, and this
			// must come after InitializeComponent, which creates lblName; the text is the name,
			// one space, then Version in its dotted form.
			AssemblyName an = Assembly.GetExecutingAssembly().GetName();
			lblName.Text = an.Name + " " + an.Version.ToString();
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
			this.mnOk = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnOk);
			// 
			// mnOk
			// 
			this.mnOk.Text = "&OK";
			this.mnOk.Click += new System.EventHandler(this.mnOk_Click);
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
			this.label1.Text = "About";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lblName.Location = new System.Drawing.Point(0, 30);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(240, 20);
			this.lblName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.lblDescription.Location = new System.Drawing.Point(4, 58);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(232, 60);
			this.lblDescription.Text = "Creates, moves, renames, deletes, backs up and restores the Start Menu shortcuts of the device.";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FrmAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FrmAbout";
			this.Text = "LnkMgr";
			this.ResumeLayout(false);

		}
		#endregion

		#region mnOk_Click(object sender, System.EventArgs e)
		private void mnOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
