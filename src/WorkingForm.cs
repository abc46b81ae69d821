/*
 * A progress dialog that runs either an apply or a restore job on a BackgroundWorker. Each job
 * changes the resource files through StartWidthCore and then runs the mcbuilder process hidden,
 * waiting for it. Cancel kills that process and sets killed, which makes the job roll back by
 * regenerating with the old values. NeedRestart tells the caller whether the job finished without
 * a cancel, and completion shows any error and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using StartSize.Properties;
using System.Resources;
using System.IO;
using System.Drawing;
using System.ComponentModel;

namespace StartSize
{
	public class WorkingForm : Form
	{
		/// <summary>
		/// Set on the worker thread by RunMcbuilder, read by Cancel on the UI thread, and cleared
		/// on completion.
		/// </summary>
		private Process process;
		/// <summary>
		/// Set on the UI thread and read by the worker, both before starting mcbuilder and after it
		/// exits.
		/// </summary>
		private bool killed = false;
		private MainForm mainForm;
		private bool needRestart = false;

		private ResourceManager labels;

		private IContainer components;
		private Panel controlPanel;
		private Button cancelButton;
		private Label titleLabel;
		private Label messageLabel;
		private BackgroundWorker applyWorker;
		private BackgroundWorker restoreWorker;
		private ProgressBar progressBar;

		public bool NeedRestart
		{
			get
			{
				return this.needRestart;
			}
		}

		public WorkingForm(MainForm mainForm)
		{
			this.mainForm = mainForm;
			InitializeComponent();
			this.labels = new ResourceManager("StartSize.Properties.Labels", typeof(WorkingForm).Assembly);
		}

		private void controlPanel_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(Pens.LightGray, 0, 0, Width, 0);
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// killed is set even when no process is running yet, so the worker's check skips
			// starting mcbuilder.
			if (process != null && !process.HasExited)
			{
				process.Kill();
			}

			killed = true;
			cancelButton.Enabled = false;
			messageLabel.Text = labels.GetString("cancelingTitle");
		}

		private bool RunMcbuilder()
		{
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.WindowStyle = ProcessWindowStyle.Hidden;
			// A bare name, so the system search path decides which executable runs.
			psi.FileName = "mcbuilder";

			process = Process.Start(psi);
			if (process != null)
			{
				process.WaitForExit();
			}

			// Only cancellation counts as failure. mcbuilder's exit code is not checked, and a
			// null process also counts as success.
			return !killed;
		}

		public void Apply()
		{
			// Both flags are reset so the same form can run another job.
			this.needRestart = false;
			this.killed = false;

			this.cancelButton.Enabled = true;
			this.DialogResult = DialogResult.OK;
			this.messageLabel.Text = this.labels.GetString("generatingFile");
			this.applyWorker.RunWorkerAsync();
		}

		public void Restore()
		{
			this.needRestart = false;
			this.killed = false;

			this.cancelButton.Enabled = true;
			this.DialogResult = DialogResult.OK;
			this.messageLabel.Text = this.labels.GetString("restoringFile");
			this.restoreWorker.RunWorkerAsync();
		}

		private void applyWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			StartWidthCore.Instance.GenerateMUI(mainForm.LeftSide, mainForm.RightSide, mainForm.Recent, mainForm.Search);

			StartWidthCore.Instance.Swap(Paths.ResourcesFolder, Paths.Original, Paths.Backup);

			File.Delete(Paths.Generated);

			applyWorker.ReportProgress(0, labels.GetString("buildingCache"));

			// Checking killed first avoids starting mcbuilder after a cancel that came during file
			// generation.
			if (!killed && RunMcbuilder())
			{
				needRestart = true;
			}
			else
			{
				// The rollback repeats the generate, swap and delete steps with the old values.
				StartWidthCore.Instance.GenerateMUI(mainForm.OldLeftSide, mainForm.OldRightSide, mainForm.OldRecent, mainForm.OldSearch);
				StartWidthCore.Instance.Swap(Paths.ResourcesFolder, Paths.Original, Paths.Backup);
				File.Delete(Paths.Generated);
			}
		}

		private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			messageLabel.Text = (string)e.UserState;
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread. An exception thrown in DoWork arrives here in e.Error.
			process = null;
			if (e.Error != null)
				MessageBox.Show(this, e.Error.Message, new ResourceManager("StartSize.Properties.Errors", typeof(WorkingForm).Assembly).GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			Close();
		}

		private void restoreWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			needRestart = false;
			// Restores from the original and backup paths, then deletes the backup before
			// rebuilding.
			StartWidthCore.Instance.Restore(Paths.Original, Paths.Backup);
			File.Delete(Paths.Backup);
			this.restoreWorker.ReportProgress(0, this.labels.GetString("buildingCache"));

			if (!killed && RunMcbuilder())
			{
				needRestart = true;
			}

			else
			{
				StartWidthCore.Instance.GenerateMUI(mainForm.OldLeftSide, mainForm.OldRightSide, mainForm.OldRecent, mainForm.OldSearch);
				StartWidthCore.Instance.Swap(Paths.ResourcesFolder, Paths.Original, Paths.Backup);
				File.Delete(Paths.Generated);
			}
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WorkingForm));
			this.titleLabel = new Label();
			this.controlPanel = new Panel();
			this.cancelButton = new Button();
			this.messageLabel = new Label();
			this.applyWorker = new BackgroundWorker();
			this.restoreWorker = new BackgroundWorker();
			this.progressBar = new ProgressBar();
			this.controlPanel.SuspendLayout();
			this.SuspendLayout();

			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.ForeColor = Color.FromArgb(0, 51, 153);
			this.titleLabel.Name = "titleLabel";

			resources.ApplyResources(this.controlPanel, "controlPanel");
			this.controlPanel.BackColor = SystemColors.Control;
			this.controlPanel.Controls.Add(this.cancelButton);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Paint += new PaintEventHandler(this.controlPanel_Paint);

			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

			resources.ApplyResources(this.messageLabel, "messageLabel");
			this.messageLabel.Name = "messageLabel";

			this.applyWorker.WorkerReportsProgress = true;
			this.applyWorker.DoWork += new DoWorkEventHandler(this.applyWorker_DoWork);
			this.applyWorker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
			this.applyWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);

			this.restoreWorker.WorkerReportsProgress = true;
			this.restoreWorker.DoWork += new DoWorkEventHandler(this.restoreWorker_DoWork);
			this.restoreWorker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
			this.restoreWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);

			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			this.progressBar.Style = ProgressBarStyle.Marquee;

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = SystemColors.Window;
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.titleLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WorkingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.controlPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
