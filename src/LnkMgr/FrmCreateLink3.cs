#region Using Directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace LnkMgr
{
	/// <summary>
	/// Link Wizard, step 3: the shortcut's category, from the categories less "&lt;none&gt;"
	/// and "". After ShowDialog, Result holds the category on Finish, "" on Back, and "Cancel"
	/// on Cancel or when the window is closed any other way.
	/// </summary>
	public class FrmCreateLink3 : System.Windows.Forms.Form
	{
		#region Class Member Declarations
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnBack;
		private System.Windows.Forms.MenuItem mnCancel;
		private System.Windows.Forms.MenuItem mnFinish;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.ComboBox cbxCategory;
		public string Result = "Cancel";
		#endregion

		#region FrmCreateLink3(ArrayList categories)
		public FrmCreateLink3(ArrayList categories)
		{
			InitializeComponent();
			foreach (string s in categories)
			{
				if (s != "<none>" && s.Length > 0) cbxCategory.Items.Add(s);
			}
			if (cbxCategory.Items.Count > 0) cbxCategory.SelectedIndex = 0;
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
			this.mnCancel = new System.Windows.Forms.MenuItem();
			this.mnFinish = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.lblPrompt = new System.Windows.Forms.Label();
			this.cbxCategory = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnBack);
			this.mainMenu1.MenuItems.Add(this.mnCancel);
			this.mainMenu1.MenuItems.Add(this.mnFinish);
			// 
			// mnBack
			// 
			this.mnBack.Text = "&Back";
			this.mnBack.Click += new System.EventHandler(this.mnBack_Click);
			// 
			// mnCancel
			// 
			this.mnCancel.Text = "&Cancel";
			this.mnCancel.Click += new System.EventHandler(this.mnCancel_Click);
			// 
			// mnFinish
			// 
			this.mnFinish.Text = "&Finish";
			this.mnFinish.Click += new System.EventHandler(this.mnFinish_Click);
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
			this.label1.Text = "Link Wizard 3/3";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblPrompt
			// 
			this.lblPrompt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.lblPrompt.Location = new System.Drawing.Point(3, 28);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(234, 18);
			this.lblPrompt.Text = "The category of the shortcut:";
			// 
			// cbxCategory
			// 
			this.cbxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxCategory.Location = new System.Drawing.Point(3, 48);
			this.cbxCategory.Name = "cbxCategory";
			this.cbxCategory.Size = new System.Drawing.Size(234, 22);
			this.cbxCategory.TabIndex = 0;
			// 
			// FrmCreateLink3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.cbxCategory);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FrmCreateLink3";
			this.Text = "LnkMgr";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmCreateLink3_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		#region mnFinish_Click(object sender, System.EventArgs e)
		private void mnFinish_Click(object sender, System.EventArgs e)
		{
			// The box is a drop-down list, so Text is the selected item; when the box has no
			// items, Text is empty.
			Result = cbxCategory.Text;
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region mnBack_Click(object sender, System.EventArgs e)
		private void mnBack_Click(object sender, System.EventArgs e)
		{
			Result = "";
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region mnCancel_Click(object sender, System.EventArgs e)
		private void mnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region FrmCreateLink3_Closing(object sender, CancelEventArgs e)
		private void FrmCreateLink3_Closing(object sender, CancelEventArgs e)
		{
			// Only Finish and Back close with OK; Cancel and any other way of closing give "Cancel".
			if (this.DialogResult != DialogResult.OK) Result = "Cancel";
		}
		#endregion
	}
}
