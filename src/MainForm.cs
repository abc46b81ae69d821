/*
 * Lets the user set four widths for a start-menu layout with track bars, preview them on
 * menuStartPreview, and apply or restore them through a WorkingForm that is given this form. Named
 * templates come from a file and are kept in two parallel lists, templatesComboBox.Items and
 * templates, which must always share indexes. Moving a track bar updates its label and the preview
 * and drops a template selection that no longer matches. Releasing the bar selects a matching
 * template again. The constructor loads templates, checks the environment, reads the current
 * widths, selects or creates a matching template, and starts a background update check.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using System.Reflection;
using System.Resources;
using System.Net;

namespace StartSize
{
    public partial class MainForm : Form
    {
        // Constructor
        public MainForm()
        {
            // Must run first, because LoadTemplates reads the track bar Minimum and Maximum values
            // and fills the combo box.
            InitializeComponent();
            // Set before DiscoverTemplate, which looks for this label among the combo items to
            // find the user's own entry.
            userTemplateName = labels.GetString("userTemplate");
            LoadTemplates();
            PutStopChangingHandlers();

            // Both checks throw with a localized message. Templates and handlers are already in
            // place at that point.
            if (!File.Exists(Paths.Original))
                throw new Exception(errors.GetString("error1"));
            if (StartWidthCore.OS == OperatingSystem.Invalid)
                throw new Exception(errors.GetString("error2"));

            // UpdateControlsAvailability sets the state combo to index 0, which shows the normal
            // panel through its handler. UpdateTrackBars then loads the current widths before
            // DiscoverTemplate matches them.
            UpdateControlsAvailability();
            UpdatePanelsLocation();
            UpdateRestoreButtonStatus();
            UpdateTrackBars();

            DiscoverTemplate();
            CheckUpdates(false);

            workingForm = new WorkingForm(this);
        }

        /// <summary>
        /// Expects lines of the form name=left;right;recent;search. Lines with the wrong number of
        /// parts or a non-integer width are skipped. An out-of-range width is replaced by its
        /// default instead of rejecting the line. Returns with no templates if the file does not
        /// exist.
        /// </summary>
        void LoadTemplates()
        {
            if (!File.Exists(Paths.Templates))
                return;
            StreamReader sr = File.OpenText(Paths.Templates);

            while (!sr.EndOfStream)
            {
                // A name that contains '=' splits into more than two parts, so that line is
                // skipped.
                string[] nameAndWidths = sr.ReadLine().Split('=');
                if (nameAndWidths.Length != 2)
                    continue;
                string[] widths = nameAndWidths[1].Split(';');
                if (widths.Length != 4)
                    continue;
                int left;
                int right;
                int recent;
                int search;
                if (!int.TryParse(widths[0], out left))
                    continue;
                if (!int.TryParse(widths[1], out right))
                    continue;
                if (!int.TryParse(widths[2], out recent))
                    continue;
                if (!int.TryParse(widths[3], out search))
                    continue;

                // Example: "Wide=400;150;230;411" keeps right, recent and search, but left 400 is
                // above the maximum of 360 and becomes 261.
                if (left > leftTrackBar.Maximum || left < leftTrackBar.Minimum)
                    left = DefaultLeftWidth;
                if (right > rightTrackBar.Maximum || right < rightTrackBar.Minimum)
                    right = DefaultRightWidth;
                if (recent > recentTrackBar.Maximum || recent < recentTrackBar.Minimum)
                    recent = DefaultRecentWidth;
                if (search > searchTrackBar.Maximum || search < searchTrackBar.Minimum)
                    search = DefaultSearchWidth;

                // Name and widths are added together so the combo index and the templates index
                // stay aligned.
                templatesComboBox.Items.Add(nameAndWidths[0]);
                templates.Add(new int[] { left, right, recent, search });
            }

            sr.Close();
        }

        /// <summary>
        /// ValueChanged fires during a drag and can only clear the selection. Releasing the mouse
        /// or a key ends the change, and then SelectTemplate looks for a template that matches all
        /// four values.
        /// </summary>
        void PutStopChangingHandlers()
        {
            leftTrackBar.MouseUp += new MouseEventHandler(stopChanging);
            rightTrackBar.MouseUp += new MouseEventHandler(stopChanging);
            recentTrackBar.MouseUp += new MouseEventHandler(stopChanging);
            searchTrackBar.MouseUp += new MouseEventHandler(stopChanging);
            
            leftTrackBar.KeyUp += new KeyEventHandler(stopChanging);
            rightTrackBar.KeyUp += new KeyEventHandler(stopChanging);
            recentTrackBar.KeyUp += new KeyEventHandler(stopChanging);
            searchTrackBar.KeyUp += new KeyEventHandler(stopChanging);
        }

        /// <summary>
        /// Out-of-range widths are replaced by defaults because TrackBar.Value throws
        /// ArgumentOutOfRangeException outside Minimum..Maximum. All four defaults lie inside their
        /// bars' ranges.
        /// </summary>
        void UpdateTrackBars()
        {
            if (!File.Exists(Paths.Original))
                throw new Exception(errors.GetString("error1"));

            int left   = ResourceReader.Instance.LeftWidth;
            int right  = ResourceReader.Instance.RightWidth;
            int recent = ResourceReader.Instance.RecentWidth;
            int search = ResourceReader.Instance.SearchWidth;

            if (left > leftTrackBar.Maximum || left < leftTrackBar.Minimum)
                left = DefaultLeftWidth;
            if (right > rightTrackBar.Maximum || right < rightTrackBar.Minimum)
                right = DefaultRightWidth;
            if (recent > recentTrackBar.Maximum || recent < recentTrackBar.Minimum)
                recent = DefaultRecentWidth;
            if (search > searchTrackBar.Maximum || search < searchTrackBar.Minimum)
                search = DefaultSearchWidth;

            leftTrackBar.Value = left;
            rightTrackBar.Value = right;
            recentTrackBar.Value = recent;
            searchTrackBar.Value = search;

            // Called directly because setting Value to the value it already holds raises no
            // ValueChanged, and the labels and preview would then stay stale.
            leftTrackBar_ValueChanged(null, null);
            rightTrackBar_ValueChanged(null, null);
            recentTrackBar_ValueChanged(null, null);
            searchTrackBar_ValueChanged(null, null);

            // Example: with right at 150, AutoRecentWidth is 230, so a stored recent width of 230
            // checks the box. Changing Checked also runs the panel handler, which acts only on a
            // visible panel.
            autoRecentCheckBox.Checked = recent == AutoRecentWidth;
            autoSearchCheckBox.Checked = search == AutoSearchWidth;

            // Keeps the widths as read, before any user change. The Old* properties expose them.
            oldLeft = left;
            oldRight = right;
            oldRecent = recent;
            oldSearch = search;
        }

        void UpdateRestoreButtonStatus()
        {
            // Restore is offered only while a backup file exists.
            restoreButton.Enabled = File.Exists(Paths.Backup);
        }

        /// <summary>
        /// Enables each group of label, bar and value label from the availability flags. The auto
        /// check boxes follow their bar's flag.
        /// </summary>
        void UpdateControlsAvailability()
        {
            ControlsAvailability availability = StartWidthCore.Instance.ControlsAvailability;

            stateLabel.Enabled = availability.stateComboBox;
            stateComboBox.Enabled = availability.stateComboBox;
            // Index 0 shows the normal panel through stateComboBox_SelectedIndexChanged.
            stateComboBox.SelectedIndex = 0;

            leftLabel.Enabled = availability.left;
            leftTrackBar.Enabled = availability.left;
            leftValueLabel.Enabled = availability.left;

            rightLabel.Enabled = availability.right;
            rightTrackBar.Enabled = availability.right;
            rightValueLabel.Enabled = availability.right;

            recentLabel.Enabled = availability.recent;
            recentTrackBar.Enabled = availability.recent;
            recentValueLabel.Enabled = availability.recent;
            autoRecentCheckBox.Enabled = availability.recent;

            searchLabel.Enabled = availability.search;
            searchTrackBar.Enabled = availability.search;
            searchValueLabel.Enabled = availability.search;
            autoSearchCheckBox.Enabled = availability.search;
        }

        /// <summary>
        /// Location is set before Parent. Location is relative to the parent, so normalPanel's
        /// coordinates apply inside settingsGroupBox once the panels move there. The three panels
        /// then overlap, and the state combo shows one at a time.
        /// </summary>
        void UpdatePanelsLocation()
        {
            recentPanel.Location = normalPanel.Location;
            searchPanel.Location = normalPanel.Location;

            recentPanel.Parent = settingsGroupBox;
            searchPanel.Parent = settingsGroupBox;

        }

        /// <summary>
        /// Selects the first template that matches all four bars. If a separate user entry exists,
        /// it is removed from both lists. If none matches, the user entry is overwritten, or
        /// appended if absent, so a template is always selected afterwards. Selecting fires
        /// templatesComboBox_SelectedIndexChanged, which writes the same widths back.
        /// </summary>
        void DiscoverTemplate()
        {
            for(int i = 0; i < templates.Count; ++i)
                if( templates[i][0] == leftTrackBar.Value &&
                    templates[i][1] == rightTrackBar.Value &&
                    templates[i][2] == recentTrackBar.Value &&
                    templates[i][3] == searchTrackBar.Value
                    )
                {
                    templatesComboBox.SelectedIndex = i;
                    if (templatesComboBox.Items.Contains(userTemplateName))
                    {
                        int deleteIndex = templatesComboBox.Items.IndexOf(userTemplateName);
                        // The match is the user entry itself, so it is kept.
                        if (deleteIndex == i)
                            return;
                        templatesComboBox.Items.RemoveAt(deleteIndex);
                        templates.RemoveAt(deleteIndex);
                    }
                    return;
                }

            if (templatesComboBox.Items.Contains(userTemplateName)) // overwrite
            {
                int userIndex = templatesComboBox.Items.IndexOf(userTemplateName);
                templates[userIndex][0] = leftTrackBar.Value;
                templates[userIndex][1] = rightTrackBar.Value;
                templates[userIndex][2] = recentTrackBar.Value;
                templates[userIndex][3] = searchTrackBar.Value;
                templatesComboBox.SelectedIndex = userIndex;
            }
            else // create new
            {
                templates.Add(new int[] { leftTrackBar.Value, rightTrackBar.Value, recentTrackBar.Value, searchTrackBar.Value });
                templatesComboBox.Items.Add(userTemplateName);
                templatesComboBox.SelectedIndex = templatesComboBox.Items.IndexOf(userTemplateName);
            }
        }

        /// <summary>
        /// Like DiscoverTemplate but never changes the lists. With no match the selection becomes
        /// -1.
        /// </summary>
        void SelectTemplate()
        {
            for (int i = 0; i < templates.Count; ++i)
                if (templates[i][0] == leftTrackBar.Value &&
                    templates[i][1] == rightTrackBar.Value &&
                    templates[i][2] == recentTrackBar.Value &&
                    templates[i][3] == searchTrackBar.Value
                    )
                {
                    templatesComboBox.SelectedIndex = i;
                    return;
                }
            templatesComboBox.SelectedIndex = -1;
        }

        void UpdateTemplateComboBox()
        {
            // Clears the selection once any bar differs from the selected template. Skipped while
            // settingTemplate is set.
            if(!settingTemplate && templatesComboBox.SelectedIndex != -1)
                if(templates[templatesComboBox.SelectedIndex][0] != leftTrackBar.Value ||
                    templates[templatesComboBox.SelectedIndex][1] != rightTrackBar.Value ||
                    templates[templatesComboBox.SelectedIndex][2] != recentTrackBar.Value ||
                    templates[templatesComboBox.SelectedIndex][3] != searchTrackBar.Value)
                    templatesComboBox.SelectedIndex = -1;
        }

        void updatesChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            WebClient wc = new WebClient();
            string absoluteVersion = null;
            string url = null;
            foreach(var updateUrl in updateUrls)
            {
                try
                {
                    string[] versionAndUrl = wc.DownloadString(updateUrl).Split(';');
                    if (versionAndUrl.Length != 2)
                        continue;
                    if (!versionAndUrl[1].StartsWith("http://"))
                        continue;
                    if (versionAndUrl[0].Length < 7 || versionAndUrl[0].Length > 8)
                        continue;
                    absoluteVersion = versionAndUrl[0];
                    url = versionAndUrl[1];
                    break;
                }
                catch
                {
                    continue;
                }
            }
            if (absoluteVersion == null || url == null)
                return;
            // This is a plain string comparison with the assembly version, not a numeric ordering.
            if (!absoluteVersion.Equals(AssemblyVersion))
                if (MessageBox.Show(labels.GetString("updateMessage") + ": " + absoluteVersion + ". \r\n" + labels.GetString("updateQuestion"), labels.GetString("updateTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    System.Diagnostics.Process.Start(url);
        }

        // MainForm's methods
        public void CheckUpdates(bool showMessages)
        {
            // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker is
            // still busy. showMessages arrives in DoWork as e.Argument.
            updatesChecker.RunWorkerAsync(showMessages);
        }

        /// <summary>
        /// Shows the working form modally. Apply stays enabled only when that dialog returns
        /// Cancel. Afterwards the widths are read again, which resets the bars and the old* fields,
        /// and the template is matched again.
        /// </summary>
        void Run()
        {
            applyButton.Enabled = (workingForm.ShowDialog() == DialogResult.Cancel);
            UpdateRestoreButtonStatus();
            UpdateTrackBars();
            DiscoverTemplate();

            if(workingForm.NeedRestart)
                if (restartForm.ShowDialog() == DialogResult.Yes)
                {
                    // Restarts Windows at once with a hidden shutdown.exe, and only after the user
                    // agrees.
                    ProcessStartInfo psi = new ProcessStartInfo("shutdown.exe", "-r -t 0");
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    System.Diagnostics.Process.Start(psi);
                }
        }

        void Apply(object sender, EventArgs e)
        {
            // Stored in fields before workingForm.Apply so LeftSide, RightSide, Recent and Search
            // hold the new widths. A checked auto box replaces the bar value with the computed
            // width.
            left    = leftTrackBar.Value;
            right   = rightTrackBar.Value;
            recent  = autoRecentCheckBox.Checked ? AutoRecentWidth : recentTrackBar.Value;
            search  = autoSearchCheckBox.Checked ? AutoSearchWidth : searchTrackBar.Value;
            workingForm.Apply();
            Run();
        }

        void Restore(object sender, EventArgs e)
        {
            if (MessageBox.Show(labels.GetString("restorationMessage"), labels.GetString("restorationTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            workingForm.Restore();
            Run();
        }

        void Cancel(object sender, EventArgs e)
        {
            Close();
        }

        void Ok(object sender, EventArgs e)
        {
            // Applies only if Apply is still enabled. After a successful apply, Run disables it,
            // so OK then just closes.
            if (applyButton.Enabled)
                Apply(sender, e);
            Close();
        }

        void About(object sender, EventArgs e)
        {
            about.ShowDialog();
        }

        /// <summary>
        /// Each ValueChanged handler updates its value label and the preview, then may clear a
        /// template selection that no longer matches.
        /// </summary>
        void leftTrackBar_ValueChanged(object sender, EventArgs e)
        {
            leftValueLabel.Text = leftTrackBar.Value.ToString();
            menuStartPreview.LeftWidth = leftTrackBar.Value;
            UpdateTemplateComboBox();
        }

        void rightTrackBar_ValueChanged(object sender, EventArgs e)
        {
            rightValueLabel.Text = rightTrackBar.Value.ToString();
            menuStartPreview.RightWidth = rightTrackBar.Value;
            UpdateTemplateComboBox();
        }

        void recentTrackBar_ValueChanged(object sender, EventArgs e)
        {
            recentValueLabel.Text = recentTrackBar.Value.ToString();
            menuStartPreview.RecentWidth = recentTrackBar.Value;
            UpdateTemplateComboBox();
        }

        void searchTrackBar_ValueChanged(object sender, EventArgs e)
        {
            searchValueLabel.Text = searchTrackBar.Value.ToString();
            menuStartPreview.SearchWidth = searchTrackBar.Value;
            UpdateTemplateComboBox();
        }

        /// <summary>
        /// One handler serves both MouseUp and KeyUp, because both argument types derive from
        /// EventArgs.
        /// </summary>
        void stopChanging(object sender, EventArgs e)
        {
            SelectTemplate();
        }

        void templatesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 comes from SelectTemplate or UpdateTemplateComboBox clearing the
            // selection, and there is nothing to load.
            if (templatesComboBox.SelectedIndex < 0)
                return;
            // The four bars are set one by one. Without the flag, the first change would clear the
            // selection, and the next templates[SelectedIndex] lookup would use -1.
            settingTemplate = true;
            leftTrackBar.Value = templates[templatesComboBox.SelectedIndex][0];
            rightTrackBar.Value = templates[templatesComboBox.SelectedIndex][1];
            recentTrackBar.Value = templates[templatesComboBox.SelectedIndex][2];
            searchTrackBar.Value = templates[templatesComboBox.SelectedIndex][3];
            settingTemplate = false;

            // Set after all four bars, because the auto widths depend on the new left and right
            // values.
            autoRecentCheckBox.Checked = (recentTrackBar.Value == AutoRecentWidth);
            autoSearchCheckBox.Checked = (searchTrackBar.Value == AutoSearchWidth);
        }

        void stateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            normalPanel.Visible = (stateComboBox.SelectedIndex == 0);
            recentPanel.Visible = (stateComboBox.SelectedIndex == 1);
            searchPanel.Visible = (stateComboBox.SelectedIndex == 2);
            // The combo item order must follow the State values 0, 1 and 2, since the index is
            // cast directly.
            menuStartPreview.State = (State)stateComboBox.SelectedIndex;
        }

        /// <summary>
        /// Also wired to autoRecentCheckBox.CheckedChanged. While the panel is visible and auto is
        /// checked, the bar is forced to the computed width and locked. A hidden panel is left
        /// unchanged.
        /// </summary>
        void recentPanel_VisibleChanged(object sender, EventArgs e)
        {
            if(recentPanel.Visible)
                if (autoRecentCheckBox.Checked)
                {
                    recentTrackBar.Value = AutoRecentWidth;
                    recentTrackBar.Enabled = false;
                }
                else
                    recentTrackBar.Enabled = true;
        }

        /// <summary>
        /// Same scheme as the recent panel, using AutoSearchWidth and the search check box.
        /// </summary>
        void searchPanel_VisibleChanged(object sender, EventArgs e)
        {
            if(searchPanel.Visible)
                if (autoSearchCheckBox.Checked)
                {
                    searchTrackBar.Value = AutoSearchWidth;
                    searchTrackBar.Enabled = false;
                }
                else
                    searchTrackBar.Enabled = true;
        }

        
        #region Fields

        StartSize.RestartForm restartForm = new RestartForm();
        StartSize.About about = new About();

        System.Resources.ResourceManager labels = new System.Resources.ResourceManager("StartSize.Properties.Labels", typeof(MainForm).Assembly);
        System.Resources.ResourceManager errors = new System.Resources.ResourceManager("StartSize.Properties.Errors", typeof(MainForm).Assembly);

        /// <summary>
        /// Each entry is {left, right, recent, search} at the same index as its name in
        /// templatesComboBox.Items.
        /// </summary>
        List<int[]> templates = new List<int[]>();

        WorkingForm workingForm;

        string userTemplateName;

        /// <summary>
        /// The old* fields hold the widths read from the current resources. left, right, recent and
        /// search hold what the last Apply sent.
        /// </summary>
        int oldLeft;
        int oldRight;
        int oldRecent;
        int oldSearch;
        int left;
        int right;
        int recent;
        int search;

        /// <summary>
        /// Set only while templatesComboBox_SelectedIndexChanged writes the bars.
        /// </summary>
        bool settingTemplate;

        /// <summary>
        /// Tried in order by updatesChecker_DoWork until one gives a valid reply.
        /// </summary>
        string[] updateUrls = new string[] {    "https://updates1.example/MenuStart/Version.txt",
                                                "https://updates2.example/Version.txt",
                                                "https://updates3.example/Version.txt",
                                                "https://updates4.example/MenuStart/Version.txt"};

        #endregion Fields

        #region Properties

        public int OldLeftSide
        {
            get
            {
                return oldLeft;
            }
        }

        public int OldRightSide
        {
            get
            {
                return oldRight;
            }
        }

        public int OldRecent
        {
            get
            {
                return oldRecent;
            }
        }

        public int OldSearch
        {
            get
            {
                return oldSearch;
            }
        }

        public int LeftSide
        {
            get
            {
                return left;
            }
        }

        public int RightSide
        {
            get
            {
                return right;
            }
        }

        public int Recent
        {
            get
            {
                return recent;
            }
        }

        public int Search
        {
            get
            {
                return search;
            }
        }

        public int AutoSearchWidth
        {
            get
            {
                // Left 250–360 plus right 130–190 gives 380–550, exactly the search bar's range.
                return leftTrackBar.Value + rightTrackBar.Value;
            }
        }

        /// <summary>
        /// 1.533333 is about 230/150, so the default right width of 150 gives 230. The +0.5 rounds.
        /// The right range 130–190 maps to 199–291, inside the recent bar's range 190–300.
        /// </summary>
        public int AutoRecentWidth
        {
            get
            {
                // 230 / 150
                // 1,533333 * x + 0,5
                return (int)((1.533333 * rightTrackBar.Value) + 0.5);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                // Version.ToString gives four dot-separated parts. This string is compared with
                // the downloaded version.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        #endregion Properties
    }
}
