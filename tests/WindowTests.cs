/*
 * Runs Form1 under xUnit on one dedicated STA thread that takes queued actions one at a time, so
 * every test's window is created and pumped there. Each test body goes through OnUiThread, which
 * blocks until the body ends and rethrows any failure on the test's own thread. OpenWith builds a
 * file collection the way the command line does, shows the form and pumps messages until btn_Load
 * is enabled again. Form1's non-public fields, properties and handlers are reached by reflection
 * through Get, Call and Click. The constructor writes a fresh default Settings.ini before each
 * test, and Dispose removes it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using static Event_File_Reader_7_2.Tests.LogFiles;

namespace Event_File_Reader_7_2.Tests
{
    /// <summary>
    /// Jobs 1 to 8 through Form1 as the program builds it, on a thread of its own that pumps the
    /// window's messages. Dialogs would block, so each test begins at the code that a dialog hands
    /// its answer to.
    /// </summary>
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// The file the constructor recreates and Dispose deletes, next to the running program; the
        /// tests themselves hand Form1 only the bare name "Settings.ini".
        /// </summary>
        private readonly string settingsPath = Path.Combine(Application.StartupPath, "Settings.ini");
        /// <summary>
        /// Comes from the statically imported LogFiles helper; xUnit builds a new instance for each
        /// test, so each test gets its own folder.
        /// </summary>
        private readonly string workDir = NewFolder();

        public WindowTests()
        {
            // Removing the file first means every test starts from the defaults, whatever an
            // earlier test such as the save test left behind.
            File.Delete(settingsPath);
            // What Form1 does when the user answers Yes to creating the default file.
            new EventDisplaySettings().CreateDefaultSettingsFile(settingsPath);
        }

        public void Dispose() => File.Delete(settingsPath);

        /// <summary>
        /// Mono's Windows Forms serves one thread, so every test's window runs on the same one.
        /// </summary>
        private static readonly BlockingCollection<(Action action, TaskCompletionSource<bool> done)> work = StartUiThread();

        /// <summary>
        /// Starts the single consumer thread and returns its queue. Nothing ever calls
        /// CompleteAdding, so GetConsumingEnumerable waits forever when the queue is empty and the
        /// thread lives for the whole run.
        /// </summary>
        private static BlockingCollection<(Action, TaskCompletionSource<bool>)> StartUiThread()
        {
            var queue = new BlockingCollection<(Action, TaskCompletionSource<bool>)>();
            var thread = new Thread(() =>
            {
                foreach (var (action, done) in queue.GetConsumingEnumerable())
                {
                    // Any exception is stored in the action's completion source rather than
                    // thrown, so it reaches the waiting test and the thread keeps serving later
                    // tests.
                    try { action(); done.SetResult(true); }
                    catch (Exception e) { done.SetException(e); }
                }
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment, and the apartment state has to be
            // set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        /// <summary>
        /// Blocks the calling thread until the action has run. It must not be called from inside an
        /// action, because the one consumer would then wait on itself. GetResult rethrows the
        /// original exception, not an AggregateException.
        /// </summary>
        internal static void OnUiThread(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            work.Add((action, done));
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs the message loop by hand on the UI thread until the condition holds, failing the
        /// test through Assert after 30 seconds.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "The window did not finish in time");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Looks first for a non-public instance field of that name. If there is no such field, or
        /// it holds null, it looks for a non-public instance property instead.
        /// </summary>
        private static T Get<T>(object target, string name) =>
            (T)(target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(target)
                ?? target.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target));

        /// <summary>
        /// An empty argument list is passed to Invoke as null, which suits parameterless methods
        /// such as ProcessAndDisplay.
        /// </summary>
        private static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args.Length == 0 ? null : args);

        /// <summary>
        /// Calls the form's handler as a click would, with a null sender; for example, "btn_Apply"
        /// invokes btn_Apply_Click.
        /// </summary>
        private static void Click(Form1 form, string button) => Call(form, button + "_Click", null, EventArgs.Empty);

        /// <summary>
        /// Opens the window as Program.Main does for files on the command line, and waits for the
        /// load to finish.
        /// </summary>
        private static Form1 OpenWith(params string[] files)
        {
            // The first file's extension alone picks the reader. Only an exact ".NLE" gives an
            // OldFileCollection, and anything else is treated as a new-format set.
            FileCollection collection = Path.GetExtension(files[0]) == ".NLE" ? (FileCollection)new OldFileCollection() : new NewFileCollection();
            Assert.Equal(0, collection.SetUpFileCollection(files, ProgramRunType.CommandLine));
            // A new-format set hands over its ordered FilesToRead; an old collection hands over
            // its EventLogFiles.
            string[] toRead = collection is NewFileCollection set ? set.FilesToRead.ToArray() : collection.EventLogFiles;
            var form = new Form1("Settings.ini", toRead, collection);
            form.Show();
            // btn_Load is enabled again once a load has finished, as the cancel test checks, so
            // its state serves as the signal that loading is done.
            Pump(() => Get<Button>(form, "btn_Load").Enabled);
            return form;
        }

        /// <summary>
        /// Reads the table behind the grid and keeps columns 0, 4 and 5, giving strings such as "3
        /// Information: Data buffer is nearly full".
        /// </summary>
        private static List<string> Rows(Form1 form) =>
            ((DataTable)Get<DataGridView>(form, "dgv_Main").DataSource).Rows.Cast<DataRow>().Select(r => $"{r[0]} {r[4]}: {r[5]}").ToList();

        private static CheckedListBox Types(Form1 form) => Get<CheckedListBox>(form, "checkedListBox1");

        /// <summary>
        /// Type items read "Name (count)", for example "Digital in (1)". The name before " (" is
        /// compared, and First throws if no item matches.
        /// </summary>
        private static int TypeIndex(Form1 form, string name) =>
            Enumerable.Range(0, Types(form).Items.Count).First(i => Types(form).Items[i].ToString().Split(new[] { " (" }, StringSplitOptions.None)[0] == name);

        /// <summary>
        /// Pin 4's controls carry a "_32" suffix, so 4 maps to cbox_Pin4_32 while 2 maps to
        /// cbox_Pin2.
        /// </summary>
        private static ComboBox Pin(Form1 form, int pin) => Get<ComboBox>(form, pin == 4 ? "cbox_Pin4_32" : "cbox_Pin" + pin);

        [Fact]
        public void WindowOpensWithTheDefaultSettings()
        {
            OnUiThread(() =>
            {
                var form = new Form1("Settings.ini");

                Assert.Equal(23, Types(form).Items.Count);
                Assert.Equal(23, Types(form).CheckedItems.Count);
                Assert.Equal(RiseFallStatus.Both, Pin(form, 4).SelectedItem);
                Assert.Equal("Pin4Event", Get<TextBox>(form, "txt_Pin4_32").Text);
            });
        }

        [Fact]
        public void PreloadedOldLogShowsHeaderEveryRowAndCountsWithChecksKept()
        {
            OnUiThread(() =>
            {
                var form = OpenWith(WriteOldSample(workDir));

                Assert.StartsWith("General information (when this file was initialized): Firmware Version = 1.20;", Get<Label>(form, "lbl_Header").Text);
                Assert.Equal(new[]
                {
                    "0 File started: File index: 001", "1 Free text: Hello world     and more",
                    "2 Digital in: Digital in rising edge on pin number 1; Event name: Pin1Event;",
                    "3 Information: Data buffer is nearly full", "4 Automatic shutdown: Logger was automatically shut down."
                }, Rows(form));
                // IsNewRow leaves out the grid's blank entry row, so only the five records are
                // counted.
                Assert.Equal(5, Get<DataGridView>(form, "dgv_Main").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Assert.Contains("Digital in (1)", Types(form).Items.Cast<object>().Select(o => o.ToString()));
                Assert.Contains("Information (1)", Types(form).Items.Cast<object>().Select(o => o.ToString()));
                Assert.Contains("Warning (0)", Types(form).Items.Cast<object>().Select(o => o.ToString()));
                // Loading only refreshes the counts in the item labels; all 23 ticks stay as they
                // were.
                Assert.Equal(23, Types(form).CheckedItems.Count);
            });
        }

        [Fact]
        public void PreloadedNewFileSetShowsProgressThenRowsInTimeOrder()
        {
            string[] files = WriteNewSample(workDir);

            OnUiThread(() =>
            {
                var form = OpenWith(files);

                Assert.True(Get<ProgressForm>(form, "ProgressForm").IsDisposed);
                // Splitting at ':' keeps just the index and type; "1.1 ...Continued" is a second
                // row for the first record.
                Assert.Equal(new[] { "1 File started", "1.1 ...Continued", "2 Free text", "3 Automatic shutdown" }, Rows(form).Select(r => r.Split(':')[0]));
                Assert.Equal("", Get<Label>(form, "lbl_Header").Text);
                // The title ends with the first file's name, then "...", then the second path
                // exactly as written.
                Assert.EndsWith("NEUR0001.DF1..." + files[1], form.Text);
            });
        }

        [Fact]
        public void FiltersHideUncheckedTypesAndFilteredPinEdges()
        {
            OnUiThread(() =>
            {
                var form = OpenWith(WriteOldSample(workDir));

                Types(form).SetItemChecked(TypeIndex(form, "Free text"), false);
                Types(form).SetItemChecked(TypeIndex(form, "Information"), false);
                // Fall on pin 1 hides the rising-edge row 2, and the two unchecked types hide rows
                // 1 and 3, which leaves rows 0 and 4.
                Pin(form, 1).SelectedItem = RiseFallStatus.Fall;
                Click(form, "btn_Apply");
                Assert.Equal(new[] { "0 File started: File index: 001", "4 Automatic shutdown: Logger was automatically shut down." }, Rows(form));

                Pin(form, 1).SelectedItem = RiseFallStatus.Rise;
                // The name typed for the pin replaces Pin1Event in the digital-in text after
                // Apply.
                Get<TextBox>(form, "txt_Pin1").Text = "Lever";
                Click(form, "btn_Apply");
                Assert.Contains("2 Digital in: Digital in rising edge on pin number 1; Event name: Lever;", Rows(form));

                Click(form, "btn_UncheckAll");
                Assert.Equal(0, Types(form).CheckedItems.Count);
                // Unchecking all also sets every pin to None, and checking all sets them back to
                // Both.
                Assert.True(Enumerable.Range(1, 4).All(p => RiseFallStatus.None.Equals(Pin(form, p).SelectedItem)));
                Click(form, "btn_CheckAll");
                Assert.Equal(23, Types(form).CheckedItems.Count);
                Assert.True(Enumerable.Range(1, 4).All(p => RiseFallStatus.Both.Equals(Pin(form, p).SelectedItem)));
            });
        }

        [Fact]
        public void SavedSettingsAreReadBackByTheNextWindow()
        {
            OnUiThread(() =>
            {
                var form = new Form1("Settings.ini");
                Types(form).SetItemChecked(TypeIndex(form, "Startup"), false);
                Pin(form, 2).SelectedItem = RiseFallStatus.Rise;
                Get<TextBox>(form, "txt_Pin2").Text = "Door";
                Click(form, "btn_Save");

                // A second window reads the file the first one saved, so 23 minus the unchecked
                // Startup gives 22.
                var next = new Form1("Settings.ini");
                Assert.False(Types(next).GetItemChecked(TypeIndex(next, "Startup")));
                Assert.Equal(22, Types(next).CheckedItems.Count);
                Assert.Equal(RiseFallStatus.Rise, Pin(next, 2).SelectedItem);
                Assert.Equal("Door", Get<TextBox>(next, "txt_Pin2").Text);
            });
        }

        [Fact]
        public void SaveToCsvWritesWhatIsShown()
        {
            string csv = Path.Combine(workDir, "EVENTLOG.CSV");
            OnUiThread(() =>
            {
                var form = OpenWith(WriteOldSample(workDir));
                Types(form).SetItemChecked(TypeIndex(form, "Automatic shutdown"), false);
                Pin(form, 1).SelectedItem = RiseFallStatus.Fall;
                Click(form, "btn_Apply");
                Get<RadioButton>(form, "rad_Tab").Checked = true;

                // What btn_SaveToCSV_Click does with the name the save dialog returns.
                CSVWriter.WriteToCSVFile(csv, Get<EventRecordSet>(form, "EventRecordSet").EventRecords, Get<EventDisplaySettings>(form, "EventDisplaySettings"),
                    ProgramRunType.GUI, Get<ErrorCodeClass>(form, "ErrorCodeClass"), Get<RadioButton>(form, "rad_Comma").Checked ? Delimiter.Comma : Delimiter.Tab);

                // The first two lines of the file are skipped before comparing, and each later
                // line is split on tabs because rad_Tab was chosen.
                Assert.Equal(Rows(form), File.ReadAllLines(csv).Skip(2).Select(l => l.Split('\t')).Select(c => $"{c[0]} {c[4]}: {c[5]}"));
            });
            // Row 3 is last because Automatic shutdown is unchecked; 10:00:03 is 10 × 3,600,000 +
            // 3,000 = 36,003,000 milliseconds.
            Assert.Equal("3\t10:00:03:000\t36003000\tLogger\tInformation\tData buffer is nearly full", File.ReadAllLines(csv).Last());
        }

        [Fact]
        public void CancelClosesTheProgressWindowAndKeepsThePreviousView()
        {
            var files = WriteTenFileSet(workDir);
            OnUiThread(() =>
            {
                var form = OpenWith(WriteOldSample(workDir));
                string title = form.Text;

                // What btn_Load_Click does with the files the open dialog returns.
                var collection = new NewFileCollection();
                collection.SetUpFileCollection(files, ProgramRunType.GUI);
                // These two properties are what the load handler sets before it calls
                // ProcessAndDisplay.
                typeof(Form1).GetProperty("fileCollection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, collection);
                typeof(Form1).GetProperty("FileList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, collection.FilesToRead);
                // The call returns its task at the first await, while the progress window is still
                // open.
                var load = (Task)Call(form, "ProcessAndDisplay");
                // No export while the records are being filled.
                Assert.False(Get<Button>(form, "btn_SaveToCSV").Enabled);
                // The cancel click happens while the load is still awaiting, before any of its
                // continuations run.
                Get<ProgressForm>(form, "ProgressForm").btn_Cancel.PerformClick();
                // The load's continuations run on this thread, so the test keeps pumping messages
                // until the task finishes.
                Pump(() => load.IsCompleted);

                // A cancelled load finishes normally instead of ending as a cancelled task, and
                // the earlier title, rows and header stay as they were.
                Assert.Equal(TaskStatus.RanToCompletion, load.Status);
                Assert.True(Get<Button>(form, "btn_Load").Enabled);
                Assert.True(Get<Button>(form, "btn_SaveToCSV").Enabled);
                Assert.True(Get<ProgressForm>(form, "ProgressForm").IsDisposed);
                Assert.Equal(title, form.Text);
                Assert.Equal(5, Rows(form).Count);
                Assert.StartsWith("General information", Get<Label>(form, "lbl_Header").Text);
            });
        }

        [Fact]
        public void AFailedLoadIsReportedAndKeepsThePreviousView()
        {
            // A "File started" record cut short after two bytes.
            string broken = WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"), (Ms(10, 0, 0, 0), LogRecordFormats.NewFileRecord, new byte[] { 1, 0 }));
            OnUiThread(() =>
            {
                var form = OpenWith(WriteOldSample(workDir));

                // What btn_Load_Click does with the file the open dialog returns.
                var collection = new NewFileCollection();
                collection.SetUpFileCollection(new[] { broken }, ProgramRunType.GUI);
                typeof(Form1).GetProperty("fileCollection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, collection);
                typeof(Form1).GetProperty("FileList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, collection.FilesToRead);
                string caption = null;
                // Presses OK on the message box, as the user does.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    // The first open form that is modal is taken to be the message box.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        caption = box.Text;
                        box.Close();
                    }
                };
                timer.Start();
                var load = (Task)Call(form, "ProcessAndDisplay");
                Pump(() => load.IsCompleted);
                // Disposing the timer stops it, so it cannot close a dialog in a later test.
                timer.Dispose();

                Assert.Equal("Load failed", caption);
                Assert.True(Get<Button>(form, "btn_Load").Enabled);
                Assert.True(Get<ProgressForm>(form, "ProgressForm").IsDisposed);
                // A failed load leaves the previous old-log view in place, with all five rows.
                Assert.Equal(5, Rows(form).Count);
            });
        }
    }
}
