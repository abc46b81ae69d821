/*
 * Starts the Windows Forms app as a single instance, shows a localized message if another copy
 * already holds the mutex, and reports any exception that escapes the main form.
 */
using System;
using System.Threading;
using System.Resources;
using System.Windows.Forms;

namespace StartSize
{
    static class Program
    {
        /// <summary>
        /// Точка входа приложения =)
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ResourceManager errManager = new ResourceManager("StartSize.Properties.Errors", typeof(MainForm).Assembly);

            bool inRun = false;
            // inRun comes back true only when this process created the named mutex; false means
            // another instance owns it.
            Mutex mutex = new Mutex(true, "StartWidth", out inRun);
            if (!inRun)
            {
                MessageBox.Show(errManager.GetString("isRun"), errManager.GetString("$this.Text"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                // The form has already closed by now, so the app ends after this message, and the
                // finally block releases the mutex.
                MessageBox.Show(ex.Message, errManager.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally { mutex.ReleaseMutex(); }
        }
    }
}
