/*
 * Asks for the target file of a new shortcut, either typed or picked with a file dialog, and hands
 * it back through the public Result field. Next stores the text box and sets DialogResult to OK,
 * which ends ShowDialog. Cancel and every other way of closing leave a result other than OK, and
 * the Closing handler then resets Result to "Cancel". The caller therefore only needs to read
 * Result after ShowDialog returns.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace LnkMgr
{
	/// <summary>
	/// Link Wizard, step 1: the file that the shortcut starts. After ShowDialog, Result holds the
	/// file on Next, and "Cancel" on Cancel or when the window is closed any other way.
	/// </summary>
	public class FrmCreateLink1 : System.Windows.Forms.Form
	{
		#region Class Member Declarations
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnCancel;
		private System.Windows.Forms.MenuItem mnNext;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.TextBox txtTarget;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		public string Result = "Cancel";
		#endregion

		#region FrmCreateLink1()
		public FrmCreateLink1()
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
			this.mnCancel = new System.Windows.Forms.MenuItem();
			this.mnNext = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.lblPrompt = new System.Windows.Forms.Label();
			this.txtTarget = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnCancel);
			this.mainMenu1.MenuItems.Add(this.mnNext);
			// 
			// mnCancel
			// 
			this.mnCancel.Text = "&Cancel";
			this.mnCancel.Click += new System.EventHandler(this.mnCancel_Click);
			// 
			// mnNext
			// 
			this.mnNext.Text = "&Next";
			this.mnNext.Click += new System.EventHandler(this.mnNext_Click);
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
			this.label1.Text = "Link Wizard 1/3";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblPrompt
			// 
			this.lblPrompt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.lblPrompt.Location = new System.Drawing.Point(3, 28);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(234, 18);
			this.lblPrompt.Text = "The file the shortcut starts:";
			// 
			// txtTarget
			// 
			this.txtTarget.Location = new System.Drawing.Point(3, 48);
			this.txtTarget.Name = "txtTarget";
			this.txtTarget.Size = new System.Drawing.Size(176, 21);
			this.txtTarget.TabIndex = 0;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnBrowse.Location = new System.Drawing.Point(182, 48);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(55, 20);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "&Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";
			// 
			// FrmCreateLink1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtTarget);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FrmCreateLink1";
			this.Text = "LnkMgr";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmCreateLink1_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		#region btnBrowse_Click(object sender, System.EventArgs e)
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// The picked path replaces the typed text only when the dialog returns OK; the
			// dialog's filter offers .exe files first, then all files.
			if (openFileDialog1.ShowDialog() == DialogResult.OK) txtTarget.Text = openFileDialog1.FileName;
		}
		#endregion

		#region mnNext_Click(object sender, System.EventArgs e)
		private void mnNext_Click(object sender, System.EventArgs e)
		{
			Result = txtTarget.Text;
			// Setting DialogResult on a modal form closes it; Closing then sees OK and keeps the
			// typed text, even when that text is empty.
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region mnCancel_Click(object sender, System.EventArgs e)
		private void mnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region FrmCreateLink1_Closing(object sender, CancelEventArgs e)
		private void FrmCreateLink1_Closing(object sender, CancelEventArgs e)
		{
			// Only Next closes with OK; Cancel and any other way of closing give "Cancel".
			if (this.DialogResult != DialogResult.OK) Result = "Cancel";
		}
		#endregion
	}
}
