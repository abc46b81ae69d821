/*
 * An About dialog whose layout and texts come from its resources. The constructor appends the
 * running assembly's version to the version label, and the single OK button both accepts and
 * cancels the dialog.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;

namespace StartSize
{
	/// <summary>
	/// Shows the Dalbedex band, the program's name and its version. Closes with OK.
	/// </summary>
	public class About : Form
	{
		private IContainer components;
		private DalbedexInShadow dalbedexInShadow;
		private Label nameLabel;
		private Label versionLabel;
		private Button okButton;

		public About()
		{
			InitializeComponent();
			// Appends after a space, so the label's resource text stays in front of the four-part
			// assembly version.
			this.versionLabel.Text += " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(About));
			this.dalbedexInShadow = new DalbedexInShadow();
			this.nameLabel = new Label();
			this.versionLabel = new Label();
			this.okButton = new Button();
			this.SuspendLayout();

			resources.ApplyResources(this.dalbedexInShadow, "dalbedexInShadow");
			this.dalbedexInShadow.BackColor = SystemColors.Window;
			this.dalbedexInShadow.ShadowColor = Color.FromArgb(0, 51, 153);
			this.dalbedexInShadow.Name = "dalbedexInShadow";

			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";

			resources.ApplyResources(this.versionLabel, "versionLabel");
			this.versionLabel.Name = "versionLabel";

			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;

			this.AcceptButton = this.okButton;
			this.CancelButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.dalbedexInShadow);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
