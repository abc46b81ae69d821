/*
 * Drives MainForm through Apply, Restore, OK, Cancel and About on a copied Seven windir, then
 * checks the digits left in the MUI, its backup and the shutdown log. Each form runs on Host's UI
 * thread while a Dialogs watcher records and answers the dialogs that pop up.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace StartSize.Tests
{
    public class ApplyTests : Host
    {
        /// <summary>
        /// Seven's copy matches Host's offsets; each width except recent and search sits at two
        /// offsets 8 bytes apart, which is why Left + 8 and B + 8 are checked too.
        /// </summary>
        public ApplyTests() : base("Seven") { }

        [Fact]
        public void ApplyWritesAllFourWidths_KeepsTheFirstBackup_AndTheRestartQuestionsYesRestarts()
        {
            byte[] original = File.ReadAllBytes(Mui);
            OnUiThread(() =>
            {
                MainForm form = Open();
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.Yes)))
                {
                    // The installed left width is 261; 320 and 170 differ from it, so Apply has
                    // something to write.
                    Get<TrackBar>(form, "leftTrackBar").Value = 320;
                    Get<TrackBar>(form, "rightTrackBar").Value = 170;
                    Click(form, "applyButton");
                    // Answer skips WorkingForm, so the only Yes goes to the restart question.
                    Assert.Equal(new[] { "WorkingForm: StartSize", "RestartForm: Restart" }, dialogs.Seen);
                }
                Assert.True(Get<Button>(form, "restoreButton").Enabled);
                form.Close();
            });
            // The B digits are expected to stay 112 above the left width, as with 261 and 373 in
            // the untouched file, giving 432 for 320.
            Assert.Equal(new[] { "320", "320", "432", "432", "170", "170", "261", "490" },
                new[] { Digits(Left), Digits(Left + 8), Digits(B), Digits(B + 8), Digits(Right), Digits(Right + 8), Digits(Recent), Digits(Search) });
            // The backup must hold the file as it was before this apply.
            Assert.Equal(original, File.ReadAllBytes(Mui + ".backup"));
            Assert.False(File.Exists(Paths.Generated));
            // The restart happens after the dialog closes, so messages are pumped until the log
            // appears instead of checking at once.
            OnUiThread(() => Pump(() => File.Exists(ShutdownLog)));
            Assert.Equal("shutdown.exe -r -t 0", File.ReadAllText(ShutdownLog).Trim());
        }

        [Fact]
        public void AWidthLongerThanItsSlotShowsTheError_AndLeavesTheFileAsItWas()
        {
            // Spoils the A digits so that the width computed for that slot, 1061, needs four
            // digits and Apply must fail.
            SetDigits(A, "800");
            byte[] before = File.ReadAllBytes(Mui);
            OnUiThread(() =>
            {
                MainForm form = Open();
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.OK)))
                {
                    Click(form, "applyButton");
                    Assert.Equal(new[] { "WorkingForm: StartSize", "MessageBoxForm: " + Errors.GetString("error") + ": The width 1061 doesn't fit in three digits." }, dialogs.Seen);
                }
                form.Close();
            });
            // A failed apply must leave the MUI byte for byte as it was and must not restart.
            Assert.Equal(before, File.ReadAllBytes(Mui));
            Assert.False(File.Exists(ShutdownLog));
        }

        [Fact]
        public void CancelDuringTheCacheBuildKillsItAndWritesTheOldWidthsBack()
        {
            // Replaces Host's 0.5 for this cancelled cache build.
            System.Environment.SetEnvironmentVariable("MCBUILDER_SECONDS", "5");
            OnUiThread(() =>
            {
                MainForm form = Open();
                using (Dialogs dialogs = new Dialogs(CancelTheCacheBuild))
                {
                    Get<TrackBar>(form, "leftTrackBar").Value = 320;
                    Click(form, "applyButton");
                    // No restart question appears, because the cancel stops the apply.
                    Assert.Equal(new[] { "WorkingForm: StartSize" }, dialogs.Seen);
                }
                // The bar returns to the installed 261, matching the digits written back.
                Assert.Equal(261, Get<TrackBar>(form, "leftTrackBar").Value);
                form.Close();
            });
            Assert.Equal("261", Digits(Left));
            Assert.Equal("373", Digits(B));
        }

        [Fact]
        public void CancelDuringTheCacheBuildOfARestoreWritesTheOldWidthsBack()
        {
            // Gives Restore a backup holding 261 while the live file holds 300.
            File.Copy(Mui, Mui + ".backup");
            SetDigits(Left, "300");
            System.Environment.SetEnvironmentVariable("MCBUILDER_SECONDS", "5");
            OnUiThread(() =>
            {
                MainForm form = Open();
                using (Dialogs dialogs = new Dialogs(CancelTheCacheBuild))
                {
                    Click(form, "restoreButton");
                    // Only the restoration question, answered Yes, and the working dialog appear.
                    Assert.Equal(2, dialogs.Seen.Count);
                }
                Assert.True(Get<Button>(form, "restoreButton").Enabled);
                form.Close();
            });
            Assert.Equal("300", Digits(Left));
            // A cancelled restore keeps the backup, so Restore stays enabled.
            Assert.Equal("261", Digits(Left, Mui + ".backup"));
        }

        [Fact]
        public void RestoreAsksFirst_ThenPutsTheBackupBackAndDeletesIt()
        {
            File.Copy(Mui, Mui + ".backup");
            SetDigits(Left, "300");
            OnUiThread(() =>
            {
                MainForm form = Open();
                // First No declines the restoration, Yes accepts the second one, and the last No
                // declines the restart.
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.No, DialogResult.Yes, DialogResult.No)))
                {
                    Click(form, "restoreButton");
                    // After the declined question nothing has been copied yet.
                    Assert.Equal("300", Digits(Left));
                    Click(form, "restoreButton");
                    string question = "MessageBoxForm: " + Labels.GetString("restorationTitle") + ": " + Labels.GetString("restorationMessage");
                    Assert.Equal(new[] { question, question, "WorkingForm: StartSize", "RestartForm: Restart" }, dialogs.Seen);
                }
                Assert.Equal(261, Get<TrackBar>(form, "leftTrackBar").Value);
                Assert.False(Get<Button>(form, "restoreButton").Enabled);
                form.Close();
            });
            Assert.Equal("261", Digits(Left));
            Assert.False(File.Exists(Mui + ".backup"));
            // The restart was declined, so no shutdown ran.
            Assert.False(File.Exists(ShutdownLog));
        }

        [Fact]
        public void OkAppliesPendingChangesAndCloses_CancelClosesWithoutApplying()
        {
            OnUiThread(() =>
            {
                MainForm form = Open();
                Get<TrackBar>(form, "leftTrackBar").Value = 300;
                // Cancel must close without writing the moved bar.
                Click(form, "cancelButton");
                Assert.False(form.Visible);
                Assert.Equal("261", Digits(Left));

                form = Open();
                // OK applies and then asks about restarting; No keeps the test from running a
                // shutdown.
                using (new Dialogs(Answer(DialogResult.No)))
                {
                    Get<TrackBar>(form, "leftTrackBar").Value = 300;
                    Click(form, "okButton");
                }
                Assert.False(form.Visible);
                Assert.Equal("300", Digits(Left));
            });
        }

        [Fact]
        public void AboutShowsTheDalbedexBand()
        {
            OnUiThread(() =>
            {
                MainForm form = Open();
                bool band = false;
                // Checks the About dialog's controls from inside the answer, while the dialog is
                // still open, then closes it with OK.
                using (Dialogs dialogs = new Dialogs(dialog =>
                {
                    band = dialog.Controls.OfType<DalbedexInShadow>().Any();
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                }))
                {
                    Click(form, "aboutButton");
                    Assert.Equal(new[] { "About: About StartSize" }, dialogs.Seen);
                }
                Assert.True(band);
                form.Close();
            });
        }
    }
}
