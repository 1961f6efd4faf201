namespace Mushy2 {
    partial class Deserializer {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mushy2.Deserializer));
            this.pnlFloatingPanel = new System.Windows.Forms.Panel();
            this.webFloater = new System.Windows.Forms.WebBrowser();
            this.webTreeView = new System.Windows.Forms.WebBrowser();
            this.webXML = new System.Windows.Forms.WebBrowser();
            this.webHexView = new System.Windows.Forms.WebBrowser();
            this.tabTree = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabXML = new System.Windows.Forms.TabPage();
            this.tabHex = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnExpandAll = new System.Windows.Forms.ToolStripButton();
            this.btnCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.btnClearSearch = new System.Windows.Forms.ToolStripButton();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.txtSearch = new System.Windows.Forms.ToolStripTextBox();
            this.lblFoundNeedles = new System.Windows.Forms.ToolStripLabel();
            this.btnShowPBAlts = new System.Windows.Forms.ToolStripButton();
            this.btnAddNumbers = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSaveHTML = new System.Windows.Forms.ToolStripButton();
            this.btnExportPList = new System.Windows.Forms.ToolStripButton();
            this.btnPBinBP = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnUIDFloat = new System.Windows.Forms.ToolStripMenuItem();
            this.btnUIDEmbed = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlFloatingPanel.SuspendLayout();
            this.tabTree.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabXML.SuspendLayout();
            this.tabHex.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFloatingPanel
            // 
            this.pnlFloatingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFloatingPanel.Controls.Add(this.webFloater);
            this.pnlFloatingPanel.Location = new System.Drawing.Point(571, 74);
            this.pnlFloatingPanel.Name = "pnlFloatingPanel";
            this.pnlFloatingPanel.Size = new System.Drawing.Size(303, 100);
            this.pnlFloatingPanel.TabIndex = 1;
            this.pnlFloatingPanel.Visible = false;
            // 
            // webFloater
            // 
            this.webFloater.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webFloater.Location = new System.Drawing.Point(0, 0);
            this.webFloater.MinimumSize = new System.Drawing.Size(20, 20);
            this.webFloater.Name = "webFloater";
            this.webFloater.ScriptErrorsSuppressed = true;
            this.webFloater.ScrollBarsEnabled = false;
            this.webFloater.Size = new System.Drawing.Size(301, 98);
            this.webFloater.TabIndex = 0;
            // 
            // webTreeView
            // 
            this.webTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webTreeView.IsWebBrowserContextMenuEnabled = false;
            this.webTreeView.Location = new System.Drawing.Point(3, 3);
            this.webTreeView.MinimumSize = new System.Drawing.Size(20, 20);
            this.webTreeView.Name = "webTreeView";
            this.webTreeView.ScriptErrorsSuppressed = true;
            this.webTreeView.Size = new System.Drawing.Size(965, 599);
            this.webTreeView.TabIndex = 0;
            // 
            // webXML
            // 
            this.webXML.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webXML.Location = new System.Drawing.Point(3, 3);
            this.webXML.Margin = new System.Windows.Forms.Padding(2);
            this.webXML.MinimumSize = new System.Drawing.Size(10, 10);
            this.webXML.Name = "webXML";
            this.webXML.Size = new System.Drawing.Size(965, 599);
            this.webXML.TabIndex = 0;
            // 
            // webHexView
            // 
            this.webHexView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webHexView.Location = new System.Drawing.Point(0, 0);
            this.webHexView.Margin = new System.Windows.Forms.Padding(2);
            this.webHexView.MinimumSize = new System.Drawing.Size(10, 10);
            this.webHexView.Name = "webHexView";
            this.webHexView.Size = new System.Drawing.Size(971, 605);
            this.webHexView.TabIndex = 0;
            // 
            // tabTree
            // 
            this.tabTree.Controls.Add(this.pnlFloatingPanel);
            this.tabTree.Controls.Add(this.webTreeView);
            this.tabTree.Location = new System.Drawing.Point(4, 22);
            this.tabTree.Name = "tabTree";
            this.tabTree.Padding = new System.Windows.Forms.Padding(3);
            this.tabTree.Size = new System.Drawing.Size(971, 605);
            this.tabTree.TabIndex = 0;
            this.tabTree.Text = "Tree View";
            this.tabTree.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabTree);
            this.tabControl1.Controls.Add(this.tabXML);
            this.tabControl1.Controls.Add(this.tabHex);
            this.tabControl1.Location = new System.Drawing.Point(3, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(979, 631);
            this.tabControl1.TabIndex = 16;
            // 
            // tabXML
            // 
            this.tabXML.Controls.Add(this.webXML);
            this.tabXML.Location = new System.Drawing.Point(4, 22);
            this.tabXML.Name = "tabXML";
            this.tabXML.Padding = new System.Windows.Forms.Padding(3);
            this.tabXML.Size = new System.Drawing.Size(971, 605);
            this.tabXML.TabIndex = 1;
            this.tabXML.Text = "XML View";
            this.tabXML.UseVisualStyleBackColor = true;
            // 
            // tabHex
            // 
            this.tabHex.Controls.Add(this.webHexView);
            this.tabHex.Location = new System.Drawing.Point(4, 22);
            this.tabHex.Margin = new System.Windows.Forms.Padding(2);
            this.tabHex.Name = "tabHex";
            this.tabHex.Size = new System.Drawing.Size(971, 605);
            this.tabHex.TabIndex = 2;
            this.tabHex.Text = "Hex";
            this.tabHex.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExpandAll,
            this.btnCollapseAll,
            this.btnClearSearch,
            this.btnSearch,
            this.txtSearch,
            this.lblFoundNeedles,
            this.btnShowPBAlts,
            this.btnAddNumbers,
            this.toolStripSeparator1,
            this.btnSaveHTML,
            this.btnExportPList,
            this.btnPBinBP,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(985, 31);
            this.toolStrip1.TabIndex = 15;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExpandAll.Image = global::Mushy2.Properties.Resources.expand1;
            this.btnExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(28, 28);
            this.btnExpandAll.Text = "Expand All";
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCollapseAll.Image = global::Mushy2.Properties.Resources.collapse1;
            this.btnCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(28, 28);
            this.btnCollapseAll.Text = "Collapse All";
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // btnClearSearch
            // 
            this.btnClearSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnClearSearch.BackColor = System.Drawing.SystemColors.Control;
            this.btnClearSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClearSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnClearSearch.Image")));
            this.btnClearSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Size = new System.Drawing.Size(28, 28);
            this.btnClearSearch.Text = "Clear";
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click_1);
            // 
            // btnSearch
            // 
            this.btnSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
            this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(28, 28);
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click_1);
            // 
            // txtSearch
            // 
            this.txtSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(180, 31);
            // 
            // lblFoundNeedles
            // 
            this.lblFoundNeedles.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblFoundNeedles.Name = "lblFoundNeedles";
            this.lblFoundNeedles.Size = new System.Drawing.Size(42, 28);
            this.lblFoundNeedles.Text = "Search";
            // 
            // btnShowPBAlts
            // 
            this.btnShowPBAlts.Checked = true;
            this.btnShowPBAlts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnShowPBAlts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnShowPBAlts.Image = ((System.Drawing.Image)(resources.GetObject("btnShowPBAlts.Image")));
            this.btnShowPBAlts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowPBAlts.Name = "btnShowPBAlts";
            this.btnShowPBAlts.Size = new System.Drawing.Size(28, 28);
            this.btnShowPBAlts.Text = "Show Protobuf Alternates";
            this.btnShowPBAlts.Click += new System.EventHandler(this.btnShowPBAlts_Click);
            // 
            // btnAddNumbers
            // 
            this.btnAddNumbers.Checked = true;
            this.btnAddNumbers.CheckOnClick = true;
            this.btnAddNumbers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnAddNumbers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddNumbers.Image = ((System.Drawing.Image)(resources.GetObject("btnAddNumbers.Image")));
            this.btnAddNumbers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddNumbers.Name = "btnAddNumbers";
            this.btnAddNumbers.Size = new System.Drawing.Size(28, 28);
            this.btnAddNumbers.Text = "Add Numbers";
            this.btnAddNumbers.Click += new System.EventHandler(this.btnAddNumbers_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // btnSaveHTML
            // 
            this.btnSaveHTML.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnSaveHTML.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSaveHTML.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveHTML.Image")));
            this.btnSaveHTML.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveHTML.Name = "btnSaveHTML";
            this.btnSaveHTML.Size = new System.Drawing.Size(28, 28);
            this.btnSaveHTML.Text = "Save as HTML";
            this.btnSaveHTML.Click += new System.EventHandler(this.btnSaveHTML_Click_1);
            // 
            // btnExportPList
            // 
            this.btnExportPList.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnExportPList.BackColor = System.Drawing.SystemColors.Control;
            this.btnExportPList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExportPList.Image = ((System.Drawing.Image)(resources.GetObject("btnExportPList.Image")));
            this.btnExportPList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportPList.Name = "btnExportPList";
            this.btnExportPList.Size = new System.Drawing.Size(28, 28);
            this.btnExportPList.Text = "Save PList";
            this.btnExportPList.Click += new System.EventHandler(this.btnExportPList_Click_1);
            // 
            // btnPBinBP
            // 
            this.btnPBinBP.Checked = true;
            this.btnPBinBP.CheckOnClick = true;
            this.btnPBinBP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnPBinBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPBinBP.Image = ((System.Drawing.Image)(resources.GetObject("btnPBinBP.Image")));
            this.btnPBinBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPBinBP.Name = "btnPBinBP";
            this.btnPBinBP.Size = new System.Drawing.Size(28, 28);
            this.btnPBinBP.Text = "Attempt Protobuf in BPList";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUIDFloat,
            this.btnUIDEmbed});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(37, 28);
            // 
            // btnUIDFloat
            // 
            this.btnUIDFloat.Checked = true;
            this.btnUIDFloat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnUIDFloat.Name = "btnUIDFloat";
            this.btnUIDFloat.Size = new System.Drawing.Size(180, 22);
            this.btnUIDFloat.Text = "Float UID Data";
            this.btnUIDFloat.Click += new System.EventHandler(this.btnUIDFloat_Click);
            // 
            // btnUIDEmbed
            // 
            this.btnUIDEmbed.Name = "btnUIDEmbed";
            this.btnUIDEmbed.Size = new System.Drawing.Size(180, 22);
            this.btnUIDEmbed.Text = "Embed UID Data";
            this.btnUIDEmbed.Click += new System.EventHandler(this.btnUIDEmbed_Click);
            // 
            // Deserializer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Deserializer";
            this.Size = new System.Drawing.Size(985, 668);
            this.pnlFloatingPanel.ResumeLayout(false);
            this.tabTree.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabXML.ResumeLayout(false);
            this.tabHex.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem btnUIDEmbed;
        private System.Windows.Forms.Panel pnlFloatingPanel;
        private System.Windows.Forms.WebBrowser webFloater;
        private System.Windows.Forms.WebBrowser webTreeView;
        private System.Windows.Forms.WebBrowser webXML;
        private System.Windows.Forms.WebBrowser webHexView;
        private System.Windows.Forms.TabPage tabTree;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabXML;
        private System.Windows.Forms.TabPage tabHex;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnExpandAll;
        private System.Windows.Forms.ToolStripButton btnCollapseAll;
        private System.Windows.Forms.ToolStripButton btnClearSearch;
        private System.Windows.Forms.ToolStripButton btnSearch;
        private System.Windows.Forms.ToolStripTextBox txtSearch;
        private System.Windows.Forms.ToolStripLabel lblFoundNeedles;
        private System.Windows.Forms.ToolStripButton btnShowPBAlts;
        private System.Windows.Forms.ToolStripButton btnAddNumbers;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnSaveHTML;
        private System.Windows.Forms.ToolStripButton btnExportPList;
        private System.Windows.Forms.ToolStripButton btnPBinBP;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem btnUIDFloat;
    }
}
