namespace Renreza.MenuSelector.UI
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.feedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.requestMenuItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportAProblemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advertisementLinkLabel = new System.Windows.Forms.LinkLabel();
            this.filterControl = new Renreza.MenuSelector.UI.Controls.FilterControl();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.allTabPage = new System.Windows.Forms.TabPage();
            this.allListBox = new System.Windows.Forms.ListBox();
            this.recommendedTabPage = new System.Windows.Forms.TabPage();
            this.recommendedListBox = new System.Windows.Forms.ListBox();
            this.tryNewTabPage = new System.Windows.Forms.TabPage();
            this.tryNewListBox = new System.Windows.Forms.ListBox();
            this.menuStrip.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.allTabPage.SuspendLayout();
            this.recommendedTabPage.SuspendLayout();
            this.tryNewTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(604, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem,
            this.informationToolStripMenuItem});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuToolStripMenuItem.Text = "&Menu";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Text = "Check for &updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdatesToolStripMenuItem_Click);
            // 
            // informationToolStripMenuItem
            // 
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            this.informationToolStripMenuItem.Text = "&Information";
            this.informationToolStripMenuItem.Click += new System.EventHandler(this.InformationToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutUsToolStripMenuItem,
            this.feedbackToolStripMenuItem,
            this.requestMenuItemToolStripMenuItem,
            this.reportAProblemToolStripMenuItem,
            this.serviceToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Text = "&About us";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.AboutUsToolStripMenuItem_Click);
            // 
            // feedbackToolStripMenuItem
            // 
            this.feedbackToolStripMenuItem.Name = "feedbackToolStripMenuItem";
            this.feedbackToolStripMenuItem.Text = "Send &feedback";
            this.feedbackToolStripMenuItem.Click += new System.EventHandler(this.FeedbackToolStripMenuItem_Click);
            // 
            // requestMenuItemToolStripMenuItem
            // 
            this.requestMenuItemToolStripMenuItem.Name = "requestMenuItemToolStripMenuItem";
            this.requestMenuItemToolStripMenuItem.Text = "&Request a dish";
            this.requestMenuItemToolStripMenuItem.Click += new System.EventHandler(this.RequestMenuItemToolStripMenuItem_Click);
            // 
            // reportAProblemToolStripMenuItem
            // 
            this.reportAProblemToolStripMenuItem.Name = "reportAProblemToolStripMenuItem";
            this.reportAProblemToolStripMenuItem.Text = "Report a &problem";
            this.reportAProblemToolStripMenuItem.Click += new System.EventHandler(this.ReportAProblemToolStripMenuItem_Click);
            // 
            // serviceToolStripMenuItem
            // 
            this.serviceToolStripMenuItem.Name = "serviceToolStripMenuItem";
            this.serviceToolStripMenuItem.Text = "&Service";
            this.serviceToolStripMenuItem.Click += new System.EventHandler(this.ServiceToolStripMenuItem_Click);
            // 
            // advertisementLinkLabel
            // 
            this.advertisementLinkLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.advertisementLinkLabel.Location = new System.Drawing.Point(0, 409);
            this.advertisementLinkLabel.Name = "advertisementLinkLabel";
            this.advertisementLinkLabel.Size = new System.Drawing.Size(604, 20);
            this.advertisementLinkLabel.TabIndex = 3;
            this.advertisementLinkLabel.TabStop = true;
            this.advertisementLinkLabel.Text = "Discover more dishes from our partners";
            this.advertisementLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AdvertisementLinkLabel_LinkClicked);
            // 
            // filterControl
            // 
            this.filterControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterControl.Location = new System.Drawing.Point(0, 24);
            this.filterControl.Name = "filterControl";
            this.filterControl.Size = new System.Drawing.Size(604, 52);
            this.filterControl.TabIndex = 1;
            this.filterControl.FilterChanged += new System.EventHandler(this.FilterControl_FilterChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.allTabPage);
            this.tabControl.Controls.Add(this.recommendedTabPage);
            this.tabControl.Controls.Add(this.tryNewTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 76);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(604, 333);
            this.tabControl.TabIndex = 2;
            // 
            // allTabPage
            // 
            this.allTabPage.Controls.Add(this.allListBox);
            this.allTabPage.Location = new System.Drawing.Point(4, 22);
            this.allTabPage.Name = "allTabPage";
            this.allTabPage.Size = new System.Drawing.Size(596, 351);
            this.allTabPage.TabIndex = 0;
            this.allTabPage.Text = "All dishes";
            this.allTabPage.UseVisualStyleBackColor = true;
            // 
            // allListBox
            // 
            this.allListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allListBox.Location = new System.Drawing.Point(0, 0);
            this.allListBox.Name = "allListBox";
            this.allListBox.Size = new System.Drawing.Size(596, 351);
            this.allListBox.TabIndex = 0;
            this.allListBox.DoubleClick += new System.EventHandler(this.ListBox_DoubleClick);
            // 
            // recommendedTabPage
            // 
            this.recommendedTabPage.Controls.Add(this.recommendedListBox);
            this.recommendedTabPage.Location = new System.Drawing.Point(4, 22);
            this.recommendedTabPage.Name = "recommendedTabPage";
            this.recommendedTabPage.Size = new System.Drawing.Size(596, 351);
            this.recommendedTabPage.TabIndex = 1;
            this.recommendedTabPage.Text = "Recommended";
            this.recommendedTabPage.UseVisualStyleBackColor = true;
            // 
            // recommendedListBox
            // 
            this.recommendedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recommendedListBox.Location = new System.Drawing.Point(0, 0);
            this.recommendedListBox.Name = "recommendedListBox";
            this.recommendedListBox.Size = new System.Drawing.Size(596, 351);
            this.recommendedListBox.TabIndex = 0;
            this.recommendedListBox.DoubleClick += new System.EventHandler(this.ListBox_DoubleClick);
            // 
            // tryNewTabPage
            // 
            this.tryNewTabPage.Controls.Add(this.tryNewListBox);
            this.tryNewTabPage.Location = new System.Drawing.Point(4, 22);
            this.tryNewTabPage.Name = "tryNewTabPage";
            this.tryNewTabPage.Size = new System.Drawing.Size(596, 351);
            this.tryNewTabPage.TabIndex = 2;
            this.tryNewTabPage.Text = "Try something new";
            this.tryNewTabPage.UseVisualStyleBackColor = true;
            // 
            // tryNewListBox
            // 
            this.tryNewListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tryNewListBox.Location = new System.Drawing.Point(0, 0);
            this.tryNewListBox.Name = "tryNewListBox";
            this.tryNewListBox.Size = new System.Drawing.Size(596, 351);
            this.tryNewListBox.TabIndex = 0;
            this.tryNewListBox.DoubleClick += new System.EventHandler(this.ListBox_DoubleClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 429);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.advertisementLinkLabel);
            this.Controls.Add(this.filterControl);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "PlanMyDish";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.allTabPage.ResumeLayout(false);
            this.recommendedTabPage.ResumeLayout(false);
            this.tryNewTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutUsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem feedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem requestMenuItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportAProblemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serviceToolStripMenuItem;
        private System.Windows.Forms.LinkLabel advertisementLinkLabel;
        private Renreza.MenuSelector.UI.Controls.FilterControl filterControl;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage allTabPage;
        private System.Windows.Forms.ListBox allListBox;
        private System.Windows.Forms.TabPage recommendedTabPage;
        private System.Windows.Forms.ListBox recommendedListBox;
        private System.Windows.Forms.TabPage tryNewTabPage;
        private System.Windows.Forms.ListBox tryNewListBox;
    }
}
