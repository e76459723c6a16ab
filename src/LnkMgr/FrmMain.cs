/*
 * Lists the executables and Start Menu shortcuts found on the device in a six-row grid, and lets
 * the user change each shortcut's category folder and display name. Init scans the file system
 * from the root into two lists and merges them into clComposite. It then shows six items starting
 * at lastPosition: row r's path, category and name boxes stand for composite index lastPosition +
 * r. Moving the view by scroll bar or arrow key first writes the current rows back through
 * makeChangesToSystem, which creates, deletes, renames or moves shortcut files, and only then
 * loads the new rows. Exit asks before writing. The menu adds reload, import and export of the
 * composite, a three-step wizard that creates a new shortcut, and other dialogs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;
using Microsoft.WindowsCE.Forms;

namespace LnkMgr
{
	/// <summary>
	/// Summary description for FrmMain.
	/// </summary>
    public class FrmMain : System.Windows.Forms.Form
    {
        #region Private Variables

        /// <summary>
        /// Number of visible rows, one for each of the six sets of row controls.
        /// </summary>
        const int editingRows = 6;

        /// <summary>
        /// Category names filled by Functions.GetMenuCategories in Init. Each of the six combo
        /// boxes gets a copy of its items, and the list is passed to the link wizard's category
        /// step.
        /// </summary>
        private ArrayList alCategories;
        /// <summary>
        /// Links built during the scan from .lnk files under the Start Menu. With alPrograms it
        /// feeds clComposite.Create; the rows read them only through the composite.
        /// </summary>
        private ArrayList alLinks;
        private ArrayList alPrograms;
        /// <summary>
        /// The sequence the rows page through. Row r (0 to 5) shows clComposite[lastPosition + r],
        /// and edits are written back to that same index. The wizard adds new links to it, and
        /// import and export go through it.
        /// </summary>
        CompositeListCollection clComposite;
        /// <summary>
        /// Composite index of the item in the first row. saveCurrentViewedItems is called with it
        /// before the view moves, so it must equal the offset the rows were last loaded from, or
        /// edits land on the wrong items.
        /// </summary>
        int lastPosition;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pMainOutput;
        private System.Windows.Forms.Label lbPager;
        private System.Windows.Forms.TextBox txtName6;
        private System.Windows.Forms.TextBox txtName5;
        private System.Windows.Forms.TextBox txtName4;
        private System.Windows.Forms.TextBox txtName3;
        private System.Windows.Forms.TextBox txtName2;
        private System.Windows.Forms.TextBox txtName1;
        private System.Windows.Forms.ComboBox cbxCat6;
        private System.Windows.Forms.ComboBox cbxCat5;
        private System.Windows.Forms.ComboBox cbxCat4;
        private System.Windows.Forms.ComboBox cbxCat3;
        private System.Windows.Forms.ComboBox cbxCat2;
        private System.Windows.Forms.ComboBox cbxCat1;
        private System.Windows.Forms.Panel pApplication;
        private System.Windows.Forms.TextBox txtPath6;
        private System.Windows.Forms.TextBox txtPath5;
        private System.Windows.Forms.TextBox txtPath4;
        private System.Windows.Forms.TextBox txtPath3;
        private System.Windows.Forms.TextBox txtPath2;
        private System.Windows.Forms.TextBox txtPath1;
        private System.Windows.Forms.VScrollBar vsbMain;
        private System.Windows.Forms.Panel pName;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnReload;
        private System.Windows.Forms.MenuItem mnExit;
        private System.Windows.Forms.MenuItem mnAbout;
        private System.Windows.Forms.MenuItem mnExport;
        private System.Windows.Forms.MenuItem mnImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label lblFocusedText;
        private System.Windows.Forms.MenuItem mnMenu;
        private System.Windows.Forms.MenuItem mnCategoryEditor;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem mnHelp;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Panel pCategory;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pMainApplicationView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MenuItem mnLinkWizard;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.ComponentModel.Container components = null;
        #endregion

		/// <summary>
		/// The ArrayList capacities are only starting sizes; the lists grow past them. The lists
		/// exist before Load, where Init fills them.
		/// </summary>
		public FrmMain()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            alPrograms = new ArrayList(256);
            alLinks = new ArrayList(32);
            alCategories = new ArrayList(16);
            clComposite = new CompositeListCollection();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Lays out three 74-pixel columns: read-only paths at x=0, category combo boxes at x=76
        /// and names at x=152. Each column has a header and six rows at y=19, 41, 63, 85, 107 and
        /// 129. The pager and the focused-text label sit below at y=149, with the scroll bar at
        /// x=229. The combo boxes are DropDownList, so only listed categories can be chosen. It
        /// also wires every row control's KeyDown, the combo boxes' SelectedIndexChanged and the
        /// menu items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.label1 = new System.Windows.Forms.Label();
            this.pName = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtName6 = new System.Windows.Forms.TextBox();
            this.txtName5 = new System.Windows.Forms.TextBox();
            this.txtName4 = new System.Windows.Forms.TextBox();
            this.txtName3 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.txtName2 = new System.Windows.Forms.TextBox();
            this.cbxCat5 = new System.Windows.Forms.ComboBox();
            this.cbxCat6 = new System.Windows.Forms.ComboBox();
            this.cbxCat1 = new System.Windows.Forms.ComboBox();
            this.cbxCat2 = new System.Windows.Forms.ComboBox();
            this.cbxCat3 = new System.Windows.Forms.ComboBox();
            this.cbxCat4 = new System.Windows.Forms.ComboBox();
            this.pApplication = new System.Windows.Forms.Panel();
            this.txtPath6 = new System.Windows.Forms.TextBox();
            this.txtPath1 = new System.Windows.Forms.TextBox();
            this.txtPath2 = new System.Windows.Forms.TextBox();
            this.txtPath5 = new System.Windows.Forms.TextBox();
            this.txtPath3 = new System.Windows.Forms.TextBox();
            this.txtPath4 = new System.Windows.Forms.TextBox();
            this.pMainOutput = new System.Windows.Forms.Panel();
            this.lbPager = new System.Windows.Forms.Label();
            this.lblFocusedText = new System.Windows.Forms.Label();
            this.vsbMain = new System.Windows.Forms.VScrollBar();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnReload = new System.Windows.Forms.MenuItem();
            this.mnMenu = new System.Windows.Forms.MenuItem();
            this.mnExit = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnAbout = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnHelp = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnImport = new System.Windows.Forms.MenuItem();
            this.mnExport = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnLinkWizard = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnCategoryEditor = new System.Windows.Forms.MenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pCategory = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pMainApplicationView = new System.Windows.Forms.Panel();
            this.pName.SuspendLayout();
            this.pApplication.SuspendLayout();
            this.pMainOutput.SuspendLayout();
            this.pCategory.SuspendLayout();
            this.pMainApplicationView.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(144)), ((System.Byte)(144)));
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 16);
            this.label1.Text = "Application";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pName
            // 
            this.pName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.pName.Controls.Add(this.label2);
            this.pName.Controls.Add(this.txtName6);
            this.pName.Controls.Add(this.txtName5);
            this.pName.Controls.Add(this.txtName4);
            this.pName.Controls.Add(this.txtName3);
            this.pName.Controls.Add(this.txtName1);
            this.pName.Controls.Add(this.txtName2);
            this.pName.Location = new System.Drawing.Point(152, 0);
            this.pName.Name = "pName";
            this.pName.Size = new System.Drawing.Size(74, 152);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(144)), ((System.Byte)(144)));
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 16);
            this.label2.Text = "Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtName6
            // 
            this.txtName6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtName6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtName6.Location = new System.Drawing.Point(0, 129);
            this.txtName6.Name = "txtName6";
            this.txtName6.Size = new System.Drawing.Size(74, 19);
            this.txtName6.TabIndex = 17;
            this.txtName6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName6_KeyDown);
            // 
            // txtName5
            // 
            this.txtName5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtName5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtName5.Location = new System.Drawing.Point(0, 107);
            this.txtName5.Name = "txtName5";
            this.txtName5.Size = new System.Drawing.Size(74, 19);
            this.txtName5.TabIndex = 16;
            this.txtName5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName5_KeyDown);
            // 
            // txtName4
            // 
            this.txtName4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtName4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtName4.Location = new System.Drawing.Point(0, 85);
            this.txtName4.Name = "txtName4";
            this.txtName4.Size = new System.Drawing.Size(74, 19);
            this.txtName4.TabIndex = 15;
            this.txtName4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName4_KeyDown);
            // 
            // txtName3
            // 
            this.txtName3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtName3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtName3.Location = new System.Drawing.Point(0, 63);
            this.txtName3.Name = "txtName3";
            this.txtName3.Size = new System.Drawing.Size(74, 19);
            this.txtName3.TabIndex = 14;
            this.txtName3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName3_KeyDown);
            // 
            // txtName1
            // 
            this.txtName1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtName1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtName1.Location = new System.Drawing.Point(0, 19);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(74, 19);
            this.txtName1.TabIndex = 12;
            this.txtName1.Text = "txtName1";
            this.txtName1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName1_KeyDown);
            // 
            // txtName2
            // 
            this.txtName2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtName2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtName2.Location = new System.Drawing.Point(0, 41);
            this.txtName2.Name = "txtName2";
            this.txtName2.Size = new System.Drawing.Size(74, 19);
            this.txtName2.TabIndex = 13;
            this.txtName2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName2_KeyDown);
            // 
            // cbxCat5
            // 
            this.cbxCat5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxCat5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCat5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbxCat5.Location = new System.Drawing.Point(0, 107);
            this.cbxCat5.Name = "cbxCat5";
            this.cbxCat5.Size = new System.Drawing.Size(74, 20);
            this.cbxCat5.TabIndex = 5;
            this.cbxCat5.SelectedIndexChanged += new System.EventHandler(this.cbxCat5_SelectedIndexChanged);
            this.cbxCat5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCat5_KeyDown);
            // 
            // cbxCat6
            // 
            this.cbxCat6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxCat6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCat6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbxCat6.Location = new System.Drawing.Point(0, 129);
            this.cbxCat6.Name = "cbxCat6";
            this.cbxCat6.Size = new System.Drawing.Size(74, 20);
            this.cbxCat6.TabIndex = 6;
            this.cbxCat6.SelectedIndexChanged += new System.EventHandler(this.cbxCat6_SelectedIndexChanged);
            this.cbxCat6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCat6_KeyDown);
            // 
            // cbxCat1
            // 
            this.cbxCat1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxCat1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCat1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbxCat1.Location = new System.Drawing.Point(0, 19);
            this.cbxCat1.Name = "cbxCat1";
            this.cbxCat1.Size = new System.Drawing.Size(74, 20);
            this.cbxCat1.TabIndex = 1;
            this.cbxCat1.SelectedIndexChanged += new System.EventHandler(this.cbxCat1_SelectedIndexChanged);
            this.cbxCat1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCat1_KeyDown);
            // 
            // cbxCat2
            // 
            this.cbxCat2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxCat2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCat2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbxCat2.Location = new System.Drawing.Point(0, 41);
            this.cbxCat2.Name = "cbxCat2";
            this.cbxCat2.Size = new System.Drawing.Size(74, 20);
            this.cbxCat2.TabIndex = 2;
            this.cbxCat2.SelectedIndexChanged += new System.EventHandler(this.cbxCat2_SelectedIndexChanged);
            this.cbxCat2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCat2_KeyDown);
            // 
            // cbxCat3
            // 
            this.cbxCat3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxCat3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCat3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbxCat3.Location = new System.Drawing.Point(0, 63);
            this.cbxCat3.Name = "cbxCat3";
            this.cbxCat3.Size = new System.Drawing.Size(74, 20);
            this.cbxCat3.TabIndex = 3;
            this.cbxCat3.SelectedIndexChanged += new System.EventHandler(this.cbxCat3_SelectedIndexChanged);
            this.cbxCat3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCat3_KeyDown);
            // 
            // cbxCat4
            // 
            this.cbxCat4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxCat4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCat4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbxCat4.Location = new System.Drawing.Point(0, 85);
            this.cbxCat4.Name = "cbxCat4";
            this.cbxCat4.Size = new System.Drawing.Size(74, 20);
            this.cbxCat4.TabIndex = 4;
            this.cbxCat4.SelectedIndexChanged += new System.EventHandler(this.cbxCat4_SelectedIndexChanged);
            this.cbxCat4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCat4_KeyDown);
            // 
            // pApplication
            // 
            this.pApplication.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.pApplication.Controls.Add(this.label1);
            this.pApplication.Controls.Add(this.txtPath6);
            this.pApplication.Controls.Add(this.txtPath1);
            this.pApplication.Controls.Add(this.txtPath2);
            this.pApplication.Controls.Add(this.txtPath5);
            this.pApplication.Controls.Add(this.txtPath3);
            this.pApplication.Controls.Add(this.txtPath4);
            this.pApplication.Location = new System.Drawing.Point(0, 0);
            this.pApplication.Name = "pApplication";
            this.pApplication.Size = new System.Drawing.Size(74, 152);
            // 
            // txtPath6
            // 
            this.txtPath6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtPath6.Location = new System.Drawing.Point(0, 129);
            this.txtPath6.Name = "txtPath6";
            this.txtPath6.ReadOnly = true;
            this.txtPath6.Size = new System.Drawing.Size(74, 19);
            this.txtPath6.TabIndex = 9;
            this.txtPath6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath6_KeyDown);
            // 
            // txtPath1
            // 
            this.txtPath1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtPath1.Location = new System.Drawing.Point(0, 19);
            this.txtPath1.Name = "txtPath1";
            this.txtPath1.ReadOnly = true;
            this.txtPath1.Size = new System.Drawing.Size(74, 19);
            this.txtPath1.TabIndex = 4;
            this.txtPath1.Text = "txtPath1";
            this.txtPath1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath1_KeyDown);
            // 
            // txtPath2
            // 
            this.txtPath2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtPath2.Location = new System.Drawing.Point(0, 41);
            this.txtPath2.Name = "txtPath2";
            this.txtPath2.ReadOnly = true;
            this.txtPath2.Size = new System.Drawing.Size(74, 19);
            this.txtPath2.TabIndex = 5;
            this.txtPath2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath2_KeyDown);
            // 
            // txtPath5
            // 
            this.txtPath5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtPath5.Location = new System.Drawing.Point(0, 107);
            this.txtPath5.Name = "txtPath5";
            this.txtPath5.ReadOnly = true;
            this.txtPath5.Size = new System.Drawing.Size(74, 19);
            this.txtPath5.TabIndex = 8;
            this.txtPath5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath5_KeyDown);
            // 
            // txtPath3
            // 
            this.txtPath3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtPath3.Location = new System.Drawing.Point(0, 63);
            this.txtPath3.Name = "txtPath3";
            this.txtPath3.ReadOnly = true;
            this.txtPath3.Size = new System.Drawing.Size(74, 19);
            this.txtPath3.TabIndex = 6;
            this.txtPath3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath3_KeyDown);
            // 
            // txtPath4
            // 
            this.txtPath4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtPath4.Location = new System.Drawing.Point(0, 85);
            this.txtPath4.Name = "txtPath4";
            this.txtPath4.ReadOnly = true;
            this.txtPath4.Size = new System.Drawing.Size(74, 19);
            this.txtPath4.TabIndex = 7;
            this.txtPath4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath4_KeyDown);
            // 
            // pMainOutput
            // 
            this.pMainOutput.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.pMainOutput.Controls.Add(this.lbPager);
            this.pMainOutput.Controls.Add(this.lblFocusedText);
            this.pMainOutput.Location = new System.Drawing.Point(0, 149);
            this.pMainOutput.Name = "pMainOutput";
            this.pMainOutput.Size = new System.Drawing.Size(239, 48);
            // 
            // lbPager
            // 
            this.lbPager.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.lbPager.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbPager.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbPager.Location = new System.Drawing.Point(166, 0);
            this.lbPager.Name = "lbPager";
            this.lbPager.Size = new System.Drawing.Size(73, 48);
            this.lbPager.Text = "0-6 of 10";
            this.lbPager.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFocusedText
            // 
            this.lblFocusedText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.lblFocusedText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFocusedText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblFocusedText.Location = new System.Drawing.Point(0, 0);
            this.lblFocusedText.Name = "lblFocusedText";
            this.lblFocusedText.Size = new System.Drawing.Size(150, 48);
            // 
            // vsbMain
            // 
            this.vsbMain.Location = new System.Drawing.Point(229, 20);
            this.vsbMain.Name = "vsbMain";
            this.vsbMain.Size = new System.Drawing.Size(10, 128);
            this.vsbMain.TabIndex = 1;
            this.vsbMain.ValueChanged += new System.EventHandler(this.vsbMain_ValueChanged);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnReload);
            this.mainMenu1.MenuItems.Add(this.mnMenu);
            // 
            // mnReload
            // 
            this.mnReload.Text = "Reload";
            this.mnReload.Click += new System.EventHandler(this.mnReload_Click);
            // 
            // mnMenu
            // 
            this.mnMenu.MenuItems.Add(this.mnExit);
            this.mnMenu.MenuItems.Add(this.menuItem5);
            this.mnMenu.MenuItems.Add(this.mnAbout);
            this.mnMenu.MenuItems.Add(this.menuItem6);
            this.mnMenu.MenuItems.Add(this.mnHelp);
            this.mnMenu.MenuItems.Add(this.menuItem1);
            this.mnMenu.MenuItems.Add(this.mnImport);
            this.mnMenu.MenuItems.Add(this.mnExport);
            this.mnMenu.MenuItems.Add(this.menuItem2);
            this.mnMenu.MenuItems.Add(this.mnLinkWizard);
            this.mnMenu.MenuItems.Add(this.menuItem3);
            this.mnMenu.MenuItems.Add(this.mnCategoryEditor);
            this.mnMenu.Text = "Menu";
            // 
            // mnExit
            // 
            this.mnExit.Text = "E&xit";
            this.mnExit.Click += new System.EventHandler(this.mnExit_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // mnAbout
            // 
            this.mnAbout.Text = "&About...";
            this.mnAbout.Click += new System.EventHandler(this.mnAbout_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "-";
            // 
            // mnHelp
            // 
            this.mnHelp.Text = "&Help...";
            this.mnHelp.Click += new System.EventHandler(this.mnHelp_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mnImport
            // 
            this.mnImport.Text = "&Import...";
            this.mnImport.Click += new System.EventHandler(this.mnImport_Click);
            // 
            // mnExport
            // 
            this.mnExport.Text = "&Export...";
            this.mnExport.Click += new System.EventHandler(this.mnExport_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // mnLinkWizard
            // 
            this.mnLinkWizard.Text = "Link &Wizard...";
            this.mnLinkWizard.Click += new System.EventHandler(this.mnLinkWizard_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // mnCategoryEditor
            // 
            this.mnCategoryEditor.Text = "&Category Editor...";
            this.mnCategoryEditor.Click += new System.EventHandler(this.mnCategoryEditor_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "backup.lmb";
            this.openFileDialog1.Filter = "LnkMgr Backup Files (*.lmb)|*.lmb|All files (*.*)|*.*";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "backup.lmb";
            this.saveFileDialog1.Filter = "LnkMgr Backup Files (*.lmb)|*.lmb|All files (*.*)|*.*";
            // 
            // pCategory
            // 
            this.pCategory.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.pCategory.Controls.Add(this.label3);
            this.pCategory.Controls.Add(this.cbxCat1);
            this.pCategory.Controls.Add(this.cbxCat2);
            this.pCategory.Controls.Add(this.cbxCat3);
            this.pCategory.Controls.Add(this.cbxCat4);
            this.pCategory.Controls.Add(this.cbxCat5);
            this.pCategory.Controls.Add(this.cbxCat6);
            this.pCategory.Location = new System.Drawing.Point(76, 0);
            this.pCategory.Name = "pCategory";
            this.pCategory.Size = new System.Drawing.Size(74, 152);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(144)), ((System.Byte)(144)));
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 16);
            this.label3.Text = "Category";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pMainApplicationView
            // 
            this.pMainApplicationView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.pMainApplicationView.Controls.Add(this.pApplication);
            this.pMainApplicationView.Controls.Add(this.pCategory);
            this.pMainApplicationView.Controls.Add(this.pName);
            this.pMainApplicationView.Location = new System.Drawing.Point(0, 0);
            this.pMainApplicationView.Name = "pMainApplicationView";
            this.pMainApplicationView.Size = new System.Drawing.Size(228, 154);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223)));
            this.ClientSize = new System.Drawing.Size(239, 200);
            this.Controls.Add(this.pMainOutput);
            this.Controls.Add(this.pMainApplicationView);
            this.Controls.Add(this.vsbMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "FrmMain";
            this.Text = "LnkMgr";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.pName.ResumeLayout(false);
            this.pApplication.ResumeLayout(false);
            this.pMainOutput.ResumeLayout(false);
            this.pCategory.ResumeLayout(false);
            this.pMainApplicationView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region MAIN
        /// <summary>
        /// Init runs under a wait cursor because it scans the whole file system. Focus and text
        /// handlers are attached only afterwards, so the texts Init loads do not reach
        /// lblFocusedText.
        /// </summary>
        private void FrmMain_Load(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Init();
            Cursor.Current = Cursors.Default;
            addFocusEvents();
        }

        /// <summary>
        /// Walks the form's own controls. Only leaf controls, those with no children, are
        /// subscribed; containers are descended into instead. At this top level both GotFocus and
        /// TextChanged go to control_Focus, while nested leaves get control_TextChanged; the two
        /// handlers have the same effect.
        /// </summary>
        private void addFocusEvents()
        {
            if (this.Controls.Count > 0)
            {
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl.Controls.Count > 0)
                    {
                        addFocusEventsRecursively(ctrl);
                    }
                    else
                    {
                        ctrl.GotFocus += new EventHandler(control_Focus);
                        ctrl.TextChanged += new EventHandler(control_Focus);
                    }
                }
            }
        }

        /// <summary>
        /// Same walk for one container, to any depth. Every leaf inside is subscribed, including
        /// the row text boxes, combo boxes and labels, so typing in a row or loading new rows
        /// updates lblFocusedText.
        /// </summary>
        private void addFocusEventsRecursively(Control controlCollection)
        {
            if (controlCollection.Controls.Count > 0)
            {
                foreach (Control ctrl in controlCollection.Controls)
                {
                    if (ctrl.Controls.Count > 0)
                    {
                        addFocusEventsRecursively(ctrl);
                    }
                    else
                    {
                        ctrl.GotFocus += new EventHandler(control_Focus);
                        ctrl.TextChanged += new EventHandler(control_TextChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the sender's text into the 150-pixel label under the grid, where a path or name
        /// wider than its 74-pixel box can be read.
        /// </summary>
        private void control_Focus(object sender, System.EventArgs e)
        {
            Control c = (Control)sender;
            lblFocusedText.Text = c.Text;
        }
        /// <summary>
        /// Runs on TextChanged of nested leaf controls, so the label follows text as it is typed or
        /// loaded into a row.
        /// </summary>
        private void control_TextChanged(object sender, System.EventArgs e)
        {
            Control c = (Control)sender;
            lblFocusedText.Text = c.Text;
        }

        /// <summary>
        /// Only the rows currently shown, at lastPosition, are checked. Yes saves them, No drops
        /// them, and Cancel returns with the form still open. The lists and the composite are
        /// emptied before Close.
        /// </summary>
        private void exit()
        {
            if (needToSaveCurrentViewedItems(this.lastPosition))
            {
                DialogResult result = MessageBox.Show("You have unsaved links, Would you like to save first?", "Save?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    this.saveCurrentViewedItems(this.lastPosition);
                }
            }

            clComposite.Clear();
            alCategories.Clear();
            alPrograms.Clear();
            alLinks.Clear();

            this.Close();
        }


        /// <summary>
        /// Order matters here. Categories are read before the combo boxes are filled, and the scan
        /// runs before the composite is built. showHideItems runs before loadCurrentViewedItems
        /// because loading skips the rows it disables. The rows are loaded before the scroll bar is
        /// reset, so the save that the reset fires finds them unchanged and Init writes no row.
        /// </summary>
        public void Init()
        {
            alPrograms.Clear();
            alLinks.Clear();
            clComposite.Clear();
            alCategories.Clear();
            this.lastPosition = 0;

            Functions.GetMenuCategories(alCategories);

            this.scanForProgramsLinksBegin();
            clComposite.Create(alPrograms, alLinks);
            
            this.showHideItems(0);
            loadCategories(cbxCat1);
            loadCategories(cbxCat2);
            loadCategories(cbxCat3);
            loadCategories(cbxCat4);
            loadCategories(cbxCat5);
            loadCategories(cbxCat6);
            this.loadCurrentViewedItems(0);
            this.initializeScrollBar();
            vsbMain.Value = 0;
        }

        /// <summary>
        /// Replaces a combo box's items with the category names in alCategories order; with no
        /// categories the box is left empty. The foreach casts each item to String, so the list
        /// must hold strings only.
        /// </summary>
        private void loadCategories(System.Windows.Forms.ComboBox cbx)
        {
            cbx.Items.Clear();
            if (alCategories.Count > 0)
            {
                foreach (String str in alCategories)
                {
                    cbx.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// scan root for .exe and .lnk files
        /// </summary>
        private void scanForProgramsLinksBegin()
        {
            // "\" is the root of the device file system, so the scan covers every directory under
            // it except the ones skipped below.
            DirectoryInfo di = new DirectoryInfo(@"\");
            scanForProgramsLinksRecursively(di);
        }

        /// <summary>
        /// The scan is depth-first: all subdirectories are scanned before this directory's own
        /// files. Entries from deeper folders therefore enter the lists ahead of the files in their
        /// parent.
        /// </summary>
        private void scanForProgramsLinksRecursively(DirectoryInfo di)
        {
            if (di == null) return;
            if (!di.Exists) return;

            // skip Bluetooth stuff (hard/perhaps impossible to get access to those \Program Files\Bluetooth\*.exe files)
            if (di.FullName.IndexOf("Bluetooth", StringComparison.CurrentCultureIgnoreCase) > -1) return;


            // An IOException while listing subdirectories returns at once, so this directory's own
            // .exe and .lnk files are not scanned either. Any other exception is shown with the
            // directory path and rethrown. Because each recursive call runs inside its parent's
            // try, each ancestor level shows its own message before rethrowing, until the
            // exception leaves Init.
            try
            {
                string[] subdirs = Directory.GetDirectories(di.FullName);
                if (subdirs.Length > 0)
                {
                    foreach (string f in subdirs)
                    {
                        DirectoryInfo subdi = new DirectoryInfo(f);
                        scanForProgramsLinksRecursively(subdi);
                    }
                }
            }
            catch (System.IO.IOException)
            {
                return;
            }
            catch (Exception _e)
            {
                MessageBox.Show("di:" + di.FullName + "\r\n" + _e, "LnkMgr Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                throw;
            }
            

            // In this second try, an IOException quietly ends the scan of this directory's files;
            // entries already added stay in the lists.
            try
            {
                string[] files = null;
                files = System.IO.Directory.GetFiles(di.FullName, "*.exe");
                if (files.Length > 0)
                {
                    foreach (string f in files)
                    {
                        Link link = new Link(System.IO.Path.Combine(di.FullName, f), "<none>", "", "");
                        alPrograms.Add(link);
                    }
                }

                files = System.IO.Directory.GetFiles(di.FullName, "*.lnk");
                if (files.Length > 0)
                {
                    foreach (string f in files)
                    {
                        // Only shortcuts under the Start Menu folder are kept, compared without
                        // regard to case. The appended backslash stops a sibling folder whose name
                        // merely begins with the Start Menu folder's name from matching.
                        if (f.StartsWith(System.Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu) + "\\", StringComparison.CurrentCultureIgnoreCase))
                        {
                            StreamReader sr = new StreamReader(f);
                            try
                            {
                                sr.ReadLine(); // throw away first line... it throws the following error: "Cannot find the specified file or directory" after seeing \Windows\Start Menu\Subfolder\ProgramName.lnk
                            }
                            finally
                            {
                                sr.Close();
                            }
                            FileInfo fi = new FileInfo(f);

                            // The category comes from the shortcut's folder and the display name
                            // from its file name. Of the strings ExtractTargetFilePathAndArguments
                            // returns, only dest[0] is kept, as the target path.
                            string category = Functions.ExtractCategory(fi.Directory.ToString());
                            string nm = Functions.ExtractDisplayName(fi.Name);
                            string destinationPath = "";
                            string[] dest = Functions.ExtractTargetFilePathAndArguments(f, ref destinationPath);
                            Link link = new Link(dest[0], category, fi.Directory.ToString(), nm);
                            alLinks.Add(link);
                        }
                    }
                }
            }
            catch (System.IO.IOException)
            {
                // do nothing
            }
            catch (Exception _e)
            {
                MessageBox.Show("di:" + di.FullName + "\r\n" + _e, "LnkMgr Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                throw;
            }
        }

        /// <summary>
        /// Row r is loaded from index scrollBarOffset + r. showHideItems for the same offset must
        /// run first, because a row whose path box is disabled is cleared instead of loaded.
        /// </summary>
        private void loadCurrentViewedItems(int scrollBarOffset)
        {
            loadLinkIntoTextBox(txtPath1, cbxCat1, txtName1, scrollBarOffset);
            loadLinkIntoTextBox(txtPath2, cbxCat2, txtName2, scrollBarOffset + 1);
            loadLinkIntoTextBox(txtPath3, cbxCat3, txtName3, scrollBarOffset + 2);
            loadLinkIntoTextBox(txtPath4, cbxCat4, txtName4, scrollBarOffset + 3);
            loadLinkIntoTextBox(txtPath5, cbxCat5, txtName5, scrollBarOffset + 4);
            loadLinkIntoTextBox(txtPath6, cbxCat6, txtName6, scrollBarOffset + 5);
        }

        /// <summary>
        /// Copies a link's target, category and name into one enabled row. An offset greater than
        /// Count leaves the row as it was.
        /// </summary>
        private void loadLinkIntoTextBox(TextBox textBoxPath, ComboBox comboBoxCategory, TextBox textBoxName, int offset)
        {
            if (textBoxPath.Enabled)
            {
                if (offset > clComposite.Count) return;
                Link link;
                link = clComposite[offset];

                textBoxPath.Text = link.TargetFilePath;
                // Clearing the index first drops the category of the item this row showed before,
                // so it is not left selected if setting the new one selects nothing.
                comboBoxCategory.SelectedIndex = -1;
                try
                {
                    comboBoxCategory.SelectedItem = link.Category;
                }
                catch
                {
                    comboBoxCategory.SelectedItem = "<none>";
                }
                textBoxName.Text = link.LinkDisplayName;

                // The box then shows the folder plus the file name cut at its first period. For
                // "\Windows\calc.exe" the pieces are "", "Windows" and "calc.exe"; the text
                // becomes "\Windows\" and then "\Windows\calc". A path with no backslash stays as
                // loaded.
                if (textBoxPath.Text.Length > 0)
                {
                    System.String[] pieces;
                    System.String lastpiece;

                    pieces = textBoxPath.Text.Split('\\');
                    if (pieces.Length > 1)
                    {
                        try
                        {
                            lastpiece = pieces[pieces.Length - 1];
                            textBoxPath.Text = textBoxPath.Text.Substring(0, textBoxPath.Text.Length - lastpiece.Length);
                            int lastPieceFirstPeriodLocation = lastpiece.IndexOf('.');
                            // When the file name has no period, or starts with one, the text is
                            // emptied and Select below is called with -1. If any step here throws,
                            // a catch puts the full target path back and returns.
                            if (lastPieceFirstPeriodLocation > 0)
                            {
                                textBoxPath.Text += lastpiece.Substring(0, lastPieceFirstPeriodLocation);
                            }
                            else
                            {
                                textBoxPath.Text = "";
                            }
                            // Selecting from the last character and scrolling to the caret brings
                            // the end of the path, the file name, into view in the narrow box.
                            textBoxPath.Select(textBoxPath.Text.Length - 1, textBoxPath.Text.Length - 1);
                            textBoxPath.ScrollToCaret();
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            textBoxPath.Text = link.TargetFilePath;
                            return;
                        }
                        catch (ArgumentNullException)
                        {
                            textBoxPath.Text = link.TargetFilePath;
                            return;
                        }
                        catch (ArgumentException)
                        {
                            textBoxPath.Text = link.TargetFilePath;
                            return;
                        }
                    }
                }
            }
            else
            {
                // A disabled row lies past the end of the composite, so all three of its boxes are
                // blanked.
                textBoxName.Text = "";
                comboBoxCategory.SelectedItem = "";
                textBoxPath.Text = "";
            }
        }

        /// <summary>
        /// Shared by saving and by the link wizard, so names from the grid and from the wizard get
        /// the same casing. The rule itself is CProperCase.ProperSentence.
        /// </summary>
        public string ConvertStringToProperCase(string text)
        {
            CProperCase pc = new CProperCase();
            return pc.ProperSentence(text);
        }

        /// <summary>
        /// For each enabled row, the name box is proper-cased in place so the grid shows the name
        /// as saved. The row's category and name then go to composite index scrollBarOffset + row.
        /// The category is passed as the combo box's SelectedItem, which is null when nothing is
        /// selected.
        /// </summary>
        private void saveCurrentViewedItems(int scrollBarOffset)
        {
            if (txtPath1.Enabled)
            {
                txtName1.Text = ConvertStringToProperCase(txtName1.Text);
                makeChangesToSystem(cbxCat1.SelectedItem, txtName1.Text, scrollBarOffset);
            }
            if (txtPath2.Enabled)
            {
                txtName2.Text = ConvertStringToProperCase(txtName2.Text);
                makeChangesToSystem(cbxCat2.SelectedItem, txtName2.Text, scrollBarOffset + 1);
            }
            if (txtPath3.Enabled)
            {
                txtName3.Text = ConvertStringToProperCase(txtName3.Text);
                makeChangesToSystem(cbxCat3.SelectedItem, txtName3.Text, scrollBarOffset + 2);
            }
            if (txtPath4.Enabled)
            {
                txtName4.Text = ConvertStringToProperCase(txtName4.Text);
                makeChangesToSystem(cbxCat4.SelectedItem, txtName4.Text, scrollBarOffset + 3);
            }
            if (txtPath5.Enabled)
            {
                txtName5.Text = ConvertStringToProperCase(txtName5.Text);
                makeChangesToSystem(cbxCat5.SelectedItem, txtName5.Text, scrollBarOffset + 4);
            }
            if (txtPath6.Enabled)
            {
                txtName6.Text = ConvertStringToProperCase(txtName6.Text);
                makeChangesToSystem(cbxCat6.SelectedItem, txtName6.Text, scrollBarOffset + 5);
            }
        }

        /// <summary>
        /// Checks every enabled row rather than stopping at the first change, using each combo
        /// box's Text. Names are compared as typed, without the proper-casing that
        /// saveCurrentViewedItems applies.
        /// </summary>
        private bool needToSaveCurrentViewedItems(int scrollBarOffset)
        {
            bool rval = false;
            if (txtPath1.Enabled && isThereChangesNeededToBeMade(cbxCat1.Text, txtName1.Text, scrollBarOffset))
            {
                rval = true;
            }
            if (txtPath2.Enabled && isThereChangesNeededToBeMade(cbxCat2.Text, txtName2.Text, scrollBarOffset + 1))
            {
                rval = true;
            }
            if (txtPath3.Enabled && isThereChangesNeededToBeMade(cbxCat3.Text, txtName3.Text, scrollBarOffset + 2))
            {
                rval = true;
            }
            if (txtPath4.Enabled && isThereChangesNeededToBeMade(cbxCat4.Text, txtName4.Text, scrollBarOffset + 3))
            {
                rval = true;
            }
            if (txtPath5.Enabled && isThereChangesNeededToBeMade(cbxCat5.Text, txtName5.Text, scrollBarOffset + 4))
            {
                rval = true;
            }
            if (txtPath6.Enabled && isThereChangesNeededToBeMade(cbxCat6.Text, txtName6.Text, scrollBarOffset + 5))
            {
                rval = true;
            }
            return rval;
        }

        /// <summary>
        /// Shows and enables all six rows, then hides rows from the bottom when the page runs past
        /// the end. For a hidden row only the path box's Enabled flag is cleared; the load, save
        /// and check methods test that flag to decide whether a row is live.
        /// </summary>
        private void showHideItems(int offset)
        {
            this.txtPath1.Show();
            this.txtPath1.Enabled = true;
            this.txtPath2.Show();
            this.txtPath2.Enabled = true;
            this.txtPath3.Show();
            this.txtPath3.Enabled = true;
            this.txtPath4.Show();
            this.txtPath4.Enabled = true;
            this.txtPath5.Show();
            this.txtPath5.Enabled = true;
            this.txtPath6.Show();
            this.txtPath6.Enabled = true;

            this.cbxCat1.Show();
            this.cbxCat2.Show();
            this.cbxCat3.Show();
            this.cbxCat4.Show();
            this.cbxCat5.Show();
            this.cbxCat6.Show();

            this.txtName1.Show();
            this.txtName2.Show();
            this.txtName3.Show();
            this.txtName4.Show();
            this.txtName5.Show();
            this.txtName6.Show();

            int numToHide, lastItem;
            // Example: 10 items at offset 7 give numToHide = 7 + 6 - 10 = 3, so rows 4 to 6 are
            // hidden and the pager reads "7-10 of 10". With no items, all six rows are hidden and
            // it reads "0-0 of 0".
            if (offset + editingRows > clComposite.Count)
            {
                numToHide = offset + editingRows - clComposite.Count;
                lastItem = clComposite.Count;
                lbPager.Text = offset + "-" + lastItem + " of " + clComposite.Count;
                if (numToHide >= 1)
                {
                    this.txtPath6.Hide();
                    this.txtPath6.Enabled = false;
                    this.cbxCat6.Hide();
                    this.txtName6.Hide();
                }
                if (numToHide >= 2)
                {
                    this.txtPath5.Hide();
                    this.txtPath5.Enabled = false;
                    this.cbxCat5.Hide();
                    this.txtName5.Hide();
                }
                if (numToHide >= 3)
                {
                    this.txtPath4.Hide();
                    this.txtPath4.Enabled = false;
                    this.cbxCat4.Hide();
                    this.txtName4.Hide();
                }
                if (numToHide >= 4)
                {
                    this.txtPath3.Hide();
                    this.txtPath3.Enabled = false;
                    this.cbxCat3.Hide();
                    this.txtName3.Hide();
                }
                if (numToHide >= 5)
                {
                    this.txtPath2.Hide();
                    this.txtPath2.Enabled = false;
                    this.cbxCat2.Hide();
                    this.txtName2.Hide();
                }
                if (numToHide >= 6)
                {
                    this.txtPath1.Hide();
                    this.txtPath1.Enabled = false;
                    this.cbxCat1.Hide();
                    this.txtName1.Hide();
                }
            }
            else
            {
                // The first number is the zero-based offset and the second the end of the page, so
                // a full first page of 20 items reads "0-6 of 20".
                lastItem = offset + editingRows;
                lbPager.Text = offset + "-" + lastItem + " of " + clComposite.Count;
            }
        }

        /// <summary>
        /// Throws a plain Exception when index is negative or above Count, or when the item's
        /// ToString differs from path. A null path is compared as "".
        /// </summary>
        private void checkExePath(string path, int index)
        {
            if (path == null) path = "";
            if (index < 0 || index > clComposite.Count)
            {
                throw new Exception("Error: Array Index out of bounds");
            }
            if (clComposite[index].ToString() != path)
            {
                throw new Exception("Error: Path in List doesn't match path in textbox");
            }
        }

        /// <summary>
        /// Splits a path at its last backslash, keeping the backslash with the folder:
        /// "\Windows\calc" gives "\Windows\" and "calc". A string with no backslash is all name. A
        /// null file leaves both refs as they were.
        /// </summary>
        private static void extractFileParts(string file, ref string filePath, ref string fileName)
        {
            if (file == null) return;

            if (file.LastIndexOf("\\") == -1)
            {
                filePath = "";
                fileName = file;
            }
            else
            {
                String[] pieces;
                pieces = file.Split('\\');
                fileName = pieces[pieces.Length - 1];
                filePath = file.Substring(0, file.Length - fileName.Length);
            }
        }

        /// <summary>
        /// Applies one row's edits to the file system and the composite. A null item becomes
        /// category "" and a null name becomes "". A failing indexer is rethrown as the same
        /// out-of-bounds Exception as the range check.
        /// </summary>
        private void makeChangesToSystem(object item, string name, int index)
        {
            String category = "";
            Link link = null;
            if (item == null)
            {
                category = "";
            }
            else
            {
                category = item.ToString();
            }
            if (name == null) name = "";
            if (clComposite == null || index < 0 || index > clComposite.Count)
            {
                throw new Exception("Error: Array Index out of bounds");
            }
            else
            {
                try
                {
                    link = clComposite[index];
                }
                catch (Exception)
                {
                    throw new Exception("Error: Array Index out of bounds");
                }
            }

            if (category != link.Category)
            {
                if (category == "<none>" && link.Category == "<none>")
                {//no path, no name
                    return;
                }
                else if (category != "<none>" && link.Category == "<none>")
                {//no path, but link
                    // The replacement keeps the old target and link path; only category and name
                    // change. The shortcut file is created before the composite slot is replaced.
                    Link newLink = new Link(link.TargetFilePath, category, link.LinkFilePath, name);
                    newLink.CreateFileLink();
                    clComposite[index] = newLink;
                    return;
                }
                else if (category == "<none>" && link.Category != "<none>")
                {//path, but no link
                    // The same Link object is kept with its target and name, so choosing a
                    // category again later creates a fresh shortcut from it.
                    link.DeleteFileLink();
                    link.Category = "<none>";
                    clComposite[index] = link;
                    return;
                }
                else if (category != link.Category)
                {
                    link.RenameMoveFileLink(category, name);
                    return;
                }
            }
            else
            {
                // With the category unchanged, only a different display name leads to a rename; an
                // identical row changes nothing.
                if (link.LinkDisplayName != name)
                {
                    link.RenameMoveFileLink(category, name);
                    return;
                }
            }
        }

        /// <summary>
        /// Follows the same branches as makeChangesToSystem. Given the same category and name, it
        /// returns true wherever that method would write, without touching any file.
        /// </summary>
        private bool isThereChangesNeededToBeMade(string category, string name, int index)
        {
            if (category == null) category = "";
            if (name == null) name = "";
            if (index < 0 || index > clComposite.Count)
            {
                throw new Exception("Error: Array Index out of bounds");
            }
            Link link = clComposite[index];

            if (category != link.Category)
            {
                if (category == "<none>" && link.Category == "<none>")
                {//no path, no name
                    return false;
                }
                else if (category != "<none>" && link.Category == "<none>")
                {//no path, but link
                    return true;
                }
                else if (category == "<none>" && link.Category != "<none>")
                {//path, but no link
                    return true;
                }
                else if (category != link.Category)
                {
                    return true;
                }
            }
            else
            {
                if (link.LinkDisplayName != name)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region COMBOBOX CATEGORIES
        /// <summary>
        /// The six handlers differ only in which row's controls they pass on.
        /// </summary>
        private void cbxCat1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            categoryComboBoxChanged(cbxCat1, txtPath1, txtName1);
        }

        private void cbxCat2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            categoryComboBoxChanged(cbxCat2, txtPath2, txtName2);
        }

        private void cbxCat3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            categoryComboBoxChanged(cbxCat3, txtPath3, txtName3);
        }

        private void cbxCat4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            categoryComboBoxChanged(cbxCat4, txtPath4, txtName4);
        }

        private void cbxCat5_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            categoryComboBoxChanged(cbxCat5, txtPath5, txtName5);
        }

        private void cbxCat6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            categoryComboBoxChanged(cbxCat6, txtPath6, txtName6);
        }

        private void categoryComboBoxChanged(ComboBox cb, TextBox tbLink, TextBox tbName)
        {
            if (cb.SelectedItem == null) return;

            if (cb.Text.Length != 0 && cb.Text != "<none>")
            {
                if (tbName.Text.Length == 0)
                {
                    string fp = "";
                    string fn = "";
                    extractFileParts(tbLink.Text, ref fp, ref fn);
                    tbName.Text = fn;
                }
            }
        }
        #endregion

        #region MENU
        /// <summary>
        /// Init reloads everything without saving or asking, so edits still in the rows are
        /// dropped.
        /// </summary>
        private void mnReload_Click(object sender, System.EventArgs e)
        {
            Init();
        }


        /// <summary>
        /// Shown modally; the menu waits until it closes.
        /// </summary>
        private void mnAbout_Click(object sender, System.EventArgs e)
        {
            FrmAbout about = new FrmAbout();
            about.ShowDialog();
        }

        private void mnExit_Click(object sender, System.EventArgs e)
        {
            exit();
        }

        /// <summary>
        /// Only Cancel in the file dialog stops the export. An existing file is deleted only on
        /// Yes; No or Cancel leave it and return. Any failure, including in the delete, is shown in
        /// a message box, and the cursor is reset in finally whatever the outcome.
        /// </summary>
        private void mnExport_Click(object sender, System.EventArgs e)
        {
            DialogResult result = this.saveFileDialog1.ShowDialog();

            if (result == DialogResult.Cancel) return;

            try
            {
                if (File.Exists(saveFileDialog1.FileName))
                {
                    result = MessageBox.Show("Would you like to overwrite the existing file?", "Overwrite File?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Cancel || result == DialogResult.No)
                    {
                        return;
                    }
                    else
                    {
                        File.Delete(saveFileDialog1.FileName);
                    }
                }
                
                Cursor.Current = Cursors.WaitCursor;
                // The writer is closed in finally so the file is released even when ExportToFile
                // throws; the exception still reaches the outer catch.
                StreamWriter sw = File.CreateText(saveFileDialog1.FileName);
                try
                {
                    clComposite.ExportToFile(sw);
                    sw.Flush();
                }
                finally
                {
                    sw.Close();
                }
            }
            catch (Exception eMsg)
            {
                MessageBox.Show(eMsg.ToString(), "Shortcuts",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Init rescans and reloads before the import, so edits still in the rows are dropped and
        /// the import applies to a fresh composite. Init runs again once the import is done, so the
        /// rows show the rescanned shortcuts.
        /// </summary>
        private void mnImport_Click(object sender, System.EventArgs e)
        {
            // The open dialog is pointed at the user's Personal folder each time import starts.
            openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\";

            DialogResult result = this.openFileDialog1.ShowDialog();

            if (result == DialogResult.Cancel) return;
            // A file that does not exist ends the import without a message and before Init runs.
            if (!File.Exists(openFileDialog1.FileName)) return;

            Cursor.Current = Cursors.WaitCursor;
            this.Init();
            try
            {
                StreamReader sr = File.OpenText(openFileDialog1.FileName);
                try
                {
                    // The reader is closed in finally. A failure is shown, and Init in the outer
                    // finally still rebuilds the view.
                    clComposite.ImportFromFile(sr);
                }
                finally
                {
                    sr.Close();
                }
            }
            catch (Exception eMsg)
            {
                MessageBox.Show(eMsg.ToString(), "Shortcuts",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
            }
            finally
            {
                this.Init();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same as Reload, but with the wait cursor shown during the scan.
        /// </summary>
        private void mnRescan_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.Init();
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region ScrollEvents
        private void vsbMain_ValueChanged(object sender, System.EventArgs e)
        {
            // Any ValueChanged, from the user or from code setting Value, runs
            // changeScrollPosition and so saves the rows first.
            changeScrollPosition(vsbMain.Value);
        }

        /// <summary>
        /// Moves the view one row up from the rows shown, without setting vsbMain.Value, so the
        /// thumb does not follow. Clamped to 0.
        /// </summary>
        private void lessenScrollPosition()
        {
            int oldPos = this.lastPosition;
            oldPos--;
            if (oldPos < 0)
            {
                oldPos = 0;
            }
            changeScrollPosition(oldPos);
        }

        /// <summary>
        /// Like the step up, this moves one row down from the rows shown and does not change
        /// vsbMain.Value. Clamped to Count.
        /// </summary>
        private void increaseScrollPosition()
        {
            int oldPos = this.lastPosition;
            oldPos++;
            // Reaching Count is allowed: with 10 items, position 10 hides all six rows and the
            // pager reads "10-10 of 10".
            if (oldPos > clComposite.Count)
            {
                oldPos = clComposite.Count;
            }
            changeScrollPosition(oldPos);
        }

        /// <summary>
        /// The save uses the old lastPosition before it is updated, so edits go to the items the
        /// rows were loaded from. With the steps swapped they would be written to the new page's
        /// items.
        /// </summary>
        private void changeScrollPosition(int newPos)
        {
            // Out-of-range positions become Count rather than being clamped to the nearest end: -1
            // with 10 items becomes 10, an empty page.
            if (newPos < 0 || newPos > clComposite.Count) newPos = clComposite.Count;
            this.saveCurrentViewedItems(this.lastPosition);
            this.lastPosition = newPos;
            this.showHideItems(newPos);
            this.loadCurrentViewedItems(newPos);
        }

        /// <summary>
        /// Zeroes the bar first, so with fewer than six items it has no range at all. By the usual
        /// scroll bar rule, the highest value a user can reach is Maximum - LargeChange + 1. For 20
        /// items Maximum is 19 and the top value is 14, whose page shows items 14 to 19.
        /// </summary>
        private void initializeScrollBar()
        {
            vsbMain.SmallChange = 0;
            vsbMain.LargeChange = 0;
            vsbMain.Minimum = 0;
            vsbMain.Maximum = 0;
            // When the bar was elsewhere, this fires ValueChanged and saves the rows at
            // lastPosition. Callers order lastPosition and the row loading around that.
            vsbMain.Value = 0;
            
            int numOfItems = this.clComposite.Count;
            if (numOfItems >= editingRows)
            {
                vsbMain.SmallChange = 1;
                vsbMain.LargeChange = editingRows;
                vsbMain.Maximum = this.clComposite.Count - 1;
            }
        }
        #endregion

        #region KeyDowns
        /// <summary>
        /// Arrow keys move focus around the grid. Up and Down stay in the column; Left and Right
        /// cycle through the row's path, category and name boxes, wrapping at both ends. Up in the
        /// first row moves the view up one item instead, and focus stays in this row.
        /// </summary>
        private void txtPath1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.lessenScrollPosition(); break;
                case Keys.Down: this.txtPath2.Focus(); break;
                case Keys.Left: this.txtName1.Focus(); break;
                case Keys.Right: this.cbxCat1.Focus(); break;
            } // end switch
        }

        /// <summary>
        /// Handled is set so the combo box does not also act on Left or Right. Up and Down are left
        /// to the combo box itself.
        /// </summary>
        private void cbxCat1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: e.Handled = true; this.txtPath1.Focus(); break;
                case Keys.Right: e.Handled = true; this.txtName1.Focus(); break;
            } // end switch
        }

        private void txtName1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.lessenScrollPosition(); break;
                case Keys.Down: this.txtName2.Focus(); break;
                case Keys.Left: this.cbxCat1.Focus(); break;
                case Keys.Right: this.txtPath1.Focus(); break;
            } // end switch
        }



        /// <summary>
        /// Rows 2 to 5 only move focus, one row up or down in the same column.
        /// </summary>
        private void txtPath2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtPath1.Focus(); break;
                case Keys.Down: this.txtPath3.Focus(); break;
                case Keys.Left: this.txtName2.Focus(); break;
                case Keys.Right: this.cbxCat2.Focus(); break;
            } // end switch
        }

        private void cbxCat2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: e.Handled = true; this.txtPath2.Focus(); break;
                case Keys.Right: e.Handled = true; this.txtName2.Focus(); break;
            } // end switch
        }

        private void txtName2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtName1.Focus(); break;
                case Keys.Down: this.txtName3.Focus(); break;
                case Keys.Left: this.cbxCat2.Focus(); break;
                case Keys.Right: this.txtPath2.Focus(); break;
            } // end switch
        }



        private void txtPath3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtPath2.Focus(); break;
                case Keys.Down: this.txtPath4.Focus(); break;
                case Keys.Left: this.txtName3.Focus(); break;
                case Keys.Right: this.cbxCat3.Focus(); break;
            } // end switch
        }

        private void cbxCat3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: e.Handled = true; this.txtPath3.Focus(); break;
                case Keys.Right: e.Handled = true; this.txtName3.Focus(); break;
            } // end switch
        }

        private void txtName3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtName2.Focus(); break;
                case Keys.Down: this.txtName4.Focus(); break;
                case Keys.Left: this.cbxCat3.Focus(); break;
                case Keys.Right: this.txtPath3.Focus(); break;
            } // end switch
        }


        private void txtPath4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtPath3.Focus(); break;
                case Keys.Down: this.txtPath5.Focus(); break;
                case Keys.Left: this.txtName4.Focus(); break;
                case Keys.Right: this.cbxCat4.Focus(); break;
            } // end switch
        }

        private void cbxCat4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: e.Handled = true; this.txtPath4.Focus(); break;
                case Keys.Right: e.Handled = true; this.txtName4.Focus(); break;
            } // end switch
        }

        private void txtName4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtName3.Focus(); break;
                case Keys.Down: this.txtName5.Focus(); break;
                case Keys.Left: this.cbxCat4.Focus(); break;
                case Keys.Right: this.txtPath4.Focus(); break;
            } // end switch
        }


        private void txtPath5_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtPath4.Focus(); break;
                case Keys.Down: this.txtPath6.Focus(); break;
                case Keys.Left: this.txtName5.Focus(); break;
                case Keys.Right: this.cbxCat5.Focus(); break;
            } // end switch
        }

        private void cbxCat5_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: e.Handled = true; this.txtPath5.Focus(); break;
                case Keys.Right: e.Handled = true; this.txtName5.Focus(); break;
            } // end switch
        }

        private void txtName5_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtName4.Focus(); break;
                case Keys.Down: this.txtName6.Focus(); break;
                case Keys.Left: this.cbxCat5.Focus(); break;
                case Keys.Right: this.txtPath5.Focus(); break;
            } // end switch
        }


        /// <summary>
        /// Down in the last row moves the view down one item; focus stays here, and this row then
        /// shows the next item.
        /// </summary>
        private void txtPath6_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtPath5.Focus(); break;
                case Keys.Down: this.increaseScrollPosition(); break;
                case Keys.Left: this.txtName6.Focus(); break;
                case Keys.Right: this.cbxCat6.Focus(); break;
            } // end switch
        }

        private void cbxCat6_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: e.Handled = true; this.txtPath6.Focus(); break;
                case Keys.Right: e.Handled = true; this.txtName6.Focus(); break;
            } // end switch
        }

        private void txtName6_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.txtName5.Focus(); break;
                case Keys.Down: this.increaseScrollPosition(); break;
                case Keys.Left: this.cbxCat6.Focus(); break;
                case Keys.Right: this.txtPath6.Focus(); break;
            } // end switch
        }
        # endregion

        /// <summary>
        /// The category editor is shown modeless and receives this form.
        /// </summary>
        private void mnCategoryEditor_Click(object sender, System.EventArgs e)
        {
            FrmCategoryEditor fce = new FrmCategoryEditor(this);
            fce.Show();
        }

        /// <summary>
        /// Shown modeless, so the grid stays usable while help is open.
        /// </summary>
        private void mnHelp_Click(object sender, System.EventArgs e)
        {
            FrmHelp fh = new FrmHelp();
            fh.Show();
        }

        /// <summary>
        /// Runs three dialogs in nested loops: target file, display name and category. An empty
        /// result means Back, and "Cancel" ends the wizard with nothing created. Back from the name
        /// step returns to the target step, and Back from the category step returns to the name
        /// step.
        /// </summary>
        private void mnLinkWizard_Click(object sender, System.EventArgs e)
        {
            string targetPath = "";
            string category = "";
            string directory = "";
            string name = "";

            //ask for target file
            FrmCreateLink1 fcl1 = new FrmCreateLink1();
            FrmCreateLink3 fcl3 = null;
            // fcl1 is created once outside the loop, so going back shows the same dialog again.
            while (true)
            {
                fcl1.ShowDialog();
                switch (fcl1.Result)
                {
                    case "":
                    case "Cancel":
                        {
                            return;
                        }
                }

                targetPath = fcl1.Result;
                string fileNameNoExt = "";
                int lastBackslash = targetPath.LastIndexOf("\\");
                int period = targetPath.LastIndexOf(".");

                // Suggests the file name without extension. For "\Windows\calc.exe" lastBackslash
                // is 8 and period is 13, so Substring(9, 4) gives "calc". With no period, or a
                // period only in a folder name, the suggestion stays empty.
                if (lastBackslash < period)
                {
                    fileNameNoExt = targetPath.Substring(lastBackslash + 1, (period - lastBackslash - 1));
                }

                // A new name dialog is made for each chosen target and reused while the user goes
                // back from the category step.
                FrmCreateLink2 fcl2 = new FrmCreateLink2(fileNameNoExt);
                bool backToTarget = false;
                while (true)
                {
                    fcl2.ShowDialog();
                    switch (fcl2.Result)
                    {
                        case "":
                            {
                                //return to previous form
                                backToTarget = true;
                            }
                            break;
                        case "Cancel":
                            {
                                return;
                            }
                    }
                    if (backToTarget) break;

                    //ask for file name.
                    name = fcl2.Result;
                    name = this.ConvertStringToProperCase(name);

                    // A new category dialog is made on each pass and given the shared category
                    // list.
                    fcl3 = new FrmCreateLink3(this.alCategories);
                    fcl3.ShowDialog();
                    switch (fcl3.Result)
                    {
                        case "":
                            {
                                //return to previous form
                                continue;
                            }
                        case "Cancel":
                            {
                                return;
                            }
                    }
                    break;
                }

                if (backToTarget) continue;
                break;
            }

            // fcl3 is set here, because the loops are only left after the category step returns a
            // category.
            category = fcl3.Result;
            // The category's folder, with "P*" expanded to the Programs folder name as Link does.
            string programsFolderName = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            // For example, with the Start Menu at "\Windows\Start Menu" and the Programs folder at
            // "\Windows\Start Menu\Programs", a category "P*\Games" gives "\Windows\Start
            // Menu\Programs\Games".
            directory = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + category.Replace("P*", programsFolderName.Substring(programsFolderName.LastIndexOf('\\') + 1));
            Link link = new Link(targetPath, category, directory, name);
            // When a shortcut already exists, Overwrite deletes it first; any other answer keeps
            // it and ends the wizard.
            if (link.DoesFileLinkExist())
            {
                FrmLinkAlreadyExists fe = new FrmLinkAlreadyExists(clComposite, link);
                fe.ShowDialog();
                if (fe.DialogResult != DialogResult.Yes) return;
                link.DeleteFileLink();
            }
            link.CreateFileLink();
            // The link joins the composite, and the bar's range is recomputed for the new Count
            // before the view returns to the first page.
            clComposite.Add(link);
            this.initializeScrollBar();
            // An arrow key moves the rows but leaves the bar at 0, where the reset fires no save, so
            // the offset of the rows is set here too.
            this.lastPosition = 0;
            this.showHideItems(0);
            this.loadCurrentViewedItems(0);
            vsbMain.Value = 0;
        }
    }
}
