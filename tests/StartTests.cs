/*
 * Runs Program.Main and MainForm's start-up on a copied Seven windir, checking the single-instance
 * message, the errors for an unsupported system and a missing MUI, and how the bars take the
 * installed widths.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace StartSize.Tests
{
    public class StartTests : Host
    {
        public StartTests() : base("Seven") { }

        [Fact]
        public void TheMainWindowOpens_AndASecondStartMeanwhileShowsIsRun()
        {
            OnUiThread(() =>
            {
                using (Dialogs dialogs = new Dialogs(form =>
                {
                    if (form is MainForm)
                        form.BeginInvoke((Action)(() => { RunProgram(); WaitForTheUpdateCheck((MainForm)form); form.Close(); }));
                    else
                        form.DialogResult = DialogResult.OK;
                    return true;
                }))
                {
                    RunProgram();
                    // The second start's isRun message is answered OK.
                    Assert.Equal(new[] { "MainForm: StartSize", "MessageBoxForm: StartSize: " + Errors.GetString("isRun") }, dialogs.Seen);
                }
            });
        }

        /// <summary>
        /// The Trait sets this test apart for runs against an unsupported system, where only the
        /// error2 box is expected.
        /// </summary>
        [Fact, Trait("System", "Other")]
        public void AnUnsupportedSystemShowsError2()
        {
            OnUiThread(() =>
            {
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.OK)))
                {
                    RunProgram();
                    Assert.Equal(new[] { "MessageBoxForm: " + Errors.GetString("error") + ": " + Errors.GetString("error2") }, dialogs.Seen);
                }
            });
        }

        [Fact]
        public void AMissingMuiStopsTheStartWithError1()
        {
            File.Delete(Mui);
            // A missing MUI makes the constructor throw error1 before any window shows.
            OnUiThread(() => Assert.Equal(Errors.GetString("error1"), Assert.Throws<Exception>(() => new MainForm()).Message));
        }

        [Fact]
        public void TheBarsShowTheInstalledWidths_AndTheDefaultForOneOutOfRange()
        {
            SetDigits(Left, "300");
            // 999 is out of range and "4x1" is not a number, so both bars are expected to take
            // their defaults.
            SetDigits(Right, "999");
            SetDigits(Recent, "250");
            SetDigits(Search, "4x1");
            OnUiThread(() =>
            {
                MainForm form = Open();
                Assert.Equal(300, Get<TrackBar>(form, "leftTrackBar").Value);
                Assert.Equal("300", Get<Label>(form, "leftValueLabel").Text);
                Assert.Equal(300, Get<MenuStartPreview>(form, "menuStartPreview").LeftWidth);
                Assert.Equal(MainForm.DefaultRightWidth, Get<TrackBar>(form, "rightTrackBar").Value);
                Assert.Equal(250, Get<TrackBar>(form, "recentTrackBar").Value);
                // An installed recent width of 250 is shown as it is, with auto recent off.
                Assert.False(Get<CheckBox>(form, "autoRecentCheckBox").Checked);
                Assert.Equal(MainForm.DefaultSearchWidth, Get<TrackBar>(form, "searchTrackBar").Value);
                form.Close();
            });
        }
    }
}
