using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// Class Form1
    /// </summary>
    internal partial class Form1 : Form
    {
        #region Fields (4) 

        /// <summary>
        /// These are column indexes inside tableLayoutPanel1. Row 0 holds the titles, so pins 1, 2,
        /// 3 and the 4-32 group sit in rows 1 to 4, and callers add 1 to a 0-based pin index.
        /// </summary>
        const int riseFallColumn = 1;
        const int eventNameColumn = 2;
        private CancellationTokenSource Source;
        private CancellationToken Token;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="Form1"/> class.
        /// </summary>
        /// <param name="settingsFileName">Name of the settings file.</param>
        /// <param name="fileNames">The file names.</param>
        /// <param name="fileCollection">The collection set up for the file names.</param>
        internal Form1(string settingsFileName, string[] fileNames = null, FileCollection fileCollection = null)
        {
            InitializeComponent();
            this.tableLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.tlp_TitleTtlOptions.BorderStyle = BorderStyle.FixedSingle;
            this.ErrorCodeClass = new ErrorCodeClass();
            // Export stays disabled until a load has ended; ProcessAndDisplay enables it then.
            this.btn_SaveToCSV.Enabled = false;
            // The settings file is always looked up beside the executable, whatever the working
            // directory.
            this.SettingsFileName = Path.Combine(Application.StartupPath, settingsFileName);
            // ErrorCodeClass and EventDisplaySettings must both exist before the settings checks
            // below, because AskUserInput and the read calls use them.
            this.EventDisplaySettings = new EventDisplaySettings();

            string fullFilename = this.SettingsFileName;
            string questionForUser = "Warning: No Settings.ini file was found in the given folder. Create a default file?";
            string responseMessage = "No settings file created. File not processed.";
            if (!(File.Exists(fullFilename)))
            {
                if (!(this.AskUserInput(fullFilename, questionForUser, responseMessage)))
                {
                    // Returning here leaves the drop-downs unbound and the event list empty, while
                    // the form still opens.
                    return;
                }
                this.EventDisplaySettings.CreateDefaultSettingsFile(fullFilename);
            }

            if (!(this.EventDisplaySettings.ReadSettingsFromFile(fullFilename)))
            {
                this.ErrorCodeClass.ErrorStatus = ErrorStatus.CorruptedSettingsFile;
                MessageBox.Show("Invalid Settings.ini file.", "Invalid settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (!(this.AskUserInput(fullFilename, questionForUser, responseMessage)))
                {
                    return;
                }
                this.EventDisplaySettings.CreateDefaultSettingsFile(fullFilename);
                this.EventDisplaySettings.ReadSettingsFromFile(fullFilename);
            }

            // The combo boxes need their data source before InitializeUISettings selects a
            // RiseFallStatus in them.
            this.DataBindDropDownOptions();
            this.InitializeUISettings();
            if (fileNames != null)
            {
                // The collection that Program set up for these files, as btn_Load_Click sets one.
                this.fileCollection = fileCollection;
                this.FileList = fileNames.ToList();
                // The first name is taken before the existence check, so an empty array throws
                // here and a missing file still changes the title.
                this.Text += this.FileList[0];
                for (int i = 0; i < fileNames.Length; i++)
                {
                    if (!File.Exists(fileNames[i]))
                    {
                        MessageBox.Show("One of the files in the collection does not exist");
                        return;
                    }
                }
                // ProcessAndDisplay is not awaited and returns at its first await; it enables
                // export once extraction has ended.
                this.ProcessAndDisplay();
            }
        }

        #endregion Constructors 

        #region Properties (7) 

        /// <summary>
        /// Gets or sets the event display settings.
        /// </summary>
        /// <value>The event display settings.</value>
        private EventDisplaySettings EventDisplaySettings { get; set; }
        /// <summary>
        /// Gets or sets the event record set.
        /// </summary>
        /// <value>The event record set.</value>
        private EventRecordSet EventRecordSet { get; set; }
        /// <summary>
        /// Gets or sets the name of the settings file.
        /// </summary>
        /// <value>The name of the settings file.</value>
        private string SettingsFileName { get; set; }
        /// <summary>
        /// Gets or sets the error code class.
        /// </summary>
        /// <value>The error code class.</value>
        private ErrorCodeClass ErrorCodeClass { get; set; }
        /// <summary>
        /// Gets or sets the file list.
        /// </summary>
        /// <value>The file list.</value>
        private List<string> FileList { get; set; }
        /// <summary>
        /// Gets or sets the file collection.
        /// </summary>
        /// <value>The file collection.</value>
        private FileCollection fileCollection { get; set; }
        /// <summary>
        /// Gets or sets the progress form.
        /// </summary>
        /// <value>The progress form.</value>
        private ProgressForm ProgressForm { get; set; }

        #endregion Properties 

        #region Methods (22) 

        /// <summary>
        /// Apply button click event method. This method calls <see cref="ApplySettingsToEventDisplaySettings"/> and then filters the events 
        /// according to the events selected. This method will only display the events that were checked.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btn_Apply_Click(object sender, EventArgs e)
        {
            // Settings are taken from the controls before the null check, so they update even when
            // no file is loaded.
            this.ApplySettingsToEventDisplaySettings();
            if (this.EventRecordSet == null)
            {
                return;
            }
            if (this.EventRecordSet.EventRecords != null)
            {
                this.DisplayData();
            }
        }
        /// <summary>
        /// Applies the settings from the user interface to the EventDisplaySettings object.
        /// </summary>
        private void ApplySettingsToEventDisplaySettings()
        {
            for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
            {
                string checkBoxItem = this.checkedListBox1.Items[i].ToString();
                bool displayStatus = this.checkedListBox1.GetItemChecked(i);
                // After a load, each item carries a " (n)" count suffix that must be removed
                // before matching event names.
                string itemName = this.ExtractCheckboxItemName(checkBoxItem);
                // Information is not a LogRecordFormats member and has its own flag.
                if (itemName.Equals("Information"))
                {
                    this.EventDisplaySettings.InformationRecord = displayStatus;
                }
                else
                {
                    LogRecordFormats enumEvent = EventParser.GetEventFromString(itemName);
                    //Switch the DinStatusDisplayStatus if the PulseInputEvent display status has been altered
                    if (enumEvent == LogRecordFormats.PulseIRecord)
                    {
                        // DinStatusRecord has no check box of its own because InitializeUISettings
                        // skips it. It therefore always follows the PulseIRecord check state.
                        this.EventDisplaySettings.SetPropertyFromEnum(LogRecordFormats.DinStatusRecord, displayStatus);
                    }
                    this.EventDisplaySettings.SetPropertyFromEnum(enumEvent, displayStatus);
                }
            }
            for (int counterPin = 0; counterPin < EventDisplaySettings.maxNumberOfPins; counterPin++)
            {
                // SelectedItem is a boxed RiseFallStatus whose name is parsed back. If parsing
                // fails, the method returns with the event flags and the earlier pins already
                // applied.
                if (!Enum.TryParse(((ComboBox)this.tableLayoutPanel1.GetControlFromPosition(riseFallColumn, counterPin + 1)).SelectedItem.ToString(), out RiseFallStatus riseFall))
                {
                    MessageBox.Show("This selection is not a legitimate option.", "Invalid selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                this.EventDisplaySettings.SetPinStatus(counterPin, riseFall);
                string pinName = ((TextBox)this.tableLayoutPanel1.GetControlFromPosition(eventNameColumn, counterPin + 1)).Text;
                this.EventDisplaySettings.SetPinName(counterPin, pinName);
            }
        }
        /// <summary>
        /// Sets all event records to TRUE.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btn_CheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
            {
                this.checkedListBox1.SetItemChecked(i, true);
            }
            // Check all also sets every pin row to Both, and Uncheck all sets them to None, so the
            // pin edges follow the event check boxes.
            for (int cont = 0; cont < EventDisplaySettings.maxNumberOfPins; cont++)
            {
                ((ComboBox)this.tableLayoutPanel1.GetControlFromPosition(riseFallColumn, cont + 1)).SelectedItem = RiseFallStatus.Both;
            }
        }
        /// <summary>
        /// Calls the <see cref="ApplySettingsToEventDisplaySettings"/> method and proceeds to write settings to file.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // The controls are copied into the settings first, so the file holds what is on screen
            // even without Apply. The grid is not refreshed.
            this.ApplySettingsToEventDisplaySettings();
            this.EventDisplaySettings.WriteSettingsToIniFile(this.SettingsFileName);
        }
        /// <summary>
        /// Saves the currently displayed records to a comma or tab delimited file.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btn_SaveToCSV_Click(object sender, EventArgs e)
        {
            Delimiter delimiter;
            if (rad_Comma.Checked)
            {
                delimiter = Delimiter.Comma;
            }
            else
            {
                // Tab is used whenever Comma is not checked.
                delimiter = Delimiter.Tab;
            }
            //Saving a csv file:
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "CSV" + "| *.csv";
            saveDialog.FileName = "EVENTLOG.CSV";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // The full record list is passed together with the current display settings.
                CSVWriter.WriteToCSVFile(saveDialog.FileName, this.EventRecordSet.EventRecords, this.EventDisplaySettings, ProgramRunType.GUI, this.ErrorCodeClass, delimiter);
            }
            saveDialog.Dispose();
        }
        /// <summary>
        /// Loads the files from the user dialog box, sets default settings and calls <see cref="ProcessAndDisplay"/>.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btn_Load_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileSelection = new OpenFileDialog
            {
                Filter = "NLE files (*.NLE)|*.NLE|" + "DF1 files (*.DF1)|*.DF1",
                Multiselect = true
            };
            fileSelection.InitialDirectory = "Computer" + "\\";
            fileSelection.Tag = "Open Event Log File";
            if (fileSelection.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                this.FileList = fileSelection.FileNames.ToList();
                // Only the names are needed, and the returns below skip the Dispose at the end.
                fileSelection.Dispose();

                // The settings file is checked again on each load, since it may have been removed
                // after startup.
                if (!(File.Exists(this.SettingsFileName)))
                {
                    //Notify user Settings file is missing
                    string fullFilename = this.SettingsFileName;
                    string questionForUser = "Warning: No Settings.ini file was found in the given folder. Create a default file?";
                    string responseMessage = "No settings file created. Unable to display file.";
                    if (!(this.AskUserInput(fullFilename, questionForUser, responseMessage)))
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    this.EventDisplaySettings.CreateDefaultSettingsFile(fullFilename);
                    this.EventDisplaySettings.ReadSettingsFromFile(fullFilename);
                    this.InitializeUISettings();
                }

                // The file type of the whole selection is taken from the first file's extension
                // only.
                FileType fileType = FileCollection.GetFileTypeByExtension(Path.GetExtension(this.FileList[0]));

                switch (fileType)
                {
                    case FileType.OldFileEventLogFile:
                        this.fileCollection = new OldFileCollection();
                        // SetUpFileCollection reports problems through the returned status.
                        // CheckErrorStatus shows the message and returns true for any status other
                        // than Ok.
                        this.ErrorCodeClass.ErrorStatus = (ErrorStatus)this.fileCollection.SetUpFileCollection(this.FileList.ToArray(), ProgramRunType.GUI);
                        if (this.CheckErrorStatus())
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        // FileList is replaced with the collection's own list, which
                        // ProcessAndDisplay reads instead of the dialog's selection.
                        this.FileList = ((OldFileCollection)this.fileCollection).EventLogFiles.ToList();
                        break;
                    case FileType.NewFileFormat:
                        this.fileCollection = new NewFileCollection();
                        this.ErrorCodeClass.ErrorStatus = (ErrorStatus)this.fileCollection.SetUpFileCollection(this.FileList.ToArray(), ProgramRunType.GUI);
                        if (this.CheckErrorStatus())
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        this.FileList = ((NewFileCollection)this.fileCollection).FilesToRead;
                        break;
                    default:
                        this.ErrorCodeClass.ErrorStatus = ErrorStatus.InvalidFileCollection;
                        this.CheckErrorStatus();
                        this.Cursor = Cursors.Default;
                        return;
                }

                // The cursor is reset as soon as the worker task has started.
                this.ProcessAndDisplay();
                this.Cursor = Cursors.Default;
            }
            fileSelection.Dispose();
        }
        /// <summary>
        /// Sets all records to  FALSE.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btn_UncheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
            {
                this.checkedListBox1.SetItemChecked(i, false);
            }
            for (int i = 0; i < EventDisplaySettings.maxNumberOfPins; i++)
            {
                ((ComboBox)this.tableLayoutPanel1.GetControlFromPosition(riseFallColumn, i + 1)).SelectedItem = RiseFallStatus.None;
            }
        }
        /// <summary>
        /// Querries user to confirm next step if settings file not found.
        /// </summary>
        /// <param name="fullFilename">Path to settings file.</param>
        /// <param name="questionForUser">Statement for user.</param>
        /// <param name="responseMessage">Statement to notify user.</param>
        private bool AskUserInput(string fullFilename, string questionForUser, string responseMessage)
        {
            // On Yes this method writes the default file itself, so true means the default file
            // was written.
            if (MessageBox.Show(questionForUser, "Create Settings.ini file", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                this.EventDisplaySettings.CreateDefaultSettingsFile(fullFilename);
                return true;
            }
            MessageBox.Show(responseMessage, "File not created.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
        /// <summary>
        /// Runs progress form. Updates progress in a non UI thread.
        /// </summary>
        private async Task ProcessAndDisplay()
        {
            this.EventRecordSet = EventRecordSet.GetInstance;
            // The progress form is sized to the number of files in FileList.
            this.ProgressForm = new ProgressForm(this.FileList.Count);
            this.ProgressForm.btn_Cancel.Click += this.Btn_Cancel_Click;

            this.Source = new CancellationTokenSource();
            this.Token = this.Source.Token;

            if (!(this.ProgressForm.IsHandleCreated))
            {
                //This statement creates the handle for the form below
                IntPtr forceHandleCreation = this.ProgressForm.Handle;
            }

            this.ProgressForm.Show();

            //The FileCollection method will be called in the EventRecordSet to poplate the EventRecords.
            this.btn_Load.Enabled = false;
            this.btn_SaveToCSV.Enabled = false;
            // ExtractEvents runs on a thread-pool thread and reports to ProgressForm from there.
            // Load and export stay disabled meanwhile, so a second extraction cannot start on the
            // same record set and the records are not written while they are being filled.
            Task t = new Task(() =>
            {
                this.EventRecordSet.ExtractEvents(this.FileList, ProgramRunType.GUI, this.ErrorCodeClass, this.Token, null, this.ProgressForm);
            });
            t.Start();

            // The await resumes on the UI thread through the Windows Forms synchronization
            // context, so the code below can touch controls. A cancel ends the task with
            // OperationCanceledException, and the cancel branch below handles it.
            try
            {
                await t;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                // A load that fails is reported, then ends as a cancelled one does.
                MessageBox.Show("The files could not be loaded: " + exception.Message, "Load failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Source.Cancel();
            }
            this.btn_Load.Enabled = true;
            // Export needs records, which a first load that was cancelled or failed leaves unset.
            this.btn_SaveToCSV.Enabled = this.EventRecordSet.EventRecords != null;

            // On cancel, the grid, counts and title keep their previous content.
            if (this.Token.IsCancellationRequested)
            {
                this.ProgressForm.Close();
                this.Source?.Dispose();
                return;
            }
            // Only the new format is sorted by time, using the collection built in btn_Load_Click.
            if (FileCollection.GetFileTypeByExtension(Path.GetExtension(this.FileList[0])) == FileType.NewFileFormat)
            {
                this.EventRecordSet.SortEventsByTime(this.fileCollection);
            }
            this.EventDisplaySettings.SetWarningsInfo(this.EventRecordSet.EventRecords);

            // Each list item is rewritten as "name (count)". ExtractCheckboxItemName strips the
            // suffix again on the next pass, so counts do not pile up.
            this.CountOccurenceOfEachEvent();
            if (this.fileCollection is OldFileCollection)
            {
                // Only old-format files show a header, taken from record 0. The table and the
                // width search both start at record 1.
                this.DisplayHeader(this.EventRecordSet.EventRecords[0]);
            }
            this.ProgressForm.Close();
            // The title shows the first and last file, so with one file the same name appears
            // twice.
            this.Text = "Event File Viewer 7.2 Sample Devices Ltd. - " + this.FileList[0] + "..." + this.FileList[this.FileList.Count - 1];

            this.DisplayData();
        }

        /// <summary>
        /// Cancel Click Event.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event parameters</param>
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            // This only signals the token, which ExtractEvents has to observe. ProcessAndDisplay
            // closes the progress form after the task ends.
            this.Source.Cancel();
        }

        /// <summary>
        /// Passes the progress and the estimated time remaining on to the progress form.
        /// </summary>
        /// <param name="filesProcessed">Progress of the files processed.</param>
        /// <param name="estimatedTimeRemaining">Estimated time remaining.</param>
        public void UpdateProgress(int filesProcessed, double estimatedTimeRemaining)
        {
            // ProgressForm is null until the first ProcessAndDisplay call.
            this.ProgressForm.UpdateProgress(filesProcessed, estimatedTimeRemaining);
        }
        /// <summary>
        /// Creates a dropdown with the options defined by the enum <see cref="RiseFallStatus"/>.
        /// </summary>
        private void DataBindDropDownOptions()
        {
            const int numEvents = 4;
            const int controlRowOffset = 1;  //To account for title
            for (int countControls = 0; countControls < numEvents; countControls++)
            {
                ComboBox cb = ((ComboBox)this.tableLayoutPanel1.GetControlFromPosition(riseFallColumn, countControls + controlRowOffset));
                // Enum.GetValues returns a new array on each call, so every combo box gets its own
                // data source. Binding several combo boxes to one list would share a currency
                // manager and move their selections together.
                cb.DataSource = Enum.GetValues(typeof(RiseFallStatus));
            }
        }

        /// <summary>
        /// Sets up a table for the dgv_Main control using the records from the event record set.
        /// </summary>
        private void DisplayData()
        {
            DataTable boundTable = this.SetUpDataTable(this.EventRecordSet.EventRecords);
            // Under Mono, binding while a cell of the new row is current hides the last row.
            this.dgv_Main.CurrentCell = null;
            this.dgv_Main.Columns.Clear();
            // Clearing the designer columns lets the grid generate its columns from the DataTable.
            // Their headers equal the table column names, which SetUpDataTable copied from the
            // previous header texts, so repeated calls keep the same headers. The designer widths
            // are lost here and set again in SetColumnWidth.
            this.dgv_Main.DataSource = boundTable;
            this.dgv_Main.Columns[(int)DgvColumns.EventNumber].DefaultCellStyle.Format = "0.#";
            // "0.###" keeps at most three decimals, so 45296789.1234 shows as 45296789.123. "0.#"
            // shows whole event numbers without a decimal point.
            this.dgv_Main.Columns[(int)DgvColumns.TimestampMsFromMidnight].DefaultCellStyle.Format = "0.###";

            // The longest Details is searched among all records, not only the rows left after
            // filtering.
            int recordWithLongestString = this.GetIndexOfMaximumString();

            this.SetColumnWidth(recordWithLongestString);
        }
        /// <summary>
        /// Display the file header of the old file.
        /// </summary>
        private void DisplayHeader(EventRecord headerRecord)
        {
            string header = headerRecord.Header;
            const int segmentsBeforeBreak = 5;
            const int breakOffset = 2;
            List<int> listOfSemiColon = header.AllIndexesOf(";");
            if (listOfSemiColon.Count <= segmentsBeforeBreak)
            {
                this.lbl_Header.Text = header;
                return;
            }
            // The break goes after the sixth semicolon plus one more character. With semicolons at
            // 3, 8, 12, 20, 25 and 31, the line break is inserted at index 33. A header with five
            // or fewer semicolons stays on one line.
            int breakIndex = listOfSemiColon[segmentsBeforeBreak] + breakOffset;
            string newText = header.Insert(breakIndex, "\n");
            this.lbl_Header.Text = newText;
        }
        /// <summary>
        /// Counts the occurance of each event based on the items from the checkListBox1 sets the item with its count at the end.
        /// </summary>
        private void CountOccurenceOfEachEvent()
        {
            for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
            {
                string checkListString = this.checkedListBox1.Items[i].ToString();
                string eventString = this.ExtractCheckboxItemName(checkListString);
                var enumEvent = EventParser.GetEventFromString(eventString);
                var eventCount = 0;
                for (int records = 0; records < this.EventRecordSet.EventRecords.Count; records++)
                {
                    // Information rows are matched by their EventType text, not by record format.
                    if (eventString == "Information" && this.EventRecordSet.EventRecords[records].EventType == "Information")
                    {
                        eventCount++;
                        continue;
                    }
                    if (this.EventRecordSet.EventRecords[records].EventTypeLogRecord == enumEvent)
                    {
                        // Rows of a matching format whose text is Information or "...Continued"
                        // are not counted under that event.
                        if (this.EventRecordSet.EventRecords[records].EventType == "Information" || this.EventRecordSet.EventRecords[records].EventType.Equals("...Continued"))
                        {
                            continue;
                        }
                        eventCount++;
                    }
                    //Added the following in order to handle the special case of FA-128 events that have 124 byte log records
                    //BUT have to be displayed as PulseInputEvent or InductiveStartRecord
                    if (enumEvent == LogRecordFormats.PulseIRecord && this.EventRecordSet.EventRecords[records].EventTypeLogRecord == LogRecordFormats.DinStatusRecord)
                    {
                        eventCount++;
                    }
                }

                // The count covers every record, index 0 included, whether shown or filtered out.
                // Mono drops the check state when an item is replaced, so it is set again.
                bool isChecked = this.checkedListBox1.GetItemChecked(i);
                this.checkedListBox1.Items[i] = eventString + string.Format(" ({0})", eventCount);
                this.checkedListBox1.SetItemChecked(i, isChecked);
            }
        }
        /// <summary>
        /// Splits the items from the <see cref="checkedListBox1"/> with the count.
        /// </summary>
        /// <param name="checkBoxItem">A single entry from <see cref="checkedListBox1"/>.</param>
        /// <returns>A string value with the count of each event removed.</returns>
        private string ExtractCheckboxItemName(string checkBoxItem)
        {
            const int whitespace = 1; //Length of white space
            int idx = checkBoxItem.IndexOf('(');
            // idx is -1 when there is no '(' and 0 when '(' comes first. Both cases return the
            // text unchanged, since idx minus one would be negative.
            if (idx < 1)
            {
                return checkBoxItem; // String does not contain '('
            }
            int end = idx - whitespace;
            // One space is assumed before '('. In "Power Up (12)" the '(' is at 9, so the first 8
            // characters, "Power Up", are kept. A name that itself contains '(' is cut at that
            // point.
            return checkBoxItem.Substring(0, end);
        }
        /// <summary>
        /// Checks the error status reported .
        /// </summary>
        private bool CheckErrorStatus()
        {
            if (this.ErrorCodeClass.ErrorStatus != ErrorStatus.Ok)
            {
                //If error found, notify user through pop-up and exit process
                MessageBox.Show(Event_File_Reader_7_2.ErrorCodeClass.GetErrorMessage(this.ErrorCodeClass.ErrorStatus), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sets up the table based on the Event Records.
        /// </summary>
        /// <param name="eventRecordCollection">List of <see cref="EventRecord"/></param>
        private DataTable SetUpDataTable(List<EventRecord> eventRecordCollection)
        {
            int numRecordsToDisplay = eventRecordCollection.Count;
            DataTable boundTable = new DataTable();

            //Add headers from Datagridview to DataTable
            for (int i = 0; i < this.dgv_Main.ColumnCount; i++)
            {
                if (i == (int)DgvColumns.EventNumber)
                {
                    // Numeric column types make the grid sort these by value rather than as text.
                    // A float holds whole numbers exactly only up to 16,777,216.
                    boundTable.Columns.Add(this.dgv_Main.Columns[i].HeaderText, typeof(float));
                }
                else if (i == (int)DgvColumns.TimestampMsFromMidnight)
                {
                    boundTable.Columns.Add(this.dgv_Main.Columns[i].HeaderText, typeof(double));
                }
                else
                {
                    boundTable.Columns.Add(new DataColumn(this.dgv_Main.Columns[i].HeaderText));
                }
            }
            //Create rows and populate them based on displaySettings
            for (int rowCounter = 1; rowCounter < numRecordsToDisplay; rowCounter++)
            {
                // Record 0 is never turned into a row, because the loop starts at 1.
                EventRecord record = eventRecordCollection[rowCounter];
                DataRow dtRow = boundTable.NewRow();
                dtRow[(int)DgvColumns.EventNumber] = record.EventNumber;
                dtRow[(int)DgvColumns.Timestamp] = record.TimeStamp;
                dtRow[(int)DgvColumns.TimestampMsFromMidnight] = record.TimeMsFromMidnight;
                dtRow[(int)DgvColumns.TimeSource] = record.TimeSource;
                dtRow[(int)DgvColumns.EventType] = record.EventType;
                dtRow[(int)DgvColumns.Details] = record.Details;
                // For Information rows, the InformationRecord flag overrides the flag of their
                // record format.
                bool displayStatus = this.EventDisplaySettings.RetrieveStatusFromRecordType(eventRecordCollection[rowCounter].EventTypeLogRecord);
                if (eventRecordCollection[rowCounter].EventType == "Information")
                {
                    if (this.EventDisplaySettings.InformationRecord)
                    {
                        displayStatus = true;
                    }
                    else
                    {
                        displayStatus = false;
                    }
                }
                if (eventRecordCollection[rowCounter].EventTypeLogRecord == LogRecordFormats.DinStatusRecord || eventRecordCollection[rowCounter].EventTypeLogRecord == LogRecordFormats.PulseIRecord)
                {
                    // For digital input and pulse rows, displayStatus is passed to FilterDinEvent
                    // rather than deciding directly whether the row is shown. FilterDinEvent
                    // rewrites Details from the pin settings, and an empty result drops the row.
                    dtRow[(int)DgvColumns.Details] = EventDisplaySettings.FilterDinEvent(eventRecordCollection[rowCounter], displayStatus);
                    if (!dtRow[(int)DgvColumns.Details].Equals(""))
                    {
                        boundTable.Rows.Add(dtRow);
                    }
                }
                else if (displayStatus)
                {
                    boundTable.Rows.Add(dtRow);
                }
            }

            return boundTable;
        }
        /// <summary>
        /// Resizes the column based on the length of the text string from the item in the grid.
        /// </summary>
        /// <param name="recordIndexMaxString">Index of the parameter with the longest run.</param>
        private void SetColumnWidth(int recordIndexMaxString)
        {
            SizeF sizef;

            // The 1x1 bitmap only supplies a Graphics to measure with, and the text is measured in
            // Control.DefaultFont.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                sizef = g.MeasureString(this.EventRecordSet.EventRecords[recordIndexMaxString].Details, Control.DefaultFont);
            }

            this.dgv_Main.SuspendLayout();
            if (this.dgv_Main.ColumnCount < 5)
            {
                return;
            }
            this.dgv_Main.Columns[(int)DgvColumns.EventNumber].Width = 55;
            this.dgv_Main.Columns[(int)DgvColumns.Timestamp].Width = 80;
            this.dgv_Main.Columns[(int)DgvColumns.TimestampMsFromMidnight].Width = 80;
            this.dgv_Main.Columns[(int)DgvColumns.TimeSource].Width = 70;
            this.dgv_Main.Columns[(int)DgvColumns.EventType].Width = 125;
            int detailsWidth = this.dgv_Main.Width - (this.dgv_Main.Columns[(int)DgvColumns.EventNumber].Width +
                        this.dgv_Main.Columns[(int)DgvColumns.Timestamp].Width + this.dgv_Main.Columns[(int)DgvColumns.TimestampMsFromMidnight].Width + this.dgv_Main.Columns[(int)DgvColumns.TimeSource].Width
                + this.dgv_Main.Columns[(int)DgvColumns.EventType].Width);
            // Example: the fixed widths are 55+80+80+70+125 = 410, so an 880 px grid leaves 470
            // for Details. A Details text measured at 600 px gives a width of 650, and the grid
            // then scrolls horizontally.
            this.dgv_Main.Columns[(int)DgvColumns.Details].Width = (int)Math.Max(detailsWidth, sizef.Width + 50);
            this.dgv_Main.ResumeLayout();
        }
        /// <summary>
        /// Resizes the columns to align with the length of the strings from the items in the grid
        /// based on which item has the longest string.
        /// </summary>
        private void dgv_Main_Resize(object sender, EventArgs e)
        {
            // Resize can fire during layout before any load has assigned EventRecordSet.
            if (this.EventRecordSet == null)
            {
                return;
            }
            this.SetColumnWidth(this.GetIndexOfMaximumString());
        }
        /// <summary>
        ///  Initializes the user interface settings.
        /// </summary>
        private void InitializeUISettings()
        {
            //Cast array into a list
            LogRecordFormats[] allEvents = (LogRecordFormats[])Enum.GetValues(typeof(LogRecordFormats));

            //Create list to store relevant information
            List<string> eventList = new List<string>(30);
            List<bool> checkMarkStatusList = new List<bool>(30);

            //Create a list of event descriptions and event bool display statuses
            for (int counter = 0; counter < allEvents.Length; counter++)
            {
                //Some events are combined into another and will not be displayed as options to the user
                if (allEvents[counter] == LogRecordFormats.ContinuationRecord || allEvents[counter] == LogRecordFormats.DinStatusRecord || allEvents[counter] == LogRecordFormats.UnknownEventRecord)
                {
                    // ContinuationRecord, DinStatusRecord and UnknownEventRecord get no check box.
                    // DinStatusRecord follows PulseIRecord in ApplySettingsToEventDisplaySettings.
                    continue;
                }
                eventList.Add(FileParseEnums.GetEnumDescription(allEvents[counter]));
                checkMarkStatusList.Add(this.EventDisplaySettings.RetrieveStatusFromRecordType(allEvents[counter]));
            }
            // Information is not a LogRecordFormats member, so it is appended by name with its own
            // flag.
            eventList.Add("Information");
            checkMarkStatusList.Add(this.EventDisplaySettings.InformationRecord);

            string[] eventNameArray = eventList.ToArray();
            bool[] checkMarkStatusArray = checkMarkStatusList.ToArray();

            //Sort alphabetically
            Array.Sort(eventList.ToArray(), checkMarkStatusArray);
            // The previous sort reordered checkMarkStatusArray using a copy of the same names.
            // Sorting eventNameArray with the same default comparer puts each name back beside
            // its check state, so both sorts must keep the same keys and comparer.
            Array.Sort(eventNameArray);

            // A second call, after the settings file is created again, replaces the items.
            this.checkedListBox1.Items.Clear();
            for (int countItems = 0; countItems < eventNameArray.Length; countItems++)
            {
                // Items are added without a count, and CountOccurenceOfEachEvent appends it after
                // a load.
                this.checkedListBox1.Items.Add(eventNameArray[countItems], checkMarkStatusArray[countItems]);
            }
            //Now initialize the Pin controls

            for (int cont = 0; cont < EventDisplaySettings.maxNumberOfPins; cont++)
            {
                ((ComboBox)this.tableLayoutPanel1.GetControlFromPosition(riseFallColumn, cont + 1)).SelectedItem = this.EventDisplaySettings.RiseFallPinStatus[cont];
                ((TextBox)this.tableLayoutPanel1.GetControlFromPosition(eventNameColumn, cont + 1)).Text = this.EventDisplaySettings.PinNames[cont];
            }
        }
        /// <summary>
        /// Finds the record that has the longest details string; since this is the record 
        /// that will take up the most horizontal screen space.
        /// </summary>
        private int GetIndexOfMaximumString()
        {
            //Store max length and corresponding record
            int maxLength = 0;
            int maxLengthString = 0;
            for (int i = 1; i < this.EventRecordSet.EventRecords.Count; i++)
            {
                if (this.EventRecordSet.EventRecords[i].Details.Length > maxLength)
                {
                    maxLength = this.EventRecordSet.EventRecords[i].Details.Length;
                    maxLengthString = i;
                }
            }
            // Returns 0 when there are fewer than two records, or when no record after index 0 has
            // a non-empty Details. On ties the earliest record is kept.
            return maxLengthString;
        }
        #endregion Methods 

        #region Enumerations (1) 

        /// <summary>
        /// Enumeration for to identify columns in the dgv_main control. 
        /// </summary>
        private enum DgvColumns
        {
            /// <summary>
            /// These values must follow the order of the designer's Columns.AddRange and of the
            /// DataTable columns built from it.
            /// </summary>
            EventNumber = 0,
            Timestamp = 1,
            TimestampMsFromMidnight = 2,
            TimeSource = 3,
            EventType = 4,
            Details = 5
        }

        #endregion Enumerations 
    }
}
