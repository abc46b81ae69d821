/*
 * Runs MainForm under the "Vista" host setup and checks that only the left width can change. The
 * right and search track bars and the state combo box are disabled, and the right width stays at
 * its default. Applying a left width of 320 must show the working and restart forms.
 */
using System.Windows.Forms;
using Xunit;

namespace StartSize.Tests
{
    [Trait("System", "Vista")]
    public class VistaTests : Host
    {
        const int VistaLeft = 266;

        public VistaTests() : base("Vista") { }

        [Fact]
        public void OnVistaOnlyTheLeftWidthChanges_AndApplyWritesItAndB()
        {
            OnUiThread(() =>
            {
                MainForm form = Open();
                Assert.False(Get<TrackBar>(form, "rightTrackBar").Enabled);
                Assert.False(Get<TrackBar>(form, "searchTrackBar").Enabled);
                Assert.False(Get<ComboBox>(form, "stateComboBox").Enabled);
                Assert.Equal(MainForm.DefaultRightWidth, Get<TrackBar>(form, "rightTrackBar").Value);
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.No)))
                {
                    Get<TrackBar>(form, "leftTrackBar").Value = 320;
                    Click(form, "applyButton");
                    Assert.Equal(new[] { "WorkingForm: StartSize", "RestartForm: Restart" }, dialogs.Seen);
                }
                form.Close();
            });
            // Checked after OnUiThread returns and the form is closed: the 320 just applied reads
            // back at VistaLeft.
            Assert.Equal("320", Digits(VistaLeft));
            Assert.Equal("432", Digits(B));
            Assert.True(System.IO.File.Exists(Mui + ".backup"));
        }
    }
}
