/*
 * A fixed Yes/No dialog laid out from its resources: Enter gives Yes, Escape gives No, and the
 * caller reads DialogResult to decide whether to restart.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace StartSize
{
	/// <summary>
	/// Asks whether to restart now, once a change has taken effect. Closes with Yes or No.
	/// </summary>
	public class RestartForm : Form
	{
		private IContainer components;
		private Label messageLabel;
		private Button yesButton;
		private Button noButton;

		public RestartForm()
		{
			InitializeComponent();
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RestartForm));
			this.messageLabel = new Label();
			this.yesButton = new Button();
			this.noButton = new Button();
			this.SuspendLayout();

			resources.ApplyResources(this.messageLabel, "messageLabel");
			this.messageLabel.Name = "messageLabel";

			resources.ApplyResources(this.yesButton, "yesButton");
			this.yesButton.DialogResult = DialogResult.Yes;
			this.yesButton.Name = "yesButton";
			this.yesButton.UseVisualStyleBackColor = true;

			resources.ApplyResources(this.noButton, "noButton");
			this.noButton.DialogResult = DialogResult.No;
			this.noButton.Name = "noButton";
			this.noButton.UseVisualStyleBackColor = true;

			this.AcceptButton = this.yesButton;
			this.CancelButton = this.noButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.noButton);
			this.Controls.Add(this.yesButton);
			this.Controls.Add(this.messageLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RestartForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
