/*
 * Asks whether an existing .lnk file should be overwritten and records the answer on the
 * CompositeListCollection passed in. The constructor stores that collection and the link. Load
 * builds the question from the link's folder and display name. No and Overwrite set only
 * Overwrite. The two "to All" buttons also set PromptAllLinkAlreadyExists to false. Every button
 * closes the form with DialogResult No or Yes.
 */
#region Using Directives
using System;
using System.Windows.Forms;
#endregion

namespace LnkMgr
{
	public class FrmLinkAlreadyExists : System.Windows.Forms.Form
	{
		#region Class Member Declarations
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnOverwrite;
		private System.Windows.Forms.Button btnNoToAll;
		private System.Windows.Forms.Button btnOverwriteAll;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The link whose .lnk file already exists; it is read only to build the message.
		/// </summary>
		private Link m_lReferenced;
		/// <summary>
		/// Shared collection whose Overwrite and PromptAllLinkAlreadyExists flags the buttons set.
		/// </summary>
		private CompositeListCollection m_cl;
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
			this.btnNo = new System.Windows.Forms.Button();
			this.btnOverwrite = new System.Windows.Forms.Button();
			this.btnNoToAll = new System.Windows.Forms.Button();
			this.btnOverwriteAll = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnNo
			// 
			this.btnNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnNo.Location = new System.Drawing.Point(25, 97);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(95, 20);
			this.btnNo.TabIndex = 0;
			this.btnNo.Text = "&No";
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
			// 
			// btnOverwrite
			// 
			this.btnOverwrite.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnOverwrite.Location = new System.Drawing.Point(126, 97);
			this.btnOverwrite.Name = "btnOverwrite";
			this.btnOverwrite.Size = new System.Drawing.Size(95, 20);
			this.btnOverwrite.TabIndex = 1;
			this.btnOverwrite.Text = "&Overwrite";
			this.btnOverwrite.Click += new System.EventHandler(this.btnOverwrite_Click);
			// 
			// btnNoToAll
			// 
			this.btnNoToAll.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnNoToAll.Location = new System.Drawing.Point(25, 123);
			this.btnNoToAll.Name = "btnNoToAll";
			this.btnNoToAll.Size = new System.Drawing.Size(95, 20);
			this.btnNoToAll.TabIndex = 2;
			this.btnNoToAll.Text = "No &to All";
			this.btnNoToAll.Click += new System.EventHandler(this.btnNoToAll_Click);
			// 
			// btnOverwriteAll
			// 
			this.btnOverwriteAll.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btnOverwriteAll.Location = new System.Drawing.Point(126, 123);
			this.btnOverwriteAll.Name = "btnOverwriteAll";
			this.btnOverwriteAll.Size = new System.Drawing.Size(95, 20);
			this.btnOverwriteAll.TabIndex = 3;
			this.btnOverwriteAll.Text = "O&verwrite All";
			this.btnOverwriteAll.Click += new System.EventHandler(this.btnOverwriteAll_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.Color.White;
			this.lblMessage.Location = new System.Drawing.Point(0, 20);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(240, 74);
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
			this.label1.Text = "Link Already Exists";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FrmLinkAlreadyExists
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnOverwriteAll);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnNoToAll);
			this.Controls.Add(this.btnOverwrite);
			this.Controls.Add(this.btnNo);
			this.Menu = this.mainMenu1;
			this.Name = "FrmLinkAlreadyExists";
			this.Text = "LnkMgr";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FrmLinkAlreadyExists_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region FrmLinkAlreadyExists(CompositeListCollection cl, Link l)
		public FrmLinkAlreadyExists(CompositeListCollection cl, Link l) 
		{
			InitializeComponent();
			m_lReferenced = l;
			m_cl = cl;
		}
		#endregion

		#region FrmLinkAlreadyExists_Load(object sender, System.EventArgs e)
		private void FrmLinkAlreadyExists_Load(object sender, System.EventArgs e)
		{
			// LinkFilePath always ends in a backslash, so this gives a full file name such as
			// folder + "Solitaire" + ".lnk".
			lblMessage.Text = "Overwrite " + m_lReferenced.LinkFilePath + m_lReferenced.LinkDisplayName + ".lnk ?";
			// The normal cursor is shown while the user decides, and each button sets the wait
			// cursor again before closing.
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region btnNo_Click(object sender, System.EventArgs e)
		private void btnNo_Click(object sender, System.EventArgs e)
		{
			m_cl.Overwrite = false;
			Cursor.Current = Cursors.WaitCursor;
			// DialogResult is set before Close so that a ShowDialog caller receives No.
			this.DialogResult = DialogResult.No;
			Close();
		}
		#endregion
		#region btnNoToAll_Click(object sender, System.EventArgs e)
		private void btnNoToAll_Click(object sender, System.EventArgs e)
		{
			m_cl.Overwrite = false;
			// Besides Overwrite, this clears PromptAllLinkAlreadyExists; the single No and
			// Overwrite buttons leave that flag unchanged.
			m_cl.PromptAllLinkAlreadyExists = false;
			Cursor.Current = Cursors.WaitCursor;
			this.DialogResult = DialogResult.No;
			Close();
		}
		#endregion
		#region btnOverwrite_Click(object sender, System.EventArgs e)
		private void btnOverwrite_Click(object sender, System.EventArgs e)
		{
			m_cl.Overwrite = true;
			Cursor.Current = Cursors.WaitCursor;
			this.DialogResult = DialogResult.Yes;
			Close();
		}
		#endregion
		#region btnOverwriteAll_Click(object sender, System.EventArgs e)
		private void btnOverwriteAll_Click(object sender, System.EventArgs e)
		{
			m_cl.Overwrite = true;
			m_cl.PromptAllLinkAlreadyExists = false;
			this.DialogResult = DialogResult.Yes;
			Cursor.Current = Cursors.WaitCursor;
			Close();
		}

		#endregion
	}
}
