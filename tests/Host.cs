using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace StartSize.Tests
{
    /// <summary>
    /// A test's own Windows, inside the one that stubs/windows sets up: a fresh copy of the stand-in
    /// windir of its system, a folder of its own as the current directory (for Templates.ini), and
    /// a thread with a message loop for the forms.
    /// </summary>
    public abstract class Host : IDisposable
    {
        public const int A = 232, B = 246, Left = 274, Right = 304, Recent = 336, Search = 360;

        protected static readonly ResourceManager Errors = new ResourceManager("StartSize.Properties.Errors", typeof(MainForm).Assembly);
        protected static readonly ResourceManager Labels = new ResourceManager("StartSize.Properties.Labels", typeof(MainForm).Assembly);
        protected static readonly string Served = Path.Combine(Environment.GetEnvironmentVariable("temp"), "Version.txt");
        protected static readonly string ShutdownLog = Path.Combine(Environment.GetEnvironmentVariable("temp"), "shutdown.log");
        static readonly string servedAnswer = File.ReadAllText(Served);
        static readonly string oldDirectory = Directory.GetCurrentDirectory();

        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "startsize-test-" + Path.GetRandomFileName());
        protected readonly string Mui;

        protected Host(string system)
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            string source = Path.Combine(stubs, "stubs", "windir", system);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Folder, "windir", file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Mui = Path.Combine(Folder, "windir", "Resources", "Themes", "Aero", "en-US", "aero.msstyles.mui");
            Environment.SetEnvironmentVariable("windir", Path.Combine(Folder, "windir"));
            Environment.SetEnvironmentVariable("MCBUILDER_SECONDS", "0.5");
            Directory.SetCurrentDirectory(Folder);
            File.Delete(ShutdownLog);
        }

        public void Dispose()
        {
            File.WriteAllText(Served, servedAnswer);
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(Folder, true);
        }

        /// <summary>The UTF-16 digits at offset of the MUI (or of another file).</summary>
        protected string Digits(int offset, string file = null)
        {
            return Encoding.Unicode.GetString(File.ReadAllBytes(file ?? Mui), offset, 6);
        }

        protected void SetDigits(int offset, string digits)
        {
            byte[] bytes = File.ReadAllBytes(Mui);
            Encoding.Unicode.GetBytes(digits, 0, digits.Length, bytes, offset);
            File.WriteAllBytes(Mui, bytes);
        }

        /// <summary>
        /// Runs body on the one thread of the forms. It is one for all tests, since Mono's
        /// WindowsFormsSynchronizationContext posts to the thread that made the first one.
        /// </summary>
        protected static void OnUiThread(Action body)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            if (!done.Wait(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("The forms did not finish.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static readonly BlockingCollection<Action> work = StartUiThread();

        static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action body in queue.GetConsumingEnumerable())
                    body();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        /// <summary>
        /// A MainForm shown on this thread, as Program.Main opens it, once its update check is
        /// done: a check that ran late would read another test's answer.
        /// </summary>
        protected static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            WaitForTheUpdateCheck(form);
            return form;
        }

        protected static void WaitForTheUpdateCheck(MainForm form)
        {
            Pump(() => !Get<BackgroundWorker>(form, "updatesChecker").IsBusy);
        }

        /// <summary>Handles this thread's messages until done holds.</summary>
        protected static void Pump(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("Waited in vain.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Program.Main, as the start runs it.</summary>
        protected static void RunProgram()
        {
            typeof(MainForm).Assembly.GetType("StartSize.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        protected static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static void Call(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(owner, arguments);
        }

        protected static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Clicks the working dialog's Cancel once it rebuilds the cache, and answers any other
        /// dialog with Yes.
        /// </summary>
        protected static bool CancelTheCacheBuild(Form dialog)
        {
            if (!(dialog is WorkingForm))
                dialog.DialogResult = DialogResult.Yes;
            else if (Get<Label>(dialog, "messageLabel").Text == Labels.GetString("buildingCache"))
                Click(dialog, "cancelButton");
            else
                return false;
            return true;
        }

        /// <summary>Answers each dialog but the working one with the next result, in order.</summary>
        protected static Func<Form, bool> Answer(params DialogResult[] results)
        {
            Queue<DialogResult> queue = new Queue<DialogResult>(results);
            return form =>
            {
                if (form is WorkingForm)
                    return false;
                form.DialogResult = queue.Count > 0 ? queue.Dequeue() : DialogResult.Cancel;
                return true;
            };
        }
    }

    /// <summary>
    /// Watches, from a timer on the thread that makes it, for the forms that open after it: each is
    /// written to Seen as "Type: caption[: message]" and handed to answer on its own thread, again
    /// and again until answer returns true (having closed it, say).
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly List<Form> before, shown = new List<Form>(), answered = new List<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Dialogs(Func<Form, bool> answer)
        {
            before = Application.OpenForms.Cast<Form>().ToList();
            timer.Tick += delegate
            {
                shown.RemoveAll(form => !form.Visible);
                answered.RemoveAll(form => !form.Visible);
                Form[] open;
                try { open = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { return; }
                foreach (Form form in open.Where(form => form.Visible && !before.Contains(form)))
                {
                    if (!shown.Contains(form))
                    {
                        shown.Add(form);
                        Seen.Add(Describe(form));
                    }
                    if (!answered.Contains(form) && (form.InvokeRequired ? (bool)form.Invoke(answer, form) : answer(form)))
                        answered.Add(form);
                }
            };
            timer.Start();
        }

        static string Describe(Form form)
        {
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return form.GetType().Name + ": " + form.Text + (message == null ? "" : ": " + message.GetValue(form));
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
