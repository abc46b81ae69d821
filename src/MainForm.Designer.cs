namespace StartSize
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public const int DefaultLeftWidth = 261;
        public const int DefaultRightWidth = 150;
        public const int DefaultRecentWidth = 230;
        public const int DefaultSearchWidth = 411;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.applyButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.restoreButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.templatesComboBox = new System.Windows.Forms.ComboBox();
            this.rightValueLabel = new System.Windows.Forms.Label();
            this.leftValueLabel = new System.Windows.Forms.Label();
            this.rightTrackBar = new System.Windows.Forms.TrackBar();
            this.rightLabel = new System.Windows.Forms.Label();
            this.leftLabel = new System.Windows.Forms.Label();
            this.leftTrackBar = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.recentPanel = new System.Windows.Forms.Panel();
            this.recentValueLabel = new System.Windows.Forms.Label();
            this.autoRecentCheckBox = new System.Windows.Forms.CheckBox();
            this.recentTrackBar = new System.Windows.Forms.TrackBar();
            this.recentLabel = new System.Windows.Forms.Label();
            this.searchPanel = new System.Windows.Forms.Panel();
            this.searchValueLabel = new System.Windows.Forms.Label();
            this.autoSearchCheckBox = new System.Windows.Forms.CheckBox();
            this.searchTrackBar = new System.Windows.Forms.TrackBar();
            this.searchLabel = new System.Windows.Forms.Label();
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.stateLabel = new System.Windows.Forms.Label();
            this.stateComboBox = new System.Windows.Forms.ComboBox();
            this.normalPanel = new System.Windows.Forms.Panel();
            this.menuStartPreview = new StartSize.MenuStartPreview();
            this.aboutButton = new System.Windows.Forms.Button();
            this.updatesChecker = new System.ComponentModel.BackgroundWorker();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftTrackBar)).BeginInit();
            this.panel1.SuspendLayout();
            this.recentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recentTrackBar)).BeginInit();
            this.searchPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchTrackBar)).BeginInit();
            this.settingsGroupBox.SuspendLayout();
            this.normalPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.Apply);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.Ok);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.Cancel);
            // 
            // restoreButton
            // 
            resources.ApplyResources(this.restoreButton, "restoreButton");
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.UseVisualStyleBackColor = true;
            this.restoreButton.Click += new System.EventHandler(this.Restore);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.templatesComboBox);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // templatesComboBox
            // 
            resources.ApplyResources(this.templatesComboBox, "templatesComboBox");
            this.templatesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templatesComboBox.FormattingEnabled = true;
            this.templatesComboBox.Name = "templatesComboBox";
            this.templatesComboBox.SelectedIndexChanged += new System.EventHandler(this.templatesComboBox_SelectedIndexChanged);
            // 
            // rightValueLabel
            // 
            resources.ApplyResources(this.rightValueLabel, "rightValueLabel");
            this.rightValueLabel.Name = "rightValueLabel";
            // 
            // leftValueLabel
            // 
            resources.ApplyResources(this.leftValueLabel, "leftValueLabel");
            this.leftValueLabel.Name = "leftValueLabel";
            // 
            // rightTrackBar
            // 
            resources.ApplyResources(this.rightTrackBar, "rightTrackBar");
            this.rightTrackBar.BackColor = System.Drawing.SystemColors.Window;
            this.rightTrackBar.Maximum = 190;
            this.rightTrackBar.Minimum = 130;
            this.rightTrackBar.Name = "rightTrackBar";
            this.rightTrackBar.TickFrequency = 10;
            this.rightTrackBar.Value = DefaultRightWidth;
            this.rightTrackBar.ValueChanged += new System.EventHandler(this.rightTrackBar_ValueChanged);
            // 
            // rightLabel
            // 
            resources.ApplyResources(this.rightLabel, "rightLabel");
            this.rightLabel.Name = "rightLabel";
            // 
            // leftLabel
            // 
            resources.ApplyResources(this.leftLabel, "leftLabel");
            this.leftLabel.Name = "leftLabel";
            // 
            // leftTrackBar
            // 
            resources.ApplyResources(this.leftTrackBar, "leftTrackBar");
            this.leftTrackBar.LargeChange = 10;
            this.leftTrackBar.Maximum = 360;
            this.leftTrackBar.Minimum = 250;
            this.leftTrackBar.Name = "leftTrackBar";
            this.leftTrackBar.TickFrequency = 10;
            this.leftTrackBar.Value = DefaultLeftWidth;
            this.leftTrackBar.ValueChanged += new System.EventHandler(this.leftTrackBar_ValueChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.recentPanel);
            this.panel1.Controls.Add(this.searchPanel);
            this.panel1.Controls.Add(this.settingsGroupBox);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.menuStartPreview);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Name = "panel1";
            // 
            // recentPanel
            // 
            resources.ApplyResources(this.recentPanel, "recentPanel");
            this.recentPanel.Controls.Add(this.recentValueLabel);
            this.recentPanel.Controls.Add(this.autoRecentCheckBox);
            this.recentPanel.Controls.Add(this.recentTrackBar);
            this.recentPanel.Controls.Add(this.recentLabel);
            this.recentPanel.Name = "recentPanel";
            this.recentPanel.VisibleChanged += new System.EventHandler(this.recentPanel_VisibleChanged);
            // 
            // recentValueLabel
            // 
            resources.ApplyResources(this.recentValueLabel, "recentValueLabel");
            this.recentValueLabel.Name = "recentValueLabel";
            // 
            // autoRecentCheckBox
            // 
            resources.ApplyResources(this.autoRecentCheckBox, "autoRecentCheckBox");
            this.autoRecentCheckBox.Checked = true;
            this.autoRecentCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoRecentCheckBox.Name = "autoRecentCheckBox";
            this.autoRecentCheckBox.UseVisualStyleBackColor = true;
            this.autoRecentCheckBox.CheckedChanged += new System.EventHandler(this.recentPanel_VisibleChanged);
            // 
            // recentTrackBar
            // 
            resources.ApplyResources(this.recentTrackBar, "recentTrackBar");
            this.recentTrackBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.recentTrackBar.Maximum = 300;
            this.recentTrackBar.Minimum = 190;
            this.recentTrackBar.Name = "recentTrackBar";
            this.recentTrackBar.TickFrequency = 10;
            this.recentTrackBar.Value = 199;
            this.recentTrackBar.ValueChanged += new System.EventHandler(this.recentTrackBar_ValueChanged);
            // 
            // recentLabel
            // 
            resources.ApplyResources(this.recentLabel, "recentLabel");
            this.recentLabel.Name = "recentLabel";
            // 
            // searchPanel
            // 
            resources.ApplyResources(this.searchPanel, "searchPanel");
            this.searchPanel.Controls.Add(this.searchValueLabel);
            this.searchPanel.Controls.Add(this.autoSearchCheckBox);
            this.searchPanel.Controls.Add(this.searchTrackBar);
            this.searchPanel.Controls.Add(this.searchLabel);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.VisibleChanged += new System.EventHandler(this.searchPanel_VisibleChanged);
            // 
            // searchValueLabel
            // 
            resources.ApplyResources(this.searchValueLabel, "searchValueLabel");
            this.searchValueLabel.Name = "searchValueLabel";
            // 
            // autoSearchCheckBox
            // 
            resources.ApplyResources(this.autoSearchCheckBox, "autoSearchCheckBox");
            this.autoSearchCheckBox.Checked = true;
            this.autoSearchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoSearchCheckBox.Name = "autoSearchCheckBox";
            this.autoSearchCheckBox.UseVisualStyleBackColor = true;
            this.autoSearchCheckBox.CheckedChanged += new System.EventHandler(this.searchPanel_VisibleChanged);
            // 
            // searchTrackBar
            // 
            resources.ApplyResources(this.searchTrackBar, "searchTrackBar");
            this.searchTrackBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.searchTrackBar.Maximum = 550;
            this.searchTrackBar.Minimum = 380;
            this.searchTrackBar.Name = "searchTrackBar";
            this.searchTrackBar.TickFrequency = 10;
            this.searchTrackBar.Value = 380;
            this.searchTrackBar.ValueChanged += new System.EventHandler(this.searchTrackBar_ValueChanged);
            // 
            // searchLabel
            // 
            resources.ApplyResources(this.searchLabel, "searchLabel");
            this.searchLabel.Name = "searchLabel";
            // 
            // settingsGroupBox
            // 
            resources.ApplyResources(this.settingsGroupBox, "settingsGroupBox");
            this.settingsGroupBox.Controls.Add(this.stateLabel);
            this.settingsGroupBox.Controls.Add(this.stateComboBox);
            this.settingsGroupBox.Controls.Add(this.normalPanel);
            this.settingsGroupBox.Name = "settingsGroupBox";
            this.settingsGroupBox.TabStop = false;
            // 
            // stateLabel
            // 
            resources.ApplyResources(this.stateLabel, "stateLabel");
            this.stateLabel.Name = "stateLabel";
            // 
            // stateComboBox
            // 
            resources.ApplyResources(this.stateComboBox, "stateComboBox");
            this.stateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stateComboBox.FormattingEnabled = true;
            this.stateComboBox.Items.AddRange(new object[] {
            resources.GetString("stateComboBox.Items"),
            resources.GetString("stateComboBox.Items1"),
            resources.GetString("stateComboBox.Items2")});
            this.stateComboBox.Name = "stateComboBox";
            this.stateComboBox.SelectedIndexChanged += new System.EventHandler(this.stateComboBox_SelectedIndexChanged);
            // 
            // normalPanel
            // 
            resources.ApplyResources(this.normalPanel, "normalPanel");
            this.normalPanel.Controls.Add(this.rightValueLabel);
            this.normalPanel.Controls.Add(this.leftLabel);
            this.normalPanel.Controls.Add(this.rightTrackBar);
            this.normalPanel.Controls.Add(this.leftValueLabel);
            this.normalPanel.Controls.Add(this.rightLabel);
            this.normalPanel.Controls.Add(this.leftTrackBar);
            this.normalPanel.Name = "normalPanel";
            // 
            // menuStartPreview
            // 
            resources.ApplyResources(this.menuStartPreview, "menuStartPreview");
            this.menuStartPreview.LeftWidth = DefaultLeftWidth;
            this.menuStartPreview.Name = "menuStartPreview";
            this.menuStartPreview.RecentWidth = DefaultRecentWidth;
            this.menuStartPreview.RightWidth = DefaultRightWidth;
            this.menuStartPreview.SearchWidth = DefaultSearchWidth;
            this.menuStartPreview.State = StartSize.State.Normal;
            // 
            // aboutButton
            // 
            resources.ApplyResources(this.aboutButton, "aboutButton");
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new System.EventHandler(this.About);
            // 
            // updatesChecker
            // 
            this.updatesChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.updatesChecker_DoWork);
            // 
            // MainForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.aboutButton);
            this.Controls.Add(this.restoreButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.applyButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftTrackBar)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.recentPanel.ResumeLayout(false);
            this.recentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recentTrackBar)).EndInit();
            this.searchPanel.ResumeLayout(false);
            this.searchPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchTrackBar)).EndInit();
            this.settingsGroupBox.ResumeLayout(false);
            this.settingsGroupBox.PerformLayout();
            this.normalPanel.ResumeLayout(false);
            this.normalPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button restoreButton;
        private MenuStartPreview menuStartPreview;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox templatesComboBox;
        private System.Windows.Forms.Label rightValueLabel;
        private System.Windows.Forms.Label leftValueLabel;
        private System.Windows.Forms.TrackBar rightTrackBar;
        private System.Windows.Forms.Label rightLabel;
        private System.Windows.Forms.Label leftLabel;
        private System.Windows.Forms.TrackBar leftTrackBar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button aboutButton;
        private System.Windows.Forms.GroupBox settingsGroupBox;
        private System.Windows.Forms.ComboBox stateComboBox;
        private System.Windows.Forms.CheckBox autoRecentCheckBox;
        private System.Windows.Forms.CheckBox autoSearchCheckBox;
        private System.Windows.Forms.Label searchLabel;
        private System.Windows.Forms.TrackBar recentTrackBar;
        private System.Windows.Forms.Label recentLabel;
        private System.Windows.Forms.TrackBar searchTrackBar;
        private System.Windows.Forms.Label searchValueLabel;
        private System.Windows.Forms.Label recentValueLabel;
        private System.Windows.Forms.Panel recentPanel;
        private System.Windows.Forms.Panel searchPanel;
        private System.Windows.Forms.Panel normalPanel;
        private System.Windows.Forms.Label stateLabel;
        private System.ComponentModel.BackgroundWorker updatesChecker;

    }
}
