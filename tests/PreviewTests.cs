/*
 * Drives MainForm's trackbars, state box, auto check boxes and template list on a copied Seven
 * windir, checking what the preview, labels and other bars show in response. Templates.ini is
 * written into the test's own current directory before the form opens, because MainForm reads it
 * from there.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace StartSize.Tests
{
    public class PreviewTests : Host
    {
        public PreviewTests() : base("Seven") { }

        [Fact]
        public void MovingABarRedrawsThePreview_AndTheStateSwitchesPanelAndPreview()
        {
            OnUiThread(() =>
            {
                MainForm form = Open();
                MenuStartPreview preview = Get<MenuStartPreview>(form, "menuStartPreview");
                bool redrawn = false;
                // Setting a bar must invalidate the preview at once; the flag records that this
                // happened.
                preview.Invalidated += delegate { redrawn = true; };
                Get<TrackBar>(form, "rightTrackBar").Value = 170;
                Assert.True(redrawn);
                Assert.Equal(170, preview.RightWidth);
                Assert.Equal("170", Get<Label>(form, "rightValueLabel").Text);

                ComboBox state = Get<ComboBox>(form, "stateComboBox");
                // Index 1 is the recent state, which shows the recent panel in place of the normal
                // one; index 2 is the search state.
                state.SelectedIndex = 1;
                Assert.True(Get<Panel>(form, "recentPanel").Visible);
                Assert.False(Get<Panel>(form, "normalPanel").Visible);
                Assert.Equal(State.Recent, preview.State);
                state.SelectedIndex = 2;
                Assert.True(Get<Panel>(form, "searchPanel").Visible);
                Assert.False(Get<Panel>(form, "recentPanel").Visible);
                Assert.Equal(State.Search, preview.State);
                form.Close();
            });
        }

        [Fact]
        public void TheAutoBoxesDeriveRecentFromTheRightWidth_AndSearchFromBoth()
        {
            OnUiThread(() =>
            {
                MainForm form = Open();
                // With auto recent checked, a right width of 170 is expected to give a recent
                // width of 261, and the recent bar stays locked.
                Get<TrackBar>(form, "rightTrackBar").Value = 170;
                ComboBox state = Get<ComboBox>(form, "stateComboBox");
                TrackBar recent = Get<TrackBar>(form, "recentTrackBar");
                state.SelectedIndex = 1;
                Assert.Equal(261, recent.Value);
                Assert.False(recent.Enabled);
                Get<CheckBox>(form, "autoRecentCheckBox").Checked = false;
                // Clearing the auto box unlocks the recent bar.
                Assert.True(recent.Enabled);
                state.SelectedIndex = 2;
                // The search width is expected to be the sum of recent and right: 261 + 170 = 431.
                Assert.Equal(261 + 170, Get<TrackBar>(form, "searchTrackBar").Value);
                form.Close();
            });
        }
    }

    public class TemplateTests : Host
    {
        public TemplateTests() : base("Seven") { }

        [Fact]
        public void TemplatesLoadSkippingMalformedLines_AndOutOfRangeValuesTakeTheDefaults()
        {
            // Lines without '=', with three values, or with a non-number are all dropped; Out has
            // well-formed numbers, so it is kept despite values outside the bars' ranges.
            File.WriteAllLines("Templates.ini", new[] { "Good=300;170;261;470", "NoName 300;170;261;470", "Three=300;170;261", "Word=300;x;261;470", "Out=999;170;100;470" });
            OnUiThread(() =>
            {
                MainForm form = Open();
                ComboBox templates = Get<ComboBox>(form, "templatesComboBox");
                Assert.Equal(new object[] { "Good", "Out", Labels.GetString("userTemplate") }, templates.Items.Cast<object>());
                // The installed widths match neither template, so the added user entry is
                // selected.
                Assert.Equal(2, templates.SelectedIndex);
                templates.SelectedIndex = 1;
                // Out's 999 left and 100 recent fall outside the bars, so the defaults are taken
                // instead.
                Assert.Equal(MainForm.DefaultLeftWidth, Get<TrackBar>(form, "leftTrackBar").Value);
                Assert.Equal(MainForm.DefaultRecentWidth, Get<TrackBar>(form, "recentTrackBar").Value);
                form.Close();
            });
        }

        [Fact]
        public void ChoosingATemplateSetsTheBars_AndMovingABarSelectsTheMatchingTemplateOrNone()
        {
            // Default repeats the installed widths, so it is expected to be selected at open with
            // no user entry added.
            File.WriteAllLines("Templates.ini", new[] { "Default=261;150;230;411", "Wide=320;170;261;490" });
            OnUiThread(() =>
            {
                MainForm form = Open();
                ComboBox templates = Get<ComboBox>(form, "templatesComboBox");
                TrackBar left = Get<TrackBar>(form, "leftTrackBar");
                Assert.Equal(0, templates.SelectedIndex);
                Assert.Equal(2, templates.Items.Count);
                templates.SelectedIndex = 1;
                Assert.Equal(new[] { 320, 170, 261, 490 }, new[] { left.Value, Get<TrackBar>(form, "rightTrackBar").Value, Get<TrackBar>(form, "recentTrackBar").Value, Get<TrackBar>(form, "searchTrackBar").Value });
                Assert.True(Get<CheckBox>(form, "autoSearchCheckBox").Checked);
                left.Value = 300;
                // Invokes the handler for the end of a bar move with sender and null event args,
                // which makes the form look for a matching template.
                Call(form, "stopChanging", left, null);
                // 300 matches no template, so the selection clears to -1; going back to 320
                // selects Wide again.
                Assert.Equal(-1, templates.SelectedIndex);
                left.Value = 320;
                Call(form, "stopChanging", left, null);
                Assert.Equal(1, templates.SelectedIndex);
                form.Close();
            });
        }

        [Fact]
        public void ApplyingATemplatesWidthsRemovesTheUserTemplate()
        {
            File.WriteAllLines("Templates.ini", new[] { "Wide=320;170;261;490" });
            OnUiThread(() =>
            {
                MainForm form = Open();
                ComboBox templates = Get<ComboBox>(form, "templatesComboBox");
                Assert.Equal(new object[] { "Wide", Labels.GetString("userTemplate") }, templates.Items.Cast<object>());
                // The No answers the restart question that Apply asks.
                using (new Dialogs(Answer(DialogResult.No)))
                {
                    templates.SelectedIndex = 0;
                    Click(form, "applyButton");
                }
                // Once Wide is applied it describes the installed widths, so the user entry goes.
                Assert.Equal(new object[] { "Wide" }, templates.Items.Cast<object>());
                Assert.Equal(0, templates.SelectedIndex);
                form.Close();
            });
        }
    }
}
