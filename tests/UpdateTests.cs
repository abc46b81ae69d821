/*
 * Tests the update check that MainForm runs when it opens. Each test writes an answer to the file
 * at Served, builds the form on the UI thread while Dialogs records every dialog and answers No,
 * waits for the check, and compares what was seen. A newer version with an http link must raise
 * exactly one message box. The program's own version, a space separator, an ftp link, or three or
 * five version parts must raise none.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace StartSize.Tests
{
    public class UpdateTests : Host
    {
        public UpdateTests() : base("Seven") { }

        [Fact]
        public void AnotherVersionAsksWhetherToDownloadIt()
        {
            File.WriteAllText(Served, "9.9.9.9;http://updates.example/StartSize.zip");
            OnUiThread(() =>
            {
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.No)))
                {
                    MainForm form = new MainForm();
                    WaitForTheUpdateCheck(form);
                    Assert.Equal(new[] { "MessageBoxForm: " + Labels.GetString("updateTitle") + ": " + Labels.GetString("updateMessage") + ": 9.9.9.9. \r\n" + Labels.GetString("updateQuestion") }, dialogs.Seen);
                    form.Close();
                }
            });
        }

        [Theory]
        [InlineData("own")]
        [InlineData("9.9.9.9 http://updates.example/StartSize.zip")]
        [InlineData("9.9.9.9;ftp://updates.example/StartSize.zip")]
        [InlineData("9.9.9;http://updates.example/StartSize.zip")]
        [InlineData("9.9.9.9.9;http://updates.example/StartSize.zip")]
        public void TheProgramsOwnVersionOrAMalformedAnswerShowsNothing(string answer)
        {
            // Built from the assembly's version at run time, so this case matches whatever version
            // the program carries.
            if (answer == "own")
                answer = typeof(MainForm).Assembly.GetName().Version + ";http://updates.example/StartSize.zip";
            File.WriteAllText(Served, answer);
            OnUiThread(() =>
            {
                using (Dialogs dialogs = new Dialogs(Answer(DialogResult.No)))
                {
                    MainForm form = new MainForm();
                    WaitForTheUpdateCheck(form);
                    Assert.Empty(dialogs.Seen);
                    form.Close();
                }
            });
        }
    }
}
